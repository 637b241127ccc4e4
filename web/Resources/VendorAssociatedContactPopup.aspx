<%@ Page Language="C#" Inherits="Welririx.Resources.VendorAssociatedContactPopup" %>
<form runat="server">
<wx:NavigationBar ID="Navigationbar1" runat="server">
	<wx:Button Text="OK" Command="DefaultSaveRule" runat="server"/>
	<wx:Button Text="Cancel" Command="CloseModalView" runat="server"/>
</wx:NavigationBar>
<wx:UserControlContainer ID="uccAssociatedContact" Moniker="Welririx.Resources.ContactControlApplet" Bind="VendorContact.Contact.ContactKey" runat="server"/>
</form>
