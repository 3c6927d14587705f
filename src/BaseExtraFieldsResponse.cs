/*
 * Abstract base that gives derived response types one shared XML mapping for extra fields, a
 * status code, an error message and validation errors, so each subclass reads and writes these
 * under the same element names.
 */
namespace PromoNet {
    using System.Xml.Serialization;

    public abstract class BaseExtraFieldsResponse : IServiceResponse {
        [XmlArray(ElementName = "extra-fields")]
        [XmlArrayItem(ElementName = "field")]
        public ExtraFieldList ExtraFields { get; set; }

        [XmlElement(ElementName = "status-code")]
        public int StatusCode { get; set; }

        [XmlElement(ElementName = "error-message")]
        public string ErrorMessage { get; set; }
        
        [XmlArrayItem(ElementName = "error")]
        [XmlArray(ElementName = "validation-errors")]
        public ValidationErrorList ValidationErrors { get; set; }
    }
}
