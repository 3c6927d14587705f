using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PromoNet
{
	// Namespaces are not supported and are not created for Service Messages with a Type defined.
	[XmlRoot(Namespace = "", ElementName = "promo")]
	public class Promotion : BaseExtraFieldsResponse
	{
		/// <summary>
		/// Gets / Sets the ID that uniquely identifies this Promotion.
		/// </summary>
		[XmlAttribute(AttributeName = "id")]
		public int PromoId { get; set; }

		/// <summary>
		/// Gets / Sets the Friendly Name of this promotion
		/// </summary>
		[XmlElement(ElementName = "name")]
		public string PromoName { get; set; }

		/// <summary>
		/// Gets / Sets the name of the Client who owned this promotion at the time of entry.
		/// </summary>
		[XmlElement(ElementName = "client")]
		public string ClientName { get; set; }

		/// <summary>
		/// Gets / Sets the End Date of the Promotion.
		/// </summary>
		[XmlElement(ElementName = "end-date")]
		public DateTime EndDate { get; set; }

		/// <summary>
		/// Assigns non-null ExtraFields and ValidationErrors so callers can add to them without a
		/// null check.
		/// </summary>
		public Promotion()
		{
			this.ExtraFields = new ExtraFieldList();
			this.ValidationErrors = new ValidationErrorList();
		}
	}

	/// <summary>
	/// Implements IServiceResponse directly, so it declares its own status, error message and
	/// validation error members.
	/// </summary>
	[XmlRoot(ElementName = "winner-list")]
	public class WinnerList : IServiceResponse
	{
		/// <summary>
		/// Gets / Sets the Unique ID of this winner list
		/// </summary>
		[XmlAttribute(AttributeName = "id")]
		public int ListId { get; set; }

		/// <summary>
		/// Gets the Friendly name of this winner list.
		/// </summary>
		[XmlElement(ElementName = "name", Type = typeof(CDataString))]
		public CDataString PromoName { get; set; }

		/// <summary>
		/// Gets the content for this winner list
		/// </summary>
		[XmlElement(ElementName = "public", Type = typeof(CDataString))]
		public CDataString Content { get; set; }

		/// <summary>
		/// Gets / Sets the Status Code for this Service Response.
		/// </summary>
		[XmlElement(ElementName = "status-code")]
		public int StatusCode { get; set; }

		/// <summary>
		/// Gets / Sets the Error Message that describes a failed call to the Service.
		/// </summary>
		[XmlElement(ElementName = "error-message")]
		public string ErrorMessage { get; set; }

		/// <summary>
		/// Gets / Sets the list of Validation Errors in a failed service call.
		/// </summary>
		[XmlArray(ElementName = "validation-errors")]
		[XmlArrayItem(ElementName = "error")]
		public ValidationErrorList ValidationErrors { get; set; }

		/// <summary>
		/// Sets defaults so a WinnerList built without an error reads as a successful response with
		/// no validation errors.
		/// </summary>
		public WinnerList()
		{
			// 200 is the success default; any error path has to overwrite it.
			StatusCode = 200;
			ValidationErrors = new ValidationErrorList();
		}
	}

	/// <summary>
	/// Root element name for the collection returned by GetWinnerLists.
	/// </summary>
	[XmlRoot(ElementName = "winner-lists")]
	public class WinnerListList : List<WinnerList> { }

	/// <summary>
	/// OptionId and IPAddress travel as attributes of the vote element, while ReferenceValue is a
	/// child element.
	/// </summary>
	[XmlRoot(ElementName = "vote")]
	public class PollVote
	{
		/// <summary>
		/// Gets / Sets the ID of the option that the vote is for.
		/// </summary>
		[XmlAttribute(AttributeName = "id")]
		public int OptionId { get; set; }

		/// <summary>
		/// Gets / Sets the IP Address of the Voter.
		/// </summary>
		[XmlAttribute(AttributeName = "ip")]
		public string IPAddress { get; set; }

		/// <summary>
		/// Gets / Sets the Client Verification Code.
		/// </summary>
		[XmlElement(ElementName = "ref-value")]
		public string ReferenceValue { get; set; }
	}

	// Namespaces are not supported and are not created for Service Messages with a Type defined.
	[XmlRoot(Namespace = "", ElementName = "field")]
	public class ExtraField
	{
		/// <summary>
		/// Gets / Sets the name of the Extra Field
		/// </summary>
		[XmlAttribute(AttributeName = "name")]
		public string FieldName { get; set; }

		/// <summary>
		/// Gets / Sets the value of the Extra Field
		/// </summary>
		[XmlElement(ElementName = "value")]
		public string FieldValue { get; set; }
	}

	// Namespaces are not supported and are not created for Service Messages with a Type defined.
	[XmlRoot(Namespace = "", ElementName = "extra-fields")]
	public class ExtraFieldList : List<ExtraField> { }
}
