<%@ Page Language="C#" Inherits="Welririx.Resources.VendorCreateStatus" %>
<form runat="server">
<wx:NavigationBar ID="nbVendorStatus" runat="server"><wx:Button Text="Close" Command="OnVendorStatusClose" runat="server"/></wx:NavigationBar>
<wx:GroupBox ID="GroupBox1" runat="server">
	<p><wx:TextButton ID="tbBeginMsg" runat="server"/></p>
	<p><wx:Label ID="lblZoomMsg" runat="server"><wx:TextButton ID="tbZoomMsg" runat="server"/></wx:Label></p>
	<p><wx:Label ID="lblEndMsg" runat="server"><wx:TextButton ID="tbEndMsg" runat="server"/></wx:Label></p>
	<wx:EditBox ID="EBVendorComments" Bind="Vendor.Comments" ReadOnly="true" TextMode="MultiLine" runat="server"/>
</wx:GroupBox>
</form>
