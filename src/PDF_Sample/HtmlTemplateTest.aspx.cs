/*
 * Builds a downloadable PDF of one project version. The vid query value selects a row holding the
 * project name, the stage name, a data-URL image and a JSON list of notes, and v supplies the
 * version number shown. Each note becomes a numbered bubble placed over the image and a row in a
 * notes table, and these HTML fragments fill template/export.html before it is rendered to PDF
 * bytes. Without both query values, a PDF carrying only "invalid link" is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Data;
using System.Drawing;
using System.IO;
using System.Web.Script.Serialization;
using Omnificence;
using Omnificence.DataAccessControl;

public partial class HtmlTemplateTest : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(Request.QueryString["vid"]) && !string.IsNullOrEmpty(Request.QueryString["v"]))
        {
            string annotation = "";
            // A vid that is not a non-negative integer throws a FormatException.
            ulong versionID = Convert.ToUInt64(Request.QueryString["vid"]);
            DataCommand command = new DataCommand("GetProjectVersion");
            command.Add("versionid", versionID, System.Data.ParameterDirection.Input);
            DataSet ds = command.Execute(true) as DataSet;
            DataTable results = ds.Tables[0];
            // Response.Redirect ends the request, so the row access below runs only when a row
            // exists.
            if (results.Rows.Count == 0)
            {
                Response.Redirect("HtmlTemplateTest.aspx");
            }
            DataRow tuple = results.Rows[0];
            string prjName = tuple["projectname"].ToString();
            string prjStageName = tuple["projectstagename"].ToString();
            ulong prjVersion = Convert.ToUInt64(Request.QueryString["v"]);
            // The Base64 text after the first comma of the data URL is decoded only to read the
            // pixel size; a value with no comma throws.
            Image img = Base64ToImage(tuple["image"].ToString().Split(',')[1]);
            double heightToWidth = (double)img.Height / img.Width;
            List<Notes> retNotes = new List<Notes>();
            string tableNotes = "";
            if (!string.IsNullOrEmpty(tuple["comments"].ToString()))
            {
                // JSON keys are matched to the Notes fields by name; empty comments leave the list
                // empty.
                retNotes = _json.Deserialize<List<Notes>>(tuple["comments"].ToString());
            }
            string css_comment = "background: red;color: white;padding: 5px 8px 5px 8px;position: absolute;border-radius: 20px; -webkit-border-radius:20px;";
            for (int i = 0; i < retNotes.Count; i++)
            {
                // Note x and y act as fractions of the image. For a 1000×500 image (ratio 0.5) and
                // a note at x = 0.5, y = 0.5: top = 728 × 0.5 × 0.5 − 40 = 142 and left = 728 ×
                // 0.5 − 10 = 354.
                var top = (728*heightToWidth) * retNotes[i].y - 40;
                var left = (728 * retNotes[i].x) - 10;
                annotation += "<span style='" + css_comment + "top:" + top + "px; left:" + left + "px' class='bubble'>" + (i + 1) + "</span>";
                // Bubbles and table rows both use i + 1, so bubble 3 matches row 3.
                tableNotes = tableNotes + "<tr><td>" + (i + 1) + "</td><td>" + HttpUtility.HtmlEncode(retNotes[i].note) + "</td></tr>";
            }
            if (retNotes.Count <= 0)
            {
                tableNotes += "<tr><td colspan='2'>Notes has not been added</td></tr>";
            }

            HtmlTemplateManager html_manager = new HtmlTemplateManager(Server.MapPath("template/export.html"));
            html_manager.Add("comment", annotation);
            html_manager.Add("imagePdf", "<img src='" + tuple["image"].ToString() + "' style='width:100%;' />");
            html_manager.Add("pName", HttpUtility.HtmlEncode(prjName));
            html_manager.Add("vName", "Version " + prjVersion);
            html_manager.Add("tbNotes", tableNotes);
            byte[] ba = html_manager.GetAsPDF("http://localhost:54809/");
            string name = prjName.Length > 10 ? prjName.Substring(0, 9) : prjName;
            Response.AddHeader("Content-Type", "application/pdf");
            Response.AddHeader("Content-Length", ba.Length.ToString());
            Response.AddHeader("content-disposition", "attachment;filename="+name +"_"+ prjStageName + "_Version" + prjVersion + ".pdf");
            Response.BinaryWrite(ba);
            Response.Flush();
            Response.End();
        }
        else
        {
            HtmlTemplateManager html_manager = new HtmlTemplateManager(Server.MapPath("template/export.html"));
            html_manager.Add("comment", "invalid link");
            byte[] ba = html_manager.GetAsPDF("http://localhost:54809/");
            Response.AddHeader("Content-Type", "application/pdf");
            Response.AddHeader("Content-Length", ba.Length.ToString());
            Response.BinaryWrite(ba);
        }

    }

    private JavaScriptSerializer _json = new JavaScriptSerializer();
    /// <summary>
    /// This is the shape of one entry in the comments JSON; a field keeps its default when its key
    /// is absent.
    /// </summary>
    public class Notes
    {
        public string note = string.Empty;
        public double x = 0.0;
        public double y = 0.0;
        public ulong id = 0;
    }

    /// <summary>
    /// Invalid Base64 throws a FormatException, and bytes that are not an image make
    /// Image.FromStream throw.
    /// </summary>
    public Image Base64ToImage(string base64String)
    {
        // Convert Base64 String to byte[]
        byte[] imageBytes = Convert.FromBase64String(base64String);
        using (MemoryStream ms = new MemoryStream(imageBytes, 0, imageBytes.Length))
        {

            // Convert byte[] to Image
            Image image = Image.FromStream(ms, true);
            return image;
        }
    }
}
