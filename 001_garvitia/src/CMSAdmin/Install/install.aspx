<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.Install._default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>系统安装</title>
    <script type="text/javascript">
        var data = "<%= data %>";
        var pageUrl = "<%= pageUrl %>";
        function ajaxSubmit() {
            var x = new XMLHttpRequest();
            x.open("POST", "InstallAjax.aspx?" + data, true);
            x.onreadystatechange = function () {
                if (x.readyState == 4) {
                    if (x.responseText == "1") { location.href = pageUrl; }
                    else { document.getElementById("main").innerHTML = "安装失败：" + x.responseText; }
                }
            };
            x.send(null);
        }
    </script>
</head>
<body onload="<%= bodyrun %>">
    <%= ajaxrun %>
    <form id="form1" runat="server">
        <asp:MultiView ID="MultiView" runat="server">
            <asp:View ID="ViewError" runat="server">
                <p>系统已经安装。如需重新安装，请把CMSResource/Config/CMS.config中的isinstall改为0。</p>
            </asp:View>
            <asp:View ID="ViewInstall" runat="server">
                <p>数据库服务器：<asp:TextBox ID="TBServer" runat="server" Text="127.0.0.1" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidatorServer" runat="server" ControlToValidate="TBServer" ErrorMessage="请输入数据库服务器" Display="Dynamic" /></p>
                <p>数据库名：<asp:TextBox ID="TBDBName" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidatorDBName" runat="server" ControlToValidate="TBDBName" ErrorMessage="请输入数据库名" Display="Dynamic" /></p>
                <p>数据库用户：<asp:TextBox ID="TBDBUser" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidatorDBUser" runat="server" ControlToValidate="TBDBUser" ErrorMessage="请输入数据库用户" Display="Dynamic" /></p>
                <p>数据库密码：<asp:TextBox ID="TBDBPassword" runat="server" TextMode="Password" /></p>
                <p><asp:CheckBox ID="CheckBoxIP" runat="server" Text="安装IP地址库" /></p>
                <p><asp:CustomValidator ID="CustomValidatorDB" runat="server" OnServerValidate="CustomValidatorDB_ServerValidate" Display="Dynamic" /></p>
                <p>管理员用户名：<asp:TextBox ID="TextBoxAdminUserName" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidatorAdminUserName" runat="server" ControlToValidate="TextBoxAdminUserName" ErrorMessage="请输入管理员用户名" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="RegularExpressionValidatorAdminUserName" runat="server" ControlToValidate="TextBoxAdminUserName" ValidationExpression="\w{3,20}" ErrorMessage="用户名为3到20个字母、数字或下划线" Display="Dynamic" /></p>
                <p>管理员密码：<asp:TextBox ID="TextBoxAdminPassword" runat="server" TextMode="Password" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidatorAdminPassword" runat="server" ControlToValidate="TextBoxAdminPassword" ErrorMessage="请输入管理员密码" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="RegularExpressionValidatorAdminPassword" runat="server" ControlToValidate="TextBoxAdminPassword" ValidationExpression="\S{6,20}" ErrorMessage="密码为6到20个字符" Display="Dynamic" /></p>
                <p>确认密码：<asp:TextBox ID="TextBoxAdminPassword1" runat="server" TextMode="Password" />
                    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="TextBoxAdminPassword1" ControlToCompare="TextBoxAdminPassword" ErrorMessage="两次输入的密码不一样" Display="Dynamic" /></p>
                <asp:Button ID="ButtonInstall" runat="server" Text="安装" OnClick="Button1_Click" />
            </asp:View>
        </asp:MultiView>
    </form>
</body>
</html>
