using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace MilaTra
{
    public enum EntityName
    {
        Assembly,
        Job,
        Task,
        Part,
        Operation,
        NCR,
        Lot,
        Machine,
        Location,
        ExternalIdentifier
    }

    /// <summary>
    /// Entity node. An Id of 0 means no id, and a null or empty Code means no code; ToXml omits
    /// either attribute when it is absent.
    /// </summary>
    public class TIEntity : IReferenceContainer
    {
        private readonly EntityName _Name;
        private readonly int _Id;
        private readonly string _Code;
        private readonly List<TIEntity> _Entities = new List<TIEntity>();
        private readonly List<TIProperty> _Properties = new List<TIProperty>();
        private readonly List<TILink> _Links = new List<TILink>();

        public TIEntity(EntityName name, int id)
        {
            _Name = name;
            _Id = id;
        }

        public TIEntity(EntityName name, string code)
        {
            _Name = name;
            _Code = code;
        }

        public TIEntity(EntityName name, int id, string code)
        {
            _Name = name;
            _Id = id;
            _Code = code;
        }

        public string Code
        {
            get { return _Code; }
        }

        public int Id
        {
            get { return _Id; }
        }

        public EntityName Name
        {
            get { return _Name; }
        }

        public IEnumerable<TIEntity> Entities
        {
            get { return _Entities; }
        }

        public IEnumerable<TIProperty> Properties
        {
            get { return _Properties; }
        }

        public List<TILink> Links
        {
            get { return _Links; }
        }

        public void AddReference(TIEntity entity)
        {
            _Entities.Add(entity);
        }

        public void AddProperty(TIProperty property)
        {
            _Properties.Add(property);
        }


        public void AddLink(TILink link)
        {
            _Links.Add(link);
        }

        /// <summary>
        /// The Value strings are the XML element names. Each EntityName needs exactly one entry so
        /// that GetToken and ParseToken round-trip. A name with no entry leaves ToXml without an
        /// element name.
        /// </summary>
        private static readonly EntityToken[] Tokens =
        {
            new EntityToken {Name = EntityName.Assembly, Value = "assembly"},
            new EntityToken {Name = EntityName.Job, Value = "job"},
            new EntityToken {Name = EntityName.Task, Value = "task"},
            new EntityToken {Name = EntityName.Part, Value = "part"},
            new EntityToken {Name = EntityName.Operation, Value = "operation"},
            new EntityToken {Name = EntityName.NCR, Value = "ncr"},
            new EntityToken {Name = EntityName.Lot, Value = "lot"},
            new EntityToken {Name = EntityName.Machine, Value = "machine"},
            new EntityToken {Name = EntityName.Location, Value = "location"},
			new EntityToken {Name = EntityName.ExternalIdentifier, Value = "externalIdentifer"},
        };

        private struct EntityToken
        {
            public EntityName Name;
            public string Value;
        }

        private static string GetToken(EntityName name)
        {
             return (from tk in Tokens
                    where tk.Name == name
                    select tk.Value).FirstOrDefault();
        }

        /// <summary>
        /// An unmatched value returns default(EntityName), which is Assembly, instead of failing.
        /// </summary>
        public static EntityName ParseToken(string value)
        {
            return (from tk in Tokens
                    where tk.Value == value
                    select tk.Name).FirstOrDefault();
        }

        public XElement ToXml()
        {
            var entityElement = new XElement(GetToken(Name));

            // An entity read with id="0" is written back without an id.
            if (Id != 0)
            {
                entityElement.Add(new XAttribute("id", Id.ToString()));
            }

            if (!string.IsNullOrEmpty(Code))
            {
                entityElement.Add(new XAttribute("code", Code));
            }

            // Properties, then child entities, then links. A reparse relies on attributes, not on
            // this order.
            foreach (var tiProperty in Properties)
            {
                entityElement.Add(new XElement(TIProperty.GetToken(tiProperty.Name), tiProperty.Value));
            }

            foreach (var tiEntity in Entities)
            {
                entityElement.Add(tiEntity.ToXml());
            }

            foreach (var tiLink in _Links)
            {
                entityElement.Add(tiLink.ToXml());
            }

            return entityElement;
        }
    }
}
