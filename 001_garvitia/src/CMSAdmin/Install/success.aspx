<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.Install.success" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>安装成功</title></head>
<body>
    <form id="form1" runat="server">
        <p>安装成功！管理员：<%= HttpUtility.HtmlEncode(Request["user"]) %>，密码：<%= HttpUtility.HtmlEncode(Request["password"]) %></p>
        <a href="/CMSAdmin/User/Login.aspx">登录管理后台</a>
    </form>
</body>
</html>
