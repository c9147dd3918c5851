/*
 * Page_Load registers the control's type with the Ajax library so client script can call
 * FillBranchesAndSemesters, and on first load only it binds the course list and sets its change
 * handler to _fillBranchSemester with this control's ClientID. FillBranchesAndSemesters gathers
 * the branches and semesters of one course into a single DataSet whose tables are named Branches
 * and Semesters.
 */
using System;
using System.Data;
using NsCAPDAL;

/// <summary>
/// Course, branch and semester lists: the courses come from the data layer, and the branches and
/// semesters follow the chosen course.
/// </summary>
public partial class CourseBranchSemester : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(CourseBranchSemester));
        if (!IsPostBack)
        {
            CAPAdminDAL objAdmin = new CAPAdminDAL();
            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            // Only the first table of the set returned by GetCourses(false) is bound.
            ddlCourse.DataSource = objAdmin.GetCourses(false)[0];
            ddlCourse.DataBind();
            ddlCourse.Attributes.Add("onchange", "_fillBranchSemester('" + ClientID + "')");
        }
    }

    [Ajax.AjaxMethod]
    public static DataSet FillBranchesAndSemesters(int courseId)
    {
        CAPAdminDAL objAdmin = new CAPAdminDAL();
        DataSet branchesAndSemesters = objAdmin.GetBranches(courseId);
        branchesAndSemesters.Tables[0].TableName = "Branches";
        DataTable semesters = objAdmin.getSemesters(courseId);
        semesters.TableName = "Semesters";
        // A DataTable can belong to only one DataSet, and Add throws for a table that already has
        // one, so the semesters table is first removed from its own set.
        semesters.DataSet.Tables.Remove(semesters);
        branchesAndSemesters.Tables.Add(semesters);
        return branchesAndSemesters;
    }
}
