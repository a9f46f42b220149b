<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="PsidWebApplication.Default" Title="BriroTro ID" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h2>BriroTro ID administration</h2>
    <p>Choose a page from the menu above.</p>
</asp:Content>
