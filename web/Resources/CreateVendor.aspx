<%@ Page Language="C#" Inherits="Welririx.Resources.CreateVendor" %>
<form runat="server">
<wx:NavigationBar ID="NBCreateVendor" runat="server">
	<wx:Button Text="Finish" Command="FinishRule" runat="server"/>
	<wx:Button Text="Cancel" Command="ReturnToHomePage" runat="server"/>
</wx:NavigationBar>
<p>Code <wx:EditBox ID="EBCode" Bind="Vendor.Code" Required="true" runat="server"/>
Effective <wx:EditBox ID="EBEffectiveDate" Bind="Vendor.EffectiveDate" DataType="Date" runat="server"/>
Expires <wx:EditBox ID="EBExpireDate" Bind="Vendor.ExpireDate" DataType="Date" runat="server"/></p>
<h2>Contacts</h2>
<wx:Grid ID="gdContacts" Bind="Vendor.VendorContact" KeyBind="Contact.ContactKey" AllowDelete="true" DeleteCommand="OnDeleteContact" runat="server">
	<wx:GridColumn ID="gridColumn1" Bind="Contact.Name" HeaderText="Name" runat="server"/>
</wx:Grid>
<wx:Button ID="button1" Text="Add contact" Command="OnAddContact" runat="server"/>
<h2>Manufacturers</h2>
<wx:Grid ID="gdManufacturers" Bind="Vendor.VendorManufacturers" KeyBind="Manufacturer.Code" AllowAdd="true" AllowDelete="true" runat="server">
	<wx:GridColumn ID="gcManufacturerID" Bind="Manufacturer.Code" HeaderText="Code" LookupCommand="OnManufacturerPopup" runat="server"/>
	<wx:GridColumn ID="gcManufacturerName" Bind="Manufacturer.Name" HeaderText="Name" runat="server"/>
</wx:Grid>
<wx:GroupBox ID="gbComments" GroupingText="Comments" runat="server"><wx:HTMLComments ID="HTMLComments1" Bind="Vendor.Comments" runat="server"/></wx:GroupBox>
</form>
