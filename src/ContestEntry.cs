/*
 * A contest entry that is sent to the contest service and returned by it. Identity, province, age
 * and the flags travel as attributes of the entry element, and personal and contact details travel
 * as child elements. The reply carries a status code, an error message and validation errors
 * alongside them. ToString builds a multi-line text dump of the status, errors, entry fields and
 * extra fields.
 */
namespace PromoNet
{
    using System;
    using System.Text;
    using System.Web;
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "", ElementName = "entry")]
	public class ContestEntry: IServiceResponse {
        [XmlAttribute(AttributeName = "id")]
		public int EntryId { get; set; }
        [XmlAttribute(AttributeName = "promo")]
		public int PromoId { get; set; }
        [XmlElement(ElementName = "first-name")]
		public string FirstName { get; set; }
        [XmlElement(ElementName = "last-name")]
		public string LastName { get; set; }
        /// <summary>
        /// The province is stored as an integer id, not a name.
        /// </summary>
        [XmlAttribute("province")]
		public int Province { get; set; }
        [XmlElement(ElementName = "postal-code")]
		public string PostalCode { get; set; }
        [XmlElement(ElementName = "telephone")]
		public string Telephone { get; set; }
        [XmlAttribute(AttributeName = "age")]
		public int Age { get; set; }
        [XmlElement(ElementName = "email")]
		public string Email { get; set; }
        [XmlElement(ElementName = "ip-address")]
        public string IPAddress { get; set; }
        [XmlElement(ElementName = "server-name")]
        public string UriAuthority { get; set; }
        [XmlAttribute(AttributeName = "unique")]
		public Boolean IsUnique { get; set; }
        [XmlAttribute(AttributeName = "bonus")]
        public Boolean IsBonus { get; set; }
        /// <summary>
        /// The type is non-nullable, so an unset value is still written, as DateTime.MinValue.
        /// </summary>
        [XmlElement(ElementName = "date-created")]
		public DateTime DateCreated { get; set; }
		/// <summary>
		/// With no XML attribute, this list maps to an element named ExtraFields, not the
		/// extra-fields name that BaseExtraFieldsResponse uses.
		/// </summary>
		public ExtraFieldList ExtraFields { get; set; }
        [XmlElement(ElementName = "status-code")]
        public int StatusCode { get; set; }
        [XmlElement(ElementName = "error-message")]
        public string ErrorMessage { get; set; }
        [XmlArray(ElementName = "validation-errors")]
        [XmlArrayItem(ElementName = "error")]
		public ValidationErrorList ValidationErrors { get; set; }

		/// <summary>
		/// Both lists start empty, so if a reply leaves out these elements they stay empty rather
		/// than null, and ToString can loop over them.
		/// </summary>
		public ContestEntry() {
			ExtraFields = new ExtraFieldList();
			ValidationErrors = new ValidationErrorList();
		}

		public override string ToString() {
			StringBuilder result = new StringBuilder();
			result.AppendFormat("Status Code: {0}{1}", StatusCode, Environment.NewLine);
			// AppendFormat already prints null arguments as empty text, as it does for the other
			// string fields below, so this fallback changes nothing in the output.
			result.AppendFormat("Error Message: {0}{1}", ErrorMessage ?? string.Empty, Environment.NewLine);
			result.AppendFormat("Validation Errors:{0}", Environment.NewLine);
			foreach (ValidationError err in ValidationErrors) {
				result.AppendFormat("\t{0}: {1}{2}", err.FieldName, err.ErrorMessage, Environment.NewLine);
			}
			result.AppendLine();

			result.AppendFormat("Entry Definition:{0}", Environment.NewLine);
			result.AppendFormat("\tEntryId: {0}{1}", this.EntryId, Environment.NewLine);
			result.AppendFormat("\tPromoId: {0}{1}", this.PromoId, Environment.NewLine);
			result.AppendFormat("\tFirst Name: {0}{1}", this.FirstName, Environment.NewLine);
			result.AppendFormat("\tLast Name: {0}{1}", this.LastName, Environment.NewLine);
			result.AppendFormat("\tProvince: {0}{1}", this.Province, Environment.NewLine);
			result.AppendFormat("\tPostal Code: {0}{1}", this.PostalCode, Environment.NewLine);
			result.AppendFormat("\tTelephone: {0}{1}", this.Telephone, Environment.NewLine);
			result.AppendFormat("\tAge: {0}{1}", this.Age, Environment.NewLine);
			result.AppendFormat("\tEmail: {0}{1}", this.Email, Environment.NewLine);
			result.AppendFormat("\tIP Address: {0}{1}", this.IPAddress, Environment.NewLine);
			result.AppendFormat("\tUri Authority: {0}{1}", this.UriAuthority, Environment.NewLine);
			result.AppendFormat("\tIs Unique: {0}{1}", this.IsUnique, Environment.NewLine);
			result.AppendFormat("\tIs Bonus: {0}{1}", this.IsBonus, Environment.NewLine);
            // The date is formatted with the current culture's default format.
            result.AppendFormat("\tDate Created: {0}{1}", this.DateCreated, Environment.NewLine);
			result.AppendLine();

			result.AppendFormat("Extra Fields: {0}", Environment.NewLine);
			foreach (ExtraField field in this.ExtraFields) {
				result.AppendFormat("\t{0}: {1}{2}", field.FieldName, field.FieldValue, Environment.NewLine);
			}

			return result.ToString();
		}
	}
}
