/*
 * Manages employee logins from an admin page: listing employees without accounts, creating
 * accounts in bulk, and editing or deleting existing ones. On the first load Page_Load fills the
 * department list and sets the client hooks UserMasterOnLoad() and getEmpCode(). After that the
 * client works only through Ajax methods. fillEmployeeCodeByType returns one of two HTML tables
 * depending on newOrExist, with a level dropdown rendered server-side. The three write methods run
 * only while Session["LevelId"] is set; they encrypt passwords with
 * General.EncryptFromBase64String before passing them to CAPAdminDAL and return the DAL's result
 * text, or an error text, to the client.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using NsCAPDAL;
using System.Web.SessionState;
using Ajax;

public partial class UserMaster : System.Web.UI.Page
{
    /// <summary>
    /// Ajax calls use this field's instance; Page_Load replaces it only on the first load.
    /// </summary>
    CAPAdminDAL capobj = new CAPAdminDAL();
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(UserMaster));

        if (!IsPostBack)
        {
            HtmlGenericControl bodyTag = (HtmlGenericControl)Master.FindControl("MasterBody");
            bodyTag.Attributes.Add("onload", "UserMasterOnLoad()");
            // If the department lookup fails, the exception is discarded and ddldept stays empty.
            try
            {
                capobj = new CAPAdminDAL();
                ddldept.DataTextField = "departmentname";
                ddldept.DataValueField = "departmentid";
                ddldept.DataSource = capobj.GetDepartments(0);
                ddldept.DataBind();
                // Inserted after DataBind so it becomes the first, default item; its value 0 is
                // what the client sends as departmentid for all departments.
                ddldept.Items.Insert(0, new ListItem("-All-", "0"));
                ddldept.Attributes.Add("onchange", "getEmpCode()");
            }
            catch (Exception)
            {

            }

        }
    }
    [Ajax.AjaxMethod]
    public DataTable UserLevelsToddl()
    {
        // The DataTable itself is returned, and the Ajax library serializes it for the client.
        return capobj.GetUserLevels();
    }
    [Ajax.AjaxMethod]
    public string fillEmployeeCodeByType(bool newOrExist,string emptype,bool AllowEdit, bool AllowDelete,string empName, int departmentid)
    {
        StringBuilder strBuild = new StringBuilder();
        // char.Parse throws unless emptype is exactly one character, and that exception is not
        // caught here.
        DataTable dt = capobj.GetEmployeesWithLevels(newOrExist, char.Parse(emptype),empName,departmentid);
        // A null table gives the error text, while an empty table gives an empty string.
        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                // The level dropdown is built and rendered once and the same markup is reused in
                // every row, so every row's select carries the id drplvl.
                DropDownList drpLvl = new DropDownList();
                drpLvl.ID = "drplvl";
                drpLvl.DataTextField = "LevelName";
                drpLvl.DataValueField = "LevelId";
                drpLvl.DataSource = capobj.GetUserLevels();
                drpLvl.DataBind();
                System.IO.StringWriter stringWrite = new System.IO.StringWriter();
                System.Web.UI.HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);
                // RenderControl writes into stringWrite, and InnerWriter is that StringWriter, so
                // concatenating it below inserts the rendered select markup.
                drpLvl.RenderControl(htmlWrite);
                if (newOrExist)
                {
                    strBuild.Append("<table id='tblNew' border='0' width='98%' align='center' class='popupTable' cellspacing='0' cellpadding='1'>");
                    strBuild.Append("<tr align='left' class='gvHeaderStyle'><td></td><td style='display:none'>EmpId</td>");
                    strBuild.Append("<td style='width:15%'>Emp.Code</td><td style='width:30%'>Emp.Name</td>");
                    strBuild.Append("<td style='width:20%'>Login Id</td><td style='width:10%'>Level</td><td style='width:25%'>Password</td></tr>");
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        DataRow dr = dt.Rows[i];
                        // Column order is checkbox, hidden EmployeeID, code, name, login, level,
                        // password; the login and password boxes start disabled.
                        strBuild.Append("<tr align='left'><td><input type='checkbox' id='chkSelect' onclick='chkClick(this)' ></td>");
                        strBuild.Append("<td style='display:none'>" + dt.Rows[i]["EmployeeID"].ToString() + "</td>");
                        strBuild.Append("<td>" + HttpUtility.HtmlEncode(dr["EmployeeCode"].ToString()) + "</td>");
                        strBuild.Append("<td>" + HttpUtility.HtmlEncode(dr["EmployeeName"].ToString()) + "</td>");
                        // The row index makes each login box id unique, e.g. txtUName0 for the
                        // first row and txtUName1 for the second.
                        strBuild.Append("<td><input type='text' id='txtUName" + i + "' disabled='disabled' value='" + HttpUtility.HtmlEncode(dr["UserName"].ToString()) + "' maxlength='20' style='width:100px'/></td>");
                        strBuild.Append("<td>" + htmlWrite.InnerWriter + "</td>");
                        strBuild.Append("<td><input type='password' disabled='disabled'></td></tr>");
                    }
                    strBuild.Append("</table>");
                }
                else
                {

                    strBuild.Append("<table id='tblExisting' border='0' width='96%' align='center' class='popupTable' cellspacing='0' cellpadding='1'>");
                    strBuild.Append("<tr align='left' class='gvHeaderStyle'><td style='display:none'>EmpId</td><td style='width:15%'>Emp.Code</td><td style='width:35%'>Emp.Name</td>");
                    strBuild.Append("<td style='width:20%'>Login Id</td><td style='width:10%'>Level</td><td style='width:20%'>Password</td><td>&nbsp;</td><td>&nbsp;</td></tr>");
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        DataRow dr = dt.Rows[i];
                        String psd = dt.Rows[i]["Password"].ToString();
                        psd = General.DecryptFromBase64String(psd);
                        strBuild.Append("<tr align='left'><td style='display:none'>" + dt.Rows[i]["EmployeeID"].ToString() + "</td><td>" + HttpUtility.HtmlEncode(dt.Rows[i]["EmployeeCode"].ToString()) + "</td>");
                        strBuild.Append("<td>" + HttpUtility.HtmlEncode(dr["EmployeeName"].ToString()) + "</td>");
                        strBuild.Append("<td>" + HttpUtility.HtmlEncode(dr["UserName"].ToString()) + "</td>");
                        strBuild.Append("<td>" + HttpUtility.HtmlEncode(dr["LevelName"].ToString()) + "</td>");
                        // The password box starts empty and disabled, with a per-row id such as
                        // txtUPwd2 for the third row.
                        strBuild.Append("<td><input type='password' id='txtUPwd" + i + "'  style='width:100px' disabled='disabled'/></td></td>");
                        // The edit cell's name attribute carries the row's levelid, and the delete
                        // cell's carries its encoded LevelName.
                        strBuild.Append("<td name='" + dt.Rows[i]["levelid"].ToString() + "'><div class='editimage' title='edit' onclick=\"editClick(this)\" style='display:" + (AllowEdit ? "block" : "none") + "'></div></td>");
                        // deleteClick gets the element, the EmployeeID, a one-based row number and
                        // the literal 'D'; the third row (i = 2) passes 3.
                        strBuild.Append("<td name='" + HttpUtility.HtmlEncode(dt.Rows[i]["LevelName"].ToString()) + "'><div class='deleteimage' title='delete' onclick=\"deleteClick(this," + dt.Rows[i]["EmployeeID"].ToString() + "," + Convert.ToString(i + 1) + ",'D')\" style='display:" + (AllowDelete?"block" : "none") +"'></div></td></tr>");
                    }
                    // In this mode a single hidden copy of the level dropdown follows the table
                    // inside divDrpLvl, instead of one per row.
                    strBuild.Append("</table><div id='divDrpLvl' style='display:none'>" + htmlWrite.InnerWriter + "</div>");
                }
            }
        }
        else
        {
            strBuild.Append("Some Error Has Occured");

        }

        return strBuild.ToString();
    }

    /// <summary>
    /// ReadWrite session access makes Session available inside this Ajax call.
    /// </summary>
    [Ajax.AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string encPasswordAndSave(string empIds, string txtpsds, string lvlIds, string UserNames)
    {
        // The only check made is that Session["LevelId"] is present; without it the call returns
        // "Session expires" and saves nothing.
        if (Session["LevelId"] != null)
        {
            try
            {
                // Four parallel lists with different separators (comma, pipe, slash, tilde); the
                // same index in each belongs to one employee.
                string[] empId = empIds.Split(',');
                string[] txtPassword = txtpsds.Split('|');
                string[] lvlId = lvlIds.Split('/');
                string[] userNames = UserNames.Split('~');
                DataTable dt = new DataTable();
                dt.Columns.Add("EmployeeId", Type.GetType("System.String"));
                dt.Columns.Add("Password", Type.GetType("System.String"));
                dt.Columns.Add("LevelID", Type.GetType("System.Int16"));
                dt.Columns.Add("UserName", Type.GetType("System.String"));
                // The loop stops one short, so empIds must end with a comma: "12,15," splits into
                // "12", "15", "", giving two rows. If another list has fewer items, the resulting
                // exception is caught below.
                for (int i = 0; i < empId.Length - 1; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["EmployeeId"] = empId[i];
                    dr["Password"] = General.EncryptFromBase64String(txtPassword[i]);
                    // The value must parse as an integer and fit the Int16 column, or the
                    // exception is caught below.
                    dr["LevelID"] = int.Parse(lvlId[i]);
                    dr["UserName"] = userNames[i];
                    dt.Rows.Add(dr);

                }
                // The ids are passed again without the trailing comma, e.g. "12,15".
                return capobj.InsertUser(dt, empIds.Substring(0, empIds.Length - 1));
            }
            catch (Exception ex)
            {
                // Any failure while building or saving is returned to the client as the exception
                // message.
                return ex.Message;
            }
        }
        else
        {
            return "Session expires";
        }
    }

    [Ajax.AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string updateUser(int empid, string psd, int lvlId, string UserName)
    {
        if (Session["LevelId"] != null)
        {
            CAPAdminDAL dal = new CAPAdminDAL();
            // The password is encrypted here, so the DAL receives only encrypted text.
            return dal.UpdateUserPassword(empid, General.EncryptFromBase64String(psd), lvlId, UserName);
        }
        else
        {
            return "Session expires";
        }
    }
    [Ajax.AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string delUser(int empid)
    {
        if (Session["LevelId"] != null)
        {
            CAPAdminDAL dal = new CAPAdminDAL();
            // The user is removed by employee id alone.
            return dal.DeleteUser(empid);
        }
        else
        {
            return "Session expires";
        }
    }

}
