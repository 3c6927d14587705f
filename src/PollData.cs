using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PromoNet
{
	// Namespaces are not supported and are not created for Service Messages with a Type defined.
	[XmlRoot(ElementName="option", Namespace="")]
	public class PollOption
	{
		/// <summary>
		/// Gets / Sets the id of this option.
		/// </summary>
		[XmlAttribute(AttributeName = "id")]
		public int OptionId { get; set; }

		/// <summary>
		/// Gets / Sets the Number of Votes that this options has received.
		/// </summary>
		[XmlAttribute(AttributeName = "count")]
		public int Count { get; set; }

		/// <summary>
		/// Gets / Sets the percentage of votes that this option has received, relational to number option on the poll.
		/// </summary>
		[XmlAttribute(AttributeName = "percentage")]
		public double Percentage { get; set; }

		/// <summary>
		/// Gets / Sets the display lable of this option.
		/// </summary>
		[XmlElement(ElementName = "label", Type=typeof(CDataString))]
		public CDataString Label { get; set; }
	}

	// Namespaces are not supported and are not created for Service Messages with a Type defined.
	[XmlRoot(ElementName = "options", Namespace = "")]
	public class PollOptionList : List<PollOption> { }
}
