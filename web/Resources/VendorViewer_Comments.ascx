<%@ Control Language="C#" %>
<wx:HTMLComments Bind="Vendor.Comments" runat="server"/>
