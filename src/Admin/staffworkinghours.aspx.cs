/*
 * Backs a page for staff working hours per shift and weekday, driven from browser script through
 * Ajax. SaveStaffWorkingHours turns one set of timings into a row for each chosen day. It pairs
 * those rows with a statement deleting the stored rows for that shift and those days, and passes
 * both to the data layer. ShowStaffWorkingHours renders the stored rows as HTML grouped by shift,
 * with edit and delete controls; RemoveShift serves the delete for one shift and day.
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
using NsCAPDAL;
using System.Text;
using System.Data.SqlClient;

public partial class Admin_staffworkinghours : System.Web.UI.Page {

    private CAPAdminDAL objDal;

    #region Page_Load
    protected void Page_Load(object sender, EventArgs e) {
        Ajax.Utility.RegisterTypeForAjax(typeof(Admin_staffworkinghours));
    }
    #endregion

    #region SaveStaffWorkingHours
    /// <summary>
    /// Every day in arrdayid gets the same timings and allowances. The allowance, shift and day
    /// values fill byte columns, so each must lie in 0–255 or setting the row throws.
    /// </summary>
    [Ajax.AjaxMethod]
    public string SaveStaffWorkingHours(string OnTime, string OffTime, int LateInError, int EarlyOutError, string LBOut, string LBIn, int LBOutError, int LBInError, int shiftid, int[] arrdayid) {
        objDal = new CAPAdminDAL();

        // The table is built in memory as a carrier; its column names and types are what the data
        // layer's SaveStaffWorkingHours receives.
        DataTable dtStaffWorkingHours = new DataTable();
        dtStaffWorkingHours.Columns.Add("OnDutyTime", typeof(string));
        dtStaffWorkingHours.Columns.Add("OffDutyTime", typeof(string));
        dtStaffWorkingHours.Columns.Add("LateInAllowance", typeof(byte));
        dtStaffWorkingHours.Columns.Add("EarlyOutAllowance", typeof(byte));
        dtStaffWorkingHours.Columns.Add("LBOutTime", typeof(string));
        dtStaffWorkingHours.Columns.Add("LBInTime", typeof(string));
        dtStaffWorkingHours.Columns.Add("LBEarlyOutAllowance", typeof(byte));
        dtStaffWorkingHours.Columns.Add("LBLateInAllowance", typeof(byte));
        dtStaffWorkingHours.Columns.Add("ShiftId", typeof(byte));
        dtStaffWorkingHours.Columns.Add("DayId", typeof(byte));

        string strQuery = "delete from tblStaffWorkingHours where shiftid=" + shiftid + " and dayid in(";
        // Each day id joins the delete list with a trailing comma and the final 0 closes it: days
        // 1 and 3 give "in(1,3,0)", and an empty array gives "in(0)" and no rows.
        for (int i = 0; i < arrdayid.Length; i++) {
            DataRow r = dtStaffWorkingHours.NewRow();
            r["OnDutyTime"] = OnTime;
            r["OffDutyTime"] = OffTime;
            r["LateInAllowance"] = LateInError;
            r["EarlyOutAllowance"] = EarlyOutError;
            r["LBOutTime"] = LBOut;
            r["LBInTime"] = LBIn;
            r["LBEarlyOutAllowance"] = LBOutError;
            r["LBLateInAllowance"] = LBInError;
            r["ShiftId"] = shiftid;
            r["DayId"] = arrdayid[i];
            dtStaffWorkingHours.Rows.Add(r);
            strQuery = strQuery + arrdayid[i] + ",";
        }
        strQuery = strQuery + "0)";

        return objDal.SaveStaffWorkingHours(strQuery, dtStaffWorkingHours);
    }
    #endregion

    #region ShowStaffWorkingHours
    /// <summary>
    /// The Set New Timings button is always returned; the grid follows only when stored rows exist.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowStaffWorkingHours() {
        StringBuilder str = new StringBuilder();
        objDal = new CAPAdminDAL();
        DataTable dtStaffWorkingHours = objDal.GetStaffWorkingHours();
        str.Append("<table width='95%' cellpadding='2' cellspacing='0'>");
        str.Append("<tr><td colspan='9' align='left'><input type='button' value='Set New Timings' class='buttonStyle' onclick='OnNewWorkingHoursClick()'/></td></tr>");
        str.Append("</table>");
        if (dtStaffWorkingHours != null && dtStaffWorkingHours.Rows.Count > 0) {
            // ToTable(true, "shiftid") yields the distinct shift ids, which are sorted and each
            // followed by that shift's day rows.
            DataTable dt = dtStaffWorkingHours.DefaultView.ToTable(true, "shiftid");
            str.Append("<table width='95%' cellpadding='2' cellspacing='0' class='popupTable' id='tbldata'>");
            str.Append("<tr class='gvHeaderStyle'>");
            str.Append("<td align='center'>Shift/Day</td>");
            str.Append("<td align='center'>On Duty<br/>Time</td>");
            str.Append("<td align='center'>Off Duty<br/>Time</td>");
            str.Append("<td align='center'>Late-In<br/>Allowance(min)</td>");
            // The hidden Early-Out cell keeps nine cells per row, matching the colspan of 9 on the
            // button and shift rows.
            str.Append("<td align='center' style='display:none'>Early-Out<br/>Allowance</td>");
            str.Append("<td align='center'>Lunch Brak-Out</td>");
            str.Append("<td align='center'>Lunch Brak-In</td>");
            str.Append("<td></td>");
            str.Append("<td></td>");
            str.Append("</tr>");
            DataRow[] rowsShift = dt.Select(string.Empty, "shiftid");
            foreach (DataRow r in rowsShift) {
                DataRow[] rows = dtStaffWorkingHours.Select("shiftid=" + r["shiftid"].ToString());
                str.Append("<tr><td align='left' colspan='9'><b>Shift:" + r["shiftid"].ToString() + "</b></td></tr>");
                foreach (DataRow row in rows) {
                    str.Append("<tr name='" + row["shiftid"].ToString() + "'>");
                    str.Append("<td align='left'>" + row["dayname"].ToString() + "</td>");
                    str.Append("<td align='center'>" + HttpUtility.HtmlEncode(row["OnDutyTime"].ToString()) + "</td>");
                    str.Append("<td align='center'>" + HttpUtility.HtmlEncode(row["OffDutyTime"].ToString()) + "</td>");
                    str.Append("<td align='center'>" + row["LateInAllowance"].ToString() + "</td>");
                    str.Append("<td align='center' style='display:none'>" + row["EarlyOutAllowance"].ToString() + "</td>");
                    str.Append("<td align='center'>" + HttpUtility.HtmlEncode(row["LBOutTime"].ToString()) + "</td>");
                    str.Append("<td align='center'>" + HttpUtility.HtmlEncode(row["LBInTime"].ToString()) + "</td>");
                    // Edit passes the cell and the day id; delete passes the shift and day id, the
                    // same pair RemoveShift takes.
                    str.Append("<td align='center'><div class='editimage' onclick='onEditWorkingHoursClick(this," + row["dayid"].ToString() + ")' ></div></td>");
                    str.Append("<td align='center'><div class='deleteimage' onclick='onDeleteWorkingHoursClick(" + row["shiftid"].ToString() + "," + row["dayid"].ToString() + ")' ></div></td>");
                    str.Append("</tr>");
                }
            }
            str.Append("</table>");
        }
        return str.ToString();
    }
    #endregion

    #region RemoveShift
    /// <summary>
    /// Deletes the timings of one day of one shift and returns the data layer's reply.
    /// </summary>
    [Ajax.AjaxMethod]
    public string RemoveShift(int shiftid, int dayid) {
        objDal = new CAPAdminDAL();
        return objDal.DeleteShiftTime(shiftid, dayid);
    }
    #endregion
}
