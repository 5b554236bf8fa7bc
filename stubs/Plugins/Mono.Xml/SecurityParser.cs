// Stand-in for Mono.Xml.SecurityParser: LoadXml parses with System.Xml and ToXml gives the document as a
// System.Security.SecurityElement tree (tag, attributes, text, child elements).
using System.Security;
using System.Text;
using System.Xml;

namespace Mono.Xml
{
    public class SecurityParser
    {
        SecurityElement root;

        public void LoadXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            root = ToElement(doc.DocumentElement);
        }

        public SecurityElement ToXml()
        {
            return root;
        }

        // SecurityElement keeps text and attribute values escaped and unescapes them when read.
        static SecurityElement ToElement(XmlElement node)
        {
            SecurityElement element = new SecurityElement(node.Name);
            foreach (XmlAttribute attribute in node.Attributes)
            {
                element.AddAttribute(attribute.Name, SecurityElement.Escape(attribute.Value));
            }

            StringBuilder text = null;
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child is XmlElement)
                {
                    element.AddChild(ToElement((XmlElement)child));
                }
                else if (child is XmlText || child is XmlCDataSection || child is XmlSignificantWhitespace)
                {
                    if (text == null)
                    {
                        text = new StringBuilder();
                    }
                    text.Append(child.Value);
                }
            }
            if (text != null)
            {
                element.Text = SecurityElement.Escape(text.ToString());
            }
            return element;
        }
    }
}
