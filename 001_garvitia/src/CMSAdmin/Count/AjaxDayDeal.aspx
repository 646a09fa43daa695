<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.counts.AjaxDayDeal" %>
