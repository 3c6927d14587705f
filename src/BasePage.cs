/*
 * Base for pages tied to one promotion. Before the page is built, it first moves the request to
 * the protocol the page demands, then loads the promotion from the contest service and sets up
 * per-request tracking data and a development flag. Derived pages supply PromoId and may override
 * RequireSSL and SSLHostFilter. RenderOmnitureData depends on OmnitureData, which only OnPreInit
 * sets, so it must run after that point.
 */
namespace PromoNet {
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public abstract class BasePage : Page {
        protected abstract Int32 PromoId { get; }

        public Promotion CurrentPromotion { get; private set; }
        public OmnitureUrlProcessor OmnitureData { get; protected set; }
        public Boolean IsDevelopmentEnvironment { get; protected set; }
        
        protected virtual bool RequireSSL { get { return false; }}
        protected virtual string SSLHostFilter { get {return string.Empty;}} 

        protected override void OnPreInit(EventArgs e) {
            // The protocol check runs first, so a redirect ends the request before the promotion
            // is fetched.
            this.EnsureValidProtocol();
            
            base.OnPreInit(e);

            ContestServiceHelper helper = new ContestServiceHelper();
            this.CurrentPromotion = helper.GetPromotion(this.PromoId.ToString());
            
            string siteId = CurrentPromotion.ClientName;
            // Example: ClientName "site1" and path "/contest/enter.aspx" give
            // "/promos/site1/contest/enter.aspx".
            this.OmnitureData = new OmnitureUrlProcessor(string.Format(CultureInfo.CurrentCulture, "/promos/{0}{1}", siteId, Request.Path));
            IsDevelopmentEnvironment = Request.IsLocal || Request.Url.Authority.Contains("ext-");
        }

        public virtual void RenderOmnitureData() {
            this.OmnitureData.Render(this.Response, !IsDevelopmentEnvironment);
        }

        protected virtual void EnsureValidProtocol() {
            // When a host filter is set, only that host (compared case-insensitively) is forced to
            // a protocol; other hosts pass through unchanged.
            if (!string.IsNullOrEmpty(SSLHostFilter) && Request.Url.Authority.ToLower() != SSLHostFilter.ToLower()) {
                return;
            }

            string redirectPath = string.Empty;

            if (Request.IsSecureConnection && !RequireSSL) {
                redirectPath = "http://";
            }
            else if (!Request.IsSecureConnection && RequireSSL) {
                redirectPath = "https://";
            }

            if (!string.IsNullOrEmpty(redirectPath)) {
                // This keeps the host, port, path and query string; the true argument ends the
                // response after the redirect.
                Response.Redirect(redirectPath + Request.Url.Authority + Request.RawUrl, true);
            }
        }
    }
}
