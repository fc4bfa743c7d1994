<%@ Control Language="C#" %>
<b><%# ((ZendeRio.Web.UI.PageSizeItem)Parent).PageSize %></b>
