<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="PsidWebApplication.SelfService" Title="Self Service" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Self Service</h2>
    Username:
    <asp:TextBox ID="TextBoxUsername" runat="server" ReadOnly="true"></asp:TextBox>
    <asp:Button ID="ButtonLockUnlock" runat="server" Text="Un-lock" OnClick="ButtonLockUnlock_Click" />
</asp:Content>
