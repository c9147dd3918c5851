/*
 * Renders the current month as a Monday-first HTML calendar grid into divCalender on every load.
 * It calls admDal.GetEvents once per day, and days that have events get a silver, clickable cell.
 * The page is registered with the Ajax library so that the client-side getEvtByDate handler can
 * call getEvents. getEvents returns an HTML table of that date's event names and times, or an
 * empty string when there are none.
 */
using System;
using System.Web;
using Ajax;
using System.Text;
using System.Data;

public partial class Admin_calender : System.Web.UI.Page
{
    /// <summary>
    /// Shared by the grid rendering in Page_Load and by the getEvents callback.
    /// </summary>
    NsCAPDAL.CAPAdminDAL admDal = new NsCAPDAL.CAPAdminDAL();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Needed so script can call the [AjaxMethod] getEvents on this page.
        Ajax.Utility.RegisterTypeForAjax(typeof(Admin_calender));

        StringBuilder sbTbl = new StringBuilder("<table width='100%'><tr class='gvHeaderStyle' style='height:50px'><td>MonDay</td><td>Tuesday</td><td>Wednesday</td><td>Thursday</td><td>Friday</td><td>Saturday</td><td>Sunday</td></tr>");
        // dt supplies the month to render and the day to highlight as today.
        DateTime dt = General.ConvertUTCTimeToIndianTime();
        int lstDay = DateTime.DaysInMonth(dt.Year, dt.Month);
        // Subtracting dt.Day gives the previous month's last day; for example, 15 March gives the
        // last day of February.
        string prevMonthLastDay = dt.AddDays(-dt.Day).DayOfWeek.ToString();
        // Monday to Saturday map to 1 to 6 blank cells; Sunday maps to 7, and % 7 turns it into 0,
        // so day 1 falls in the Monday column.
        int curDayNo = getweekDayNo(prevMonthLastDay) % 7;
        bool firstRecord = true;
        sbTbl.Append("<tr style='height:50px'>");
        for (int j = 0; j < curDayNo; j++)
        {
            sbTbl.Append("<td></td>");
        }
        // curDayNo now holds day 1's column, from 1 (Monday) to 7 (Sunday).
        curDayNo++;
        for (int i = 1; i <= lstDay; i++)
        {
            // Past the Sunday column, so a new row starts and the column resets to Monday.
            if (curDayNo == 8 && !firstRecord)
            {
                sbTbl.Append("<tr style='height:40px'>");
                curDayNo = 1;
            }
            // For example, with dt on the 15th, day 1 gets AddDays(-14).
            DateTime dtDate = dt.AddDays(i - dt.Day);
            // The date is formatted as dd-MMM-yyyy, the same string handed to getEvtByDate for the
            // callback.
            DataTable dtbl = admDal.GetEvents(dtDate.ToString("dd-MMM-yyyy"));
            string style = "";
            if (i == dt.Day)
            {
                style = " style='color:Red'";
            }
            if (dtbl != null && dtbl.Rows.Count > 0)
            {
                if (style != "")
                {
                    // Drops the closing quote so more declarations fit inside the same style
                    // attribute; today keeps its red text.
                    style = style.Substring(0, style.Length - 1) + ";cursor:hand;background-color:Silver;color:Red'  onclick=\"getEvtByDate('" + dtDate.ToString("dd-MMM-yyyy") + "',this)\" ";
                }
                else
                {
                    style = "style='cursor:hand;background-color:Silver;color:Green'  onclick=\"getEvtByDate('" + dtDate.ToString("dd-MMM-yyyy") + "',this)\" ";
                }
            }
            sbTbl.Append("<td " + style + ">" + i.ToString() + "</td>");
            firstRecord = false;
            // Closes the row after Sunday, except on the last day, whose row is closed after the
            // loop.
            if (curDayNo == 7 && i != lstDay)
            {
                sbTbl.Append("</tr>");
            }
            curDayNo++;
        }
        sbTbl.Append("</tr></table>");
        divCalender.InnerHtml = sbTbl.ToString();
    }
    /// <summary>
    /// Any string other than Monday to Saturday, including Sunday, yields 7.
    /// </summary>
    public int getweekDayNo(string day)
    {
        int dayNo = 0;
        switch (day)
        {
            case "Monday":
                dayNo = 1;
                break;
            case "Tuesday":
                dayNo = 2;
                break;
            case "Wednesday":
                dayNo = 3;
                break;
            case "Thursday":
                dayNo = 4;
                break;
            case "Friday":
                dayNo = 5;
                break;
            case "Saturday":
                dayNo = 6;
                break;
            default:
                dayNo = 7;
                break;
        }
        return dayNo;
    }
    /// <summary>
    /// Returns an empty string when the date has no events, and HTML-encodes the date and every
    /// field it inserts.
    /// </summary>
    [AjaxMethod()]
    public string getEvents(string strDate)
    {
        StringBuilder sb = new StringBuilder();
        DataTable dtbl = admDal.GetEvents(strDate);
        if (dtbl != null && dtbl.Rows.Count > 0)
        {
            sb.Append("<table width='60%' cellspacing='1' cellpadding='2' style='border-style:solid;border-width:1px;border-collapse:collapse' class='gvStyle'><tr style='background-color:whitesmoke;color:blue;font-family:Arial;font-size:14px'><td style='width:95%'><b>Events on- " + HttpUtility.HtmlEncode(strDate) + "</b></td>");
            sb.Append("<td align='center' style='border-style:solid;border-width:1px;border-color:white-smoke'><b><span style='font-family:Arial;font-size:14px;color:blue;cursor:hand' onclick='CloseEvtDiv()'>X</span></b></td></tr><tr><td colspan='3'>");
            sb.Append("<table width='100%' id='tblEvents'><tr class='gvHeaderStyle' align='left'><td>Appointment</td><td>Time</td></tr>");
            foreach (DataRow dr in dtbl.Rows)
            {
                sb.Append("<tr align='left'><td>" + HttpUtility.HtmlEncode(dr["EventName"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dr["EventTime"].ToString()) + "</td></tr>");
            }
            sb.Append("</table></td></tr></table>");
        }
        return sb.ToString();
    }
}
