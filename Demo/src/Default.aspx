<%@ Page Language="C#" MasterPageFile="~/Index.master" Inherits="Demo.DefaultPage" %>
<%@ Register Assembly="ZendeRio.Web.UI" Namespace="ZendeRio.Web.UI" TagPrefix="zr" %>
<asp:Content ContentPlaceHolderID="b" runat="server">
    <zr:PageSizer ID="custPageSizer" runat="server" OnPageSizeChanged="custPageSizer_PageSizeChanged" />
    <zr:PageSizerDropDown ID="ddlPageSizer" runat="server" OnPageSizeChanged="ddlPageSizer_PageSizeChanged" />
    <p><asp:Literal ID="litMessage" runat="server" /></p>
</asp:Content>
