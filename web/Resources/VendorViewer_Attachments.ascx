<%@ Control Language="C#" %>
<wx:AttachmentsCtl Bind="Vendor.VendorKey" runat="server"/>
