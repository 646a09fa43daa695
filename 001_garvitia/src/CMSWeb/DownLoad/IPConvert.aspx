<%@ Page Language="C#" Inherits="_garvitia.CMSWeb.DownLoad.IPConvert" MasterPageFile="~/CMSWeb/Public/Web.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderMaster" runat="server">
    <h1>IP地址库转换下载</h1>
    <p>网站统计用IP地址库查出访客的国家、省份和城市。安装系统时勾选“安装IP地址库”即导入IP地址库。</p>
</asp:Content>
