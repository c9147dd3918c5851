/*
 * On the first load only, fills the batch, course and admission-type dropdowns of the fee type
 * mapping page from CAPAdminBAL. Each list is bound, given a "--Select--" entry with value 0 at
 * the top, and that entry is selected. Postbacks do no work here.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Admin_feetypemapping : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // One BAL object serves all three lookups.
            NsCAPBAL.CAPAdminBAL capadminbal = new NsCAPBAL.CAPAdminBAL();

            #region To fill  ddlbatch
            DataTable dtBatch = capadminbal.GetBatches();

            // When the lookup returns no rows, the list is not bound and gets no "--Select--"
            // entry.
            if (dtBatch.Rows.Count > 0)
            {
                ddlBatch.DataSource = dtBatch;
                ddlBatch.DataTextField = "Batch";
                // Batches show the Batch text but post back SerNo. Courses and admission types,
                // below, use the same column for text and value, so their posted value is the name
                // itself.
                ddlBatch.DataValueField = "SerNo";
                ddlBatch.DataBind();

                // Inserted after DataBind so it becomes the first item and is not replaced by the
                // binding.
                ddlBatch.Items.Insert(0, new ListItem("--Select--", "0"));
                ddlBatch.SelectedIndex = 0;
            }

            #endregion

            #region To fill ddlCourse
            DataTable courses = capadminbal.Get_Courses();
            if (courses.Rows.Count > 0)
            {
                ddlCourse.DataSource = courses;
                ddlCourse.DataTextField = "Course";
                ddlCourse.DataValueField = "Course";
                ddlCourse.DataBind();
                ddlCourse.Items.Insert(0, new ListItem("--Select--", "0"));
                ddlCourse.SelectedIndex = 0;
            }

            #endregion

            #region To Fill ddlAdmission Type
            DataTable admission = capadminbal.GetAdmissionType();
            if (admission.Rows.Count > 0)
            {
                ddlAdmissionType.DataSource = admission;
                ddlAdmissionType.DataTextField = "admissiontype";
                ddlAdmissionType.DataValueField = "admissiontype";
                ddlAdmissionType.DataBind();
                ddlAdmissionType.Items.Insert(0, new ListItem("--Select--", "0"));
                ddlAdmissionType.SelectedIndex = 0;
            }

            #endregion
        }


    }
}
