<%@ Control Language="C#" %>
<wx:Grid ID="gdManufacturers" Bind="Vendor.VendorManufacturers" KeyBind="Manufacturer.Code" AllowAdd="true" AllowDelete="true" runat="server">
	<wx:GridColumn ID="gcManufacturerID" Bind="Manufacturer.Code" HeaderText="Code" LookupCommand="OnManufacturerPopup" runat="server"/>
	<wx:GridColumn ID="gcManufacturerName" Bind="Manufacturer.Name" HeaderText="Name" runat="server"/>
</wx:Grid>
