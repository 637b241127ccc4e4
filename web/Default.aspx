<%@ Page Language="C#" %>
<%@ Import Namespace="Welririx.UI.Web" %>
<script runat="server">
/// <summary>Starts applet Start with the Args as its InitView arguments; shows what it returns and the pending messages.</summary>
protected override void OnLoad(EventArgs e)
{
	base.OnLoad(e);
	AppletContext context = AppletContext.Current;
	if (Request["Start"] != null)
	{
		context.CallApplet(Request["Start"], null, values =>
		{
			if (values.Length > 0)
				context.Messages.Add("Returned: " + string.Join(", ", values));
			return Welririx.Core.Result.Success;
		}, Request.QueryString.GetValues("Arg") ?? new string[0]);
		if (context.Views.Count > 0)
			Response.Redirect(context.Views[context.Views.Count - 1].Url);
	}
	foreach (string message in context.Messages)
		Messages.Text += "<p class=\"msg\">" + HttpUtility.HtmlEncode(message) + "</p>";
	context.Messages.Clear();
}
</script>
<!DOCTYPE html>
<html><head><title>Vendors</title><link rel="stylesheet" href="Style.css"/></head>
<body>
<h1>Vendors</h1>
<asp:Literal ID="Messages" runat="server"/>
<ul>
<li><a href="Default.aspx?Start=Welririx.Resources.VendorLookUpApplet">Look up vendors</a></li>
<li><a href="Default.aspx?Start=Welririx.Resources.VendorApplet">Create a vendor</a></li>
<li><a href="Default.aspx?Start=Welririx.Resources.VendorPopupApplet">Pick a vendor</a></li>
</ul>
</body></html>
