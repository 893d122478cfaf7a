/*
 * Reads and writes an XML document whose root is a "tm" element with a version attribute. Parse
 * checks that version, then walks the element tree recursively. Each child goes into the current
 * container as an entity, a link or a property, and each entity becomes the container for its own
 * children. ToXml rebuilds the tree from the stored entities and links. The document itself takes
 * entities and links but rejects properties.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace MilaTra
{
	public class TIDocument : IReferenceContainer
	{
		private readonly List<TIEntity> _Entities = new List<TIEntity>();
		private readonly List<TILink> _Links = new List<TILink>();

		public List<TIEntity> Entities
		{
			get { return _Entities; }
		}

		public List<TILink> Links
		{
			get { return _Links; }
		}

		/// <summary>
		/// Highest version Parse accepts and the one ToXml always writes, so a file marked 0.4
		/// parses and one marked 0.6 is rejected.
		/// </summary>
		private static readonly Version _Version = new Version(0, 5, 0);

		public void AddReference(TIEntity entity)
		{
			_Entities.Add(entity);
		}

		public void AddLink(TILink link)
		{
			_Links.Add(link);
		}


		/// <summary>
		/// Properties belong only inside an entity, so a property element directly under "tm" makes
		/// Parse fail here.
		/// </summary>
		public void AddProperty(TIProperty property)
		{
			throw new InvalidOperationException("Cannot add properties to the root element.");
		}
		
		public static TIDocument Parse(XDocument xDoc)
		{
			var doc = new TIDocument();
			var manifest = xDoc.Element("tm");

			if(manifest == null)
			{
				throw new ArgumentException("Document root should have a tm element");
			}

			// The version attribute must be present, with at least major.minor, such as "0.5".
			var version = Version.Parse(manifest.Attribute("version").Value);

			if(version > _Version)
			{
				throw new ArgumentException("Document has a higher version than this parser can process");
			}

			ParseChildElements(manifest, doc);
			
			return doc;
		}

		public XDocument ToXml()
		{
			XDocument xDoc = new XDocument();
			var manifestElement = new XElement("tm", new XAttribute("version", _Version));
			xDoc.Add(manifestElement);

			// Entities are written before links, so input that mixed them comes back regrouped.
			foreach (var tiEntity in Entities)
			{
				manifestElement.Add(tiEntity.ToXml());
			}

			foreach (var tiLink in _Links)
			{
				manifestElement.Add(tiLink.ToXml());
			}

			return xDoc;
		}

		private static void ParseChildElements(XElement parentElement, IReferenceContainer parent)
		{
			foreach (var element in parentElement.Elements())
			{
				var idAttribute = element.Attribute("id");
				var codeAttribute = element.Attribute("code");

				// This test runs before the name check, so any element with id or code becomes an
				// entity, even one named "link".
				if (idAttribute != null || codeAttribute != null)
				{
                    TIEntity entity;
                    if (idAttribute == null)
                    {
                        entity = new TIEntity(TIEntity.ParseToken(element.Name.LocalName), codeAttribute.Value);
                        parent.AddReference(entity);
                    }
                    else if (codeAttribute == null)
                    {
                        entity = new TIEntity(TIEntity.ParseToken(element.Name.LocalName), int.Parse(idAttribute.Value));
                        parent.AddReference(entity);
                    }
                    else
                    {
                        entity = new TIEntity(TIEntity.ParseToken(element.Name.LocalName), int.Parse(idAttribute.Value),
                                              codeAttribute.Value);
                        parent.AddReference(entity);
                    }
                    // The new entity is the container here, so nested elements attach to it rather
                    // than to parent.
                    ParseChildElements(element, entity);
				}
				else if (element.Name.LocalName == "link")
				{
					parent.AddLink(new TILink(element.Attribute("rel").Value, element.Attribute("href").Value));
				}
				else
				{
					parent.AddProperty(new TIProperty(TIProperty.ParseToken(element.Name.LocalName), element.Value));
				}
			}
		}
	}
}
