<%@ Page Language="C#" Inherits="Welririx.Resources.ConfirmMessage" %>
<form runat="server">
<wx:GroupBox ID="GroupBox1" runat="server"><wx:TextButton ID="tbVendorConfirm" Text="OK" Command="OnConfirmOK" runat="server"/></wx:GroupBox>
<wx:NavigationBar ID="NavigationBar1" runat="server"><wx:Button Text="Cancel" Command="CloseWindow" runat="server"/></wx:NavigationBar>
</form>
