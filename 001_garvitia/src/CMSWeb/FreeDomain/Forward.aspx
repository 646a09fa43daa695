<%@ Page Language="C#" Inherits="_garvitia.CMSWeb.FreeDomain.Forward" %>
