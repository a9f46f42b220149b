<%@ WebService Language="C#" Class="PSIDServer.UserService" %>
