/*
 * Builds and reads the XML shape used by the JsonReaderWriterFactory reader and writer. The root
 * element is "root", array entries are "item", and every element carries a "type" attribute naming
 * its JSON type. A property name that is not a valid XML NCName is stored on an a:item element,
 * with the real name kept in an "item" attribute. Both XElement and XStreamingElement factories
 * share CreateContents and the generic CreatePropertyElement. The CreateJsonString and WriteTo
 * methods turn a tree into JSON text through the JSON XmlWriter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Runtime.Serialization.Json;

namespace Codeplex.Data
{
    internal static class JsonXmlUtils
    {
        private readonly static XName ROOT_NAME = XNamespace.None + "root";
        private readonly static XName ITEM_NAME = XNamespace.None + "item";
        /// <summary>
        /// The namespace URI is the string "item", so A_ITEM_NAME is item in namespace item; it is
        /// distinct from the plain ITEM_NAME that array entries use.
        /// </summary>
        private readonly static XNamespace A_ITEM_NAMESPACE = XNamespace.Get(ITEM_NAME.LocalName);
        private readonly static XName A_ITEM_NAME = A_ITEM_NAMESPACE + ITEM_NAME.LocalName;
        private readonly static XName TYPE_ATTRIBUTE = XNamespace.None + "type";

        public static bool IsValidNCName(string name)
        {
            // Null or empty names are rejected. Otherwise the first character must be a valid
            // NCName start character and every character a valid NCName character, so "abc" and
            // "a-b" pass, while "1abc" and "a b" fail and need the a:item form.
            return string.IsNullOrEmpty(name) ? false : XmlConvert.IsStartNCNameChar(name[0]) && name.All(XmlConvert.IsNCNameChar);
        }

        public static bool IsRootElement(XElement element)
        {
            return element.Name == ROOT_NAME;
        }

        public static XStreamingElement CreateRootStreamingElement(JsonType type, params object[] content)
        {
            return new XStreamingElement(ROOT_NAME, CreateContents(type, content));
        }

        public static XStreamingElement CreatePropertyStreamingElement(string name, JsonType type, params object[] content)
        {
            return CreatePropertyElement(name, type, content, (xName, xContent) => new XStreamingElement(xName, xContent));
        }

        public static XStreamingElement CreateItemStreamingElement(JsonType type, params object[] content)
        {
            return new XStreamingElement(ITEM_NAME, CreateContents(type, content));
        }

        public static XElement CreateRootElement(JsonType type, params object[] content)
        {
            return new XElement(ROOT_NAME, CreateContents(type, content));
        }

        public static XElement CreateItemElement(JsonType type, params object[] content)
        {
            return new XElement(ITEM_NAME, CreateContents(type, content));
        }

        public static XElement CreatePropertyElement(string name, JsonType type, params object[] content)
        {
            return CreatePropertyElement(name, type, content, (xName, xContent) => new XElement(xName, xContent));
        }

        // get type attribute

        public static JsonType GetTypeAttr(XElement element)
        {
            // A missing type attribute passes null to ParseValue, which throws
            // ArgumentNullException.
            return JsonTypeExtensions.ParseValue(element.Attribute(TYPE_ATTRIBUTE)?.Value);
        }

        // set type attribute

        public static void SetTypeAttr(XElement element, JsonType type)
        {
            element.SetAttributeValue(TYPE_ATTRIBUTE, type.ToValue());
        }

        // create type attribute

        public static XAttribute CreateTypeAttr(JsonType type)
        {
            return new XAttribute(TYPE_ATTRIBUTE, type.ToValue());
        }

        public static string GetPropertyName(XElement element)
        {
            var name = element.Name;
            // Escaped properties take their name from the item attribute; ordinary properties use
            // the element's local name.
            if (name == A_ITEM_NAME)
            {
                return element.Attribute(ITEM_NAME).Value;
            }
            return name.LocalName;
        }

        // get property element

        public static XElement GetPropertyElement(XElement element, string name)
        {
            if (name == null) return null;

            // Names that cannot be element names are found by scanning a:item children for a
            // matching item attribute. The first match wins, and null is returned if there is
            // none.
            if (!IsValidNCName(name))
            {
                return element.Elements(A_ITEM_NAME)
                    .Select(x => x.Attribute(ITEM_NAME))
                        .Where(x => x != null && x.Value == name)
                            .Select(x => x.Parent).FirstOrDefault();
            }

            return element.Element(XNamespace.None + name);
        }

        // get item element

        public static XElement GetItemElement(XElement element, int index)
        {
            // Indexes over all child elements; an index that is negative or past the end gives
            // null.
            return element.Elements().ElementAtOrDefault(index);
        }

        // create contents for wrapper functions

        private static object[] CreateContents(JsonType type, object[] content)
        {
            // The type attribute is always placed before the caller's content.
            return Enumerable.Repeat(CreateTypeAttr(type), 1).Concat(content).ToArray();
        }

        private static T CreatePropertyElement<T>(string name, JsonType type, object[] content, Func<XName, object[], T> factory)
        {
            XName xName;
            var xContent = new List<object>();

            if (!IsValidNCName(name))
            {
                xName = A_ITEM_NAME;
                // Declares the prefix "a" for the item namespace so the written element appears as
                // a:item.
                xContent.Add(new XAttribute(XNamespace.Xmlns + "a", A_ITEM_NAMESPACE.NamespaceName));
                xContent.Add(new XAttribute(ITEM_NAME, name));
            }
            else
            {
                xName = XNamespace.None + name;
            }
            xContent.Add(CreateTypeAttr(type));

            // 型によっては content だけで1要素
            if (type != JsonType.Null && content != null && content.Length != 0)
            {
                // Null-typed properties never get child content, even when content is passed, so
                // their element stays empty.
                xContent.AddRange(content);
            }

            return factory(xName, xContent.ToArray());
        }

        public static XElement Normalize(XElement element)
        {
            // Clears the content of every descendant typed null; the element passed in is not
            // itself checked. A descendant without a type attribute makes GetTypeAttr throw.
            foreach (var child in element.Descendants().Where(x => GetTypeAttr(x) == JsonType.Null))
            {
                child.RemoveNodes();
            }
            return element;
        }

        public static string CreateJsonString(XStreamingElement element)
        {
            return CreateJsonString(element.WriteTo);
        }

        public static string CreateJsonString(XElement element)
        {
            return CreateJsonString(element.WriteTo);
        }

        public static string CreateJsonString(Action<XmlWriter> writeTo)
        {
            // The same Unicode encoding is used to write and to decode, so the bytes in the stream
            // round-trip to the returned string.
            var encoding = Encoding.Unicode;
            using (var stream = new MemoryStream())
            {
                WriteTo(stream, encoding, writeTo);
                stream.Flush();
                return encoding.GetString(stream.ToArray());
            }
        }

        public static void WriteTo(Stream stream, Encoding encoding, Action<XmlWriter> writeTo)
        {
            // The writer is flushed and then disposed before the caller reads the stream.
            using (var writer = JsonReaderWriterFactory.CreateJsonWriter(stream, encoding))
            {
                writeTo(writer);
                writer.Flush();
            }
        }
    }
}
