<%@ Page Language="C#" Inherits="dashboard" %>
<!DOCTYPE html>
<html>
<head><title>Dashboard</title></head>
<body>
<form runat="server">
<asp:HiddenField ID="hdnUsers" runat="server" />
<asp:HiddenField ID="hdnOrgName" runat="server" />
<asp:HiddenField ID="hdnProjects" runat="server" />
<asp:HiddenField ID="hdnStageID" runat="server" />
<asp:HiddenField ID="hdnUserID" runat="server" />
<asp:HiddenField ID="hdnUName" runat="server" />
</form>
<h1><%: hdnUName.Value %>, <%: hdnOrgName.Value %></h1>
<a href="login.aspx?type=logout">Sign out</a>
<script src="table.js"></script><script>table('hdnUsers')</script>
</body>
</html>
