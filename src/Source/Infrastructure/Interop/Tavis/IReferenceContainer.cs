namespace MilaTra
{
    public interface IReferenceContainer
    {
        void AddReference(TIEntity tIEntity);
        void AddProperty(TIProperty tIProperty);
        void AddLink(TILink tILink);
    }
}
