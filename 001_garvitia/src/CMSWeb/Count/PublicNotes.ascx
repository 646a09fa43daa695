<%@ Control Language="C#" Inherits="_garvitia.CMSWeb.Count.PublicNotes" %>
<ul>
    <li>注册用户即可免费添加要统计的网站，把统计代码放在网站的所有页面中即可开始统计。</li>
    <li>统计内容：访问量(PV)、独立访客(UV)、IP、搜索引擎和关键词、来源网站、受访页面、地区、访客IP和客户端。</li>
</ul>
