<%@ Page Language="C#" AutoEventWireup="true" Inherits="PsidWebApplication.AddToken" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Add Token</title>
</head>
<body>
    <form id="form1" runat="server">
    <asp:ScriptManager ID="smRedemption" runat="server">
    </asp:ScriptManager>
    <asp:Image ID="iLogo" runat="server" ImageUrl="~/images/logo.png" AlternateText="BriroTro ID" />
    <asp:UpdatePanel ID="up1" runat="server">
        <ContentTemplate>
            <asp:Panel ID="pnl1" runat="server">
                User: <asp:Label ID="lUserName" runat="server"></asp:Label>
                <br />
                Platform:
                <asp:DropDownList ID="DropDownListPlatform" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListPlatform_Changed">
                </asp:DropDownList>
                <br />
                <asp:Label ID="lCodeDigits" runat="server" Text="Code digits:"></asp:Label>
                <asp:DropDownList ID="DDLCodeDigits" runat="server">
                </asp:DropDownList>
                <br />
                <asp:Label ID="lSN" runat="server" Text="Serial number:"></asp:Label>
                <asp:TextBox ID="TSerialNumber" runat="server"></asp:TextBox>
                <br />
                <asp:Button ID="BtnAddSoftToken" runat="server" Text="Add Token" OnClick="BtnAddSoftToken_Click" />
                <asp:Button ID="BtnAddHwToken" runat="server" Text="Add Token" OnClick="BtnAddHwToken_Click" />
                <br />
                <asp:Label ID="lErrorMsg" runat="server" ForeColor="Red" Visible="false"></asp:Label>
                <br />
                Current tokens:
                <br />
                <asp:ListBox ID="lbCurrentTokens" runat="server" Rows="6"></asp:ListBox>
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
    </form>
</body>
</html>
