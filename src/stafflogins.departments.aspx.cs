/*
 * Fills the ddlDept drop-down from AcLogin.GetDepts, showing sName and using sISteBranchCode as
 * each item's value.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_stafflogins : System.Web.UI.Page
{
    NsCAPDAL.AcLogin Ac = new NsCAPDAL.AcLogin();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding only on the first request stops a postback from rebinding and resetting the
        // user's selection.
        if (!Page.IsPostBack)
        {
            ddlDept.DataSource = Ac.GetDepts();
            ddlDept.DataTextField = "sName";
            ddlDept.DataValueField = "sISteBranchCode";
            ddlDept.DataBind();
        }
    }
}
