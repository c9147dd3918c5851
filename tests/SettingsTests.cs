/*
 * Exercises the admin settings page and the SMTP details page through their Ajax methods: each
 * value is saved, then read back. Every call goes through Site.Call's shared client, so all of
 * them share one cookie session and none signs in. Inside each test the order matters. GetSettings
 * returns every stored value joined by "~" in a fixed order, so the read-back must follow all the
 * saves. Other checks confirm that created tables, batch rows and SMTP details come back as saved,
 * with quotes and markup escaped in the page's markup.
 */
using System.Threading.Tasks;
using Xunit;

namespace CAP.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// A relative path, resolved against Site.Url through the client's base address.
        /// </summary>
        private const string Page = "Admin/settings.aspx";

        [Fact]
        public async Task SettingsAreSavedAndSeenAgain()
        {
            Assert.Equal("Success", await Site.Call(Page, "SaveAttendanceType", "S"));
            Assert.Equal("Success", await Site.Call(Page, "SaveAlertAttendance", "80"));
            // Here the test only needs the reply to differ from "Success", not to match any
            // particular error text.
            Assert.NotEqual("Success", await Site.Call(Page, "SaveAlertAttendance", "300"));
            Assert.Equal("Success", await Site.Call(Page, "SaveRemoteDetails", "127.0.0.1", "capremote", "sync", "pw"));
            Assert.Equal("Success", await Site.Call(Page, "SaveGSMDetails", "3", "9600", "30"));
            // The server checks the path against its own file system: a missing folder gets this
            // exact text, and /tmp, present on a usual Linux host, is accepted.
            Assert.Equal("Invalid directory !", await Site.Call(Page, "SaveDBPath", "/no/such/folder"));
            Assert.Equal("Success", await Site.Call(Page, "SaveDBPath", "/tmp"));
            Assert.Equal("Success", await Site.Call(Page, "SaveAttendanceFine", "50", "10", "5"));
            Assert.Equal("Success", await Site.Call(Page, "SaveAdmissionNo", "1001", "501", "201", "RC", "7"));
            Assert.Equal("Success", await Site.Call(Page, "SaveACYear", "2026", "2027"));

            // These are the saved values in the order they were saved, joined by "~". The refused
            // 300 is absent, so the earlier 80 still stands, and the password passed to
            // SaveRemoteDetails is not returned.
            Assert.Equal("S~80~127.0.0.1~capremote~sync~3~9600~30~/tmp~50~10~5~1001~501~201~RC~7~2026~2027", await Site.Call(Page, "GetSettings"));
            // The two academic years just saved, as a JSON array.
            Assert.Equal("[2026,2027]", await Site.Call(Page, "ShowAcadamicYear"));
        }

        [Fact]
        public async Task MarksAndAttendanceTablesAreCreated()
        {
            // For CreateTables an empty reply means no error, unlike the other methods here, which
            // answer "Success".
            Assert.Equal("", await Site.Call(Page, "CreateTables", "1", "1", "1", "M", "1"));
            Assert.Equal("", await Site.Call(Page, "CreateTables", "1", "1", "1", "B", "1"));
            Assert.Equal("", await Site.Call(Page, "CreateTables", "1", "2", "1", "A", "2"));
        }

        [Fact]
        public async Task BatchRegulationAndExamSystemAreUpdated()
        {
            // Row 1 already has a batch input before any update, so the page builds its rows
            // without a stored batch.
            Assert.Contains("id='txtB_1'", await Site.Call(Page, "ShowSemesters", "1"));
            // The arrays are read by position: element i of each one belongs to the same row, so
            // rows 1 and 2 both get the same batch and regulation.
            Assert.Equal("Success", await Site.Call(Page, "UpdateBatchAndRegulation", new[] { 1, 2 }, new[] { "2026", "2026" }, new[] { "R16", "R16" }, "1", new[] { "2026", "2026" }, new[] { 1, 1 }));
            string semesters = await Site.Call(Page, "ShowSemesters", "1");
            Assert.Contains("id='txtB_2' maxlength='4' value='2026'", semesters);
            Assert.Contains("id='txtR_2' value='R16'", semesters);
            // Updating two rows with the same batch still yields one JSON object for that course
            // and batch.
            Assert.Equal("[{\"courseid\":1,\"batch\":2026,\"regulation\":\"R16\",\"examsystem\":\"M\"}]", await Site.Call(Page, "ShowBatchRegulationAndExam", "1", "2026"));

            // One change to regulation and exam system shows both in the JSON and in row 1 of the
            // semesters markup.
            Assert.Equal("Success", await Site.Call(Page, "UpdateBatchRegulationAndExam", "1", "2026", "R17", "G"));
            Assert.Equal("[{\"courseid\":1,\"batch\":2026,\"regulation\":\"R17\",\"examsystem\":\"G\"}]", await Site.Call(Page, "ShowBatchRegulationAndExam", "1", "2026"));
            Assert.Contains("id='txtR_1' value='R17'", await Site.Call(Page, "ShowSemesters", "1"));

            // A later bulk update of row 1 alone replaces the regulation but keeps the exam system
            // G set just above.
            Assert.Equal("Success", await Site.Call(Page, "UpdateBatchAndRegulation", new[] { 1 }, new[] { "2026" }, new[] { "R18" }, "1", new[] { "2026" }, new[] { 1 }));
            Assert.Equal("[{\"courseid\":1,\"batch\":2026,\"regulation\":\"R18\",\"examsystem\":\"G\"}]", await Site.Call(Page, "ShowBatchRegulationAndExam", "1", "2026"));

            // A regulation with a quote and SQL words is saved and returned unchanged, for a batch
            // with no record yet in this test.
            Assert.Equal("Success", await Site.Call(Page, "UpdateBatchRegulationAndExam", "1", "2027", "R'9 if update", "M"));
            Assert.Contains("\"regulation\":\"R'9 if update\"", await Site.Call(Page, "ShowBatchRegulationAndExam", "1", "2027"));

            Assert.Equal("Success", await Site.Call(Page, "UpdateBatchAndRegulation", new[] { 1 }, new[] { "2026" }, new[] { "R'19 <b>" }, "1", new[] { "2026" }, new[] { 1 }));
            // In the semesters markup the quote and angle brackets come back HTML-encoded inside
            // the attribute value.
            Assert.Contains("id='txtR_1' value='R&#39;19 &lt;b&gt;'", await Site.Call(Page, "ShowSemesters", "1"));
        }

        [Fact]
        public async Task SmtpDetailsAreSavedWithTheirPasswordEncrypted()
        {
            // SMTP details are kept per module letter, and E and F do not affect each other.
            const string page = "Admin/smtpdetails.aspx";
            // With nothing saved for module E, the page offers a link to set the details, so this
            // assumes a database without an E row.
            Assert.Contains(">&nbsp;here&nbsp;</a>to set SMTP details", await Site.Call(page, "ShowSMTPDetails", "E"));
            Assert.Equal("Success", await Site.Call(page, "SaveSMTPDetails", "smtp.college.test", "office@college.test", "s3<cr&#et", "E"));
            string details = await Site.Call(page, "ShowSMTPDetails", "E");
            Assert.Contains("<span id='spnaddress'>smtp.college.test</span>", details);
            Assert.Contains("value=\"********\"", details);
            // The saved password appears only as asterisks, and none of its text is in the markup.
            Assert.DoesNotContain("s3", details);
            Assert.Contains("to set SMTP details", await Site.Call(page, "ShowSMTPDetails", "F"));

            // Reads the column straight from the database, so the check sees what is stored rather
            // than what the page shows.
            string stored = Site.Sql("select SmtpPassword from tblSMTPDetails where Module='E'");
            Assert.NotEqual("", stored);
            Assert.DoesNotContain("s3<cr", stored);
            // Parsing throws if the value is not Base64, which fails the test, so this and the
            // check above show the password was not stored as typed.
            System.Convert.FromBase64String(stored);

            // An empty password changes the address but leaves the stored password as it was, as
            // the comparison below shows.
            Assert.Equal("Success", await Site.Call(page, "SaveSMTPDetails", "mail.college.test", "office@college.test", "", "E"));
            Assert.Contains("<span id='spnaddress'>mail.college.test</span>", await Site.Call(page, "ShowSMTPDetails", "E"));
            Assert.Equal(stored, Site.Sql("select SmtpPassword from tblSMTPDetails where Module='E'"));
        }
    }
}
