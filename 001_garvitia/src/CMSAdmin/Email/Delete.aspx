<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.Email.Delete" %>
