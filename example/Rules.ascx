<%@ Control Language="C#" %>
<script runat="server">
    public string PromoName { get; set; }
</script>
<p id="rules">Official rules of the <%= HttpUtility.HtmlEncode(this.PromoName) %>: one entry per email.</p>
