/*
 * Builds a staff login report page. On first load it fills a department list headed by an "-All-"
 * entry with id 0 and tells the list's change script to reload staff. FillStaff returns a staff
 * list box for a department. ShowStaffLogins returns a report for one department and employee.
 * ShowAllLogins returns a report of every login grouped under the departments the caller names.
 * Both reports return an empty string when the data layer gives a null table. Utility buttons are
 * added only when at least one row was written.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;
using System.Text;
using NsCAPDAL;

public partial class Admin_stafflogins : System.Web.UI.Page
{
    CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Admin_stafflogins));
        // AjaxGeneral is registered too, so its AJAX methods are callable from this page alongside
        // this page's own methods.
        Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
        if (!IsPostBack)
        {            
            objAdmin = new CAPAdminDAL();
            DataTable dt = objAdmin.GetDepartments(0);
           
            // The "-All-" row is inserted at index 0 so it is the default selection, with id 0
            // standing for every department.
            DataRow dr = dt.NewRow();
            dr["DepartmentId"] = 0;
            dr["DepartmentName"] = "-All-";
            dt.Rows.InsertAt(dr, 0);
            
            ddlDept.DataTextField = "DepartmentName";
            ddlDept.DataValueField = "DepartmentId";
            ddlDept.DataSource = dt;
            ddlDept.DataBind();

            ddlDept.Attributes.Add("onchange","_loadStaff()");
        }      
    }

    [AjaxMethod]
    public string FillStaff(int DeptId)
    {
        StringBuilder sb = new StringBuilder();
        CAPEmpDAL objEmp = new CAPEmpDAL();
        DataTable dt = objEmp.GetEmployeesList(DeptId).Tables[0];

        string strStaff;
        sb.Append("<select id='ddlStaff' size='10' style='width:75%' onchange='_clearReport()'>");
        // Value 0 stands for all staff, matching the 0 employee id used elsewhere in this page.
        sb.Append("<option value='0'>-All-</option>");
        foreach (DataRow dr in dt.Rows)
        {
            // Each label is the upper-cased employee code padded to 20 characters and then the
            // name, so code "ab12" becomes "AB12" plus sixteen spaces before the name.
            strStaff = dr["EmployeeCode"].ToString().ToUpper().PadRight(20, ' ') + dr["EmployeeName"].ToString();
            sb.Append("<option value='" + dr["EmployeeId"].ToString() + "'>" + HttpUtility.HtmlEncode(strStaff) + "</option>");
        }
        sb.Append("</select>");
        return sb.ToString();
    }

    [AjaxMethod]
    public string ShowStaffLogins(int _deptId, int _employeeId, string _fromDate, string _toDate, string _deptName)
    {        
        StringBuilder sb = new StringBuilder();
        CAPEmpDAL objEmp = new CAPEmpDAL();
        
        _fromDate = General.DateConversion(_fromDate);

        // Appending " 11:59 PM" to the converted end date keeps logins up to that minute of the
        // last day in the range.
        _toDate = General.DateConversion(_toDate) + " 11:59 PM";
       
        DataTable dt = objEmp.GetStaffLogins(_deptId, _fromDate, _toDate,  _employeeId);
        if (dt != null)
        {
           
            sb.Append("<div id='tblReport' style='background-color:White'>");
            sb.Append("<table width='95%' border='1' style='border-collapse:collapse' cellspacing='0'>");
            sb.Append("<tr><td>");
            // The report title shows the dates after conversion and the time suffix, not as the
            // user typed them.
            sb.Append(General.ReportHead("STAFF LOGINS FOR DATE RANGE " + _fromDate + " - " + _toDate + "(" + HttpUtility.HtmlEncode(_deptName.ToUpper()) + ")"));           
            sb.Append("</td></tr>");
            sb.Append("<tr><td>");
            sb.Append("<table width='100%' cellspacing='0' cellpadding='2'>");

            sb.Append("<tr align='left' class='reportHeading2WithBackground'><td >Sl.No</td><td>E.Code</td>");
            sb.Append("<td>E.Name</td><td>Date</td><td>Login Time</td></tr>");
            int i = 1;

            foreach (DataRow dr in dt.Rows)
            {
                sb.Append("<tr align='left'>");
                sb.Append("<td class='cellBorder'>" + i.ToString() + "</td>");
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["EmployeeCode"].ToString()) + "</td>");
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["EmployeeName"].ToString()) + "</td>");
                sb.Append("<td class='cellBorder'>" + dr["LogDate"].ToString() + "</td>");               
                // Only the first five characters of LogTime are shown, for example "09:45" from
                // "09:45:12".
                sb.Append("<td class='cellBorder'>" + dr["LogTime"].ToString().Substring(0,5) + "</td>");              
                sb.Append("</tr>");
                i++;
            }
            sb.Append("</table>");
            sb.Append("</td></tr>");
            sb.Append("</table>");
            sb.Append("</div>");
            // i starts at 1, so i > 1 means at least one login row was written; an empty range
            // still shows the headings but no buttons.
            if (i > 1)
                sb.Append("<br/>" + General.AppendUtilityButtons(true, "_clearReport()"));
        }
        return sb.ToString();        
    }

    [AjaxMethod]
    public string ShowAllLogins(string strDeptNames, string strDeptIds, string fromDate, string toDate)
    {
        StringBuilder sb = new StringBuilder();
        CAPEmpDAL objEmp = new CAPEmpDAL();

        fromDate = General.DateConversion(fromDate);
        toDate = General.DateConversion(toDate);

        // Fetches every department and employee at once, with an end date one day after toDate in
        // dd-MMM-yyyy form so logins on the last day are included. toDate must be a date
        // Convert.ToDateTime can parse after conversion.
        DataTable dt = objEmp.GetStaffLogins(0, fromDate, Convert.ToDateTime(toDate).AddDays(1).ToString("dd-MMM-yyyy"), 0);
        if (dt == null)
            return sb.ToString();

        // strDeptNames and strDeptIds are parallel pipe-separated lists, so the name at each index
        // belongs to the id at the same index.
        string[] strDepts = strDeptNames.Split('|');
        string[] strDeptId = strDeptIds.Split('|');

        sb.Append("<div id='tblReport' style='background-color:White'>");
        sb.Append("<table width='95%' cellspacing='0' cellpadding='2' border='1' style='border-collapse:collapse'>");
        sb.Append("<tr><td>");
        sb.Append(General.ReportHead("STAFF LOGINS FOR DATE RANGE " + fromDate + " - " + toDate));
        sb.Append("</td></tr>");
        sb.Append("<tr><td>");
        sb.Append("<table width='100%' cellspacing='0' cellpadding='2'>");

        sb.Append("<tr class='reportHeading2WithBackground' align='left'><td>Sl.No</td>");
        sb.Append("<td>E.Code</td><td>E.Name</td>");
        sb.Append("<td>Date</td><td>Time</td></tr>");

        int j = 1;
        DataRow[] rows;

        // The loop stops one short of the array end, which skips the empty element left by a
        // trailing pipe; for example, "3|5|" splits into "3", "5" and "", and only 3 and 5 are
        // used.
        for (int i =0; i< strDeptId.Length -1; i++)
        {
            rows = dt.Select("DepartmentId="+strDeptId[i]);
            // A department heading is written only when that department has logins. j keeps
            // counting across departments, so serial numbers run on through the whole report.
            if (rows.Length > 0)
            {
                sb.Append("<tr class='reportHeading2'><td align='left' colspan='5'>Department : " + HttpUtility.HtmlEncode(strDepts[i]) + "</td></tr>");
                foreach (DataRow dr in rows)
                {
                    sb.Append("<tr align='left'>");
                    sb.Append("<td class='cellBorder'>" + j + "</td>");
                    sb.Append("<td class='cellBorder'>"+HttpUtility.HtmlEncode(dr["EmployeeCode"].ToString())+"</td>");
                    sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["EmployeeName"].ToString()) + "</td>");
                    sb.Append("<td class='cellBorder'>" + dr["LogDate"].ToString() + "</td>");                   
                    sb.Append("<td class='cellBorder'>" + dr["LogTime"].ToString().Substring(0, 5) + "</td>");                   
                    sb.Append("</tr>");
                    j++;
                }
            }
        }

        sb.Append("</table>");
        sb.Append("</td></tr>");
        sb.Append("</table>");
        sb.Append("</div>");
        if (j > 1)
            sb.Append("<br/>" + General.AppendUtilityButtons(true, "_clearReport()"));  

        return sb.ToString();
    }
}
