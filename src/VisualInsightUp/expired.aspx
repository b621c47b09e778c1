<%@ Page Language="C#" Inherits="expired" %>
<!DOCTYPE html>
<html>
<head><title>Link expired</title></head>
<body>
<form runat="server">
<asp:HiddenField ID="hdnRefUser" runat="server" />
<asp:HiddenField ID="hdnrefcode" runat="server" />
<asp:HiddenField ID="hdnUserID" runat="server" />
</form>
<p>This link has expired.</p>
</body>
</html>
