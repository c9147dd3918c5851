/*
 * End-to-end tests of the fee type mapping, fee application, agent student report and data export
 * pages, run against the fee types, courses, batches, agents and students these tests expect to be
 * present. Page methods are called through Site and their HTML or text replies are checked for
 * exact fragments. The mapping test restores the mapping it changes, so it leaves nothing behind.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace CAP.Tests
{
    public class FeesTests
    {
        private const string Mapping = "Admin/feetypemapping.aspx";
        private const string Apply = "Admin/applystudentfees.aspx";

        [Fact]
        public async Task FeeTypesAreListedMappedAndUnmapped()
        {
            Assert.Contains(">I Year</option>", await Site.Call(Mapping, "FillYears", "1"));
            // FillFeeTypes returns several parts joined by ~; the first part is taken as the main
            // fee list.
            string mainHeads = (await Site.Call(Mapping, "FillFeeTypes", "1", "D", "1", "2026")).Split('~')[0];
            Assert.Contains(">Library Fee</option>", mainHeads);
            Assert.Contains(">Lab Fee</option>", mainHeads);
            // With D as the second argument, the first part lists Library and Lab fees but not
            // Bridge Course Fee, which shows up only with 0.
            Assert.DoesNotContain("Bridge Course Fee", mainHeads);
            Assert.Contains("Bridge Course Fee", await Site.Call(Mapping, "FillFeeTypes", "1", "0", "1", "2026"));
            // With 0 and year 2 instead of year 1, Lab Fee is not offered.
            Assert.DoesNotContain("Lab Fee", await Site.Call(Mapping, "FillFeeTypes", "1", "0", "2", "2026"));

            // MapFeeTypes takes the main fee id, then a comma-terminated list of ids to map and
            // one to unmap; here 2 and 3 are mapped under 5.
            Assert.Equal("Success", await Site.Call(Mapping, "MapFeeTypes", "5", "2,3,", ""));
            Assert.Equal("2,3,", await Site.Call(Mapping, "ShowSubFeeIds", "5"));
            // A fee mapped under another one leaves the main fee list.
            Assert.DoesNotContain(">Lab Fee</option>", (await Site.Call(Mapping, "FillFeeTypes", "1", "D", "1", "2026")).Split('~')[0]);

            // Keeping 2 and unmapping 3 leaves 2, as the stored list.
            Assert.Equal("Success", await Site.Call(Mapping, "MapFeeTypes", "5", "2,", "3,"));
            Assert.Equal("2,", await Site.Call(Mapping, "ShowSubFeeIds", "5"));
            // Unmapping 2 as well empties the list and restores the state before the test.
            Assert.Equal("Success", await Site.Call(Mapping, "MapFeeTypes", "5", "", "2,"));
            Assert.Equal("", await Site.Call(Mapping, "ShowSubFeeIds", "5"));
        }

        [Fact]
        public async Task FeesAreShownAndApplied()
        {
            Assert.Contains(">II Year</option>", await Site.Call(Apply, "LoadYears", "1"));
            string fees = await Site.Call(Apply, "ShowFees", "1", "2026", "1");
            Assert.Contains("<td>Bridge Course Fee</td><td>Management</td><td>Lateral</td>", fees);
            // Before fees are applied, the tuition row's date input is empty.
            Assert.Contains("<td>Tuition Fee</td><td>All SEAT TYPES</td><td>All</td><td><input type='text' value='' ", fees);

            // Fee ids 1 and 2 are applied with one date each, where - is sent for the second fee.
            Assert.Equal("Success", await Site.Call(Apply, "ApplyFees", "1", "2026", "1", new[] { 1, 2 }, new[] { "10/01/2027", "-" }, "2026"));
            fees = await Site.Call(Apply, "ShowFees", "1", "2026", "1");
            // The applied date then appears as the tuition row's input value.
            Assert.Contains("<td>Tuition Fee</td><td>All SEAT TYPES</td><td>All</td><td><input type='text' value='10/01/2027' ", fees);
            // A batch with no fees set gets this message instead of a table.
            Assert.Contains("No fees have been set for selected course, batch and year !", await Site.Call(Apply, "ShowFees", "1", "2025", "1"));
        }

        [Fact]
        public async Task AgentStudentsAreReportedByCourseAndByAgent()
        {
            const string page = "Admin/rptagentstudents.aspx";
            // Grouped by course with C, each group starts with a bold course heading followed by
            // its first student row.
            string report = await Site.Call(page, "ShowAgentStudents", "0", "0", "0", "2", "C");
            Assert.Contains("<b>B.Tech, Computer Science</b></td></tr><tr><td class='cellBorder'>1</td><td class='cellBorder' align='left'>26CS01</td>", report);
            Assert.Contains("<b>MBA</b></td></tr><tr><td class='cellBorder'>3</td><td class='cellBorder' align='left'>26MB01</td>", report);
            // 26CS02 must be left out of this report.
            Assert.DoesNotContain("26CS02", report);

            // Grouped by agent with A and filtered to course, batch and year, the group heading
            // names the agent.
            report = await Site.Call(page, "ShowAgentStudents", "1", "2026", "1", "1", "A");
            Assert.Contains("Agent:&nbsp;Sri Consultants</b></td></tr><tr><td class='cellBorder'>1</td><td class='cellBorder' align='left'>26CS01</td>", report);
            Assert.Contains("<td class='cellBorder' align='left'>26MB01</td><td class='cellBorder' align='left'>Chandra Rao</td><td class='cellBorder' align='left'>MBA</td>", report);
            // 26EC01 must be left out of this report.
            Assert.DoesNotContain("26EC01", report);
        }

        [Fact]
        public async Task ExportDownloadsTheStudentFigures()
        {
            const string page = "Admin/exportdata.aspx";
            // The button's field name and value are posted back to trigger btnExport_Click.
            HttpResponseMessage response = await Site.PostBackResponse(Site.Client, page, await Site.Get(page), ("ctl00$CapPlaceHolder$btnExport", "Export"));
            Assert.Equal("attachment", response.Content.Headers.ContentDisposition.DispositionType);
            string table = await response.Content.ReadAsStringAsync();
            // The four tables come back in caste, region, status and college order, each table's
            // heading cells placed directly inside thead and its rows giving the counts.
            Assert.Contains("<th>caste</th><th>students</th></thead><tr><td>BC</td><td>2</td></tr><tr><td>OC</td><td>1</td></tr><tr><td>SC</td><td>1</td></tr></table>"
                + "<table><thead><th>region</th><th>students</th></thead><tr><td>Andhra</td><td>3</td></tr><tr><td>Telangana</td><td>1</td></tr></table>"
                + "<table><thead><th>status</th><th>students</th></thead><tr><td>Discontinued</td><td>1</td></tr><tr><td>Studying</td><td>3</td></tr></table>"
                + "<table><thead><th>college</th><th>students</th></thead><tr><td>City Campus</td><td>1</td></tr><tr><td>Main Campus</td><td>3</td></tr></table>", table);
        }
    }
}
