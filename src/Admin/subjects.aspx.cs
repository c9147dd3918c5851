/*
 * Serves a subject-maintenance page. On the first load it fills the department and elective-area
 * drop-downs, and after that client script calls its Ajax methods to list, save and delete
 * subjects, load regulations for a course and build a lab drop-down for a department. FillSubjects
 * renders the subject grid and packs each row's stored values into an OnsubjEdit call, so the
 * browser can fill the edit form without another request; JsText escapes the text arguments of
 * that call. SaveSubject adjusts several inputs before passing them to the data layer. Each Ajax
 * method creates its own data-layer object instead of using the one Page_Load sets.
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

public partial class Admin_subjects : System.Web.UI.Page
{
    /// <summary>
    /// Page_Load sets this only on the first, non-postback request, so every Ajax method assigns it
    /// again before use.
    /// </summary>
    NsCAPDAL.CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Admin_subjects));
        // The drop-downs are bound only on the first request, not on postbacks.
        if (!IsPostBack)
        {
            // The body element belongs to the master page, so it is found by ID there before
            // InitializeControls is attached to its onload.
            HtmlGenericControl mbody = (HtmlGenericControl)Master.FindControl("MasterBody");
            mbody.Attributes.Add("onload", "InitializeControls()");
            objAdmin = new NsCAPDAL.CAPAdminDAL();
            ddlDepartment.DataTextField = "DepartmentName";
            ddlDepartment.DataValueField = "DepartmentId";
            DataTable dtDepartment = objAdmin.GetDepartments(0);
            // A placeholder row with Id 0 is inserted at index 0 before binding, so "-Select-" is
            // the first option and carries the value 0.
            DataRow dr = dtDepartment.NewRow();
            dr["DepartmentId"] = 0;
            dr["DepartmentName"] = "-Select-";
            dtDepartment.Rows.InsertAt(dr, 0);
            ddlDepartment.DataSource = dtDepartment;
            ddlDepartment.DataBind();
            ddlDepartment.Attributes.Add("onchange", "_fillLabNames(this.value)");
            DataTable dt = objAdmin.GetMBAElectiveAreas();
            dr = dt.NewRow();
            dr["ElectiveId"] = 0;
            dr["ElectiveArea"] = "-Select Elective Area-";
            dt.Rows.InsertAt(dr, 0);
            ddlElective.DataTextField = "ElectiveArea";
            ddlElective.DataValueField = "ElectiveId";
            ddlElective.DataSource = dt;
            ddlElective.DataBind();
        }
    }

    #region AjaxMethods

    [Ajax.AjaxMethod]
    public string FillSubjects(int CourseId, int BranchId, int SemesterId,bool AllowEdit,bool AllowDelete, string regulation)
    {
        StringBuilder strBuilder = new StringBuilder();
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        DataTable dtSubjects = objAdmin.GetSubjects(CourseId, BranchId, SemesterId,regulation);

        int count = dtSubjects.Rows.Count;
        if (count > 0)
        {
            strBuilder.Append("<table width='100%' class='popupTable' cellspacing='0' cellpadding='2' id='tblSubjects'>");
            strBuilder.Append("<tr class='gvHeaderStyle'><td style='display:none'></td><td style='width:15%;'>Subject Code</td><td style='width:35%'>Subject Name</td>");
            strBuilder.Append("<td style='width:15%'>Short Form</td><td style='width:10%;display:none'>Sessions/Week</td><td style='width:5%'>Credits</td><td style='width:5%'></td><td style='width:5%'></td></tr>");
            for (int i = 0; i < count; i++)
            {
                DataRow dr = dtSubjects.Rows[i];
                // A null LabId or DepartmentId becomes 0. For the lab this matches the -NA- option
                // that FillLabNames always writes first with value 0.
                int LabId = 0;
                if (dr["LabId"] != DBNull.Value)
                {
                    LabId = Convert.ToInt16(dr["LabId"]);
                }
                int Deptid = 0;
                if (dr["DepartmentId"] != DBNull.Value)
                {
                    Deptid = Convert.ToInt16(dr["DepartmentId"]);
                }
                string Regu = dr["Regulation"].ToString();
                strBuilder.Append("<tr><td style='display:none'>" + dr["SubjectId"].ToString() + "</td>");
                strBuilder.Append("<td>" + HttpUtility.HtmlEncode(dr["subjectcode"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dr["SubjectName"].ToString()) + "</td>");
                strBuilder.Append("<td >" + HttpUtility.HtmlEncode(dr["ShortForm"].ToString()) + "</td><td style='display:none'>" + HttpUtility.HtmlEncode(dr["SessionsPerWeek"].ToString()) + "</td>");
                strBuilder.Append("<td>" + HttpUtility.HtmlEncode(dr["Credits"].ToString()) + "</td>");
                // Text values go through JsText because they sit in single-quoted JavaScript
                // strings inside a double-quoted onclick attribute. Numeric columns are written as
                // they are, and a null NoOfUnits is written as 0. The edit icon is always written
                // and is only hidden with display:none when AllowEdit is false.
                strBuilder.Append("<td><div class='editimage' title='edit'  style='display:" + (AllowEdit ? "block" : "none") + "' onclick=\"OnsubjEdit(" + dr["SubjectId"].ToString() + ",'" + JsText(dr["SubjectName"].ToString()) + "','" + JsText(dr["ShortForm"].ToString()) + "','" + JsText(dr["SubjectCode"].ToString()) + "','" + JsText(dr["SessionsPerWeek"].ToString()) + "','" + JsText(dr["Credits"].ToString()) + "','" + JsText(dr["SubjectType"].ToString()) + "'," + (dr["NoOfUnits"] == DBNull.Value ? "0" : dr["NoOfUnits"].ToString()) + "," + LabId + "," + Deptid + ",'" + JsText(Regu) + "'," + dr["ElectiveId"].ToString() + "," + dr["intmaxmarks"].ToString() + "," + dr["intpassmarks"].ToString() + "," + dr["totalintmaxmarks"].ToString() +"," + dr["totalintpassmarks"].ToString() + ","  +dr["extmaxmarks"].ToString() + "," + dr["extpassmarks"].ToString()  + "," + dr["totalpassmarks"].ToString() + "," + dr["displayorder"].ToString()+ ")\" ></div></td>");
                // The delete icon follows the same rule as the edit icon, hidden rather than left
                // out when AllowDelete is false.
                strBuilder.Append("<td><div class='deleteimage' title='delete' onclick='OndelsubjClk(" + dr["SubjectId"].ToString() + ")' style='display:" + (AllowDelete ? "block" : "none") + "'></div></td></tr>");
            }
            strBuilder.Append("</table>");
        }
        else
        {
            // With no subjects, a message span replaces the table, so the response contains no
            // tblSubjects element.
            strBuilder.Append("<span  class='subMainHead'>No subjects entered</span>");
        }
        return strBuilder.ToString();
    }

    [Ajax.AjaxMethod]
    public string SaveSubject(int subjectId, string subjectCode, int crseId, int branchId, int semId, string subjectName, string noOfcredits, int noOfsessions, string shortForm, string subjType, int noOfUnits, int LabId, string Regulation, int electiveId, int intmaxmarks, int intpassmarks, int totalintmaxmarks, int totalintpassmarks, int extmaxmarks, int extpassmarks, int totalpassmarks,  int displayorder)
    {
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        // The name is trimmed and then proper-cased by General.ToProperCase before it is saved.
        subjectName = General.ToProperCase(subjectName.Trim());
        // The incoming totalintmaxmarks and totalintpassmarks are overwritten with the internal
        // marks, so whatever the client sends for them has no effect.
        totalintmaxmarks = intmaxmarks;
        totalintpassmarks = intpassmarks ;
        // The full maximum is the internal maximum plus the external maximum, for example 25 + 75
        // = 100. It is computed here, and the client does not send it.
        int fullmaxmarks = totalintmaxmarks + extmaxmarks;
        // Underscores in the short form become dots, so "B_Sc" becomes "B.Sc". The result is
        // trimmed in the call below.
        shortForm = (shortForm.Replace('_', '.'));
        // Char.Parse needs subjType to be exactly one character, and decimal.Parse needs
        // noOfcredits to be a number in the server's culture; otherwise they throw. The string the
        // data layer returns goes straight back to the client.
        return objAdmin.InsertUpdateSubject(subjectId, subjectCode, crseId, branchId, semId, subjectName, Char.Parse(subjType), decimal.Parse(noOfcredits), noOfsessions, shortForm.Trim(), noOfUnits, LabId, Regulation, electiveId,intmaxmarks,intpassmarks,totalintmaxmarks,totalintpassmarks,extmaxmarks,extpassmarks,fullmaxmarks,totalpassmarks,displayorder);
    }
   

    [Ajax.AjaxMethod]
    public string ShowRegulations(int courseId)
    {
        General objGeneral = new General();
        // The string that General.FillRegulations builds for the course is returned to the client
        // unchanged.
        return objGeneral.FillRegulations(courseId, "00", "-Select-");
    }

    [Ajax.AjaxMethod]
    public string deleteSubject(int subjId)
    {
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        return objAdmin.DeleteSubject(subjId);
    }

    [Ajax.AjaxMethod]
    public string FillLabNames(int DepartmentId)
    {
        NsCAPDAL.CAPStoresDAL objStore = new NsCAPDAL.CAPStoresDAL();
        DataTable dtLabs = objStore.GetLabsByDepartment(DepartmentId);
        StringBuilder strBuilder = new StringBuilder();
        // The -NA- option with value 0 always comes first, so the list still has one option when
        // the department has no labs.
        strBuilder.Append("<select id='ddlLab' style='width:40%'><option value='0'>-NA-</option>");
        foreach (DataRow dr in dtLabs.Rows)
        {
            strBuilder.Append("<option value='" + HttpUtility.HtmlAttributeEncode(dr["LabId"].ToString()) + "'>" + HttpUtility.HtmlEncode(dr["LabName"].ToString()) + "</option>");
        }
        strBuilder.Append("</select>");
        return strBuilder.ToString();
    }

    private static string JsText(string value)
    {
        StringBuilder sb = new StringBuilder();
        foreach (char c in value)
        {
            if (char.IsLetterOrDigit(c) || c == ' ' || c == '.' || c == ',' || c == '-' || c == '_')
                sb.Append(c);
            else
                sb.AppendFormat("\\u{0:x4}", (int)c);
        }
        return sb.ToString();
    }
    
    #endregion
}
