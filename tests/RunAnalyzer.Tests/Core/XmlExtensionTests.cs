/*
 * Checks the XmlNode extensions on a document with a default namespace: lookups that ignore case
 * unless told otherwise and take direct children before deeper matches, number parsing that falls
 * back to defaults, and adding a child in the parent's namespace.
 */
using System.Xml;
using Core.Extensions;

namespace RunAnalyzer.Tests.CoreTests
{
    public class XmlExtensionTests
    {
        [Fact]
        public void LookupsPreferDirectChildrenAndFallBackToDefaults()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<root xmlns='urn:t'><a><b>7</b><x><d>deep</d></x></a><b>3</b><c n='12' bad='x'/></root>");
            var root = doc.DocumentElement;

            // The root's own b (3) is found before a's nested b (7), and "B" matches it by default
            // but not under an ordinal comparison.
            Assert.Equal("3", root.FindChild("B").InnerText);
            Assert.Null(root.FindChild("B", StringComparison.Ordinal));
            // d lies two levels down, so the value lookup also searches deeper.
            Assert.Equal("deep", root.FindChildValue("d"));
            Assert.Null(root.FindChildValue("missing"));

            Assert.Equal(3, root.ChildNodeToNumber<ushort>("b"));
            Assert.Equal(2.5, root.ChildNodeToNumber("missing", defaultValue: 2.5));
            // c has no text, so the default comes back.
            Assert.Equal(2.5, root.ChildNodeToNumber("c", defaultValue: 2.5));
            var c = root.FindChildElement("c");
            Assert.Equal(12, c.AttributeToNumber<ushort>("n"));
            // Both an unparsable attribute and a null element give the default, 5.
            Assert.Equal(5, c.AttributeToNumber("bad", (ushort)5));
            Assert.Equal(5, ((XmlElement)null).AttributeToNumber("n", (ushort)5));
            Assert.Equal(7.0, root.FindChild("a").FindChild("b").NodeToNumber(0.0));

            var added = root.AddChildElement("e", "1.5");
            Assert.Equal("urn:t", added.NamespaceURI);
            Assert.Equal("<e xmlns=\"urn:t\">1.5</e>", added.OuterXml);
            // The new element takes the parent's namespace, so no empty xmlns appears anywhere.
            Assert.DoesNotContain("xmlns=\"\"", doc.OuterXml);
        }
    }
}
