<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="PsidWebApplication.PSIDUsers" Title="Users" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Users</h2>
    <asp:Panel ID="Panel1" runat="server">
        Username:
        <asp:TextBox ID="TextBoxUsername" runat="server"></asp:TextBox>
        <asp:Button ID="ButtonSearch" runat="server" Text="Search" OnClick="ButtonSearch_Click" />
        <br />
        <asp:TextBox ID="ResultTextBox" runat="server" TextMode="MultiLine" ReadOnly="true" Rows="10" Columns="60"></asp:TextBox>
        <br />
        <asp:Button ID="BtnAddToken" runat="server" Text="Add Token" OnClick="BtnAddToken_Click" />
        <asp:Button ID="BtnDelToken" runat="server" Text="Delete Token" OnClick="BtnDelToken_Click" />
        <asp:Button ID="BtnSyncToken" runat="server" Text="Sync Token" OnClick="BtnSyncToken_Click" />
        <br />
        <asp:CheckBox ID="CheckBoxLocked" runat="server" Text="Locked" AutoPostBack="true" OnCheckedChanged="CheckBoxLocked_CheckedChanged" />
        <asp:CheckBox ID="CheckBoxTimeLocked" runat="server" Text="Time-locked" AutoPostBack="true" OnCheckedChanged="CheckBoxTimeLocked_CheckedChanged" />
        <asp:CheckBox ID="CheckBoxDisabled" runat="server" Text="Disabled" AutoPostBack="true" OnCheckedChanged="CheckBoxDisabled_CheckedChanged" />
        <br />
        <asp:Button ID="ButtonCreate" runat="server" Text="Create" OnClick="ButtonCreate_Click" />
        <asp:Button ID="ButtonUpdate" runat="server" Text="Update" OnClick="ButtonUpdate_Click" />
        <asp:Button ID="ButtonDelete" runat="server" Text="Delete" OnClick="ButtonDelete_Click" />
    </asp:Panel>
</asp:Content>
