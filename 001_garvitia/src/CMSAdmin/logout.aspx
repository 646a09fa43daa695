<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.logout" %>
<!DOCTYPE html>
<html>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
