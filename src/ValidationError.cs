/*
 * XML mapping of one validation error, with the field name as an attribute and the message as a
 * child element, and of the list type that the response classes expose under validation-errors.
 */
namespace PromoNet {
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "", ElementName = "error")]
    public class ValidationError {
        [XmlAttribute(AttributeName = "name")]
        public string FieldName { get; set; }

        [XmlElement(ElementName = "message")]
        public string ErrorMessage { get; set; }
    }

    [XmlRoot(Namespace = "", ElementName = "validation-errors")]
    public class ValidationErrorList: List<ValidationError> {}
}
