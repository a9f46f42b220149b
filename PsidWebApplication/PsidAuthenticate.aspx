<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="PsidWebApplication.PsidAuthenticate" Title="Authenticate" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Test an authentication</h2>
    <asp:Panel ID="Panel1" runat="server">
        Method:
        <asp:DropDownList ID="DropDownListMethods" runat="server">
        </asp:DropDownList>
        <br />
        Username:
        <asp:TextBox ID="TextBoxUsername" runat="server"></asp:TextBox>
        <br />
        <asp:Label ID="lPwd" runat="server" Text="Password:"></asp:Label>
        <asp:TextBox ID="TextBoxPassword" runat="server" TextMode="Password"></asp:TextBox>
        <br />
        <asp:Label ID="lState" runat="server"></asp:Label>
        <br />
        <asp:Button ID="ButtonAuthenticate" runat="server" Text="Authenticate" OnClick="ButtonAuthenticate_Click" />
        <br />
        <asp:TextBox ID="TextBoxResult" runat="server" TextMode="MultiLine" Rows="6" Columns="60"></asp:TextBox>
    </asp:Panel>
</asp:Content>
