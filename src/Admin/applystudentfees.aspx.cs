/*
 * Serves an admin page that applies fee due dates to students of a chosen course, batch and year,
 * using AJAX methods that return HTML fragments. On first load the page fills the course and batch
 * lists and points the course list at a script that calls LoadYears for the year list. ShowFees
 * then renders the top-level fee rows with checkboxes. ApplyFees receives the checked fee type ids
 * and due dates and passes them to the data layer. Each method builds its own CAPAdminDAL, so no
 * call depends on an earlier one.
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

public partial class Admin_applystudentfees : System.Web.UI.Page
{
    /// <summary>
    /// Reassigned in every method before use, so it carries nothing from one request to the next.
    /// </summary>
    CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Admin_applystudentfees));
        if (!IsPostBack)
        {
            HtmlGenericControl bodyTag = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (bodyTag != null)
                bodyTag.Attributes.Add("onload", "_onBodyLoad()");

            // Only the first table returned by GetCourses(false) is bound to the course list.
            objAdmin = new CAPAdminDAL();
            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            ddlCourse.DataSource = objAdmin.GetCourses(false)[0];
            ddlCourse.DataBind();
            ddlCourse.Attributes.Add("onchange","_fillYears(this)");
            // Lists ten batches, newest first: for a current year Y in Indian time, the items run
            // Y, Y-1, down to Y-9.
            int batch = General.ConvertUTCTimeToIndianTime().Year;
            for (int i = 1; i <= 10; i++)
            {
                ddlBatch.Items.Add(new ListItem(batch.ToString(), batch.ToString()));
                batch--;
            }
        }
    }

    [AjaxMethod]
    public string LoadYears(int courseId)
    {
        objAdmin = new CAPAdminDAL();
        StringBuilder sb = new StringBuilder();
        DataTable dt = objAdmin.GetYearsByCourseId(courseId);
        // The placeholder option has value 0, and changing the year empties divFees so stale fee
        // rows are not left on screen.
        sb.Append("<select id='ddlYear' style = 'width:25%' onchange=\"$('#divFees').html('');ResizeIFrame();\"><option value='0'>-Select-</option>");
        foreach (DataRow dr in dt.Rows)
        {
            sb.Append("<option value='" + dr["YearId"].ToString() + "'>" + HttpUtility.HtmlEncode(dr["YearName"].ToString()) + "</option>");
        }
        sb.Append("</select>");
        return sb.ToString();
    }

    [AjaxMethod]
    public string ShowFees(int courseId, int batch, int yearId)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.GetFeeDueDates(courseId, batch, yearId);
        if (dt != null)
        {
            // Only rows with no ParentId are listed; rows that have a parent never appear in the
            // table.
            DataRow[] drs = dt.Select("ParentId Is Null");
            if (drs.Length > 0)
            {
                sb.Append("<table width='90%' class='popupTable' cellspacing='0' cellpadding='0' id='tblFees'>");
                sb.Append("<tr class='gvHeaderStyle' align='left'>");
                sb.Append("<td>Sl.No</td>");
                sb.Append("<td><input type='checkbox' onclick=\"OnClickHeaderCheckBox('tblFees',1,this);_onRowCBClick('H')\"/></td>");
                sb.Append("<td>Fee Type</td>");
                sb.Append("<td>Seat Type</td><td>Admission Type</td>");
                sb.Append("<td>Due Date<br/>(dd/MM/yyyy)</td>");
                sb.Append("</tr>");
                int sno = 1;
                string AdmType,SeatType;
                foreach (DataRow dr in drs)
                {
                    AdmType = dr["AdmissionType"].ToString();
                    // Maps the one-letter admission codes A, D and L to words; any other value is
                    // shown as stored.
                    if (AdmType == "A")
                    {
                        AdmType = "All";
                    }else if (AdmType == "D")
                    {
                        AdmType = "Direct";
                    }
                    else if (AdmType == "L")
                    {
                        AdmType = "Lateral";
                    }

                    SeatType = dr["SeatType"].ToString();
                    // An empty seat type is shown as applying to every seat type.
                    if (SeatType == "")
                    {
                        SeatType = "All SEAT TYPES";
                    }

                    sb.Append("<tr align='left'>");
                    sb.Append("<td>" + sno + "</td>");
                    // The row checkbox holds the FeeTypeId in its title attribute, so the row's
                    // fee type travels with the checkbox.
                    sb.Append("<td><input type='checkbox' onclick=\"_onRowCBClick('R')\" title='"+dr["FeeTypeId"].ToString()+"'/></td>");
                    sb.Append("<td>"+HttpUtility.HtmlEncode(dr["RevenueName"].ToString())+"</td>");
                    sb.Append("<td>" + SeatType + "</td>");
                    sb.Append("<td>" + AdmType + "</td>");
                    sb.Append("<td><input type='text' value='" + dr["DueDate"].ToString() + "' disabled=disabled' /></td>");
                    sb.Append("</tr>");
                    sno++;
                }

                sb.Append("<tr><td colspan='4' align='right'><input type='button' value='Save' class='buttonStyle' onclick='_onSaveClick()'/></td>");
                sb.Append("<td align='left' colspan='3'><input type='button' value='Cancel' class='buttonStyle' onclick=\"$('#divFees').html('');ResizeIFrame();\"/></td></tr>");
                sb.Append("</table>");
            }
            else
            {
                sb.Append("<span class='style24'>No fees have been set for selected course, batch and year !</span>");
            }
        }
        else
            sb.Append("<span class='style24'>Sorry, database error !</span>");
        return sb.ToString();
    }

    [AjaxMethod]
    public string ApplyFees(int courseId, int batch, int yearId, int [] arrfeeTypeId, string []  arrdueDates,int acadamicyear)
    {
        DataTable dtFees = new DataTable();
        // CourseID and YearID are byte columns, so their values must lie in 0 to 255, and
        // FeeTypeID must fit a short; a larger value fails when the row field is assigned.
        dtFees.Columns.Add("CourseID", typeof(byte));
        dtFees.Columns.Add("YearID", typeof(byte));
        dtFees.Columns.Add("FeeTypeID", typeof(short));
        dtFees.Columns.Add("DueDate", typeof(DateTime));
        StringBuilder sb = new StringBuilder();
        DataRow dr;
        // arrdueDates is read at the same index as arrfeeTypeId, so it must be at least as long.
        for (int i = 0; i < arrfeeTypeId.Length; i++)
        {
            // Ids of zero or less are skipped, both in the table and in the id list.
            if (arrfeeTypeId[i] > 0)
            {
                dr = dtFees.NewRow();
                dr["CourseID"] = courseId;
                dr["YearID"] = yearId;
                dr["FeeTypeID"] = arrfeeTypeId[i];
                // A due date of "-" leaves DueDate as DBNull; any other value is converted by
                // General.DateConversion first.
                if (arrdueDates[i] != "-")
                {
                    arrdueDates[i] = General.DateConversion(arrdueDates[i]);
                    dr["DueDate"] = arrdueDates[i];
                }

                dtFees.Rows.Add(dr);
                sb.Append(arrfeeTypeId[i] + ",");
            }
        }
        objAdmin = new CAPAdminDAL();
        // Closes the comma list with a 0, so ids [5, 0, 7] give "5,7,0", and an empty or all-zero
        // input gives just "0".
        sb.Append("0");
        return objAdmin.ApplyStudentsFees(courseId, yearId, batch,dtFees,sb.ToString(),acadamicyear);
    }

}
