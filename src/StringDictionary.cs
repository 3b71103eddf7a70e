/*
 * Serializes a string-keyed dictionary as a dictionary element holding item elements, each with a
 * key element and a value element whose content the value type writes itself. Reading accepts the
 * self-closed form and calls ReadXml on a freshly made value for each item.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;

namespace DockingFrames {
    public class StringDictionary<V> : Dictionary<string, V>, IXmlSerializable where V : IXmlSerializable, new() {
        #region IXmlSerializable Members

        public XmlSchema GetSchema() {
            return null;
        }

        public void ReadXml(XmlReader reader) {
            // An empty dictionary is written as a self-closed element, which has no end to read.
            reader.MoveToContent();
            bool empty = reader.IsEmptyElement;
            reader.ReadStartElement("dictionary");
            if (empty) return;
            while (reader.MoveToContent() != XmlNodeType.EndElement) {
                reader.ReadStartElement("item");
                string key = reader.ReadElementString("key");

                V value = new V();
                // The value reads its own value element, as under the XML serializer.
                value.ReadXml(reader);

                // The indexer lets a repeated key replace the earlier value rather than throwing,
                // as Add would.
                this[key] = value;
                
                reader.ReadEndElement(); // item
            }
            reader.ReadEndElement(); // dictionary
        }

        public void WriteXml(XmlWriter writer) {
            writer.WriteStartElement("dictionary");
            foreach(KeyValuePair<string,V> kvp in this) {
                writer.WriteStartElement("item");
                writer.WriteElementString("key", kvp.Key);
                // The wrapper is written here, while the value writes only its content, matching a
                // value whose ReadXml reads its own wrapper.
                writer.WriteStartElement("value");
                kvp.Value.WriteXml(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        #endregion
    }
}
