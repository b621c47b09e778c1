/*
 * Serves the admin page only to a session user whose usertype is 8 and sends anyone else to
 * login.aspx. For an allowed user it puts the user's ID and full name, plus the GetOwnerUsers
 * result as JSON, into hidden fields for the page's client code.
 */
using Omnificence;
using Omnificence.DataAccessControl;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VisualInsight;

public class Admin : System.Web.UI.Page
{
    protected HiddenField hdnOwners;
    protected HiddenField hdnUsers;
    protected HiddenField hdnOrgName;
    protected HiddenField hdnProjects;
    protected HiddenField hdnUserID;
    protected HiddenField hdnUName;

    protected void Page_Load(object sender, EventArgs e)
    {
        User user = Session["user"] as User;

        if (user == null || user.usertype != 8)
        {
            // The redirect ends the request, so user is non-null below.
            Response.Redirect("login.aspx");

        }
        
        hdnUserID.Value = user.userid.ToString();
        hdnUName.Value = (user.firstname+" "+user.lastname);
        DataCommand command = new DataCommand("GetOwnerUsers");
        DataSet ds = command.Execute(true) as DataSet;
        if (ds != null)
        {
            hdnOwners.Value = _json.Serialize(DataAccessManager.DataTableToJSON(ds.Tables[0]));
        }
    }

    private System.Web.Script.Serialization.JavaScriptSerializer _json = new System.Web.Script.Serialization.JavaScriptSerializer();


}
