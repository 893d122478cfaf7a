/*
 * Loads the XML file named by the first argument as a TIDocument, then prints its top-level entity
 * and link counts and its re-serialized XML.
 */
using System;
using System.Xml.Linq;

namespace MilaTra
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            TIDocument doc;
            try
            {
                doc = TIDocument.Parse(XDocument.Load(args[0]));
            }
            catch (ArgumentException e)
            {
                // An ArgumentException, such as Parse refusing the root or version, prints its
                // message and ends with exit code 1.
                Console.WriteLine(e.Message);
                return 1;
            }
            Console.WriteLine("{0} entities, {1} links", doc.Entities.Count, doc.Links.Count);
            Console.WriteLine(doc.ToXml());
            return 0;
        }
    }
}
