/*
 * Lets XmlSerializer write and read the dictionary by handling the entries itself. WriteXml writes
 * only the item elements, because the owner's serializer writes the wrapping element around them.
 * ReadXml reads that wrapper too: it reads item elements until the next content is no longer an
 * element, then reads the closing tag. Both methods must use the same element names and order.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ZenvoRix.InstallKey.Common
{
    /// <summary>
    /// A dictionary that XmlSerializer can write and read: each entry is an item element holding
    /// its key and its value, each written by the serializer of its declared type (an object value
    /// keeps its runtime type in xsi:type).
    /// </summary>
    public class XmlDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
            // The empty flag is read before Read() moves past the wrapper; an empty wrapper has no
            // end tag to consume.
            bool empty = reader.IsEmptyElement;
            reader.Read();
            if (empty)
                return;
            // MoveToContent skips whitespace, so the loop stops at the wrapper's end tag.
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.ReadStartElement("item");
                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadEndElement();
                // A key that repeats in the XML makes Add throw ArgumentException.
                Add(key, value);
            }
            // Leaves the caller's reader positioned just after this element.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
            foreach (KeyValuePair<TKey, TValue> entry in this)
            {
                writer.WriteStartElement("item");
                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, entry.Key);
                writer.WriteEndElement();
                writer.WriteStartElement("value");
                valueSerializer.Serialize(writer, entry.Value);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
    }
}
