<%@ WebService Language="C#" Class="PSIDServer.AuthenticationService" %>
