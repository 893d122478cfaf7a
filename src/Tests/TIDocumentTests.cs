/*
 * Tests TIDocument in both directions: Parse turns a tm root into nested entities, properties and
 * links; ToXml writes a model built in code; ToXml output parses back to the same XML; and Parse
 * refuses a wrong root, a newer version or a property directly under the root.
 */
using System;
using System.Xml.Linq;
using Xunit;

namespace MilaTra.Tests
{
    public class TIDocumentTests
    {
        [Fact]
        public void ParseReadsEntitiesAndProperties()
        {
            // The job holds a property, a nested part and its own link, while the lot and a second
            // link sit directly under the root.
            var doc = TIDocument.Parse(XDocument.Parse(
                "<tm version=\"0.5.0\"><job id=\"7\"><quantity>3</quantity><part code=\"P1\"><ratio>0.5</ratio></part>" +
                "<link rel=\"self\" href=\"/jobs/7\" /></job><lot id=\"9\" code=\"L9\" /><link rel=\"next\" href=\"/page/2\" /></tm>"));

            Assert.Equal(2, doc.Entities.Count);
            var job = doc.Entities[0];
            // A missing code attribute leaves Code null.
            Assert.Equal((EntityName.Job, 7, (string)null), (job.Name, job.Id, job.Code));
            var quantity = Assert.Single(job.Properties);
            Assert.Equal((PropertyName.Quantity, "3"), (quantity.Name, quantity.Value));
            var part = Assert.Single(job.Entities);
            // A missing id attribute reads as 0.
            Assert.Equal((EntityName.Part, 0, "P1"), (part.Name, part.Id, part.Code));
            var ratio = Assert.Single(part.Properties);
            Assert.Equal((PropertyName.Ratio, "0.5"), (ratio.Name, ratio.Value));
            var jobLink = Assert.Single(job.Links);
            Assert.Equal(("self", "/jobs/7"), (jobLink.Rel, jobLink.Href));
            var rootLink = Assert.Single(doc.Links);
            Assert.Equal(("next", "/page/2"), (rootLink.Rel, rootLink.Href));
            var lot = doc.Entities[1];
            Assert.Equal((EntityName.Lot, 9, "L9"), (lot.Name, lot.Id, lot.Code));
        }

        [Fact]
        public void ToXmlWritesDocumentBuiltInCode()
        {
            var doc = new TIDocument();
            var job = new TIEntity(EntityName.Job, 5, "");
            job.AddProperty(new TIProperty(PropertyName.Quantity, "2"));
            job.AddReference(new TIEntity(EntityName.Part, 0, "P1"));
            doc.AddReference(job);

            // The empty code and zero id are left out of the output, so the job has no code
            // attribute and the part has no id, and the root gets version 0.5.0.
            Assert.Equal("<tm version=\"0.5.0\"><job id=\"5\"><quantity>2</quantity><part code=\"P1\" /></job></tm>",
                doc.ToXml().ToString(SaveOptions.DisableFormatting));
        }

        [Fact]
        public void ParseReadsBackWhatToXmlWrote()
        {
            var doc = new TIDocument();
            var job = new TIEntity(EntityName.Job, 5, "J5");
            job.AddProperty(new TIProperty(PropertyName.Ratio, "0.25"));
            job.AddReference(new TIEntity(EntityName.Lot, "L1"));
            job.AddLink(new TILink("self", "/jobs/5"));
            doc.AddReference(job);
            var written = doc.ToXml();

            // Comparing the serialized strings checks that properties, nested entities and links
            // come back in the same order.
            Assert.Equal(written.ToString(), TIDocument.Parse(written).ToXml().ToString());
        }

        [Fact]
        public void ParseRefusesWrongRootNewerVersionAndRootProperty()
        {
            Assert.Throws<ArgumentException>(() => TIDocument.Parse(XDocument.Parse("<manifest version=\"0.5.0\" />")));
            // 0.6.0 is newer than the 0.5.0 that ToXml writes, so it is refused.
            Assert.Throws<ArgumentException>(() => TIDocument.Parse(XDocument.Parse("<tm version=\"0.6.0\" />")));
            // A property directly under the root fails with a different exception type than the
            // root-name and version checks.
            Assert.Throws<InvalidOperationException>(() =>
                TIDocument.Parse(XDocument.Parse("<tm version=\"0.5.0\"><quantity>1</quantity></tm>")));
        }
    }
}
