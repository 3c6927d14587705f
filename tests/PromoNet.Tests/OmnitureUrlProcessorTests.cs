/*
 * Tests how OmnitureUrlProcessor turns a request path into analytics values and script. It covers
 * the channel, the props and the page name built from the lower-cased path levels, quoting inside
 * the generated script, the limit of eight levels, and Render with or without the tracking call.
 * Render runs in an application domain of its own.
 */
namespace PromoNet.Tests {
    using System;
    using System.IO;
    using System.Web;
    using Xunit;

    public class OmnitureUrlProcessorTests {
        [Fact]
        public void DefaultPageIsReportedUnderItsFolderWithEmptyLevelsFilled() {
            // The query string and leading slash are dropped. default.aspx stands for its folder,
            // so the levels are promos, acme and summer: Prop1 is promos:acme, and Prop2, every
            // deeper prop and the page name all repeat promos:acme:summer.
            OmnitureUrlProcessor data = new OmnitureUrlProcessor("/promos/Acme/Summer/default.aspx?x=1");

            Assert.Equal("promos/Acme/Summer/default.aspx", data.RequestPath);
            Assert.Equal("promos", data.Channel);
            Assert.Equal("promos:acme", data.Prop1);
            Assert.Equal("promos:acme:summer", data.Prop2);
            Assert.Equal("promos:acme:summer", data.Prop3);
            Assert.Equal("promos:acme:summer", data.Prop22);
            Assert.Equal("promos:acme:summer", data.Prop23);
            Assert.Equal("promos:acme:summer", data.Prop24);
            Assert.Equal("promos:acme:summer", data.PageName);
        }

        [Fact]
        public void OtherPageKeepsItsNameWithoutTheExtension() {
            // A page other than default keeps its name as the last level, without the ".html".
            OmnitureUrlProcessor data = new OmnitureUrlProcessor("/promos/acme/rules.html");

            Assert.Equal("promos:acme", data.Prop1);
            Assert.Equal("promos:acme:rules", data.Prop2);
            Assert.Equal("promos:acme:rules", data.PageName);
        }

        [Fact]
        public void QuotesInThePathStayInsideTheScriptStrings() {
            string script = new OmnitureUrlProcessor("/promos/o'neil/default.aspx").ToString();

            Assert.Contains("s.prop1 = 'promos:o\\u0027neil';", script);
        }

        [Fact]
        public void MoreThanEightLevelsThrow() {
            // The path has nine levels, a through h plus i.aspx, one more than the limit.
            Assert.Throws<InvalidOperationException>(() => new OmnitureUrlProcessor("/a/b/c/d/e/f/g/h/i.aspx"));
        }

        [Fact]
        public void RenderWritesTheScriptBlockAndTheCallOnlyWhenAsked() {
            string withCall = Render(true);
            Assert.StartsWith("<script type=\"text/javascript\">", withCall);
            Assert.Contains("s.prop1 = 'promos:acme';", withCall);
            Assert.Contains("s.t()", withCall);
            Assert.EndsWith("</script>", withCall);
            Assert.DoesNotContain("s.t()", Render(false));
        }

        /// <summary>
        /// Under Mono, a response made outside a web host hides this assembly's appSettings from
        /// the service helpers, so the render runs in an application domain of its own.
        /// </summary>
        private static string Render(bool makeCall) {
            // The new domain reuses the current setup information, which includes the
            // configuration file, so the appSettings stay visible to the render.
            AppDomain domain = AppDomain.CreateDomain("render", null, AppDomain.CurrentDomain.SetupInformation);
            try {
                // Values cross between domains only through the data slots, because DoCallBack
                // runs a delegate that takes no arguments and returns nothing.
                domain.SetData("makeCall", makeCall);
                domain.DoCallBack(RenderInDomain);
                return (string)domain.GetData("output");
            } finally {
                // Unloading in finally removes the domain even when the render throws.
                AppDomain.Unload(domain);
            }
        }

        private static void RenderInDomain() {
            StringWriter output = new StringWriter();
            OmnitureUrlProcessor data = new OmnitureUrlProcessor("/promos/acme/default.aspx");
            // HttpResponse is built over a StringWriter, so everything Render writes is captured
            // as text.
            data.Render(new HttpResponse(output), (bool)AppDomain.CurrentDomain.GetData("makeCall"));
            AppDomain.CurrentDomain.SetData("output", output.ToString());
        }
    }
}
