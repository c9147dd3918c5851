/*
 * End-to-end checks of the shared layout, the course control and the news events page. A theory
 * opens every listed page and checks that it renders inside the site's content block without an
 * error page. The course control is reached through pages that host it, and its Ajax method is
 * called as if from the browser. News events are added, renamed and deleted through page methods,
 * and a browser run shows that an empty event is refused.
 */
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using OpenQA.Selenium;
using Xunit;

namespace CAP.Tests
{
    public class FoundationTests
    {
        [Theory]
        [InlineData("Promotions.aspx")]
        [InlineData("SeatsMaster.aspx")]
        [InlineData("UserMaster.aspx")]
        [InlineData("YearsMaster.aspx")]
        [InlineData("HolidaysMaster.aspx")]
        [InlineData("Login.aspx")]
        [InlineData("Admin/staffworkinghours.aspx")]
        [InlineData("Admin/subjects.aspx")]
        [InlineData("Admin/academiccalender.aspx")]
        [InlineData("Admin/applystudentfees.aspx")]
        [InlineData("Admin/rptagentstudents.aspx")]
        [InlineData("Admin/exportdata.aspx")]
        [InlineData("Admin/settings.aspx")]
        [InlineData("Admin/smtpdetails.aspx")]
        [InlineData("LectureHalls.aspx")]
        [InlineData("Admin/agents.aspx")]
        [InlineData("Admin/calender.aspx")]
        [InlineData("Admin/feedbacksettings.aspx")]
        [InlineData("Admin/importsubjects.aspx")]
        [InlineData("Admin/newsandevents.aspx")]
        [InlineData("Admin/stafflogins.aspx")]
        [InlineData("Admin/admin_adminevents.aspx")]
        [InlineData("Admin/admin_eventsdisplay.aspx")]
        [InlineData("Admin/feetypemapping.aspx")]
        public async Task PageOpens(string page)
        {
            string html = await Site.Get(page);
            Assert.Contains("<div class=\"content\">", html);
            Assert.DoesNotContain("Server Error", html);
        }

        [Fact]
        public async Task CourseControlListsBranchesAndSemestersOfTheChosenCourse()
        {
            // Promotions.aspx hosts the course control, so its FillBranchesAndSemesters reply
            // carries both the branch and the semester lists as JSON.
            string lists = await Site.Call("Promotions.aspx", "FillBranchesAndSemesters", "1");
            Assert.Contains("\"branchname\":\"Computer Science\"", lists);
            Assert.Contains("\"semestername\":\"II-II\"", lists);
            // Course 2 has no branches, and the table name set by FillBranchesAndSemesters shows
            // up in the JSON as an empty Branches array.
            Assert.Contains("\"Branches\":[]", await Site.Call("Admin/feedbacksettings.aspx", "FillBranchesAndSemesters", "2"));
        }

        [Fact]
        public async Task NewsEventIsAddedEditedAndDeleted()
        {
            const string page = "Admin/newsandevents.aspx";
            // Slot 0 adds a new event; the serial read from the listing is then used to rename it.
            Assert.Equal("Success", await Site.Call(page, "insertEvent", "Annual day on Friday", "0"));
            string list = await Site.Call(page, "getEvents", "true", "true");
            string slno = Regex.Match(list, @"none'>(\d+)</td><td>Annual day on Friday<").Groups[1].Value;
            Assert.NotEqual("", slno);

            Assert.Equal("Success", await Site.Call(page, "insertEvent", "Annual day on Saturday", slno));
            list = await Site.Call(page, "getEvents", "true", "true");
            Assert.Contains(">Annual day on Saturday<", list);
            // Renaming replaces the text, so the old text must be gone.
            Assert.DoesNotContain(">Annual day on Friday<", list);

            // delEvent takes the serial as a number, unlike insertEvent, which takes it as a
            // string.
            Assert.Equal("Success", await Site.Call(page, "delEvent", int.Parse(slno)));
            Assert.DoesNotContain(">Annual day on Saturday<", await Site.Call(page, "getEvents", "true", "true"));
        }

        [Fact]
        public async Task EmptyNewsEventIsRefused()
        {
            const string page = "Admin/newsandevents.aspx";
            string before = await Site.Call(page, "getEvents", "true", "true");
            using (IWebDriver browser = Site.Browser())
            {
                browser.Navigate().GoToUrl(Site.Url + page);
                browser.FindElement(By.Id("btnAdd")).Click();
                // Only the first line of the popup is compared, because the popup carries more
                // text after the message.
                Assert.Equal("Please enter Event", browser.FindElement(By.Id("popupmessageEvents")).Text.Split('\n')[0].Trim());
            }
            // The listing must be the same before and after, so nothing was stored.
            Assert.Equal(before, await Site.Call(page, "getEvents", "true", "true"));
        }
    }
}
