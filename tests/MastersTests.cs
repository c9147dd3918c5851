/*
 * End-to-end tests of the holidays, years, seats and lecture hall master pages. Page methods are
 * called through Site for saving and listing, while browser runs check that edit fills the form
 * back from a listed row. Several tests put a branch with quotes or angle brackets straight into
 * the database through Site.Sql, to check that such names are HTML-encoded in listings and still
 * round-trip through dropdowns and selectors, and delete it at the end.
 */
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using OpenQA.Selenium;
using Xunit;

namespace CAP.Tests
{
    public class MastersTests
    {
        [Fact]
        public async Task HolidayIsAddedListedEditedAndDeleted()
        {
            const string page = "HolidaysMaster.aspx";
            Assert.Equal("Success", await Site.Call(page, "SaveHoliday", "I", 0, "republic day", "26/01/2027", 1));
            string list = await Site.Call(page, "GetHolidays", true, true);
            // The listing title-cases the name, republic day as Republic Day, and the captured id
            // is empty when no row matches.
            string id = Regex.Match(list, @"none'>(\d+)</td><td>26/01/2027</td><td>Republic Day</td>").Groups[1].Value;
            Assert.NotEqual("", id);

            // U updates the holiday with that id, and the new name carries characters that HTML
            // reserves.
            Assert.Equal("Success", await Site.Call(page, "SaveHoliday", "U", id, "republic day & <holiday>", "27/01/2027", 2));
            // The name comes back title-cased and encoded, Republic Day &amp; &lt;Holiday&gt;, and
            // the last argument 2 is listed right-aligned.
            Assert.Contains("none'>" + id + "</td><td>27/01/2027</td><td>Republic Day &amp; &lt;Holiday&gt;</td><td style='text-align:right'>2</td>", await Site.Call(page, "GetHolidays", true, true));

            Assert.Equal("Success", await Site.Call(page, "DeleteHoliday", id));
            Assert.DoesNotContain("Republic Day", await Site.Call(page, "GetHolidays", true, true));
        }

        [Fact]
        public async Task YearIsAddedToTheChosenCourse()
        {
            const string page = "YearsMaster.aspx";
            string html = await Site.Get(page);
            // Setting __EVENTTARGET to the course dropdown raises its change postback, so the list
            // shows course 2's years.
            html = await Site.PostBack(page, html, ("__EVENTTARGET", "ctl00$CapPlaceHolder$drpCourse"), ("ctl00$CapPlaceHolder$drpCourse", "2"));
            Assert.Contains("<td>I Year</td>", html);
            Assert.DoesNotContain("<td>II Year</td>", html);

            // The course is posted again with the year, because the save reads the selected course
            // from the form.
            html = await Site.PostBack(page, html, ("ctl00$CapPlaceHolder$drpCourse", "2"), ("ctl00$CapPlaceHolder$txtYearName", "II Year"), ("ctl00$CapPlaceHolder$btnSave", "Save"));
            Assert.Contains(">Success<", html);
            // The year's id is not known in advance, so only its shape is matched.
            Assert.Matches(@"<td>\d+</td><td>II Year</td>", html);
        }

        [Fact]
        public async Task SeatsAreSavedEditedAndDeleted()
        {
            const string page = "SeatsMaster.aspx";
            Assert.Contains("\"branchname\":\"Electronics\"", await Site.Call(page, "GetBranches", "1"));
            Assert.Equal("Success", await Site.Call(page, "SaveData", "I", 0, "1", "2", "60", "20", "L"));
            string list = await Site.Call(page, "GetSeatsDetails", "1", "true");
            string sno = Regex.Match(list, @"none'>(\d+)</td><td style='display:block'>Electronics</td><td>L</td><td align='right'>60</td><td align='right'>20</td>").Groups[1].Value;
            Assert.NotEqual("", sno);

            // U with the captured number changes the counts to 66 and 22 in the same row.
            Assert.Equal("Success", await Site.Call(page, "SaveData", "U", sno, "1", "2", "66", "22", "L"));
            Assert.Contains("none'>" + sno + "</td><td style='display:block'>Electronics</td><td>L</td><td align='right'>66</td><td align='right'>22</td>", await Site.Call(page, "GetSeatsDetails", "1", "true"));
            // With false, the listing still renders the edit links but hides them with
            // display:none.
            Assert.Contains("<span style='cursor:hand;display:none' class='spanLink'", await Site.Call(page, "GetSeatsDetails", "1", "false"));

            Assert.Equal("Success", await Site.Call(page, "DeleteSeats", sno));
            Assert.DoesNotContain("none'>" + sno + "</td>", await Site.Call(page, "GetSeatsDetails", "1", "true"));
        }

