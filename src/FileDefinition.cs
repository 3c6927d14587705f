/*
 * XML body for file uploads. The location parts and the file name are child elements and the
 * overwrite flag is an attribute. The content is a CDataString under data, which FileServiceHelper
 * fills with base64 text.
 */
namespace PromoNet {
    using System;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "file")]
    public class FileDefinition {
        [XmlElement(ElementName = "site")]
        public string Site { get; set; }

        [XmlElement(ElementName = "application")]
        public string Application { get; set; }

        [XmlElement(ElementName = "subdir")]
        public string Subdir { get; set; }

        [XmlElement(ElementName = "filename")]
        public string Filename { get; set; }

        [XmlAttribute(AttributeName = "overwrite")]
        public bool Overwrite { get; set; }
        
        [XmlElement(ElementName = "data", Type = typeof(CDataString))]
        public CDataString FileData { get; set; }
    }
}
