/*
 * Reply type for file service calls, read from a file-reference element. The content type is an
 * attribute and Location is an element of the same name, followed by the status fields. The status
 * defaults to 200, and ValidationErrors stays null unless the reply supplies it.
 */
namespace PromoNet {
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "file-reference")]
    public class FileRef: IServiceResponse {
        [XmlAttribute(AttributeName = "content-type")]
        public string ContentType { get; set; }
        public string Location { get; set; }

        [XmlElement(ElementName = "status-code")]
        public int StatusCode { get; set; }

        [XmlElement(ElementName = "error-message")]
        public string ErrorMessage { get; set; }
        
        [XmlArray(ElementName = "validation-errors")]
        [XmlArrayItem(ElementName = "error")]
        public ValidationErrorList ValidationErrors { get; set; }

        public FileRef() {
            StatusCode = 200;
        }
    }
}
