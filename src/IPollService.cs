/*
 * WCF contract using XmlSerializer for getting a poll by id, listing polls, and casting a
 * PollVote.
 */
using System.ServiceModel;
using System.Xml.Serialization;

namespace PromoNet
{
	[ServiceContract]
	[XmlSerializerFormat]
	public interface IPollService
	{
		[OperationContract]
		Poll GetById(string pollId);

		[OperationContract]
		Poll Vote(string pollId, PollVote vote);

		[OperationContract]
		PollList GetPolls();
	}
}
