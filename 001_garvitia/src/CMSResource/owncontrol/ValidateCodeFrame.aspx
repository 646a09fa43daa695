<%@ Page Language="C#" Inherits="_garvitia.CMSResource.owncontrol.ValidateCodeFrame" %>
