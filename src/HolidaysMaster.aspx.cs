/*
 * Backs the holiday master page: it shows today's converted date on first load and exposes Ajax
 * methods to save, list and delete holidays through CAPAdminDAL. Listing returns an HTML table
 * that the client script's edit and delete handlers act on.
 */
using System;
using System.Text;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using System.Security.Cryptography;
using Ajax;


public partial class HolidaysMaster : System.Web.UI.Page
{
    NsCAPDAL.CAPAdminDAL dalHoliday = null;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Registered only on the first request, unlike the calendar page, which registers on
            // every request.
            Ajax.Utility.RegisterTypeForAjax(typeof(HolidaysMaster));
            HtmlGenericControl bdy = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (bdy != null) { bdy.Attributes.Add("onload", "HolidaysOnLoad();"); }
            
            // Shows the current date as converted by General.ConvertUTCTimeToIndianTime, formatted
            // day/month/year.
            spnDate.InnerText = General.ConvertUTCTimeToIndianTime().ToString("dd/MM/yyyy");
        }
    }
    [Ajax.AjaxMethod()]
    public string SaveHoliday(string Mode, int HolidayId, string HolidayName, string HolidayDate, int NoOfDays)
    {
        HolidayName = General.ToProperCase(HolidayName);
        dalHoliday = new NsCAPDAL.CAPAdminDAL();
        HolidayDate =General.DateConversion(HolidayDate);
        // Mode must be exactly one character, or char.Parse throws. The name is proper-cased and
        // the date converted before they reach the data layer.
        return dalHoliday.InsertUpdateHoliDay(char.Parse(Mode), HolidayId, HolidayName, HolidayDate, NoOfDays);
    }

    [Ajax.AjaxMethod()]
    public string GetHolidays(bool AllowEdit, bool AllowDelete)
    {
        dalHoliday = new NsCAPDAL.CAPAdminDAL();
        DataTable dtHolidaysList = dalHoliday.GetHolidaysList();
        StringBuilder sbHolidayDetails = new StringBuilder();
        sbHolidayDetails.Append("<table class='popupTable' width='80%' id='tblHolidays' align='center' cellpadding='2' cellspacing='0'>");
        sbHolidayDetails.Append("<tr class='gvHeaderStyle'><td style='display:none'></td><td>Date</td><td>Name Of The Holiday</td><td style='text-align:right'>No.Of Days</td><td></td><td></td></tr>");
        foreach (DataRow dr in dtHolidaysList.Rows)
        {
            // The hidden first cell carries the holiday id alongside the visible date, name and
            // day count. Only the name is HTML-encoded.
            sbHolidayDetails.Append("<tr align='left'><td style='display:none'>" + dr["HolidayID"].ToString() + "</td><td>" + dr["HDDate"].ToString() + "</td><td>" + HttpUtility.HtmlEncode(dr["HolidayName"].ToString()) + "</td>");
            sbHolidayDetails.Append("<td style='text-align:right'>" + dr["NoOfDays"].ToString() + "</td>");
            // The edit and delete icons are always emitted and only hidden when not permitted, so
            // every row has the same number of cells as the header.
            sbHolidayDetails.Append("<td><div title='edit' onclick='OnEditHolidaysClick(this)' class='editimage' style='display:" + (AllowEdit ? "block" : "none") + "'></div></td>");
            sbHolidayDetails.Append("<td><div title='delete' " + (AllowDelete ? "" : "style='display:none'") + " onclick='OnDeleteHolidayClick(" + dr["HolidayId"].ToString() + ")' class='deleteimage'></div></td></tr>");
        }
        sbHolidayDetails.Append("</table>");
        return sbHolidayDetails.ToString();
    }

    [Ajax.AjaxMethod()]
    public string DeleteHoliday(int HolidayId)
    {
        dalHoliday = new NsCAPDAL.CAPAdminDAL();
        return dalHoliday.DeleteHoliDay(HolidayId);
    }

}
