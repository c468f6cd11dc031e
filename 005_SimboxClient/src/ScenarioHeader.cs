/*
 * Holds the header fields of a scenario file and converts them to and from the single simstore XML
 * element. fromXml scans the whole document and fills the fields from the simstore element, and
 * toXml writes them back with the same attribute names.
 */
using System;
using System.Xml;

namespace Simbox.Scenario
{
    /// <summary>
    /// The header of a SimStore scenario: the encrypted "simstore.xml.cy8" entry of the scenario zip,
    /// one element &lt;simstore guid="..." revision="..." practice="..." tweakable="..." tweaked="..."
    /// comment="..."/&gt;.
    /// </summary>
    public class ScenarioHeader
    {
        public Guid guid;
        public int revision;
        public bool practice;
        public bool tweakable;
        public bool tweaked;
        public string comment = "";

        public void fromXml(XmlReader reader)
        {
            bool found = false;
            while (reader.Read())
            {
                // The reader is read to the end, so when there are several simstore elements the
                // last one wins.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "simstore")
                {
                    // A missing guid attribute makes new Guid(null) throw ArgumentNullException,
                    // and a malformed one throws FormatException; a missing revision gives 0 and
                    // missing flags give false.
                    guid = new Guid(reader.GetAttribute("guid"));
                    revision = Convert.ToInt32(reader.GetAttribute("revision") ?? "0");
                    practice = reader.GetAttribute("practice") == "true";
                    tweakable = reader.GetAttribute("tweakable") == "true";
                    tweaked = reader.GetAttribute("tweaked") == "true";
                    comment = reader.GetAttribute("comment") ?? "";
                    found = true;
                }
            }
            // Reaching the end without a simstore element rejects the header.
            if (!found)
                throw new Simbox.Client.Return.CorruptedData();
        }

        public void toXml(XmlWriter writer)
        {
            writer.WriteStartElement("simstore");
            // Guid.ToString() writes the hyphenated form, which new Guid parses back in fromXml.
            writer.WriteAttributeString("guid", guid.ToString());
            writer.WriteAttributeString("revision", revision.ToString());
            writer.WriteAttributeString("practice", practice ? "true" : "false");
            writer.WriteAttributeString("tweakable", tweakable ? "true" : "false");
            writer.WriteAttributeString("tweaked", tweaked ? "true" : "false");
            writer.WriteAttributeString("comment", comment ?? "");
            writer.WriteEndElement();
        }
    }
}
