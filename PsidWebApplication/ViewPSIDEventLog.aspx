<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" ValidateRequest="false" Inherits="PsidWebApplication.ViewPSIDEventLog" Title="Event Log" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Audit event log: totals and last 25 events</h2>
    <asp:Button ID="btnLogRefresh" runat="server" Text="Refresh" OnClick="btnLogRefresh_Click" />
    <br />
    <asp:TextBox ID="tLogWindow" runat="server" TextMode="MultiLine" Rows="30" Columns="120"></asp:TextBox>
</asp:Content>
