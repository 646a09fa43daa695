<%@ Page Language="C#" Inherits="_garvitia.Count.tongji" %>
