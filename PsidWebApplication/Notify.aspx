<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="PsidWebApplication.NotifyUser" Title="Notify" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Send a notification</h2>
    <asp:Panel ID="Panel1" runat="server">
        Method:
        <asp:DropDownList ID="DropDownListNotifications" runat="server">
        </asp:DropDownList>
        <br />
        Recipient:
        <asp:TextBox ID="TextBoxNotifyString" runat="server"></asp:TextBox>
        <br />
        Message:
        <br />
        <asp:TextBox ID="TextBoxMessage" runat="server" TextMode="MultiLine" Rows="4" Columns="60"></asp:TextBox>
        <br />
        <asp:Button ID="BtnNotify" runat="server" Text="Notify" OnClick="BtnNotify_Click" />
        <br />
        <asp:TextBox ID="TextBoxResult" runat="server" TextMode="MultiLine" ReadOnly="true" Rows="6" Columns="60"></asp:TextBox>
    </asp:Panel>
</asp:Content>
