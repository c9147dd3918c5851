/*
 * On the export button's click, four summary data sets are fetched from the admin data layer, and
 * the first table of each is written into one downloaded response. FileToExcel turns a table into
 * an HTML table, with a heading cell per column and a row per data row, and writes it straight to
 * the response. The four writes must come after the response is cleared and its download headers
 * are set, and before it is ended. The tables are written back to back, in caste, region, status
 * and college order.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using NsCAPDAL;

public partial class Admin_exportdata : System.Web.UI.Page
{
    /// <summary>
    /// Set only inside btnExport_Click; no other handler reads it.
    /// </summary>
    NsCAPDAL.CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
      
    }
    protected void btnExport_Click(object sender, EventArgs e)
    {
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        DataSet dataSetforCasteExport = objAdmin.GetDataforCasteExport();
        DataSet dataSetforRegionExport = objAdmin.GetDataforRegionExport();
        DataSet dataSetforStatusExport = objAdmin.GetDataforStatusExport();
        DataSet dataSetforCollegeExport = objAdmin.GetDataforCollegeExport();

        // Clearing drops any output buffered so far, so the download holds only the tables written
        // below.
        Response.Clear();
        Response.AddHeader("content-disposition", "attachment;filename=FileName.csv");
        Response.Charset = "";
        Response.ContentType = "application/vnd.ms-excel";
        FileToExcel(dataSetforCasteExport.Tables[0]);
        FileToExcel(dataSetforRegionExport.Tables[0]);
        FileToExcel(dataSetforStatusExport.Tables[0]);
        FileToExcel(dataSetforCollegeExport.Tables[0]);
        // Ending here sends the tables and stops the page from rendering its own markup after
        // them.
        Response.End();
    }

    private void FileToExcel(DataTable dataTable)
    {


        // The whole table is built in memory and written once, so a large table is held in full
        // before anything is sent.
        System.Text.StringBuilder str = new System.Text.StringBuilder();

        str.Append("<table><thead>");

        //get columns
        foreach (DataColumn column in dataTable.Columns)
        {
            str.Append("<th>");
            str.Append(column.ColumnName);
            str.Append("</th>");
        }
        str.Append("</thead>");
        foreach (DataRow row in dataTable.Rows)
        {
            str.Append("<tr>");
            foreach (DataColumn column in dataTable.Columns)
            {
                str.Append("<td>");
                // Append(object) writes the value's ToString(), so a DBNull cell comes out as an
                // empty td.
                str.Append(row[column.ColumnName]);
                str.Append("</td>");
            }

            str.Append("</tr>");
        }

        str.Append("</table>");


        Response.Write(str.ToString());




    }
}
