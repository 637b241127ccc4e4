<%@ Control Language="C#" %>
<p>Code: <wx:Label Bind="Vendor.Code" runat="server"/></p>
<p>Effective: <wx:Label Bind="Vendor.EffectiveDate" runat="server"/></p>
<p>Expires: <wx:Label Bind="Vendor.ExpireDate" runat="server"/></p>
