<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" ValidateRequest="false" Inherits="PsidWebApplication.ViewWSLog" Title="Web services log (psid-ws.log)" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Web services log (psid-ws.log)</h2>
    <asp:Button ID="btnLogRefresh" runat="server" Text="Refresh" OnClick="btnLogRefresh_Click" />
    <asp:CheckBox ID="cbIgnoreFileSize" runat="server" Text="Ignore file size (20 MB limit)" />
    <br />
    <asp:TextBox ID="tLogWindow" runat="server" TextMode="MultiLine" Rows="30" Columns="120"></asp:TextBox>
</asp:Content>
