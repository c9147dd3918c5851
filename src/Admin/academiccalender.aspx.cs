/*
 * Serves the academic calendar admin page: on first load it fills the course list, and the
 * Ajax-exposed methods save, list, load and delete calendars for that course's semesters through
 * CAPAdminDAL. Saving expands one set of instruction dates into a row per selected semester and
 * hands the whole table to the data layer in a single call. The listing method returns ready-made
 * HTML whose per-semester controls depend on whether a calendar already exists and on the
 * permission flags passed in. No state is kept between calls, since each method creates its own
 * data-layer object.
 */
using System;
using System.Text;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using NsCAPDAL;
using System.Security.Cryptography;
using Ajax;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class Admin_academiccalender : System.Web.UI.Page
{
    /// <summary>
    /// Each method assigns a new instance before use, so nothing carries over between requests.
    /// </summary>
    NsCAPDAL.CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the Ajax proxy stays registered.
        Ajax.Utility.RegisterTypeForAjax(typeof(Admin_academiccalender));

        if (!IsPostBack)
        {
            HtmlGenericControl bdy = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (bdy != null)
            {
                bdy.Attributes.Add("onload", "_onBodyLoad()");
            }

            objAdmin = new CAPAdminDAL();
            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            ddlCourse.DataSource = objAdmin.GetCourses(false)[0];
            ddlCourse.DataBind();
            // The placeholder carries value "0", so a course id of 0 means no course is chosen
            // yet.
            ddlCourse.Items.Insert(0, new ListItem("Select Course", "0"));
            ddlCourse.Attributes.Add("onchange", "showCalender()");
        }
    }
    [Ajax.AjaxMethod()]
    public string SaveAcademicCalender(int CourseId, int[] InstructionIds, string[] FromDates, string[] ToDates, string[] SemesterIds, string[] arrDescription)
    {
        DataTable dt = new DataTable();
        // The id columns are typed Byte, so every course, semester and instruction id must fit in
        // 0 to 255 when assigned.
        dt.Columns.Add("CourseId", Type.GetType("System.Byte"));
        dt.Columns.Add("SemesterId", Type.GetType("System.Byte"));
        dt.Columns.Add("InstructionId", Type.GetType("System.Byte"));
        dt.Columns.Add("StartDate", Type.GetType("System.DateTime"));
        dt.Columns.Add("EndDate", Type.GetType("System.DateTime"));
        dt.Columns.Add("InstructionDescription", typeof(string));
        // Builds the cross product of semesters and instructions: 2 semesters and 3 instructions
        // give 6 rows, each semester sharing the same dates and descriptions. FromDates, ToDates
        // and arrDescription must each hold at least InstructionIds.Length entries.
        for (int semester = 0; semester < SemesterIds.Length; semester++)
        {
            for (int i = 0; i < InstructionIds.Length; i++)
            {
                // Dates are converted in place only on the first semester pass. Later passes reuse
                // the converted strings, so converting again would run DateConversion on output it
                // already produced.
                if (semester == 0)
                {
                    FromDates[i] = General.DateConversion(FromDates[i]);
                    ToDates[i] = General.DateConversion(ToDates[i]);
                }
                DataRow dr = dt.NewRow();
                dr["CourseId"] = CourseId;
                dr["SemesterId"] = SemesterIds[semester];
                dr["InstructionId"] = InstructionIds[i];
                dr["StartDate"] = FromDates[i];
                dr["EndDate"] = ToDates[i];
                dr["InstructionDescription"] = arrDescription[i];
                dt.Rows.Add(dr);
            }
        }

        objAdmin = new CAPAdminDAL();

        // The comma-joined semester ids, for example "1,2", go along with the rows so the data
        // layer knows which semesters the batch covers.
        return objAdmin.InsertAcademicCalendar(dt, string.Join(",", SemesterIds));
    }

    [Ajax.AjaxMethod()]
    public string ShowAcademicCalender(int courseid, bool allownew, bool allowedit, bool allowdelete)
    {
        StringBuilder sbShowCalendar = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataSet ds = objAdmin.GetAcademicCalender(courseid, -1);
        // Needs exactly two tables: the first lists the course's semesters and the second holds
        // existing calendar rows. Any other shape, or null, yields only the error span.
        if (ds != null && ds.Tables.Count == 2)
        {
            DataTable dt = ds.Tables[0];
            DataTable dt1 = ds.Tables[1];
            if (allownew)
            {
                sbShowCalendar.Append("<table width='80%' cellspacing='0' cellpadding='2' >");
                sbShowCalendar.Append("<tr><td align='left'><input type='button' value='Set New Calender' onclick='onNewCalenderClick()' class='newbuttonStyle'/></td></tr>");
                sbShowCalendar.Append("</table></br>");
            }

            sbShowCalendar.Append("<table width='80%' class='popupTable' cellspacing='0' cellpadding='2' id='tblCalendar'>");
            sbShowCalendar.Append("<tr class='gvHeaderStyle'>");
            sbShowCalendar.Append("<td></td>");
            sbShowCalendar.Append("<td>Semester</td>");
            sbShowCalendar.Append("<td></td>");
            sbShowCalendar.Append("<td></td>");
            sbShowCalendar.Append("</tr>");

            int semesterid = 0;
            foreach (DataRow dr in dt.Rows)
            {
                semesterid = Convert.ToInt16(dr["SemesterId"]);
                // A non-empty match means this semester already has a calendar. That choice
                // decides between a new-calendar checkbox and the edit and delete controls.
                DataRow[] selectedArray = dt1.Select("semesterid=" + semesterid);
                sbShowCalendar.Append("<tr>");

                sbShowCalendar.Append("<td align='center'>");
                // Example: semester 3 with no calendar rows and allownew true gets a checkbox with
                // value 3 and no edit or delete icons. With rows present, it needs allowedit for
                // the checkbox.
                if ((allownew && selectedArray.Length == 0) || (allowedit && selectedArray.Length > 0))
                {
                    sbShowCalendar.Append("<input type='checkbox' value='" + semesterid + "'/>");
                }
                sbShowCalendar.Append("</td>");
                sbShowCalendar.Append("<td align='left'>" + dr["SemesterName"].ToString() + "</td>");

                sbShowCalendar.Append("<td>");
                if (allowedit && selectedArray.Length > 0)
                {
                    sbShowCalendar.Append("<div title='edit' class='editimage' onclick='onCalenderViewClick(" + semesterid + ",this)'></div>");
                }
                sbShowCalendar.Append("</td>");

                sbShowCalendar.Append("<td>");
                if (allowdelete && selectedArray.Length > 0)
                {
                    sbShowCalendar.Append("<div title='delete' class='deleteimage' onclick='onCalenderDeleClick(" + semesterid + ",true)'></div>");
                }

                sbShowCalendar.Append("</td>");
                sbShowCalendar.Append("</tr>");
            }
            sbShowCalendar.Append("</table>");
        }
        else
        {
            sbShowCalendar.Append("<span class='style24'>Error while getting data</span>");
        }

        return sbShowCalendar.ToString();
    }
    [Ajax.AjaxMethod()]
    public string ShowSemesterCalender(int courseid, int semesterid)
    {
        objAdmin = new CAPAdminDAL();
        DataSet ds = objAdmin.GetAcademicCalender(courseid, semesterid);
        // Returns both tables of the dataset as indented JSON for the client to read.
        return Newtonsoft.Json.JsonConvert.SerializeObject(ds, Formatting.Indented);
    }
    [Ajax.AjaxMethod()]
    public string DeleteAcademicCalender(int SemesterId)
    {
        objAdmin = new CAPAdminDAL();

        return objAdmin.DeleteAcademicCalender(SemesterId);
    }
}