        [Fact]
        public void SeatsEditFillsTheForm()
        {
            // The branch name holds double quotes and angle brackets but no single quote, because
            // it is placed inside single-quoted SQL and XPath literals.
            const string branch = "Civil \"Evening\" <Part-time>";
            // The returning clause makes the insert give back the new BranchId for the cleanup at
            // the end.
            string branchId = Site.Sql("insert into tblBranches(CourseId, BranchName) values (1, '" + branch + "') returning BranchId");
            using (IWebDriver browser = Site.Browser())
            {
                browser.Navigate().GoToUrl(Site.Url + "SeatsMaster.aspx");
                browser.FindElement(By.XPath("//select[@id='ctl00_CapPlaceHolder_drpBranch']/option[text()='" + branch + "']")).Click();
                browser.FindElement(By.Id("ctl00_CapPlaceHolder_txtConvSeats")).SendKeys("45");
                browser.FindElement(By.Id("ctl00_CapPlaceHolder_txtMgmtSeats")).SendKeys("15");
                browser.FindElement(By.Id("btnSave")).Click();
                // The saved row reads as the name, D, and the two counts.
                Assert.True(Site.Until(() => browser.FindElement(By.Id("divSeats")).Text.Contains(branch + " D 45 15")));

                // The row is picked by both name and count so the edit link clicked is the one
                // just saved.
                browser.FindElement(By.XPath("//tr[td='" + branch + "' and td='45']//span[text()='Edit']")).Click();
                Assert.Equal("45", browser.FindElement(By.Id("ctl00_CapPlaceHolder_txtConvSeats")).GetAttribute("value"));
                // The dropdown must reselect the branch by its exact name, quotes and brackets
                // included.
                Assert.Equal(branch, browser.FindElement(By.CssSelector("#ctl00_CapPlaceHolder_drpBranch option:checked")).Text);
                ((IJavaScriptExecutor)browser).ExecuteScript("window.confirm = function () { return true; };");
                // window.confirm was replaced just above to return true, so the delete prompt does
                // not block.
                browser.FindElement(By.Id("btnDelete")).Click();
                Assert.True(Site.Until(() => !browser.FindElement(By.Id("divSeats")).Text.Contains(branch + " D 45 15")));
            }
            Site.Sql("delete from tblBranches where BranchId=" + branchId);
        }

