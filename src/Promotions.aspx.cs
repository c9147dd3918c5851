/*
 * Code-behind for a page whose load handler is empty, so it adds no server-side behaviour.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;

public partial class Promotions : System.Web.UI.Page
{
   
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
