<%@ Control Language="C#" %>
<wx:Grid ID="gdContacts" Bind="Vendor.VendorContact" KeyBind="Contact.ContactKey" AllowDelete="true" DeleteCommand="OnDeleteContact" runat="server">
	<wx:GridColumn ID="gcContactName" Bind="Contact.Name" HeaderText="Name" runat="server"/>
</wx:Grid>
<wx:Button Text="Add contact" Command="OnAddContact" runat="server"/>
