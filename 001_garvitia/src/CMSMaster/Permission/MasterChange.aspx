<%@ Page Language="C#" Inherits="_garvitia.CMSMaster.Permission.MasterChange" %>
<!DOCTYPE html>
<html>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
