/*
 * Client for test-support endpoints, which the base class resolves to testservice.svc. It creates
 * promotions, custom fields and polls, reads entries, and changes server-side state by shifting
 * the date or clearing data. Methods with no return value close the response without reading it;
 * the others deserialize the reply.
 */
namespace PromoNet {
    using System;
    using System.Net;
    using System.Web;
    public class TestServiceHelper : BaseServiceHelper {
		public Promotion CreatePromotion(String name, int type, DateTime endDate) {
            string path = this.GetServicePath() + "/promos/create";

		    Promotion promo = new Promotion {
                PromoName = name,
                EndDate = endDate,
                StatusCode = type
            };

            WebRequest request = CreatePostRequest(path, promo);

			return Deserialize<Promotion>(request.GetResponse());
		}

		public Promotion CreateCustomField(int promoId, int type, String name, Boolean isRequired) {
			// Example: promo 5, type 2, name "Shoe size" and required give
			// ".../promos/createfield/5/2/Shoe%20size/True".
			string format = "{0}/promos/createfield/{1}/{2}/{3}/{4}";
			// isRequired formats as "True" or "False".
			string path = string.Format(format, this.GetServicePath(), promoId, type, Uri.EscapeDataString(name), isRequired);
			WebRequest request = this.CreateRequest(path);
            
			return this.Deserialize<Promotion>(request.GetResponse());
		}

		/// <summary>
		/// Only the response is awaited; its body is discarded.
		/// </summary>
		public void SetDateTime(int daysAhead) {
            string path = this.GetServicePath() + "/setdate/" + daysAhead;
			WebRequest request = this.CreateRequest(path);

			request.GetResponse().Close();
		}

		public void ClearDatabase() {
            string path = this.GetServicePath() + "/clear";
            WebRequest request = this.CreateRequest(path);

		    request.GetResponse().Close();
		}

		public ContestEntry GetEntry(int entryId) {
            string path = this.GetServicePath() + "/entries/" + entryId.ToString();
            WebRequest request = this.CreateRequest(path);

			return Deserialize<ContestEntry>(request.GetResponse());
		}

        public void CreateDemoPolls() {
            string path = this.GetServicePath() + "/polls/createdemo";
            WebRequest request = this.CreateRequest(path);
            // This is a bodiless POST: with ContentLength 0, GetResponse sends the request without
            // opening a request stream.
            request.Method = "POST";
            request.ContentLength = 0;

            request.GetResponse().Close();
        }

        public Poll CreatePoll(string name) {
            // UrlEncodeUnicode writes spaces as + and non-ASCII characters as %uXXXX, unlike the
            // EscapeDataString used in CreateCustomField.
            string path = this.GetServicePath() + "/polls/" + HttpUtility.UrlEncodeUnicode(name);
            WebRequest request = this.CreateRequest(path);
            request.Method = "POST";
            request.ContentLength = 0;

            return this.Deserialize<Poll>(request.GetResponse());
        }
    }
}
