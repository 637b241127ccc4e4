<%@ Control Language="C#" %>
<wx:Grid ID="gdSearch" runat="server">
	<wx:GridColumn ID="gcContactKey" Bind="Contact.ContactKey" HeaderText="Key" runat="server"/>
	<wx:GridColumn ID="gcContactName" Bind="Contact.Name" HeaderText="Name" runat="server"/>
</wx:Grid>
<wx:Button Text="Select" Command="OnSelectContact" runat="server"/>
