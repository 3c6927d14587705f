/*
 * XML mapping of one province, held as attributes of a province element, and of a provinces list.
 * XmlType names the list items province, so a provinces root made of province elements reads into
 * ProvinceDefinitionList.
 */
namespace PromoNet {
    using System.Collections.Generic;
    using System.Xml.Serialization;

	[XmlRoot(Namespace = "", ElementName = "province")]
	[XmlType(TypeName = "province")]
	public class ProvinceDefinition {
		[XmlAttribute(AttributeName = "id")]
		public int Id { get; set; }

		[XmlAttribute(AttributeName = "name")]
		public string Name { get; set; }

		[XmlAttribute(AttributeName = "abbr")]
		public string Abbreviation { get; set; }
	}

	[XmlRoot(Namespace = "", ElementName = "provinces")]
	public class ProvinceDefinitionList: List<ProvinceDefinition> {}
}
