<%@ Page Language="C#" Inherits="Admin" %>
<!DOCTYPE html>
<html>
<head><title>Admin</title></head>
<body>
<form runat="server">
<asp:HiddenField ID="hdnOwners" runat="server" />
<asp:HiddenField ID="hdnUsers" runat="server" />
<asp:HiddenField ID="hdnOrgName" runat="server" />
<asp:HiddenField ID="hdnProjects" runat="server" />
<asp:HiddenField ID="hdnUserID" runat="server" />
<asp:HiddenField ID="hdnUName" runat="server" />
</form>
<h1><%: hdnUName.Value %></h1>
<a href="login.aspx?type=logout">Sign out</a>
<script src="table.js"></script><script>table('hdnOwners')</script>
</body>
</html>
