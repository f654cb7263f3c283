using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace FendeVel.Unity.Serializer
{
    /// <summary>
    /// A dictionary that the XML serializer can write and read (as settings do): each entry is an
    /// &lt;item&gt; with a &lt;key&gt; and a &lt;value&gt;.
    /// </summary>
    [Serializable]
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        /// <summary>
        /// The XML serializer needs a public parameterless constructor.
        /// </summary>
        public SerializableDictionary() { }

        /// <summary>
        /// Lets binary serialization rebuild the Dictionary base, which implements ISerializable.
        /// </summary>
        protected SerializableDictionary(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// IXmlSerializable implementations return null here.
        /// </summary>
        public XmlSchema GetSchema() { return null; }

        public void ReadXml(XmlReader reader)
        {
            var keySerializer = new XmlSerializer(typeof(TKey));
            var valueSerializer = new XmlSerializer(typeof(TValue));
            // IsEmptyElement must be read before Read. "<dictionary/>" has no end element, and
            // reading on would consume the following node.
            bool empty = reader.IsEmptyElement;
            reader.Read();
            if (empty)
                return;
            while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
            {
                // Skips whitespace and comments between items.
                if (reader.NodeType != XmlNodeType.Element)
                {
                    reader.Read();
                    continue;
                }
                reader.ReadStartElement("item");
                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();
                // The indexer is used, so a duplicate key keeps its last value instead of
                // throwing.
                this[key] = value;
                reader.ReadEndElement();
                // Skips whitespace so the loop test sees the next item or the end element.
                reader.MoveToContent();
            }
            // Consumes the closing element so the caller's reader stands after the dictionary.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            var keySerializer = new XmlSerializer(typeof(TKey));
            var valueSerializer = new XmlSerializer(typeof(TValue));
            // Only the items are written. The outer element is written by the caller.
            foreach (var pair in this)
            {
                writer.WriteStartElement("item");
                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, pair.Key);
                writer.WriteEndElement();
                writer.WriteStartElement("value");
                valueSerializer.Serialize(writer, pair.Value);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
    }
}
