/*
 * Code-behind for the page that the login and password-reset pages redirect to for a missing or
 * unknown reference code; it runs no logic on load.
 */
using Omnificence;
using Omnificence.DataAccessControl;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VisualInsight;

public class expired : System.Web.UI.Page
{
    protected HiddenField hdnRefUser;
    protected HiddenField hdnrefcode;
    protected HiddenField hdnUserID;

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
