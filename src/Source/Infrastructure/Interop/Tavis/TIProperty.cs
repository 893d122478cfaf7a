/*
 * Maps property names to their XML element tokens and holds one named string value. Both lookups
 * scan the fixed token table.
 */
using System.Linq;

namespace MilaTra
{
    public enum PropertyName
    {
        Quantity,
        Ratio
    }

    public class TIProperty
    {
        private readonly PropertyName _Name;
        private readonly string _Value;

        public TIProperty(PropertyName name, string value)
        {
            _Name = name;
            _Value = value;
        }

        public PropertyName Name
        {
            get { return _Name; }
        }

        public string Value
        {
            get { return _Value; }
        }

        /// <summary>
        /// Each name has exactly one token, so lookups are one-to-one for the listed entries.
        /// </summary>
        private static readonly PropertyToken[] Tokens =
        {
            new PropertyToken {Name = PropertyName.Quantity, Value = "quantity"},
            new PropertyToken {Name = PropertyName.Ratio, Value = "ratio"},
        };

        private struct PropertyToken
        {
            public PropertyName Name;
            public string Value;
        }

        /// <summary>
        /// Returns null for a name with no table entry.
        /// </summary>
        public static string GetToken(PropertyName name)
        {
            return (from tk in Tokens
                    where tk.Name == name
                    select tk.Value).FirstOrDefault();
        }

        /// <summary>
        /// An unknown token such as "price" yields default(PropertyName), which is Quantity, rather
        /// than an error.
        /// </summary>
        public static PropertyName ParseToken(string value)
        {
            return (from tk in Tokens
                    where tk.Value == value
                    select tk.Name).FirstOrDefault();
        }
    }
}
