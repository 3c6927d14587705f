/*
 * XML mapping of a poll from the poll service, with its name carried as CDATA through CDataString
 * and its options as a list of option elements; PollList maps a polls root that holds many polls.
 * The constructor sets the status to 200 and creates empty lists, so a missing options or
 * validation-errors element leaves them empty, not null.
 */
namespace PromoNet {
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "poll", Namespace = "")]
    public class Poll : IServiceResponse {
        [XmlAttribute(AttributeName = "id")]
        public Int32 PollId { get; set; }

        /// <summary>
        /// Type = CDataString makes the name element's content the CDATA value element that
        /// CDataString produces.
        /// </summary>
        [XmlElement(ElementName = "name", Type = typeof(CDataString))]
        public CDataString Name { get; set; }

        [XmlElement(ElementName = "start-date")]
        public DateTime StartDate { get; set; }

        [XmlElement(ElementName = "end-date")]
        public DateTime EndDate { get; set; }

        [XmlArray(ElementName = "options"), XmlArrayItem(ElementName = "option")]
        public List<PollOption> Options { get; set; }

        [XmlElement(ElementName = "status-code")]
        public int StatusCode { get; set; }

        [XmlElement(ElementName = "error-message")]
        public string ErrorMessage { get; set; }

        [XmlArray(ElementName = "validation-errors")]
        [XmlArrayItem(ElementName = "error")]
        public ValidationErrorList ValidationErrors { get; set; }

        public Poll() {
            StatusCode = 200;
            Options = new List<PollOption>();
            ValidationErrors = new ValidationErrorList();
        }
    }

    [XmlRoot(ElementName = "polls")]
    public class PollList: List<Poll> {}
}
