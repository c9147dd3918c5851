/*
 * Builds an HTML report of students and the agents linked to them, and returns it as a string to
 * client script through an Ajax call. ShowAgentStudents fetches one table from the data layer,
 * with filters chosen by report type, and wraps the result in a headed outer table. It hands the
 * rows to one of two renderers: the course-wise one groups them by course and branch, the
 * agent-wise one by agent. Each renderer writes a heading row per group, then that group's
 * students, with a serial number that runs across all groups.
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
using System.Linq;

public partial class Admin_rptagentstudents : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers this page type with the Ajax library on every load, so client script can call
        // ShowAgentStudents, which carries the AjaxMethod attribute.
        Ajax.Utility.RegisterTypeForAjax(typeof(Admin_rptagentstudents));
    }
    [Ajax.AjaxMethod]
    public static string ShowAgentStudents(int courseid, int batch, int branchid, int agentid, string reporttype)
    {
        StringBuilder strBuilder = new StringBuilder();
        NsCAPDAL.CAPAdminDAL objDAl = new NsCAPDAL.CAPAdminDAL();
        // The course-wise report ("C") drops the agent filter, so it lists the students of every
        // agent in the chosen course, batch and branch. Any other value, "A" included, takes the
        // else branch and drops the course, batch and branch filters instead.
        if (reporttype == "C")
        {
            agentid = 0;
        }
        else
        {
            // GetAgentStudents takes 0 as "all".
            courseid = 0;
            batch = 0;
            branchid = 0;
        }
        DataTable dtStudents = objDAl.GetAgentStudents(courseid, batch, branchid, agentid);
        strBuilder.Append("<div id='tblReport' style='background-color:White'>");
        strBuilder.Append("<table width='95%' class='reportTable' cellpadding='2' cellspacing='0'>");
        strBuilder.Append("<tr><td align='center'>" + General.ReportHead("AGENTS Vs STUDENTS") + "</td></tr>");
        strBuilder.Append("<tr><td valign='top'>");
        // A reporttype other than "C" or "A" still runs the query, but the report cell stays empty
        // and only the heading shows.
        if (reporttype == "C")
        {
            strBuilder.Append(AgentStudents_Course(dtStudents));
        }
        else if (reporttype == "A")
        {
            strBuilder.Append(AgentStudents_Agent(dtStudents));
        }
        strBuilder.Append("</td></tr>");
        strBuilder.Append("</table>");
        strBuilder.Append("</div>");
        return strBuilder.ToString();
    }

    private static string AgentStudents_Course(DataTable DtStudents)
    {
        StringBuilder strBuilder = new StringBuilder();
        // ToTable with distinct set to true gives one row for each course and branch combination
        // found among the students, and each becomes a group heading. With no students this table
        // is empty, so only the column headings are rendered.
        DataTable dt_cid = DtStudents.DefaultView.ToTable(true, new string[] { "cid", "branchid", "coursename", "branch" });
        strBuilder.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
        strBuilder.Append("<tr class='reportHeading2WithBackground'>");
        strBuilder.Append("<td class='headcellBorder'>Sl.No</td>");
        strBuilder.Append("<td class='headcellBorder' align='left'>Roll.No</td>");
        strBuilder.Append("<td class='headcellBorder' align='left'>Student Name</td>");
        strBuilder.Append("<td class='headcellBorder' align='center'>Batch</td>");
        strBuilder.Append("<td class='headcellBorder' align='left'>Agent Name</td>");
        strBuilder.Append("</tr>");
        // The serial number is set once, outside both loops, so it keeps counting across groups: a
        // group of 3 and then a group of 2 are numbered 1 to 3 and 4 to 5.
        int i = 1;
        foreach (DataRow dr1 in dt_cid.Rows)
        {
            // The branch name follows a comma only when it is non-empty, giving "Course, Branch",
            // or just "Course" for a course with no branch.
            strBuilder.Append("<tr class='cellBorder'><td colspan='5' align='left'><b>" + HttpUtility.HtmlEncode(dr1["coursename"].ToString()) + (dr1["branch"].ToString() != "" ? ", " + HttpUtility.HtmlEncode(dr1["branch"].ToString()) : "") + "</b></td></tr>");
            // Students of a course without branches have a null branchid, matched with "is null".
            DataRow[] dr = DtStudents.Select("cid=" + dr1["cid"].ToString() + " and branchid" + (dr1["branchid"] == DBNull.Value ? " is null" : "=" + dr1["branchid"].ToString()));
            foreach (DataRow dr2 in dr)
            {
                strBuilder.Append("<tr>");
                strBuilder.Append("<td class='cellBorder'>" + i + "</td>");
                strBuilder.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr2["rollno"].ToString()) + "</td>");
                strBuilder.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr2["studentname"].ToString()) + "</td>");
                strBuilder.Append("<td class='cellBorder' align='center'>" + HttpUtility.HtmlEncode(dr2["batch"].ToString()) + "</td>");
                strBuilder.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr2["agentname"].ToString()) + "</td>");
                strBuilder.Append("</tr>");
                i += 1;
            }
        }
        strBuilder.Append("</table>");
        return strBuilder.ToString();
    }

    private static string AgentStudents_Agent(DataTable DtStudents)
    {
        StringBuilder strBuilder = new StringBuilder();
        // Each distinct pair of agentid and agentname forms a group with one heading row.
        DataTable dt_agentid = DtStudents.DefaultView.ToTable(true, new string[]{"agentid","agentname"});
        strBuilder.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
        strBuilder.Append("<tr class='reportHeading2WithBackground'>");
        strBuilder.Append("<td class='headcellBorder'>Sl.No</td>");
        strBuilder.Append("<td class='headcellBorder' align='left'>Roll.No</td>");
        strBuilder.Append("<td class='headcellBorder' align='left'>Student Name</td>");
        strBuilder.Append("<td class='headcellBorder' align='left'>Course</td>");
        strBuilder.Append("<td class='headcellBorder' align='center'>Batch</td>");
        strBuilder.Append("</tr>");
        // As in the course-wise report, numbering runs on across agents and is never reset for
        // each group.
        int i = 1;
        foreach (DataRow dr1 in dt_agentid.Rows)
        {
            strBuilder.Append("<tr class='cellBorder'><td colspan='5' align='left'><b>Agent:&nbsp;" + HttpUtility.HtmlEncode(dr1["agentname"].ToString()) + "</b></td></tr>");
            // agentid is never null: GetAgentStudents lists only students brought by an agent.
            DataRow[] dr = DtStudents.Select("agentid=" + dr1["agentid"].ToString());
            foreach (DataRow dr2 in dr)
            {
                strBuilder.Append("<tr>");
                strBuilder.Append("<td class='cellBorder'>" + i + "</td>");
                strBuilder.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr2["rollno"].ToString()) + "</td>");
                strBuilder.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr2["studentname"].ToString()) + "</td>");
                // The course cell uses the same course-and-branch format as the group headings of
                // the course-wise report.
                strBuilder.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr2["coursename"].ToString()) + (dr2["branch"].ToString() != "" ? ", " + HttpUtility.HtmlEncode(dr2["branch"].ToString()) : "") + "</td>");
                strBuilder.Append("<td class='cellBorder' align='center'>" + HttpUtility.HtmlEncode(dr2["batch"].ToString()) + "</td>");
                strBuilder.Append("</tr>");
                i += 1;
            }
        }
        strBuilder.Append("</table>");
        return strBuilder.ToString();
    }
}
