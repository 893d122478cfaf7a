/*
 * Contract for nodes that can take child entities, properties and links.
 */
namespace MilaTra
{
    public interface IReferenceContainer
    {
        void AddReference(TIEntity entity);
        void AddProperty(TIProperty property);
        void AddLink(TILink link);
    }
}
