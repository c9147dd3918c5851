/*
 * Manages seat counts per course and branch: on first load it binds courses and sets up branch
 * loading, and its Ajax methods return branches, save or delete a seat record, and build the seat
 * grid as HTML. Every call creates its own CAPAdminDAL.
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
using Ajax;

public partial class SeatsMaster : System.Web.UI.Page
{
    protected bool flag;
    protected bool flagEntryType;
    protected bool isRecAvailable;
    protected bool DispLabel = true;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            try
            {
                CAPAdminDAL obj = new CAPAdminDAL();
                drpCourse.DataValueField = "CourseId";
                drpCourse.DataTextField = "CourseName";
                DataTableCollection dtcol = obj.GetCourses(false);
                // The course list is bound only when the data layer returns at least one table,
                // leaving the dropdown empty otherwise.
                if (dtcol.Count > 0)
                {
                    drpCourse.DataSource = dtcol[0];
                    drpCourse.DataBind();
                }

                HtmlGenericControl bdy = (HtmlGenericControl)Master.FindControl("MasterBody");
                // A missing MasterBody makes this throw, and the catch then shows the message in
                // lblError.
                bdy.Attributes.Add("onload", "FillBranches()");
            }
            catch (Exception ex)
            {
                lblError.Text = "Error: " + ex.Message;
            }

            // Placed after the try block, so Ajax registration and the onchange hookup happen even
            // if course binding failed.
            Ajax.Utility.RegisterTypeForAjax(typeof(SeatsMaster));
            drpCourse.Attributes.Add("onchange", "FillBranches()");

        }
    }
    [Ajax.AjaxMethod()]
    public DataSet GetBranches(int CourseId)
    {
        CAPAdminDAL obj = new CAPAdminDAL();
        return obj.GetBranches(CourseId);
    }
    [Ajax.AjaxMethod()]
    public string SaveData(string Mode, int SNo, int CourseId, int BranchId, int ConvenerSeats, int ManagementSeats, string AdmissionType)
    {
        CAPAdminDAL obj = new CAPAdminDAL();
        // Both Mode and AdmissionType must be single characters, since char.Parse throws on
        // anything else.
        return obj.InsertUpdateSeatDetails(char.Parse(Mode), SNo, CourseId, BranchId, ConvenerSeats, ManagementSeats, char.Parse(AdmissionType));
    }
    [Ajax.AjaxMethod()]
    public string GetSeatsDetails(int CourseId, bool AllowEdit)
    {
        CAPAdminDAL obj = new CAPAdminDAL();
        DataTable dt = obj.GetSeatDetails(CourseId, 0);
        StringBuilder sb = new StringBuilder();
        // With no seat rows, an empty string is returned rather than an empty table.
        if (dt.Rows.Count > 0)
        {
            // SNo here is a 1-based running row position passed to the edit handler, separate from
            // the record's own SNo kept in the hidden first cell. Three rows pass 1, 2 and 3.
            int SNo = 1;
            // The branch column is shown only when CourseId is 1 and hidden for every other
            // course.
            sb.Append("<table width='100%' align='center' cellspacing='2' cellpadding='2' class='gvStyle' id='tblSeats'><tr align='left' class='gvHeaderStyle'><td style='display:none'>S.No</td><td style='display:" + (CourseId == 1 ? " block'>Branch Name" : "none'>") + "</td><td style='width:15%'>Seat Type</td><td style='width:10%' align='right'>Convener Seats</td>");
            sb.Append("<td style='width:10%' align='right'>Management Seats</td><td style='width:10%' align='center'></td></tr>");
            foreach (DataRow dr in dt.Rows)
            {
                sb.Append("<tr align='left'><td style='display:none'>" + dr["SNo"].ToString() + "</td>" + "<td style='display:" + (CourseId == 1 ? "block'>" + HttpUtility.HtmlEncode(dr["BranchName"].ToString()) : "none'>") + "</td>" + "<td>" + dr["AdmissionType"].ToString() + "</td>");
                sb.Append("<td align='right'>" + dr["ConvenerSeats"].ToString() + "</td>" + "<td align='right'>" + dr["ManagementSeats"].ToString() + "</td>");
                // The branch name is escaped for JavaScript and then for the HTML attribute, so
                // quotes in it stay inside the onclick string.
                sb.Append("<td align='center'><span style='cursor:hand;display:" + (AllowEdit ? "block" : "none") + "' class='spanLink'  onclick='OnSeatsEditClick(" + SNo.ToString() + ",\"" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dr["BranchName"].ToString())) + "\")'>Edit</span></td></tr>");
                SNo++;
            }
            sb.Append("</table>");
        }
        return sb.ToString();
    }
    [Ajax.AjaxMethod()]
    public string DeleteSeats(int SNo)
    {
        CAPAdminDAL obj = new CAPAdminDAL();
        return obj.DeleteSeatDetails(SNo);
    }
}
