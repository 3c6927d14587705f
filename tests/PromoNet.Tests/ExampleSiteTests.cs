/*
 * Tests the example site over HTTP, reading its base address from the ExampleSite setting and the
 * service address from CPNServiceDomain. Each test clears the service and makes promotion 1 again
 * with a required "colour" field. Tests then fetch or post Default.aspx and check the HTML, the
 * entry stored in the service, or the output of the scripts handler. Posts carry the hidden inputs
 * of a freshly fetched page.
 */
namespace PromoNet.Tests {
    using System;
    using System.Collections.Specialized;
    using System.Configuration;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Text.RegularExpressions;
    using Xunit;

    /// <summary>
    /// Drives the example site (example/, served as example/start.sh serves it) over HTTP.
    /// </summary>
    public class ExampleSiteTests {
        private static readonly string Site = ConfigurationManager.AppSettings["ExampleSite"];
        private readonly TestServiceHelper test = new TestServiceHelper();

        /// <summary>
        /// The page enters promotion 1, so the service is cleared and the promotion made again.
        /// </summary>
        public ExampleSiteTests() {
            // The page enters promotion 1, and the clear makes the promotion created next get that
            // id.
            this.test.ClearDatabase();
            using (WebClient client = new WebClient()) {
                client.Headers.Add(PromoNetSecurityToken.Header, "tests");
                // The promotion is posted as raw XML with the security header; its end date is a
                // year ahead in sortable "s" format, so the promotion stays open for every test.
                client.UploadString(ConfigurationManager.AppSettings["CPNServiceDomain"] + "testservice.svc/promos/create",
                    "<promo><name>Summer Draw</name><client>acme</client><end-date>" + DateTime.Now.AddYears(1).ToString("s") + "</end-date></promo>");
            }
            // Makes "colour" required for promotion 1, which is why every posted form includes it.
            this.test.CreateCustomField(1, 0, "colour", true);
        }

        private static WebClient Client() {
            // UTF-8 is set so that the accented text the French page test looks for is decoded
            // correctly.
            return new WebClient { Encoding = Encoding.UTF8 };
        }

        private static string Get(string path) {
            using (WebClient client = Client()) {
                return client.DownloadString(Site + path);
            }
        }

        /// <summary>
        /// Posts the entry form back with the page's own hidden fields.
        /// </summary>
        private static string PostEntry(string email, string age) {
            // Province "11" is the value that the tests later expect to be selected and stored;
            // only the email and age vary between tests.
            NameValueCollection form = new NameValueCollection {
                { "firstname", "Ann" }, { "lastname", "Lee" }, { "email", email }, { "age", age },
                { "postalcode", "K1A 0B1" }, { "telephone", "555-0100" }, { "province", "11" }, { "colour", "red" }
            };
            // The pattern matches only hidden inputs whose attributes come in the order type,
            // name, id, value; values are HTML-decoded because they are read as attribute text.
            foreach (Match hidden in Regex.Matches(Get("Default.aspx"), "<input type=\"hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"")) {
                form.Add(hidden.Groups[1].Value, WebUtility.HtmlDecode(hidden.Groups[2].Value));
            }
            using (WebClient client = Client()) {
                // UploadValues sends the form URL-encoded, and the reply bytes are read as UTF-8
                // to match Client.
                return Encoding.UTF8.GetString(client.UploadValues(Site + "Default.aspx", form));
            }
        }

        /// <summary>
        /// Counts every option tag, including the "Select One" placeholder, so 14 means the
        /// placeholder plus 13 provinces.
        /// </summary>
        private static int Options(string page) {
            return Regex.Matches(page, "<option ").Count;
        }

        [Fact]
        public void PageRendersTheFormProvincesAnalyticsAndRules() {
            string page = Get("Default.aspx");

            Assert.Matches("<option value=\"\">\\s*Select One\\s*</option>", page);
            Assert.Equal(14, Options(page));
            Assert.Contains("<input name=\"colour\" />", page);
            Assert.Contains("s.prop1 = 'promos:acme';", page);
            Assert.Contains("Official rules of the Summer Draw", page);
        }

        [Fact]
        public void FrenchPageTranslatesTheProvinces() {
            string page = Get("Default.aspx?lang=fr");

            Assert.Contains("Choisissez une réponse", page);
            Assert.Contains("Québec", page);
        }

        [Fact]
        public void ValidEntryIsStored() {
            string page = PostEntry("ann@example.com", "30");

            // The service was cleared, so the first stored entry is expected to have id 1.
            Assert.Contains("Entry 1 accepted, unique: True.", page);
            ContestEntry entry = this.test.GetEntry(1);
            Assert.Equal("Ann", entry.FirstName);
            // The province posted as the text "11" is expected back as the number 11.
            Assert.Equal(11, entry.Province);
            Assert.Equal(30, entry.Age);
            Assert.Equal("red", entry.ExtraFields.Single(f => f.FieldName == "colour").FieldValue);
        }

        [Fact]
        public void RefusedEntryShowsItsValidationErrorAndTheProvincesOnce() {
            string page = PostEntry("", "30");

            Assert.Contains("email: email is required.", page);
            // After a refusal, the posted province stays selected. The count of 14 shows that the
            // list was not filled a second time on the postback.
            Assert.Contains("<option selected=\"selected\" value=\"11\">", page);
            Assert.Matches("<option value=\"\">\\s*Select One\\s*</option>", page);
            Assert.Equal(14, Options(page));
        }

        [Fact]
        public void YoungEntrantIsCancelledAndNothingIsStored() {
            string page = PostEntry("kid@example.com", "15");

            Assert.Contains("Entry cancelled", page);
            // Age 15 makes the site cancel the entry, so entry 1 should not exist and the lookup
            // gives 404.
            Assert.Equal(404, this.test.GetEntry(1).StatusCode);
        }

        [Fact]
        public void ScriptsHandlerCombinesResourceAndFileInOrder() {
            using (WebClient client = Client()) {
                // Lists a resource name with its "res:" prefix and then a site file. The check
                // below expects the resource's analytics object to come before the site script, in
                // the order given.
                string scripts = client.DownloadString(Site + "scripts.pnx?files=res:s_code.js&example.js");

                Assert.Equal("text/javascript", client.ResponseHeaders["Content-Type"]);
                int analytics = scripts.IndexOf("var s = {");
                Assert.True(analytics >= 0 && analytics < scripts.IndexOf("var exampleSite"), scripts);
            }
        }
    }
}