        [Fact]
        public async Task ClassRoomAndLabRoomAreSavedListedEditedAndDeleted()
        {
            const string page = "LectureHalls.aspx";
            string branchId = Site.Sql("insert into tblBranches(CourseId, BranchName) values (1, 'Civil <Evening>') returning BranchId");
            // The reply is two option lists joined by ~: branches first, then years.
            string[] lists = (await Site.Call(page, "GetBranchesAndSemesters", "1")).Split('~');
            Assert.Contains(">Computer Science</option>", lists[0]);
            // The raw name is encoded in the option text.
            Assert.Contains(">Civil &lt;Evening&gt;</option>", lists[0]);
            Assert.Contains(">II Year</option>", lists[1]);

            // 0 adds a class room of type T; the last argument is listed as a letter after the
            // branch, 2 as B.
            Assert.Equal("Success", await Site.Call(page, "InsertClassRoom", 0, "R101", "1", "1", "1", "T", "30", "3", "10", "", "R101", "2"));
            string rooms = await Site.Call(page, "GetRooms", "T", true, true);
            string roomId = Regex.Match(rooms, @"none'>(\d+)</td><td>R101</td><td>B.Tech</td><td title='Computer Science'>Computer Science, B</td><td>I Year</td>").Groups[1].Value;
            Assert.NotEqual("", roomId);
            // With the room's id this is an update: branch, year, counts and letter change, and 1
            // is listed as A.
            Assert.Equal("Success", await Site.Call(page, "InsertClassRoom", roomId, "R<102>", "1", "2", branchId, "T", "40", "4", "10", "", "R101", "1"));
            Assert.Contains("none'>" + roomId + "</td><td>R&lt;102&gt;</td><td>B.Tech</td><td title='Civil &lt;Evening&gt;'>Civil &lt;Evening&gt;, A</td><td>II Year</td>", await Site.Call(page, "GetRooms", "T", true, true));

            // A lab room of type L takes its lab codes as a comma-terminated list and zeros for
            // the class fields.
            Assert.Equal("Success", await Site.Call(page, "InsertClassRoom", 0, "LAB<1>", "1", "0", "0", "L", "0", "0", "0", "CSL1,ECL1,", "LAB<1>", "1"));
            Assert.Contains("<td>LAB&lt;1&gt;</td><td>B.Tech</td><td>CSL1,ECL1,</td>", await Site.Call(page, "GetRooms", "L", true, true));

            Assert.Equal("Success", await Site.Call(page, "DeleteRoom", roomId, "R<102>"));
            // The lab room is deleted with id 0 and only its name, so delete must also find a room
            // by name.
            Assert.Equal("Success", await Site.Call(page, "DeleteRoom", 0, "LAB<1>"));
            Assert.DoesNotContain("102", await Site.Call(page, "GetRooms", "T", true, true));
            Assert.DoesNotContain("LAB&lt;1", await Site.Call(page, "GetRooms", "L", true, true));
            // The branch is removed only after both rooms that used it are gone.
            Site.Sql("delete from tblBranches where BranchId=" + branchId);
        }

        [Fact]
        public void LabRoomEditTicksItsLabs()
        {
            using (IWebDriver browser = Site.Browser())
            {
                browser.Navigate().GoToUrl(Site.Url + "LectureHalls.aspx");
                // Choosing L switches the form to lab rooms with lab checkboxes.
                browser.FindElement(By.CssSelector("#ddlSubjectType option[value=L]")).Click();
                browser.FindElement(By.Id("txtRoomNo")).SendKeys("LAB7");
                browser.FindElement(By.CssSelector("input[type=checkbox][value=ECL1]")).Click();
                browser.FindElement(By.Id("btnSave")).Click();
                // The saved row lists only the ticked lab, ECL1.
                Assert.True(Site.Until(() => browser.FindElement(By.Id("divRooms")).Text.Contains("LAB7 B.Tech ECL1,")));

                browser.FindElement(By.XPath("//tr[td='LAB7']//span[text()='Edit']")).Click();
                // Edit must tick the room's saved lab and leave the others unticked.
                Assert.True(browser.FindElement(By.CssSelector("input[type=checkbox][value=ECL1]")).Selected);
                Assert.False(browser.FindElement(By.CssSelector("input[type=checkbox][value=CSL1]")).Selected);
                ((IJavaScriptExecutor)browser).ExecuteScript("window.confirm = function () { return true; };");
                // window.confirm was replaced just above to return true, so the delete proceeds
                // without a dialog.
                browser.FindElement(By.XPath("//tr[td='LAB7']//span[text()='Delete']")).Click();
                Assert.True(Site.Until(() => !browser.FindElement(By.Id("divRooms")).Text.Contains("LAB7")));
            }
        }
    }
}
