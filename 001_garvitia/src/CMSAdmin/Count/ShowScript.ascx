<%@ Control Language="C#" Inherits="_garvitia.CMSAdmin.Count.ShowScript" %>
<textarea cols="100" rows="3" readonly="readonly"><%= Server.HtmlEncode(getscript()) %></textarea>
