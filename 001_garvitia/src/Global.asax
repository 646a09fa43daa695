<%@ Application Inherits="_garvitia.Global" %>
