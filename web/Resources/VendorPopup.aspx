<%@ Page Language="C#" Inherits="Welririx.Resources.VendorPopup" %>
<form runat="server">
<wx:NavigationBar ID="Navigationbar1" runat="server">
	<wx:Button Text="Search" Command="PerformSearch" runat="server"/>
	<wx:Button Text="Clear" Command="ClearForm" runat="server"/>
	<wx:Button Text="Select" Command="OnSelectVendor" runat="server"/>
	<wx:Button Text="Cancel" Command="CloseModalView" runat="server"/>
</wx:NavigationBar>
<wx:UserControlContainer ID="SearchEdit" runat="server"><p>Code <wx:EditBox ID="EBCode" Bind="Vendor.Code" Command="OnCodeChanged" runat="server"/>
<wx:CheckBox ID="ckEffectiveOnly" Text="Effective only" Checked="true" runat="server"/></p></wx:UserControlContainer>
<wx:SearchGridLayout ID="SearchGridLayout1" runat="server">
	<wx:Grid ID="gdSearch" runat="server">
		<wx:GridColumn ID="gridColumn1" Bind="Vendor.VendorKey" HeaderText="Key" runat="server"/>
		<wx:GridColumn ID="gridColumn2" Bind="Vendor.Code" HeaderText="Code" runat="server"/>
		<wx:GridColumn ID="gridColumn3" Bind="Vendor.EffectiveDate" HeaderText="Effective" runat="server"/>
		<wx:GridColumn ID="gridColumn4" Bind="Vendor.ExpireDate" HeaderText="Expires" runat="server"/>
	</wx:Grid>
</wx:SearchGridLayout>
</form>
