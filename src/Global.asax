<%@ Application Inherits="ASP.GlobalParam" %>
