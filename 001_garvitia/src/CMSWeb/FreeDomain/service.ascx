<%@ Control Language="C#" Inherits="_garvitia.CMSWeb.FreeDomain.service" %>
<h3>服务条款</h3>
<p>登录后即可注册免费域名，在管理后台修改、查看访问统计或删除。被锁定的域名不能修改。</p>
