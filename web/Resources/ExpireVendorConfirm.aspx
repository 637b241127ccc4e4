<%@ Page Language="C#" Inherits="Welririx.Resources.ExpireVendorConfirm" %>
<form runat="server">
<wx:GroupBox ID="GroupBox1" runat="server">Expire on <wx:EditBox ID="ebExpiredDate" DataType="Date" runat="server"/></wx:GroupBox>
<wx:NavigationBar ID="NavigationBar1" runat="server">
	<wx:Button Text="OK" Command="OnExpireConfirmOK" runat="server"/>
	<wx:Button Text="Cancel" Command="OnCancelVendExpire" runat="server"/>
</wx:NavigationBar>
</form>
