/*
 * Runs an admin page for grouping fee types under main heads, with browser script calling the Ajax
 * methods here. Page_Load fills the batch, course and admission-type lists and wires their change
 * events to script. FillYears and FillFeeTypes return HTML for the chosen course, year, batch and
 * admission type. ShowSubFeeIds reports which fee types already sit under a main head. MapFeeTypes
 * builds statements that set or clear ParentId and passes them to the data layer.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using NsCAPDAL;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class Admin_feetypemapping : System.Web.UI.Page {

    private CAPAdminDAL objAdmin;

    #region Page_Load
    /// <summary>
    /// Ajax registration runs on every request; the lists are filled only on the first GET, so
    /// postbacks keep their selections.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e) {
        Ajax.Utility.RegisterTypeForAjax(typeof(Admin_feetypemapping));

        if (!IsPostBack) {
            // Five batches ending at the current year: for current year Y the list reads Y-4, Y-3,
            // Y-2, Y-1, Y.
            int batch = General.ConvertUTCTimeToIndianTime().Year - 4;
            for (int i = 1; i < 6; i++) {
                ddlBatch.Items.Add(batch.ToString());
                batch = batch + 1;
            }
            ddlBatch.Attributes.Add("onchange", "_fillFeeTypes()");

            objAdmin = new CAPAdminDAL();
            DataTable dtCourse = objAdmin.GetCourses(false)[0];
            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            ddlCourse.DataSource = dtCourse;
            ddlCourse.DataBind();
            ddlCourse.Attributes.Add("onchange", "_fillYears()");

            // A "-All-" entry with value 0 goes first; FillFeeTypes reads admission type "0" as no
            // admission-type filter.
            DataTable dtSeatTypes = objAdmin.ShowSeatTypes();
            DataRow row = dtSeatTypes.NewRow();
            row["SeatType"] = "-All-";
            row["SeatTypeValue"] = 0;
            dtSeatTypes.Rows.InsertAt(row, 0);
            ddlAdmissionType.DataTextField = "SeatType";
            ddlAdmissionType.DataValueField = "SeatTypeValue";
            ddlAdmissionType.DataSource = dtSeatTypes;
            ddlAdmissionType.DataBind();
            ddlAdmissionType.Attributes.Add("onchange", "_fillFeeTypes()");

            HtmlGenericControl masterTag = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (masterTag != null) {
                masterTag.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }
    #endregion

    #region FillYears
    /// <summary>
    /// Returns a whole select element with id ddlYear, one option per year of the course, or a
    /// select with no options when the data layer returns null.
    /// </summary>
    [Ajax.AjaxMethod]
    public string FillYears(int courseId) {
        StringBuilder str = new StringBuilder();
        str.Append("<select id='ddlYear' onchange='_fillFeeTypes()'>");
        objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.GetYearsByCourseId(courseId);
        if (dt != null) {
            foreach (DataRow row in dt.Rows) {
                str.Append("<option value='" + row["YearId"].ToString() + "'>" + row["YearName"].ToString() + "</option>");
            }
        }
        str.Append("</select>");
        return str.ToString();
    }
    #endregion

    #region FillFeeTypes
    /// <summary>
    /// Returns a main-head list and a checkbox table with Save and Cancel buttons in one string.
    /// Returns an empty string when no row passes the filter, and an error message when the data
    /// layer returns null.
    /// </summary>
    [Ajax.AjaxMethod]
    public string FillFeeTypes(int courseId, string admissionType, int yearId, int batch) {
        StringBuilder str = new StringBuilder();
        StringBuilder strSubHeads = new StringBuilder();

        objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.GetFeeTypesByBatch(courseId, batch, yearId);

        if (dt != null) {
            DataRow[] rows =null;
            // Type 'A' rows match every admission type and YearId 0 rows match every year, so type
            // "M" with year 2 keeps rows of type A or M whose YearId is 0 or 2.
            if (admissionType != "0") {
                rows = dt.Select("(AdmissionType='A' Or AdmissionType='" + (admissionType ?? string.Empty).Replace("'", "''") + "') And (YearId=0 Or YearId=" + yearId + ")");
            } else {
                rows = dt.Select("(YearId=0 Or YearId=" + yearId + ")");            
            }
              
            if (rows.Length > 0) {
                 str.Append("<span class='profileSubHead'>Main Head</span><br/><select id='ddlFeeTypes' size='5' onchange='_showSubFeeTypes(this)'>");
                 // The tilde marks where the sub-head table starts in the returned string.
                 strSubHeads.Append("~<table class='popupTable' width='90%' id='tblFeeTypes'>");
                 strSubHeads.Append("<tr><td class='profileSubHead'>Sub Heads</b></td></tr>");

                foreach (DataRow row in rows) {                    

                    // Only rows with no parent become main heads, but every filtered row, main
                    // heads included, also gets a checkbox below.
                    if (row["ParentId"] == DBNull.Value) {
                        str.Append("<option value='" + row["FeeTypeId"].ToString() + "'>" + row["FeeName"].ToString() + "</option>");
                    }

                    strSubHeads.Append("<tr>");
                    // The checkbox title holds the FeeTypeId, which ties a checked box back to its
                    // fee type.
                    strSubHeads.Append("<td title='N'><div style='float:left'><input type='checkbox' title='" + row["FeeTypeId"].ToString() + "'/></div>");
                    strSubHeads.Append("<div style='float:left;width:10px'></div><div style='float:left'>" + row["FeeName"].ToString() + "</div></td>");
                    strSubHeads.Append("</tr>");
                }
                str.Append("</select>");
                strSubHeads.Append("<tr><td align='center'><div style='float:left'><input type='button' value='Save' class='buttonStyle' onclick='_onSaveClick()' id='btnSave'/></div>");
                strSubHeads.Append("<div style='float:left'><input type='button' value='Cancel' class='buttonStyle' disabled='disabled' onclick='_onCancelClick(true)' id='btnCancel'/></div></td></tr>");
                strSubHeads.Append("</table>");
                str.Append(strSubHeads.ToString());
            }
        } else {
            str.Append("<span class='style24'>Sorry, database error !</span>");
        }

        return str.ToString();
    }
    #endregion

    #region MapFeeTypes
    /// <summary>
    /// A list that is empty or holds anything but digits, commas and spaces adds no statement; the
    /// combined text, possibly empty, goes to MapFeeTypesToMainHead.
    /// </summary>
    [Ajax.AjaxMethod]
    public string MapFeeTypes(int parentId, string strMapIds, string strUnMapIds) {
        StringBuilder str = new StringBuilder();
        if (strMapIds != "" && IsIdList(strMapIds)) {
            // Each id is expected to end with a comma, and the appended 0 closes the list, so
            // "3,5," becomes In(3,5,0).
            str.Append(" Update tblFeeTypes Set ParentId=" + parentId + " Where FeeTypeId In(" + strMapIds + "0)");
        }
        if (strUnMapIds != "" && IsIdList(strUnMapIds)) {
            str.Append("Update tblFeeTypes Set ParentId=Null Where FeeTypeId In(" + strUnMapIds + "0)");
        }
        objAdmin = new CAPAdminDAL();
        return objAdmin.MapFeeTypesToMainHead(str.ToString());
   }
    #endregion

    #region ShowSubFeeIds
    /// <summary>
    /// Returns each sub fee type id of the parent followed by a comma, e.g. "4,9,", or an empty
    /// string when there are none or the data layer returns null.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowSubFeeIds(int parentId) {
        StringBuilder str = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.GetSubFeeTypes(parentId);
        if (dt != null) {
            foreach (DataRow row in dt.Rows) {
                str.Append(row["FeeTypeId"].ToString() + ",");
            }
        }
        return str.ToString();
    }
    #endregion

    #region IsIdList
    /// <summary>
    /// Accepts only digits, commas and spaces, so an empty string passes and null fails; it checks
    /// characters, not the shape of the list.
    /// </summary>
    private static bool IsIdList(string ids) {
        if (ids == null) {
            return false;
        }
        foreach (char ch in ids) {
            if ((ch < '0' || ch > '9') && ch != ',' && ch != ' ') {
                return false;
            }
        }
        return true;
    }
    #endregion
}
