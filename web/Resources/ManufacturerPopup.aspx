<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<form runat="server">
<wx:NavigationBar ID="Navigationbar1" runat="server">
	<wx:Button Text="Search" Command="PerformSearch" runat="server"/>
	<wx:Button Text="Select" Command="OnSelectManufacturer" runat="server"/>
	<wx:Button Text="Cancel" Command="CloseModalView" runat="server"/>
</wx:NavigationBar>
<wx:UserControlContainer ID="SearchEdit" runat="server"><p>Code <wx:EditBox ID="EBCode" Bind="Manufacturer.Code" runat="server"/></p></wx:UserControlContainer>
<wx:Grid ID="gdSearch" runat="server">
	<wx:GridColumn ID="gcCode" Bind="Manufacturer.Code" HeaderText="Code" runat="server"/>
	<wx:GridColumn ID="gcName" Bind="Manufacturer.Name" HeaderText="Name" runat="server"/>
</wx:Grid>
</form>
