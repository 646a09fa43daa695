<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.counts.defaultSubmit" MasterPageFile="~/CMSAdmin/CMSAdmin.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderCMSAdmin" runat="server">
    <script type="text/javascript">
        function ajaxSubmit() {
            var x = new XMLHttpRequest();
            x.open("GET", "AjaxDayDeal.aspx?type=days", true);
            x.onreadystatechange = function () {
                if (x.readyState == 4) {
                    if (x.responseText == "1") { location.href = "main.aspx?ajax=true"; }
                    else { document.getElementById("main").innerHTML = "统计出错：" + x.responseText + "<br /><a href=\"main.aspx?ajax=true\">请直接点击进入</a>"; }
                }
            };
            x.send(null);
        }
    </script>
    <%= ajaxrun %>
    <asp:HiddenField ID="HDAjax" runat="server" />
    <p><asp:Button ID="ButDay" runat="server" Text="统计当天数据" Visible="false" OnClick="ButDay_Click" />
        <asp:HyperLink ID="HyperLink" runat="server" NavigateUrl="main.aspx?ajax=false" Text="不统计，直接查看" Visible="false" /></p>
    <script type="text/javascript"><%= bodyrun %></script>
</asp:Content>
