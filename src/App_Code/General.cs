using System;
using System.Data;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Web;

/// <summary>
/// Helpers shared by the pages: dates, text, password encryption and report pieces.
/// </summary>
public class General
{
    private const string DefaultKey = "CAP-Admin-Key";

    /// <summary>dd/MM/yyyy in, dd-MMM-yyyy out (14/12/2026 gives 14-Dec-2026).</summary>
    public static string DateConversion(string date)
    {
        return DateTime.ParseExact(date.Trim(), new string[] { "dd/MM/yyyy", "d/M/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);
    }

    public static DateTime ConvertUTCTimeToIndianTime()
    {
        return DateTime.UtcNow.AddHours(5.5);
    }

    public static string ToProperCase(string text)
    {
        return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(text.ToLower());
    }

    public static string EncryptFromBase64String(string text)
    {
        return EncryptFromBase64String(text, DefaultKey);
    }

    public static string DecryptFromBase64String(string text)
    {
        return DecryptFromBase64String(text, DefaultKey);
    }

    /// <summary>AES with a key made from the given key text; the random IV leads the Base64 output.</summary>
    public static string EncryptFromBase64String(string text, string key)
    {
        using (Aes aes = CreateAes(key))
        {
            aes.GenerateIV();
            byte[] plain = Encoding.UTF8.GetBytes(text);
            byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
            byte[] output = new byte[aes.IV.Length + cipher.Length];
            aes.IV.CopyTo(output, 0);
            cipher.CopyTo(output, aes.IV.Length);
            return Convert.ToBase64String(output);
        }
    }

    public static string DecryptFromBase64String(string text, string key)
    {
        byte[] input = Convert.FromBase64String(text);
        using (Aes aes = CreateAes(key))
        {
            byte[] iv = new byte[16];
            Array.Copy(input, iv, iv.Length);
            aes.IV = iv;
            return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(input, iv.Length, input.Length - iv.Length));
        }
    }

    private static Aes CreateAes(string key)
    {
        Aes aes = Aes.Create();
        using (SHA256 sha = SHA256.Create())
        {
            aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
        }
        return aes;
    }

    /// <summary>The heading row of a report.</summary>
    public static string ReportHead(string title)
    {
        return "<table width='100%' cellspacing='0' cellpadding='2'><tr><td align='center' class='reportHeading'>" + title + "</td></tr></table>";
    }

    /// <summary>Print (when print is true) and Close buttons under a report; close is the script that Close runs.</summary>
    public static string AppendUtilityButtons(bool print, string close)
    {
        return (print ? "<input type='button' value='Print' class='buttonStyle' onclick=\"PrintReport('tblReport')\"/>&nbsp;" : "")
            + "<input type='button' value='Close' class='buttonStyle' onclick=\"" + close + "\"/>";
    }

    /// <summary>OLE DB connection string for an Excel file whose first row holds the column names.</summary>
    public static string GetOLEDBConnectionString(string filename)
    {
        return "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filename + ";Extended Properties='Excel 12.0 Xml;HDR=YES;IMEX=1'";
    }

    /// <summary>A select (ddlRegulation) of the course's regulations, headed by firstText with value firstValue.</summary>
    public string FillRegulations(int courseId, string firstValue, string firstText)
    {
        StringBuilder sb = new StringBuilder("<select id='ddlRegulation'><option value='" + firstValue + "'>" + HttpUtility.HtmlEncode(firstText) + "</option>");
        DataTable dt = new NsCAPDAL.CAPAdminDAL().GetRegulations(courseId);
        if (dt != null)
        {
            foreach (DataRow row in dt.Rows)
            {
                string regulation = HttpUtility.HtmlEncode(row["Regulation"].ToString());
                sb.Append("<option value='" + regulation + "'>" + regulation + "</option>");
            }
        }
        sb.Append("</select>");
        return sb.ToString();
    }
}
