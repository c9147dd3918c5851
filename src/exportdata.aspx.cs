using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;

public partial class Admin_exportdata : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    protected void btnExport_Click(object sender, EventArgs e)
    {
        string conSql = "Data Source=.;Integrated Security=true;Initial Catalog=CAP";
        string exSql = "Provider=Microsoft.Jet.OLEDB.4.0;data source=D:\\MyData\\2006_3.xls;Extended Properties='Excel 8.0;HDR=NO;IMEX=1';";

        OleDbConnection exConn = new OleDbConnection(exSql);
        OleDbCommand exCmd = new OleDbCommand();
        exCmd.CommandText = "select * from [IT$]";
        exCmd.CommandType = CommandType.Text;

        SqlConnection sqlConn = new SqlConnection(conSql);
        SqlCommand sqlCmd = new SqlCommand();
        sqlCmd.Connection = sqlConn;
        sqlCmd.CommandType = CommandType.Text;
        try
        {
            exConn.Open();
            sqlConn.Open();

            exCmd.Connection = exConn;
            OleDbDataReader rd = exCmd.ExecuteReader();

            sqlCmd.CommandText = "select max(studentid) from tblstudents where studentid like '106%'";

            string m = Convert.ToString(sqlCmd.ExecuteScalar());
            if (m != "")
                m = m.Substring(3);
            else
                m = "0";

            int i =int.Parse(m) + 1;
            string id = "106" + i.ToString(); 

            string sName = "";
            while (rd.Read())
            {
                sName = rd[1].ToString();
                sqlCmd.CommandText = "insert into tblstudents(studentid) values(" + id + ")";
                sqlCmd.ExecuteNonQuery();

                sqlCmd.CommandText = "insert into tblrollnumbers(studentid,rollno,studentname,branchid,semesterid) values(" + id + ",@RollNo,@StudentName,15,4)";
                sqlCmd.Parameters.Clear();
                sqlCmd.Parameters.AddWithValue("@RollNo", sName);
                sqlCmd.Parameters.AddWithValue("@StudentName", rd[2].ToString());
                sqlCmd.ExecuteNonQuery();
                sqlCmd.Parameters.Clear();
                i++;
                id = "106" + i.ToString();
            }
            rd.Close();
        }
        catch (Exception ex)
        {
            Response.Write("Error : "+ex.Message);
        }
        finally
        {
            if (exConn.State == ConnectionState.Open) 
                exConn.Close();
            if (sqlConn.State == ConnectionState.Open)
                sqlConn.Close();
        }
    }
}
