<%@ Control Language="C#" %>
<a href="<%# ((ZendeRio.Web.UI.PageSizeItem)Parent).PostBackHyperLink %>"><%# ((ZendeRio.Web.UI.PageSizeItem)Parent).PageSize %></a>
