<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" ValidateRequest="false" Inherits="PsidWebApplication.AuditUser" Title="Audit User" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Audit events of the last 7 days</h2>
    <asp:Panel ID="Panel1" runat="server">
        Username:
        <asp:TextBox ID="tUserName" runat="server"></asp:TextBox>
        <asp:Button ID="btnSearchUser" runat="server" Text="Search" OnClick="btnSearchUser_Click" />
        <br />
        <asp:TextBox ID="tLogWindow" runat="server" TextMode="MultiLine" Rows="25" Columns="100"></asp:TextBox>
    </asp:Panel>
</asp:Content>
