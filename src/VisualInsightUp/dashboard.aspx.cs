/*
 * Serves the dashboard only to a session user whose usertype is 2 and otherwise redirects to
 * login.aspx. It fills hidden fields with the user's ID, name and organization and, when the query
 * yields a DataSet, with a JSON list of that organization's users.
 */
using Omnificence;
using Omnificence.DataAccessControl;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VisualInsight;

public class dashboard : System.Web.UI.Page
{
    protected HiddenField hdnUsers;
    protected HiddenField hdnOrgName;
    protected HiddenField hdnProjects;
    protected HiddenField hdnStageID;
    protected HiddenField hdnUserID;
    protected HiddenField hdnUName;

    protected void Page_Load(object sender, EventArgs e)
    {
        User user = Session["user"] as User;
        if (user == null || user.usertype != 2)
        {
            Response.Redirect("login.aspx");
        }
        hdnUserID.Value = user.userid.ToString();
        hdnUName.Value = (user.firstname + " " + user.lastname);
        hdnOrgName.Value = user.organization;

        DataCommand command = new DataCommand("GetUserDetailsByOrg");
        command.Add("organisation", user.organization, System.Data.ParameterDirection.Input);
        // The as cast gives null instead of throwing when Execute returns something other than a
        // DataSet, and the check below relies on that.
        DataSet ds = command.Execute(true) as DataSet;
        if (ds != null)
        {
            hdnUsers.Value = _json.Serialize(DataAccessManager.DataTableToJSON(ds.Tables[0]));
        }

    }
    private System.Web.Script.Serialization.JavaScriptSerializer _json = new System.Web.Script.Serialization.JavaScriptSerializer();

}
