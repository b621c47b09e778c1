/*
 * Handles sign-in and forwarding. A session user goes to dashboard.aspx for usertype 2 or
 * admin.aspx for usertype 8, matching the checks those pages make. A valid ref code's user details
 * go into a hidden field as JSON. A successful login stores a User in the session and redirects
 * back here, so the forwarding in Page_Load picks the destination.
 */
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
    protected TextBox txtEmail;
    protected TextBox txtPassword;
    protected Label lblMessage;

    protected void Page_Load(object sender, EventArgs e)
    {
        User user = Session["user"] as User;
        if (Request.QueryString["type"] == "logout")
        {
            Session.Abandon();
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
            string refcode = Request.QueryString["ref"];
            if (!string.IsNullOrEmpty(refcode))
            {

                DataCommand command = new DataCommand("GetUserDetailsByRefCode");
                command.Add("refcode", refcode, System.Data.ParameterDirection.Input);
                DataSet ds = command.Execute(true) as DataSet;
                    if (ds != null)
                    {
                        // Zero rows means no user holds this code, which sends the visitor to
                        // expired.aspx just as a missing DataSet does.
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
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        DataCommand command = new DataCommand("CheckUserLogin");
        command.Add("email", txtEmail.Text, System.Data.ParameterDirection.Input);
        command.Add("password", txtPassword.Text, System.Data.ParameterDirection.Input);
        DataSet ds = command.Execute(true) as DataSet;
        // With no matching row, the visitor stays on the page with a message and the session is
        // left unchanged.
        if (ds.Tables[0].Rows.Count == 0)
        {
            lblMessage.Text = "Invalid email or password";
            return;
        }
        DataRow row = ds.Tables[0].Rows[0];
        // Only these five columns are copied into the session User, and those are the values the
        // admin and dashboard pages read.
        Session["user"] = new User { userid = Convert.ToUInt64(row["userid"]), usertype = Convert.ToInt32(row["usertype"]), firstname = row["firstname"].ToString(), lastname = row["lastname"].ToString(), organization = row["organization"].ToString() };
        Response.Redirect("login.aspx");
    }
    private System.Web.Script.Serialization.JavaScriptSerializer _json = new System.Web.Script.Serialization.JavaScriptSerializer();
}
