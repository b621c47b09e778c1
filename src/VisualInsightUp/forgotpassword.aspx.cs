/*
 * Resets a password from a reference-code link. Loading the page looks up the user for the ref
 * query value and keeps their ID in a hidden field, sending missing or unknown codes to
 * expired.aspx. The reset button then submits that ID, the code and the new password and returns
 * to login.aspx.
 */
using Omnificence;
using Omnificence.DataAccessControl;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VisualInsight;

public class forgotpassword : System.Web.UI.Page
{
    protected HiddenField hdnRefUser;
    protected HiddenField hdnrefcode;
    protected HiddenField hdnUserID;
    protected TextBox txtPassword;

    protected void Page_Load(object sender, EventArgs e)
    {


        if (Request.QueryString["ref"] != null)
        {
            string refcode = Request.QueryString["ref"];
            // A ref value that is present but empty neither looks anything up nor redirects, so
            // hdnUserID stays empty.
            if (!string.IsNullOrEmpty(refcode))
            {

                DataCommand command = new DataCommand("GetUserDetailsByRefCode");
                command.Add("refcode", refcode, System.Data.ParameterDirection.Input);
                DataSet ds = command.Execute(true) as DataSet;
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        hdnUserID.Value = ds.Tables[0].Rows[0]["userid"].ToString();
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
        else
        {
            Response.Redirect("expired.aspx");
        }

    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        // On the postback, Page_Load runs before this handler, so by now the ref code has been
        // checked again and hdnUserID refilled.
        DataCommand command = new DataCommand("ResetPassword");
        command.Add("userid", hdnUserID.Value, System.Data.ParameterDirection.Input);
        command.Add("refcode", Request.QueryString["ref"], System.Data.ParameterDirection.Input);
        command.Add("password", txtPassword.Text, System.Data.ParameterDirection.Input);
        command.Execute(true);
        Response.Redirect("login.aspx");
    }
}
