<%@ Page Language="C#" Inherits="PromoNet.BaseEntryPage" %>
<%@ Import Namespace="System.ComponentModel" %>
<%@ Import Namespace="PromoNet" %>
<%@ Register TagPrefix="pn" Namespace="PromoNet" Assembly="PromoNet" %>
<script runat="server">
    // The promotion that start.sh seeds in the stand-in service.
    protected override int PromoId { get { return 1; } }

    private string result = string.Empty;

    protected void Page_Load(object sender, EventArgs e) {
        this.province.IsFrench = this.Request.QueryString["lang"] == "fr";
        this.EntryCancelled += this.OnEntryCancelled;
        if (this.IsPostBack) {
            this.SubmitEntry();
        }
    }

    public override void PreProcess(HttpRequest request, ContestEntry entry, CancelEventArgs e) {
        e.Cancel = entry.Age < 18;
    }

    private void OnEntryCancelled(object sender, EntryEventArgs e) {
        this.result = "Entry cancelled: entrants must be 18 or older.";
    }

    protected override void EntrySucceeded(ContestEntry response) {
        this.result = string.Format("Entry {0} accepted, unique: {1}.", response.EntryId, response.IsUnique);
    }

    protected override void EntryFailed(ContestEntry response) {
        this.result = response.ErrorMessage;
        foreach (ValidationError error in response.ValidationErrors) {
            this.result += " " + error.FieldName + ": " + error.ErrorMessage;
        }
    }
</script>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title><%= HttpUtility.HtmlEncode(this.CurrentPromotion.PromoName) %></title>
    <script type="text/javascript" src="scripts.pnx?files=res:s_code.js&amp;example.js"></script>
</head>
<body>
    <% this.RenderOmnitureData(); %>
    <h1><%= HttpUtility.HtmlEncode(this.CurrentPromotion.PromoName) %></h1>
    <p id="result"><%= HttpUtility.HtmlEncode(this.result) %></p>
    <form id="entry" runat="server">
        <p>First name <input name="firstname" /> Last name <input name="lastname" /></p>
        <p>Email <input name="email" /> Telephone <input name="telephone" /></p>
        <p>Postal code <input name="postalcode" /> Age <input name="age" /></p>
        <% foreach (ExtraField field in this.CurrentPromotion.ExtraFields) { %>
        <p><%= HttpUtility.HtmlEncode(field.FieldName) %> <input name="<%= HttpUtility.HtmlAttributeEncode(field.FieldName) %>" /></p>
        <% } %>
        <p>Province <pn:ProvinceDropDown ID="province" runat="server" /></p>
        <p><button type="submit">Enter</button></p>
    </form>
    <% this.Include("~/Rules.ascx", new { PromoName = this.CurrentPromotion.PromoName }); %>
</body>
</html>
