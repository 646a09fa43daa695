<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.InternetMonitor.PublicDeal" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /></head>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
