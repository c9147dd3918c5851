/*
 * Registers the page class with the Ajax library on every load, so its Ajax-marked methods can be
 * called from client script.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;

public partial class Admin_feedbacksettings : System.Web.UI.Page
{
    CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Admin_feedbacksettings));
    }
}
