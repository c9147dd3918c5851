/*
 * Shows and saves the SMTP settings for one module, chosen by the single-letter code in the mtype
 * query string, with "A" as the default. ShowSMTPDetails returns an HTML fragment with the stored
 * address and user id, or a link to enter details when none exist. SaveSMTPDetails encrypts the
 * submitted password before passing it to the data layer.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using NsCAPDAL;
using Ajax;

public partial class Admin_smtpdetails : System.Web.UI.Page
{
    CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Admin_smtpdetails));
        if (!IsPostBack)
        {
            // The module code is kept in hdnModule so the page can send it back to both AJAX
            // methods.
            if (Request.QueryString["mtype"] != null)
                hdnModule.Value = Request.QueryString["mtype"];
            else
                hdnModule.Value = "A";
            HtmlGenericControl bodyTag = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (bodyTag != null)
                bodyTag.Attributes.Add("onload", "_onBodyLoad()");
        }
    }

    [AjaxMethod]
    public string ShowSMTPDetails(string Module)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // Convert.ToChar needs a string of exactly one character; an empty, longer or null Module
        // throws before the database is called.
        DataTable dt = objAdmin.GetSMTPDetails(Convert.ToChar(Module));
        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                // The decrypted password only decides whether the masked box shows asterisks or
                // stays empty; its value is never written into the page.
                string smtppassword = General.DecryptFromBase64String(dr["SmtpPassword"].ToString(), "YOUR_ENCRYPTION_KEY");
                sb.Append("<div id='divEdit'><table width='85%' cellspacing='0' cellpadding='2' class='popupTable'>");
                sb.Append("<tr style='width:30%' align='right'><td>SMTP Address</td><td style='width:1%'>:</td><td align='left'><span id='spnaddress'>" + HttpUtility.HtmlEncode(dr["SmtpAddress"].ToString())+"</span></td></tr>");
                sb.Append("<tr><td align='right'>User ID</td><td>:</td><td align='left'><span id='spnid'>" +HttpUtility.HtmlEncode(dr["SmtpUserId"].ToString())+"</span></td></tr>");
                sb.Append("<tr><td align='right'>Password</td><td>:</td><td align='left'><input type='password' id='txtp' readonly='readonly' value=\"" + (smtppassword == "" ? "" : "********") + "\"/></td></tr>");
                sb.Append("<tr><td colspan='3'><input type='button' value='Edit' class='buttonStyle' onclick='_onEditClick()'/></td></tr>");
                sb.Append("</table></div>");
            }
            else
                sb.Append("<span class='gvStyle'>Click <a href='#' onclick=\"divNew.style.display='block';ResizeIFrame();divSMTP.innerHTML=''\">&nbsp;here&nbsp;</a>to set SMTP details</span>");
        }
        else
            sb.Append("<span class='style24'>Sorry, database error !</span>");
        return sb.ToString();
    }

    [AjaxMethod]
    public string SaveSMTPDetails(string SMTPAddress, string SMTPUserId, string SMTPPassword, string Module)
    {
        // The page is never sent the stored password, so an edit that leaves it blank keeps it.
        bool keepPassword = SMTPPassword == "";
        // The password is encrypted even when blank, and the step below swaps that result for the
        // stored value.
        SMTPPassword = General.EncryptFromBase64String(SMTPPassword, "YOUR_ENCRYPTION_KEY");
        objAdmin = new CAPAdminDAL();
        DataTable dt = keepPassword ? objAdmin.GetSMTPDetails(Convert.ToChar(Module)) : null;
        if (dt != null && dt.Rows.Count > 0)
            SMTPPassword = dt.Rows[0]["SmtpPassword"].ToString();
        return objAdmin.SaveSMTPDetails(SMTPAddress, SMTPUserId, SMTPPassword, Convert.ToChar(Module));        
    }
}
