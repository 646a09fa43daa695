<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.Count.PublicDeal" %>
