<%@ Page Language="C#" AutoEventWireup="true" Inherits="PsidWebApplication.SyncToken" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Sync Token</title>
</head>
<body>
    <form id="form1" runat="server">
    <asp:Image ID="iLogo" runat="server" ImageUrl="~/images/logo.png" AlternateText="BriroTro ID" />
    <br />
    User: <asp:Label ID="lUserName" runat="server"></asp:Label>
    <br />
    <asp:ListBox ID="lbCurrentTokens" runat="server" Rows="6"></asp:ListBox>
    <br />
    OTP: <asp:TextBox ID="tOTP" runat="server"></asp:TextBox>
    <br />
    <asp:Button ID="BtnSyncToken" runat="server" Text="Sync Token" OnClick="BtnSyncToken_Click" />
    <br />
    <asp:Label ID="lResult" runat="server"></asp:Label>
    </form>
</body>
</html>
