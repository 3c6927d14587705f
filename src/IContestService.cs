using System.ServiceModel;
using System.Xml.Serialization;

namespace PromoNet
{
	/// <summary>
	/// XmlSerializerFormat makes WCF use XmlSerializer, so the Xml* attributes on the message types
	/// decide the wire format. Renaming an element or attribute there changes the contract.
	/// </summary>
	[ServiceContract]
	[XmlSerializerFormat]
	public interface IContestService
	{
		/// <summary>
		/// Called when the Entry Process needs to retreive an attribute of a promotion
		/// to fill out the entry form, or determine what extra content / rules to apply to the forms.
		/// </summary>
		/// <param name="promoId">The ID of the Promotion</param>
		/// <returns>Flat CDataElement models.</returns>
		[OperationContract]
		Promotion GetPromotion(string promoId);

		/// <summary>
		/// Called when the API needs to build the Province selection using the latest information available
		/// for the API configuration setup
		/// </summary>
		[OperationContract]
		ProvinceDefinitionList GetProvinces();

		/// <summary>
		/// Creates a new entry based on the values provided.
		/// </summary>
		[OperationContract]
		ContestEntry CreateEntry(ContestEntry entry);

		/// <summary>
		/// Creates a bonus entry based upon the Bonus Entry ID that was given to the user after enrolling
		/// in a Prepetual Sampling
		/// </summary>
		[OperationContract]
		ContestEntry CreateBonusEntry(string entryId);

		/// <summary>
		/// Sends a Mail from PromoNet -- typically used when implicit confirmation is also used.
		/// </summary>
		[OperationContract]
		EmailItem SendMail(EmailItem item);

		/// <summary>
		/// Gets the list of winner lists that are available on PromoNet.
		/// </summary>
		[OperationContract]
		WinnerListList GetWinnerLists();
	}
}
