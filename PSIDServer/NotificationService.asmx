<%@ WebService Language="C#" Class="PSIDServer.NotificationService" %>
