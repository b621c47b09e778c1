<%@ Page Language="C#" Inherits="forgotpassword" %>
<!DOCTYPE html>
<html>
<head><title>Forgotten password</title></head>
<body>
<form runat="server">
<asp:HiddenField ID="hdnRefUser" runat="server" />
<asp:HiddenField ID="hdnrefcode" runat="server" />
<asp:HiddenField ID="hdnUserID" runat="server" />
<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
<asp:Button ID="btnReset" runat="server" Text="Set password" OnClick="btnReset_Click" />
</form>
</body>
</html>
