/*
 * Client for the poll endpoint, which the base class resolves to pollservice.svc. It fetches one
 * poll or all polls, and it casts a vote by posting a PollVote to the same URL used to fetch that
 * poll, reading the reply as a Poll.
 */
namespace PromoNet {
    using System;
    using System.Net;

    public class PollServiceHelper : BaseServiceHelper {
        public Poll Get(int pollId) {
            String uri = GetServicePath() + "/poll/" + pollId;

            WebRequest request = CreateRequest(uri);
            WebResponse response = request.GetResponse();
            
            return Deserialize<Poll>(response);
        }

        public Poll Vote(Int32 pollId, Int32 optionId, String ipAddress, String referenceValue) {
            // This is the same URL as Get; only the POST method and the body mark the call as a
            // vote.
            String uri = GetServicePath() + "/poll/" + pollId;

            PollVote vote = new PollVote {
                OptionId = optionId,
                IPAddress = ipAddress,
                ReferenceValue = referenceValue
            };

            WebRequest request = CreatePostRequest(uri, vote);
            WebResponse response = request.GetResponse();

            return Deserialize<Poll>(response);
        }

        public PollList GetAll() {
            String uri = GetServicePath() + "/polls";

            WebRequest request = CreateRequest(uri);
            WebResponse response = request.GetResponse();

            return Deserialize<PollList>(response);
        }
    }
}
