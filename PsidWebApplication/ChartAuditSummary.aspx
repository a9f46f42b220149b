<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="PsidWebApplication.ChartAuditSummary" Title="Audit Summary" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Audit summary: logins, succeeded, failed</h2>
    <asp:Chart ID="chAuditSummary" runat="server">
        <Series>
            <asp:Series Name="tLogins">
            </asp:Series>
        </Series>
    </asp:Chart>
</asp:Content>
