<%@ Page Language="C#" Inherits="login" %>
<!DOCTYPE html>
<html>
<head><title>Sign in</title></head>
<body>
<form runat="server">
<asp:HiddenField ID="hdnRefUser" runat="server" />
<asp:HiddenField ID="hdnrefcode" runat="server" />
<asp:HiddenField ID="hdnUserID" runat="server" />
<asp:TextBox ID="txtEmail" runat="server" />
<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
<asp:Button ID="btnLogin" runat="server" Text="Sign in" OnClick="btnLogin_Click" />
<asp:Label ID="lblMessage" runat="server" />
</form>
<script src="table.js"></script><script>table('hdnRefUser')</script>
</body>
</html>
