/*
 * Client for the contest endpoint, which the base class resolves to contestservice.svc. Each
 * method builds a URL under GetServicePath, sends a GET or POST through the base helpers and
 * deserializes the XML reply into the matching type. Nothing is cached, so each call costs one
 * network round trip, and exceptions from GetResponse reach the caller.
 */
namespace PromoNet {
    using System.Net;
    using System.Web;

	public class ContestServiceHelper : BaseServiceHelper, IContestService {
		public Promotion GetPromotion(string promoId) {
            string path = GetServicePath() + "/promos/" + promoId;
            WebRequest request = CreateRequest(path);

			return Deserialize<Promotion>(request.GetResponse());
		}

		public ProvinceDefinitionList GetProvinces() {
			string uri = GetServicePath() + "/provinces";
            WebRequest request = CreateRequest(uri);

            return Deserialize<ProvinceDefinitionList>(request.GetResponse()); 
		}

		public ContestEntry CreateEntry(ContestEntry entry) {
			string uri = GetServicePath() + "/entries/create";
			WebRequest request = CreatePostRequest(uri, entry);

			return Deserialize<ContestEntry>(request.GetResponse());
        }

        public ContestEntry CreateBonusEntry(string entryId) {
            string uri = GetServicePath() + "/entries/create-bonus/" + entryId;
            WebRequest request = CreateRequest(uri);

            // This is an empty POST: the entry id travels in the path, and ContentLength 0 lets
            // GetResponse send the request without opening a request stream.
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.ContentLength = 0;

            return Deserialize<ContestEntry>(request.GetResponse());
        }

		public EmailItem SendMail(EmailItem item) {
            string uri = GetServicePath() + "/email/create";
            WebRequest request = CreatePostRequest(uri, item);

            WebResponse response = request.GetResponse();
			return Deserialize<EmailItem>(response);
		}

        public WinnerListList GetWinnerLists() {
            string uri = GetServicePath() + "/winners";

            WebRequest request = CreateRequest(uri);
            return Deserialize<WinnerListList>(request.GetResponse());
        }
    }
}
