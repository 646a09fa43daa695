<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.FreeDomain.DeleteDomain" %>
<!DOCTYPE html>
<html>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
