using Omnificence;
using Omnificence.DataAccessControl;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VisualInsight;

public class login : System.Web.UI.Page
{
    protected HiddenField hdnRefUser;
    protected HiddenField hdnrefcode;
    protected HiddenField hdnUserID;

    protected void Page_Load(object sender, EventArgs e)
    {
        User user = Session["user"] as User;
        if (Request.QueryString["type"] != null)
        {
            string logout = Request.QueryString["type"].ToString();

            if (logout == "logout")
            {
                Session.Abandon();
            }
        }
        if (user != null)
        {
            if(user.usertype==2)
            {
                Response.Redirect("dashboard.aspx");
            }
            if (user.usertype == 8)
            {
                Response.Redirect("admin.aspx");
            }
        }
        if (Request.QueryString["ref"] != null)
        {
            string refcode = Request.QueryString["ref"].ToString();
            if (!string.IsNullOrEmpty(refcode))
            {

                DataCommand command = new DataCommand("GetUserDetailsByRefCode");
                command.Add("refcode", refcode, System.Data.ParameterDirection.Input);
                DataSet ds = command.Execute(true) as DataSet;
                    if (ds != null)
                    {
                        if(ds.Tables[0].Rows.Count>0)
                        {
                        hdnRefUser.Value = _json.Serialize(DataAccessManager.DataTableToJSON(ds.Tables[0]));
                        }
                        else
                        {
                            Response.Redirect("expired.aspx");
                        }
                    }
                    else
                    {
                        Response.Redirect("expired.aspx");
                    }
                  

            }
        }




    }
    private System.Web.Script.Serialization.JavaScriptSerializer _json = new System.Web.Script.Serialization.JavaScriptSerializer();
}
