/*
 * Loads one XML document from a string or a file and answers simple lookups on it: an Event under
 * Action matched by an attribute value, an attribute of the root element, or the text of the first
 * element with a given tag. Each parse replaces the stored document, and the lookups read whatever
 * was loaded last. sGet hands out one lazily created shared instance, but the public constructor
 * also allows separate ones. XmlResolver is set to null before loading, so external resources are
 * not resolved.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.XPath;


namespace ManagedXML
{
    public class ManagedXMLParser
    {
        private XmlDocument document;
        private static ManagedXMLParser sThis = null;

        public static ManagedXMLParser sGet()
        {
            if (sThis == null)
            {
                sThis = new ManagedXMLParser();
            }

            return sThis;
        }

        public ManagedXMLParser()
        {
        } 

        public bool parseFromString(string xmlString)
        {
            // The new document is assigned before loading, so if LoadXml throws, the field holds
            // this empty document rather than the previous one.
            document = new XmlDocument();
            document.XmlResolver = null;
            try
            {
                document.LoadXml(xmlString);
            }
            catch (XmlException xmlEx)
            {
                return false;
            }
            return true;
        }

        public bool parseFromFile(string xmlFileName)
        {
            // An empty name returns false and keeps the current document. Only XmlException is
            // caught, so I/O errors such as a missing file reach the caller.
            if (xmlFileName.Length == 0)
            {
                return false;
            }

            document = new XmlDocument();
            document.XmlResolver = null;
            try
            {
                document.Load(xmlFileName);
            }
            catch (XmlException xmlEx)
            {
                return false;
            }
            return true;
        }

        public string getElementWithAttributeValue(string namedAttribute, string tag)
        {
            // Example: namedAttribute "id" and tag "7" give //Action/Event[@id="7"]. A tag that
            // contains a double quote makes the expression invalid, and the XPathException handler
            // then returns an empty string.
            string xPath = "//Action/Event[@" + namedAttribute + "=\"" + tag + "\"]";
            try
            {
                XmlNode selectedNode = document.SelectSingleNode(xPath);
                if (null != selectedNode)
                {
                    return selectedNode.OuterXml;
                }
                else
                {
                    return "";
                }
            }
            catch (XPathException pathEx)
            {
                return "";
            }
        }

        public string getAttribute(string namedAttribute)
        {
            // Only the root element's attributes are searched; a missing attribute gives an empty
            // string.
            XmlAttribute fetchedAttribute = document.DocumentElement.Attributes[namedAttribute];
            if (null != fetchedAttribute)
            {
                return fetchedAttribute.Value;
            }
            else
            {
                return "";
            }
        }

        public string getElement(string namedElement)
        {
            XmlNodeList elementList = document.GetElementsByTagName(namedElement);
            // GetElementsByTagName returns matches in document order, so Item(0) is the first one;
            // its InnerText joins the text of all its descendants.
            if (0 < elementList.Count)
            {
                return elementList.Item(0).InnerText;
            }
            else
            {
                return "";
            }
        }
    }
}
