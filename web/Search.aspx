<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<script runat="server">
/// <summary>Shows the search panel of the applet in SearchEdit.</summary>
protected override void OnPreInit(EventArgs e)
{
	base.OnPreInit(e);
	SearchEdit.Src = ((Welririx.Search.SearchApplet)Applet).PanelUrl;
	HeaderTitle = "Search";
}
</script>
<form runat="server"><wx:UserControlContainer ID="SearchEdit" runat="server"/></form>
