<%@ Control Language="C#" Inherits="_garvitia.CMSWeb.FreeDomain.diff" %>
<h3>免费域名和收费域名的区别</h3>
<p>免费域名是“前缀.freesite.example”形式的二级域名，访问时转向您填写的转发地址；收费域名是您自己注册的顶级域名。</p>
