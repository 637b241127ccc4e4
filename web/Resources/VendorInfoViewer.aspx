<%@ Page Language="C#" Inherits="Welririx.Core.VendorInfoViewer" %>
<form runat="server">
<wx:NavigationBar ID="NavigationBar1" runat="server">
	<wx:Button Text="Save" Command="DefaultUpdateRule" runat="server"/>
	<wx:Button Text="Close" Command="CloseWindow" runat="server"/>
</wx:NavigationBar>
<wx:GroupBox ID="GroupBox1" runat="server">Code <wx:EditBox ID="EBCode" Bind="Vendor.Code" Required="true" runat="server"/>
Effective <wx:EditBox ID="EBEffectiveDate" Bind="Vendor.EffectiveDate" DataType="Date" runat="server"/>
Expires <wx:EditBox ID="EBExpireDate" Bind="Vendor.ExpireDate" DataType="Date" runat="server"/></wx:GroupBox>
<wx:TabPane ID="TPViewer" runat="server">
	<wx:TabPage ID="swpInformation" Text="Information" Method="Rule_swpInformation" runat="server"/>
	<wx:TabPage ID="swpContacts" Text="Contacts" Method="Rule_swpContacts" runat="server"/>
	<wx:TabPage ID="swpManufacturers" Text="Manufacturers" Method="Rule_swpManufacturers" runat="server"/>
	<wx:TabPage ID="swpAttachments" Text="Attachments" Method="Rule_swpAttachments" runat="server"/>
	<wx:TabPage ID="swpComments" Text="Comments" Method="Rule_swpComments" runat="server"/>
</wx:TabPane>
</form>
