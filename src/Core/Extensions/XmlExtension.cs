/*
 * XML helpers that append child elements and find nodes by name, and that parse node or attribute
 * text into numbers, with a default for missing input. FindChild checks all direct children first,
 * then searches each child's subtree in turn. The numeric and value helpers build on FindChild.
 */
using System.Xml;

namespace Core.Extensions
{
    public static class XmlExtension
    {
        public static XmlElement AddChildElement(this XmlElement parent, string childName, string childValue = null, string namespaceUri = null)
        {
            var doc = parent.OwnerDocument;
            // If no namespace is given, null or empty, the new element takes the document
            // element's namespace rather than none.
            if (String.IsNullOrEmpty(namespaceUri))
            {
                namespaceUri = doc.DocumentElement.NamespaceURI;
            }
            var node = doc.CreateElement(childName, namespaceUri);
            if (childValue != null)
            {
                node.InnerText = childValue;
            }
            parent.AppendChild(node);
            return node;
        }

        /// <summary>
        /// A null element returns the default; a missing attribute reads as an empty string before
        /// conversion.
        /// </summary>
        public static T AttributeToNumber<T>(this XmlElement element, string attributeName, T defaultValue = default) =>
            element == null ? defaultValue : element.GetAttribute(attributeName).ToNumber(defaultValue);

        public static T ChildNodeToNumber<T>(this XmlNode parent, string childName,
            StringComparison comparison = StringComparison.OrdinalIgnoreCase, T defaultValue = default)
        {
            T result = defaultValue;
            var child = parent.FindChild(childName, comparison);
            if (child != null)
            {
                result = child.InnerText.ToNumber(defaultValue);
            }
            return result;
        }

        public static XmlNode FindChild(this XmlNode parent, string name, StringComparison comparison = StringComparison.OrdinalIgnoreCase)
        {
            XmlNode result = null;
            // A direct child always wins over any deeper match; only if none of them matches does
            // the search go down into each child in turn, so an earlier child's subtree wins over
            // a later one.
            parent.ChildNodes.Enum(child =>
            {
                // ChildNodes also holds text and comment nodes, which are compared by their node
                // names.
                var node = (XmlNode)child;
                if (String.Equals(node.Name, name, comparison))
                {
                    result = node;
                    return false;
                }
                return true;
            });
            if (result == null)
            {
                parent.ChildNodes.Enum(child =>
                {
                    var node = (XmlNode)child;
                    result = node.FindChild(name, comparison);
                    if (result != null)
                    {
                        return false;
                    }
                    return true;
                });
            }
            return result;
        }

        /// <summary>
        /// This returns null both when nothing matches and when the match is not an element.
        /// </summary>
        public static XmlElement FindChildElement(this XmlNode parent, string name, StringComparison comparison = StringComparison.OrdinalIgnoreCase) =>
            parent.FindChild(name, comparison) as XmlElement;

        /// <summary>
        /// InnerText joins the text of every node under the match.
        /// </summary>
        public static string FindChildValue(this XmlElement parent, string name, StringComparison comparison = StringComparison.OrdinalIgnoreCase) =>
            parent.FindChild(name, comparison)?.InnerText;

        public static T NodeToNumber<T>(this XmlNode node, T defaultValue = default) =>
            node == null ? defaultValue : node.InnerText.ToNumber(defaultValue);
    }
}
