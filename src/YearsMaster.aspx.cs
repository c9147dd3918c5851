/*
 * Lets an admin add years under a chosen course and shows that course's years in a grid. First
 * load fills the course dropdown and then binds the grid for its selected value. Saving a year and
 * changing the course each rebind the grid. Load errors are appended to lblErr rather than thrown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;

public partial class YearsMaster : System.Web.UI.Page
{
    protected bool DispLabel = true;
    protected bool flag;
    protected bool flagEntryType;
    protected bool isRecAvailable;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Set on every request, so the client-side valForm() can cancel the save postback by
        // returning false.
        btnSave.Attributes.Add("onclick", "return valForm();");
        if (!IsPostBack)
        {
            try
            {
                FillCourses();
                // Must run after FillCourses, because the grid reads the dropdown's selection; on
                // first load that selection is the inserted Select item, so GetYearDetails
                // receives -1.
                BindGrid();

            }
            catch (Exception ex)
            {
                lblErr.Visible = true;
                lblErr.Text = lblErr.Text + "\r" + ex.Message;
            }
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        CAPAdminDAL objAdmin = new CAPAdminDAL();
        lblErr.Visible = true;
        // The DAL's returned string becomes the label text and replaces earlier errors, then the
        // grid is rebound for the same course.
        lblErr.Text = objAdmin.InsertYear(int.Parse(drpCourse.SelectedItem.Value), txtYearName.Text.Trim());
        BindGrid();
    }
   
    private void FillCourses()
    {
        CAPAdminDAL objAdmin = new CAPAdminDAL();
        drpCourse.DataValueField = "CourseId";
        drpCourse.DataTextField = "CourseName";
        DataTableCollection dtr = objAdmin.GetCourses(false);
        string emsg = objAdmin.GetErrorMessage;
        // The Select placeholder is inserted only when the DAL reported no error, even if it
        // returned no tables.
        if (objAdmin.GetErrorMessage == null)
        {
            if (dtr != null && dtr.Count > 0)
            {
                drpCourse.DataSource = dtr[0];
                drpCourse.DataBind();
            }
            drpCourse.Items.Insert(0, new ListItem("Select", "-1"));
        }
        else
        {
            lblErr.Visible = true;
            lblErr.Text = lblErr.Text + emsg;
        }
    }

    private void BindGrid()
    {
        try
        {
            CAPAdminDAL objAdmin = new CAPAdminDAL();
            DataTable dt = objAdmin.GetYearDetails(int.Parse(drpCourse.SelectedItem.Value));
            gvYears.DataSource = dt;
            gvYears.DataBind();
        }
        catch (Exception ex)
        {
            lblErr.Visible = true;
            lblErr.Text = lblErr.Text + ex.Message;
        }
    }
    protected void drpCourse_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            BindGrid();
        }
        catch (Exception ex)
        {
            lblErr.Visible = true;
            lblErr.Text = lblErr.Text + ex.Message;
        }
    }
}
