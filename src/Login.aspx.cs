using System;
using System.Data;
using NsCAPDAL;

/// <summary>
/// Signs a user in: the login id and password are checked against the users that UserMaster
/// stores, the user's level goes into Session["LevelId"] and the sign-in is recorded.
/// </summary>
public partial class Login : System.Web.UI.Page
{
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        DataTable dt = new CAPAdminDAL().GetUser(txtUserName.Text.Trim());
        if (dt != null && dt.Rows.Count > 0 && General.DecryptFromBase64String(dt.Rows[0]["Password"].ToString()) == txtPassword.Text)
        {
            Session["LevelId"] = dt.Rows[0]["LevelId"];
            new CAPEmpDAL().InsertStaffLogin(Convert.ToInt32(dt.Rows[0]["EmployeeId"]), General.ConvertUTCTimeToIndianTime());
            lblMessage.Text = "Signed in as " + txtUserName.Text.Trim();
        }
        else
        {
            lblMessage.Text = "Invalid login id or password";
        }
    }
}
