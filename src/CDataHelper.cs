/*
 * Wraps text in a CDATA section of a standalone element and reads it back. Create encodes the text
 * with XmlConvert.EncodeLocalName and Decode reverses this with DecodeName, so the two work only
 * as a pair.
 */
namespace PromoNet {
    using System.Xml;
    using System;
    
    class CDataHelper {
        public XmlElement Create(String name, String content) {
            XmlDocument document = new XmlDocument();

            XmlElement element = document.CreateElement(name);
            XmlCDataSection cdata = document.CreateCDataSection(XmlConvert.EncodeLocalName(content));
            element.AppendChild(cdata);

            return element;
        }

        public string Decode(XmlElement node) {
            return XmlConvert.DecodeName(node.InnerText);
        }
    }
}
