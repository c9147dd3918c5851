/*
 * Runs the admin screen for listing, adding and deleting the events of a chosen date, all driven
 * from client script through Ajax calls. Page_Load registers this class and AjaxGeneral so their
 * Ajax methods can be called from the browser, and on the first request it makes the master page
 * body call getAllEvents() on load. Each Ajax method passes the client's date text through
 * General.DateConversion and hands it to the shared CAPAdminDAL. getEvents returns ready-made HTML
 * that the client inserts, so the DAL's column names SerialNo, EventName and EventTime are a fixed
 * contract.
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
using System.EnterpriseServices;
using System.Web.SessionState;

public partial class AdminEvents : System.Web.UI.Page
{
    /// <summary>
    /// Created with each page instance, so every Ajax request gets its own DAL object.
    /// </summary>
    CAPAdminDAL dal = new CAPAdminDAL();
    protected void Page_Load(object sender, EventArgs e)
    {

        // Registration sits outside the IsPostBack check, so the Ajax script is registered on
        // postbacks as well as on the first load.
        Ajax.Utility.RegisterTypeForAjax(typeof(AdminEvents));
        Ajax.Utility.RegisterTypeForAjax(typeof(AjaxGeneral));


        if (!IsPostBack)
        {
            // The master page must hold a MasterBody control that is an HtmlGenericControl, or
            // this cast or the next line throws.
            HtmlGenericControl bodyTag = (HtmlGenericControl)Master.FindControl("MasterBody");
            bodyTag.Attributes.Add("onload", "getAllEvents()");
        }
    }
    [Ajax.AjaxMethod]
    public string insertEvent(string eventDt, string eventTime, string eventName, int serialNo)
    {
        return dal.InsertEvent(General.DateConversion(eventDt), eventTime, eventName, serialNo);
    }
    [Ajax.AjaxMethod]
    public string getEvents(string EvtDt, bool AllowEdit , bool AllowDelete)
    {
        StringBuilder strBuild = new StringBuilder();
        DataTable dt = dal.GetEvents(General.DateConversion(EvtDt));
        int i;
        // An empty result gives a message span with id spnMsg instead of a table.
        if (dt.Rows.Count > 0)
        {
            strBuild.Append("<table width='100%' cellspacing='0' cellpadding='2' id='tblevents' ><tr align='left' class='gvHeaderStyle'><td style='display:none'>SerialNo</td><td style='width:55%'>Event Name</td><td style='width:25%'>Event Time</td><td></td><td></td></tr>");
            for (i = 0; i < dt.Rows.Count; i++)
            {

                // The hidden first cell carries SerialNo for client script to read back; only the
                // name and time are HTML-encoded.
                strBuild.Append("<tr align='left'><td style='display:none'>" + dt.Rows[i]["SerialNo"].ToString()
                    + "</td><td>" + HttpUtility.HtmlEncode(dt.Rows[i]["EventName"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dt.Rows[i]["EventTime"].ToString()) + "</td>");
                // AllowEdit and AllowDelete only toggle CSS display, so both icons are always in
                // the markup; with AllowEdit false this cell renders style='display:none'.
                strBuild.Append("<td><div class='editimage' title='edit' onclick='editClick(this)' style='display:" + (AllowEdit ? "block" : "none") + "'></div></td>");
                strBuild.Append("<td><div class='deleteimage' title='delete' onclick='eventDel(" + dt.Rows[i]["SerialNo"].ToString() + ")' style='display:"+(AllowDelete ?"block" : "none")+"'></div></td></tr>");

            }
            strBuild.Append("</table>");
        }
        else
        {
            strBuild.Append("<span class='style24' id='spnMsg'>No Events Recorded</span>");
        }
        return strBuild.ToString();
    }
    [Ajax.AjaxMethod]
    public string delEvent(int SNO, string evtDate)
    {
        // An event is identified by its date together with its serial number, so the client must
        // send both.
        return dal.DeleteEvent(General.DateConversion(evtDate), SNO);
    }

}
