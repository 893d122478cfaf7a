/*
 * Immutable rel/href pair, read from and written back as a "link" element with two attributes.
 */
using System.Xml.Linq;

namespace MilaTra
{
    public class TILink
    {
        private readonly string _Rel;
        private readonly string _Href;

        public TILink(string rel, string href)
        {
            _Rel = rel;
            _Href = href;
        }

        public string Rel
        {
            get { return _Rel; }
        }

        public string Href
        {
            get { return _Href; }
        }

        /// <summary>
        /// A null Rel or Href makes the XAttribute constructor throw.
        /// </summary>
        public XElement ToXml()
        {
            var linkElement = new XElement("link");
            linkElement.Add(new XAttribute("rel", Rel));
            linkElement.Add(new XAttribute("href", Href));
            return linkElement;
        }
    }
}
