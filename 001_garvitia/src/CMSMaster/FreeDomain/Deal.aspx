<%@ Page Language="C#" Inherits="_garvitia.CMSMaster.FreeDomain.Deal" %>
<!DOCTYPE html>
<html>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
