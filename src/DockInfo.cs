/*
 * Holds where one frame was last placed: the Guid of the docking area it sat in, or null when it
 * floated, and its point in that area's client space or on screen. It reads and writes itself as a
 * dockguid and a location child element.
 */
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.Drawing;

namespace DockingFrames {
    public class DockInfo : IXmlSerializable {
        public DockInfo() {
            DockGuid = null;
            Location = new Point();
        }

        public string DockGuid;
        public Point Location;

        #region IXmlSerializable Members

        public XmlSchema GetSchema() {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader) {
            // The reader stands on the element that wraps this place; it is read to its end.
            reader.ReadStartElement();
            DockGuid = reader.ReadElementString("dockguid");
            // The point goes through PointConverter with the invariant culture, so a layout saved
            // under one locale reads back under another.
            Location = (Point)new PointConverter().ConvertFromInvariantString(reader.ReadElementString("location"));
            reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer) {
            writer.WriteElementString("dockguid", DockGuid);
            writer.WriteElementString("location", new PointConverter().ConvertToInvariantString(Location));
        }

        #endregion
    }
}
