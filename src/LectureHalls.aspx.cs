/*
 * Maintains class rooms and lab rooms for courses. Page_Load fills the course dropdown and the lab
 * list on first load. The client then calls the Ajax methods, which return HTML fragments or the
 * data layer's result strings. GetBranchesAndSemesters builds branch and year dropdowns for a
 * chosen course. GetRooms renders the room grid for theory or lab rooms, while InsertClassRoom and
 * DeleteRoom pass edits straight through to CAPAdminDAL. Every Ajax method creates its own
 * CAPAdminDAL instead of relying on the field.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using NsCAPDAL;

public partial class LectureHalls : System.Web.UI.Page
{
    /// <summary>
    /// Set per call: Ajax methods run on a page instance where Page_Load's assignment has not
    /// happened, so each one creates a new instance before using it.
    /// </summary>
    private CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding and Ajax registration happen only on the first load; postbacks keep the
        // controls' state and skip both.
        if (!IsPostBack)
        {
            Ajax.Utility.RegisterTypeForAjax(typeof(LectureHalls));
            objAdmin = new CAPAdminDAL();
            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            DataTableCollection courses = objAdmin.GetCourses(false);
            // Only the first table returned by GetCourses feeds the course list.
            ddlCourse.DataSource = courses[0];
            ddlCourse.DataBind();
            dlLabs.DataSource = objAdmin.GetAllLabSubjects();
            dlLabs.DataBind();
            ddlCourse.Attributes.Add("onchange", "FillBranchesAndSemesters()");
        }
    }

    /// <summary>
    /// Returns a branch select and a year select for the course in one string. The year list is
    /// only built when the branch query returns a data set; a null result yields an empty string.
    /// </summary>
    [Ajax.AjaxMethod]
    public string GetBranchesAndSemesters(int CourseId)
    {
        StringBuilder html = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataSet branches = objAdmin.GetBranches(CourseId);
        if (branches != null)
        {
            int count = branches.Tables[0].Rows.Count;
            // Each list starts with a "-Select-" option of value 0, so a value of 0 means nothing
            // was chosen.
            html.Append("<select id='ddlBranch' style='width:90%'><option value='0'>-Select-</option>");
            for (int index = 0; index < count; index++)
            {
                DataRow row = branches.Tables[0].Rows[index];
                html.Append("<option value='" + row["BranchId"].ToString() + "'>" + HttpUtility.HtmlEncode(row["BranchName"].ToString()) + "</option>");
            }
            html.Append("</select>");

            // Branch and year lists are separated by '~'.
            html.Append("~<select id='ddlYear' style='width:90%'><option value='0'>-Select-</option>");
            DataTable years = objAdmin.GetYearsByCourseId(CourseId);
            count = years.Rows.Count;
            for (int index = 0; index < count; index++)
            {
                DataRow row = years.Rows[index];
                html.Append("<option value='" + row["YearId"].ToString() + "'>" + row["YearName"].ToString() + "</option>");
            }
            html.Append("</select>");
        }
        return html.ToString();
    }

    [Ajax.AjaxMethod]
    public string InsertClassRoom(int SNo, string RoomNo, int CourseId, int YearId, int BranchId, string SubjectType, int NoOfBenches, int NoOfColumns, int NoOfRows, string LabCodes, string OldRoomNo, int sectionId)
    {
        objAdmin = new CAPAdminDAL();
        // char.Parse needs SubjectType to be exactly one character; any other length throws. The
        // data-layer call takes its arguments in a different order from this method: LabCodes
        // follows the subject type, rows come before columns and BranchId comes near the end.
        return objAdmin.InsertUpdateClassRoom(SNo, RoomNo, CourseId, YearId, char.Parse(SubjectType), LabCodes, NoOfBenches, NoOfRows, NoOfColumns, BranchId, OldRoomNo, sectionId);
    }

    /// <summary>
    /// SubjectType "T" renders theory class rooms and "L" renders lab rooms; any other value
    /// returns an empty string.
    /// </summary>
    [Ajax.AjaxMethod]
    public string GetRooms(string SubjectType, bool AllowEdit, bool AllowDelete)
    {
        StringBuilder html = new StringBuilder();
        objAdmin = new CAPAdminDAL();

        if (SubjectType == "T")
        {
            DataTable classRooms = objAdmin.GetClassRooms('T');
            int count = classRooms.Rows.Count;
            if (count > 0)
            {
                html.Append("<table id='tblRoomDetails' width='95%' class='popupTable' cellspacing='0' cellpadding='2'>");
                html.Append("<tr class='gvHeaderStyle' align='left'><td style='display:none'>ID</td><td style='width:10%'>Room Number</td>");
                html.Append("<td style='width:20%'>Course</td><td style='width:25%'>Branch</td><td style='width:25%'>Year</td><td style='display:none'></td><td style='display:none'></td><td style='display:none'></td>");
                html.Append("<td ></td><td ></td></tr>");
                for (int index = 0; index < count; index++)
                {
                    DataRow row = classRooms.Rows[index];
                    // The first, hidden cell carries RoomId so client-side handlers can read it
                    // from the row.
                    html.Append("<tr align='left'><td style='display:none'>" + row["RoomId"].ToString() + "</td><td>" + HttpUtility.HtmlEncode(row["RoomNo"].ToString()) + "</td>");

                    // Section ids 1, 2, 3... are shown as letters A, B, C...
                    string section = Convert.ToString((char)(Convert.ToInt16(row["sectionid"]) + 64));
                    html.Append("<td>" + row["CourseName"].ToString() + "</td><td title='" + HttpUtility.HtmlEncode(row["branch"].ToString()) + "'>" + HttpUtility.HtmlEncode(row["Branch"].ToString()) + ", " + section + "</td><td>" + row["YearName"].ToString() + "</td>");

                    // These hidden cells hold the bench counts and layout for the edit form to
                    // read from the row.
                    html.Append("<td style='display:none'>" + row["Benches"].ToString() + "</td><td style='display:none'>" + row["BenchRows"].ToString() + "</td><td style='display:none'>" + row["BenchColumns"].ToString() + "</td>");
                    // The handlers receive the row's position in this table, which matches its
                    // index in classRooms. Edit also receives the section id.
                    html.Append("<td style='width:10%'><div class='editimage' title='edit'  onclick='OnRoomEditClick(" + index.ToString() + "," + row["sectionid"].ToString() + ")' style='display:" + (AllowEdit ? "block" : "none") + "'></div></td>");
                    html.Append("<td style='width:10%'><div class='deleteimage' title='delete' onclick='OnRoomDeleteClick(" + index.ToString() + ")' style='display:" + (AllowDelete ? "block" : "none") + "'></div></td></tr>");
                }
                html.Append("</table>");
            }
            else
            {
                html.Append("<b style='color:Red'>No Data Found</b>");
            }
        }
        else if (SubjectType == "L")
        {
            // The first table lists one row per room and course, and the second lists the labs,
            // which are matched to it by RoomNo and CourseId.
            DataSet labRooms = objAdmin.GetLabRooms();
            int count = labRooms.Tables[0].Rows.Count;
            if (count > 0)
            {
                html.Append("<table id='tblRoomDetails' width='100%' cellspacing='0' cellpadding='2'  class='popupTable' >");
                html.Append("<tr class='gvHeaderStyle' align='left'><td style='width:15%'>Room Number</td><td style='width:25%'>Course</td><td>Lab(s)</td><td></td><td></td></tr>");
                for (int index = 0; index < count; index++)
                {
                    DataRow row = labRooms.Tables[0].Rows[index];
                    html.Append("<tr align='left'><td>" + HttpUtility.HtmlEncode(row["RoomNo"].ToString()) + "</td><td>" + row["CourseName"].ToString() + "</td>");

                    // Single quotes in the room number are doubled so the filter's string literal
                    // stays intact, e.g. A'1 becomes 'A''1'.
                    DataRow[] labs = labRooms.Tables[1].Select("RoomNo='" + row["RoomNo"].ToString().Replace("'", "''") + "' AND CourseId=" + row["CourseId"].ToString());
                    string labNames = "";
                    for (int labIndex = 0; labIndex < labs.Length; labIndex++)
                    {
                        // Each lab name is followed by a comma, so "Physics,Chemistry," is shown
                        // for two labs and an empty cell for none.
                        labNames = labNames + labs[labIndex]["LabName"].ToString() + ",";
                    }
                    html.Append("<td>" + labNames + "</td>");

                    html.Append("<td style='width:15%'><span class='spanLink' onclick='OnRoomEditClick(" + index.ToString() + ")' style='display:" + (AllowEdit ? "block" : "none") + "'>Edit</span></td>");
                    html.Append("<td style='width:15%'><span class='spanLink' onclick='OnRoomDeleteClick(" + index.ToString() + ")' style='display:" + (AllowDelete ? "block" : "none") + "'/>Delete</span></td></tr>");
                }
                html.Append("</table>");
            }
            else
            {
                html.Append("<span class='style24'>No labs entered</span>");
            }
        }
        return html.ToString();
    }

    /// <summary>
    /// Passes both the id and the room number to the data layer and returns its result string
    /// unchanged.
    /// </summary>
    [Ajax.AjaxMethod]
    public string DeleteRoom(int RoomId, string RoomNo)
    {
        objAdmin = new CAPAdminDAL();
        return objAdmin.DeleteClassRoom(RoomId, RoomNo);
    }
}
