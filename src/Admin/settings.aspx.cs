/*
 * Backs an admin settings page whose browser script calls these Ajax methods to read and save
 * application settings. Page_Load fills the course list and hooks the body onload and course
 * change events. ShowSemesters returns an editable semester grid for the chosen course, and
 * UpdateBatchAndRegulation saves it. Most other methods hand their arguments to a new CAPAdminDAL
 * and return its reply. The two update methods instead compose a batch of SQL statements here,
 * using the helpers at the end for numbers and quoted text, and send the whole text in one call.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using NsCAPDAL;
using System.IO;
using System.Text;
using System.Data.SqlClient;


public partial class Admin_settings : System.Web.UI.Page {

    private CAPAdminDAL objDal;

    #region Page_Load
    protected void Page_Load(object sender, EventArgs e) {
        Ajax.Utility.RegisterTypeForAjax(typeof(Admin_settings));
        if (!IsPostBack) {
            // masterTag is null, and the next line throws, if the master page has no element with this id.
            HtmlGenericControl masterTag = (HtmlGenericControl)Master.FindControl("MasterBody");
            masterTag.Attributes.Add("onload", "_OnBodyLoad()");

            objDal = new CAPAdminDAL();

            ddlSRCourse.DataTextField = "CourseName";
            ddlSRCourse.DataValueField = "CourseId";
            DataTable dt = objDal.GetCourses(false)[0];
            // A placeholder course with id 0 goes first, so no real course is chosen until the
            // user picks one.
            DataRow row = dt.NewRow();
            row["CourseId"] = 0;
            row["CourseName"] = "-Select Course-";
            dt.Rows.InsertAt(row, 0);
            ddlSRCourse.DataSource = dt;
            ddlSRCourse.DataBind();
            ddlSRCourse.Attributes.Add("onchange", "_showSemesters(this)");
        }
    }
    #endregion


    #region GetSettings
    [Ajax.AjaxMethod]
    public string GetSettings() {
        objDal = new CAPAdminDAL();
        return objDal.GetSettings();
    }
    #endregion

    #region SaveAttendanceType
    /// <summary>
    /// Char.Parse throws unless the argument is exactly one character, so the client must send a
    /// single-letter code.
    /// </summary>
    [Ajax.AjaxMethod]
    public string SaveAttendanceType(string AttendanceType) {
        objDal = new CAPAdminDAL();
        return objDal.SetAttendanceType(Char.Parse(AttendanceType));
    }
    #endregion

    #region SaveAlertAttendance
    /// <summary>
    /// Convert.ToByte throws OverflowException for values outside 0–255.
    /// </summary>
    [Ajax.AjaxMethod]
    public string SaveAlertAttendance(int MaxPercent) {
        objDal = new CAPAdminDAL();
        return objDal.SetAttendance(Convert.ToByte(MaxPercent));
    }
    #endregion

    #region SaveRemoteDetails
    [Ajax.AjaxMethod]
    public string SaveRemoteDetails(string IPAddress, string DBName, string Uid, string Pwd) {
        objDal = new CAPAdminDAL();
        return objDal.SaveRemoteDetails(IPAddress, DBName, Uid, Pwd);
    }
    #endregion

    #region SaveGSMDetails
    [Ajax.AjaxMethod]
    public string SaveGSMDetails(int Port, int BRate, int TimeOut) {
        objDal = new CAPAdminDAL();
        return objDal.SaveModemSettings(Port, BRate, TimeOut);
    }
    #endregion

    #region CreateTables
    /// <summary>
    /// CreateType M creates marks tables, A attendance tables and B both; any other value returns
    /// an empty string without calling the data layer.
    /// </summary>
    [Ajax.AjaxMethod]
    public string CreateTables(int CourseId, int BranchId, int SemesterId, string CreateType, int SectionId) {
        String strRetVal = "";
        objDal = new CAPAdminDAL();

        if (CreateType == "M" || CreateType == "B") {
            strRetVal = objDal.CreateMarksTables(CourseId, BranchId, SemesterId, SectionId);
        }

        // An empty reply counts as success: with B, a non-empty reply from the marks step is
        // returned and the attendance tables are not created.
        if (strRetVal == "") {
            if (CreateType == "A" || CreateType == "B") {
                strRetVal = objDal.CreateAttendanceTables(CourseId, BranchId, SemesterId, SectionId);
            }
        }

        return strRetVal;
    }
    #endregion

    #region SaveDBPath
    /// <summary>
    /// Directory.Exists checks the web server's file system and is false for null, empty or
    /// inaccessible paths, so only an existing directory reaches the data layer.
    /// </summary>
    [Ajax.AjaxMethod]
    public string SaveDBPath(string DBPath) {
        if (Directory.Exists(DBPath)) {
            objDal = new CAPAdminDAL();
            return objDal.SaveDBPath(DBPath);
        } else {
            return "Invalid directory !";
        }
    }
    #endregion

    #region SaveAttendanceFine
    [Ajax.AjaxMethod]
    public string SaveAttendanceFine(int fineAmount,int dueDay,int lateFine) {
        objDal = new CAPAdminDAL();
        return objDal.UpdateAttendanceFine(fineAmount, dueDay, lateFine);
    }
    #endregion

    #region SaveAdmissionNo
    [Ajax.AjaxMethod]
    public string SaveAdmissionNo(int admissionNo, int receiptNo, int examReceiptNo, string prefix, int currentAccNo) {
        objDal = new CAPAdminDAL();
        return objDal.SetAdmissionNo(admissionNo, receiptNo, examReceiptNo, prefix, currentAccNo);
    }
    #endregion

    #region ShowSemesters 01-06-2012
    /// <summary>
    /// Builds one input row per semester, keyed by SemesterId in the ids txtB_, txtR_ and txtAY_,
    /// with its yearid in the row name; returns an empty string when the data layer returns null.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowSemesters(int courseId) {
        StringBuilder strBuilderSemesters = new StringBuilder();
        objDal = new CAPAdminDAL();
        DataTable dtSemesters = objDal.getSemesters(courseId);
        if (dtSemesters != null) {
            strBuilderSemesters.Append("<table width='100%' class='popupTable' id='tblSemesters' cellpadding='2' cellspacing='0'>");
            strBuilderSemesters.Append("<tr><td colspan='3' class='style24'>Please set batch & regulation for current semesters only</td></tr>");
            strBuilderSemesters.Append("<tr class='gvHeaderStyle' align='left'><td>Semester</td><td>Batch</td><td>Regulation</td><td>Acadamic Year</td></tr>");
            Int16 semesterId = 0;
            foreach (DataRow row in dtSemesters.Rows) {
                semesterId = Convert.ToInt16(row["SemesterId"]);
                strBuilderSemesters.Append("<tr align='left' "+"name='"+row["yearid"].ToString()+"'>");
                strBuilderSemesters.Append("<td title='" + semesterId + "'>" + row["SemesterName"].ToString() + "</td>");
                // A stored batch of 0 is shown as an empty box.
                strBuilderSemesters.Append("<td><input type='text' id='txtB_" + semesterId + "' maxlength='4' value='" + (row["Batch"].ToString() == "0" ? "" : row["Batch"].ToString()) + "' maxlength='4' onkeypress='validate(event)' style='width:100px'/></td>");
                strBuilderSemesters.Append("<td><input type='text' id='txtR_" + semesterId + "' value='" + HttpUtility.HtmlEncode((row["Regulation"].ToString()).Trim()) + "' maxlength='15' style='width:100px' /></td>");
                strBuilderSemesters.Append("<td><input type='text' id='txtAY_" + semesterId + "' value='" + row["accyear"].ToString().Trim() + "' maxlength='4' onkeypress='validate(event)' style='width:100px'/></td>");
                strBuilderSemesters.Append("</tr>");
            }
            strBuilderSemesters.Append("<tr><td colspan='4' align='center'><input type='button' value='Update' class='buttonStyle' onclick='_onUpdateSemesterClick()'/></td></tr>");
            strBuilderSemesters.Append("</table>");
        }
        return strBuilderSemesters.ToString();
    }
    #endregion

    #region UpdateBatchAndRegulation 01-06-2012
    /// <summary>
    /// The arrays are parallel and indexed by position in arrSemester, so each must be at least as
    /// long as it. The statements for all semesters are sent together as one text.
    /// </summary>
    [Ajax.AjaxMethod]
    public string UpdateBatchAndRegulation(int[] arrSemester, string[] arrBatch, string[] arrRegulation, int courseId, string[] arraccadamicyear,int[] arryearid) {
        StringBuilder strBuilderQuery = new StringBuilder();
        for (int i = 0; i < arrSemester.Length; i++) {
             strBuilderQuery.Append(" Update tblSemesters Set Batch=" + SqlNumber(arrBatch[i]) + ",Regulation=" + SqlText(arrRegulation[i]) + ",accyear="+SqlNumber(arraccadamicyear[i])+" Where SemesterId=" + arrSemester[i]);

            // An empty or "null" batch skips the batch-wide statements; SqlNumber has already
            // written that semester's Batch as null.
            if (arrBatch[i] != string.Empty && arrBatch[i] != "null") {
                 strBuilderQuery.Append(" update tblrollnumbers set acadamicbatch=" + SqlNumber(arrBatch[i]) + " where semesterid=" + arrSemester[i]);
                
                 // Delete then insert replaces the course, batch and year row with the new
                 // academic year.
                 strBuilderQuery.Append(" delete from tblcourseandbatch where courseid=" + courseId + " and batch=" + SqlNumber(arrBatch[i]) + " and yearid="+arryearid[i]+"");
                 strBuilderQuery.Append(" insert into tblcourseandbatch values(" + courseId + "," + SqlNumber(arrBatch[i]) + "," + arryearid[i] + "," + SqlNumber(arraccadamicyear[i]) + ") ");

                 // A new course and batch gets a regulation row with exam system 'M'; an existing
                 // one only has its regulation changed.
                 strBuilderQuery.Append(" if not exists(select * from tblbatchregulation where courseid=" + courseId + " and batch=" + SqlNumber(arrBatch[i]) + ")");

                 strBuilderQuery.Append(" Insert Into tblBatchRegulation Values(" + courseId + "," + SqlNumber(arrBatch[i]) + "," + SqlText(arrRegulation[i]) + ",'M')");
                 strBuilderQuery.Append(" else update tblBatchRegulation set regulation=" + SqlText(arrRegulation[i]) + " where courseid="+ courseId + " and batch=" + SqlNumber(arrBatch[i]));
            }
        }
        objDal = new CAPAdminDAL();
        return objDal.UpdateSemesterBatchAndRegulation(strBuilderQuery.ToString());
    }
    #endregion

    #region ShowAcadamicYear 01-06-2012
    /// <summary>
    /// Both elements start at 0 and get the two values GetAcadamicYear writes through its ref
    /// parameters.
    /// </summary>
    [Ajax.AjaxMethod]
    public int[] ShowAcadamicYear() {
        int[] accyear = new int[2];
        objDal = new CAPAdminDAL();
        objDal.GetAcadamicYear(ref accyear[0], ref accyear[1]);
        return accyear;
    }
    #endregion

    #region SaveACYear
    [Ajax.AjaxMethod()]
    public string SaveACYear(int fromYear, int toYear) {
        objDal = new CAPAdminDAL();
        return objDal.SaveAcadamicYear(fromYear, toYear);
    }
    #endregion

    #region ShowBatchRegulationAndExam
    [Ajax.AjaxMethod]
    public DataTable ShowBatchRegulationAndExam(int courseid, int batch) {
        objDal = new CAPAdminDAL();
        return objDal.GetBatchRegulationAnExamSystem(courseid, batch);
    }
    #endregion

    #region UpdateBatchRegulationAndExam
    /// <summary>
    /// Replaces the course and batch row in tblbatchregulation by delete then insert, then copies
    /// the regulation to every semester of that course and batch. A null regulation or exam system
    /// becomes an empty quoted string, since EscapeSql returns null and concatenation renders it as
    /// nothing.
    /// </summary>
    [Ajax.AjaxMethod]
    public string UpdateBatchRegulationAndExam(int courseid, int batch, string regulation, string examsystem) {
        string strQuery;
        strQuery = "delete from tblbatchregulation where courseid=" + courseid + " and batch=" + batch;
        strQuery = strQuery + " insert into tblbatchregulation values(" + courseid + "," + batch + ",'" + EscapeSql(regulation) + "','" + EscapeSql(examsystem) + "')";
        strQuery = strQuery + " update tblsemesters set regulation='" + EscapeSql(regulation) + "' where courseid=" + courseid + " and batch=" + batch;
        
        objDal = new CAPAdminDAL();
        return objDal.UpdateSemesterBatchAndRegulation(strQuery);
    }
    #endregion

    #region SQL helpers
    /// <summary>
    /// Doubles single quotes so the value fits inside a quoted SQL string; null stays null.
    /// </summary>
    private static string EscapeSql(string value) {
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Renders a whole number or the SQL keyword null, after trimming spaces and then single
    /// quotes: " '42' " gives 42, while "", "abc" or null give null.
    /// </summary>
    private static string SqlNumber(string value) {
        int number;
        if (value != null && int.TryParse(value.Trim().Trim('\''), out number)) {
            return number.ToString();
        }
        return "null";
    }

    /// <summary>
    /// Null or the text "null" gives the keyword null; otherwise one pair of enclosing quotes is
    /// removed and inner quotes are doubled, so "'it's'" gives 'it''s'.
    /// </summary>
    private static string SqlText(string value) {
        if (value == null || value == "null") {
            return "null";
        }
        if (value.Length >= 2 && value.StartsWith("'") && value.EndsWith("'")) {
            value = value.Substring(1, value.Length - 2);
        }
        return "'" + value.Replace("'", "''") + "'";
    }
    #endregion

}
