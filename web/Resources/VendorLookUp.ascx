<%@ Control Language="C#" Inherits="Welririx.Resources.VendorLookUp" %>
<wx:NavigationBar ID="Navigationbar1" runat="server">
	<wx:Button Text="Search" Command="PerformSearch" runat="server"/>
	<wx:Button Text="Clear" Command="ClearForm" runat="server"/>
	<wx:Button Text="Delete" Command="OnVendorDelete" runat="server"/>
	<wx:Button Text="Expire" Command="OnVendorExpire" runat="server"/>
</wx:NavigationBar>
<p>Code <wx:EditBox ID="EBCode" Bind="Vendor.Code" runat="server"/>
<wx:CheckBox ID="ckEffectiveOnly" Text="Effective only" Checked="true" runat="server"/></p>
<wx:SearchGridLayout ID="SearchGridLayout1" runat="server">
	<wx:Grid ID="gdSearch" KeyBind="Vendor.VendorKey" runat="server">
		<wx:GridColumn ID="gridColumn1" Bind="Vendor.VendorKey" HeaderText="Key" runat="server"/>
		<wx:GridColumn ID="gridColumn2" Bind="Vendor.Code" HeaderText="Code" ZoomMoniker="Welririx.Resources.VendorInfoViewerApplet" runat="server"/>
		<wx:GridColumn ID="gridColumn3" Bind="Vendor.EffectiveDate" HeaderText="Effective" runat="server"/>
		<wx:GridColumn ID="gridColumn4" Bind="Vendor.ExpireDate" HeaderText="Expires" runat="server"/>
	</wx:Grid>
</wx:SearchGridLayout>
