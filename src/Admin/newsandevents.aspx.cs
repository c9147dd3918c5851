/*
 * Runs the news-and-events admin page entirely through Ajax calls from client script. On first
 * load the page registers itself for Ajax and makes the master page body call getAllEvents() on
 * load. insertEvent and delEvent pass a serial number, event text and a one-letter mode to a
 * single DAL call, and getEvents returns the event list as ready-made HTML markup.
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
using System.Text;
using Ajax;

public partial class Admin_newsandevents : System.Web.UI.Page
{
    CAPAdminDAL dal = new CAPAdminDAL();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Ajax.Utility.RegisterTypeForAjax(typeof(Admin_newsandevents));
            // The master page must contain a control with id MasterBody, and the cast assumes it
            // is a generic HTML element.
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            body.Attributes.Add("onload", "getAllEvents()");
        }
    }

    [AjaxMethod]
    public string insertEvent(string eventName, int serialNo)
    {
        // A serial number of zero or less inserts a new event (mode I), and any positive number
        // updates that row (mode U); serialNo 7, for example, gives mode U.
        string mode = "I";

        if (serialNo > 0)
        {

            mode = "U";
        }

        return dal.InsertUpdateDeleteNewsEvent(serialNo, eventName, mode);
    }

    [AjaxMethod]
    public string getEvents(bool AllowEdit, bool AllowDelete)
    {
        StringBuilder sbPageBldr = new StringBuilder();
        DataTable dtEvents = dal.GetNewsEvents();
        // With no rows, the method returns only a message span with id spnMsg in place of the
        // table.
        if (dtEvents.Rows.Count > 0)
        {
            sbPageBldr.Append("<table width='90%' cellspacing='0' cellpadding='1' class='popupTable' id='tblevents'  >");
            sbPageBldr.Append("<tr align='left' class='gvHeaderStyle'>");
            sbPageBldr.Append("<td style='display:none'>SerialNo</td>");
            sbPageBldr.Append("<td style='width:55%'>Event Name</td>");
            sbPageBldr.Append("<td></td><td></td></tr>");
            for (int i = 0; i < dtEvents.Rows.Count; i++)
            {
                // The hidden first cell holds the serial number beside the encoded description;
                // edit and delete icons are always emitted, and the flags only switch their
                // display between block and none.
                sbPageBldr.Append("<tr align='left'><td style='display:none'>" + HttpUtility.HtmlEncode(dtEvents.Rows[i]["Slno"].ToString()) + "</td>");
                sbPageBldr.Append("<td>" + HttpUtility.HtmlEncode(dtEvents.Rows[i]["EventDesc"].ToString()) + "</td>");
                sbPageBldr.Append("<td style='width=10%'><div class='editimage' title='edit' onclick='editClick(this)' style='display:" + (AllowEdit ? "block" : "none") + "'></div></td>");
                sbPageBldr.Append("<td style='width=10%'><div class='deleteimage' title='delete' onclick='eventDel(" + dtEvents.Rows[i]["slno"].ToString() + ")' style='display:" + (AllowDelete ? "block" : "none") + "'></div></td></tr>");
            }

            sbPageBldr.Append("</table>");
        }
        else
        {
            sbPageBldr.Append("<span class='style24' id='spnMsg'>No Events Recorded</span>");
        }
        return sbPageBldr.ToString();
    }

    [AjaxMethod]
    public string delEvent(int SNO)
    {
        // Deletion reuses the insert/update call with mode D and an empty event name.
        return dal.InsertUpdateDeleteNewsEvent(SNO, "", "D");
    }
}
