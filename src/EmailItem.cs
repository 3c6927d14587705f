/*
 * XML mapping of an email message for the email service, also used for its reply. Body skips
 * normal serialization: BodyElement wraps it in a CDATA body element through CDataHelper, and the
 * setter decodes incoming CDATA back into Body. The constructor sets the status to 200 and starts
 * an empty validation-error list.
 */
namespace PromoNet {
    using System;
    using System.Xml;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "email")]
    public class EmailItem : IServiceResponse {
        [XmlAttribute(AttributeName = "id")]
        public int EmailId { get; set; }

        [XmlAttribute(AttributeName = "promo-id")]
        public int PromoId { get; set; }

        [XmlElement(ElementName = "campaign")]
        public string Campaign { get; set; }

        [XmlElement(ElementName = "to")]
        public string To { get; set; }

        [XmlElement(ElementName = "from")]
        public string From { get; set; }

        [XmlElement(ElementName = "subject")]
        public string Subject { get; set; }

        [XmlIgnore]
        public string Body { get; set; }

        /// <summary>
        /// Because Name is "body", only body elements are captured here when reading. The getter
        /// builds a fresh element on every call, so any change must go through Body.
        /// </summary>
        [XmlAnyElement(Name = "body")]
        public XmlElement BodyElement {
            get {
                return new CDataHelper().Create("body", Body);
            }
            set {
                Body = new CDataHelper().Decode(value);
            }
        }

        /// <summary>
        /// Both dates are non-nullable, so unset values are written as DateTime.MinValue.
        /// </summary>
        [XmlElement(ElementName = "created-on")]
        public DateTime DateCreated { get; set; }

        [XmlElement(ElementName = "send-date")]
        public DateTime DateSend { get; set; }

        [XmlElement(ElementName = "status-code")]
        public int StatusCode { get; set; }

        [XmlElement(ElementName = "error-message")]
        public string ErrorMessage { get; set; }

        [XmlArray(ElementName = "validation-errors")]
        [XmlArrayItem(ElementName = "error")]
        public ValidationErrorList ValidationErrors { get; set; }

        public EmailItem() {
            StatusCode = 200;
            ValidationErrors = new ValidationErrorList();
        }
    }
}
