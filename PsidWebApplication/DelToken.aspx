<%@ Page Language="C#" AutoEventWireup="true" Inherits="PsidWebApplication.DelToken" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Delete Token</title>
    <script type="text/javascript">
        function confirm_delete() {
            return confirm("Delete the selected token?");
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <asp:Image ID="iLogo" runat="server" ImageUrl="~/images/logo.png" AlternateText="BriroTro ID" />
    <br />
    User: <asp:Label ID="lUserName" runat="server"></asp:Label>
    <br />
    <asp:ListBox ID="lbDelToken" runat="server" Rows="6"></asp:ListBox>
    <br />
    <asp:Button ID="btnDelToken" runat="server" Text="Delete Token" OnClick="btnDelToken_Click" />
    </form>
</body>
</html>
