/*
 * Shows, adds and deletes events for the current day only, through Ajax calls from the page's
 * script. No date ever comes from the client: each method builds it from
 * General.ConvertUTCTimeToIndianTime() formatted as dd-MMM-yyyy (two-digit day, three-letter
 * month, four-digit year) and passes that text to CAPAdminDAL. On the first load the page
 * registers itself for Ajax and makes the master body call getAllEvents(), whose request reaches
 * getEvents and receives an HTML table. Edit and delete links in that table call back into client
 * script with a row index or a serial number.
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
using System.Web.SessionState;
using Ajax;
public partial class EventsDisplay : System.Web.UI.Page
{
    /// <summary>
    /// Ajax requests use the instance created here; the reassignment in Page_Load happens on the
    /// first load only.
    /// </summary>
    CAPAdminDAL dal = new CAPAdminDAL();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Registration is inside the IsPostBack check, so a postback of this page does not
            // register the Ajax script again.
            Ajax.Utility.RegisterTypeForAjax(typeof(EventsDisplay));
            dal = new CAPAdminDAL();
            HtmlGenericControl bodyTag = (HtmlGenericControl)Master.FindControl("MasterBody");
            bodyTag.Attributes.Add("onload", "getAllEvents()");

           
        }
    }
    [Ajax.AjaxMethod]
    public string insertEvent( string eventTime, string eventName, int serialNo)
    {
        // The date is recomputed on every call, so an insert always lands on the current date at
        // the moment of the call.
        string date = General.ConvertUTCTimeToIndianTime().ToString("dd-MMM-yyyy");
        return dal.InsertEvent(date, eventTime, eventName, serialNo);
    }
    [Ajax.AjaxMethod]
    public string getEvents()
    {
        StringBuilder strBuild = new StringBuilder();
        string date = General.ConvertUTCTimeToIndianTime().ToString("dd-MMM-yyyy");
        DataTable dt = dal.GetEvents(date);
        if (dt.Rows.Count > 0)
        {
            strBuild.Append("<table width='100%' id='tblEvents'><tr class='gvHeaderStyle' align='left'><td style='display:none'>SerialNo</td><td style='width:55%'>Appointment</td><td style='width:25%'>Time</td><td></td><td></td></tr>");
            for (int i = 0; i < dt.Rows.Count; i++)
            {

                strBuild.Append("<tr align='left'><td style='display:none'>" + dt.Rows[i]["SerialNo"].ToString()
                    + "</td><td>" + HttpUtility.HtmlEncode(dt.Rows[i]["EventName"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dt.Rows[i]["EventTime"].ToString()) + "</td>");
                // editClick receives the zero-based row index, e.g. 0 for the first event, while
                // eventDel receives the SerialNo.
                strBuild.Append("<td style='width=10%'><span class='spanLink' onclick='editClick(" + i.ToString() + ")'>Edit</span></td>");
                strBuild.Append("<td style='width=10%'><span class='spanLink' onclick='eventDel(" + dt.Rows[i]["SerialNo"].ToString() + ")' >Delete</span></td></tr>");
                
                

            }
            strBuild.Append("</table>");
        }
        // When there are no events the result is an empty string, with no message.
        return strBuild.ToString();
    }
    [Ajax.AjaxMethod]
    public string delEvent(int SNO)
    {
        string date = General.ConvertUTCTimeToIndianTime().ToString("dd-MMM-yyyy");
        return dal.DeleteEvent(date, SNO);
    }


}
