/*
 * Checks user administration and staff reports, partly through Ajax calls and partly through a
 * real browser. A test that needs a session signs in on its own client from Site.NewClient, and a
 * further fresh client shows that a new login works apart from that session. The employee test
 * must run in order, since each step relies on the one before: it creates a login, lists it,
 * updates it and deletes it. The report test asks for the current day, and the working hours test
 * saves, edits, lists and removes a shift in turn.
 */
using System;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using OpenQA.Selenium;
using Xunit;

namespace CAP.Tests
{
    public class UsersTests
    {
        /// <summary>
        /// UTC plus five and a half hours, formatted day/month/year. The reports are asked for this
        /// single day, so a sign-in made just before must fall on it.
        /// </summary>
        private static readonly string Today = DateTime.UtcNow.AddHours(5.5).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

        [Fact]
        public async Task UserChangesNeedASignIn()
        {
            HttpClient client = Site.NewClient();
            // A client that has never signed in has no session, so each change is refused with
            // "Session expires".
            Assert.Equal("Session expires", await Site.Call(client, "UserMaster.aspx", "delUser", 2));
            // Each argument ends in a separator character, the same form as the successful call in
            // the next test.
            Assert.Equal("Session expires", await Site.Call(client, "UserMaster.aspx", "encPasswordAndSave", "3,", "p|", "2/", "u~"));
            Assert.Contains("Invalid login id or password", await Site.SignIn(client, "admin", "wrong"));
            // A failed sign-in still leaves the client without a session.
            Assert.Equal("Session expires", await Site.Call(client, "UserMaster.aspx", "updateUser", 2, "x", 1, "x"));
            Assert.Contains("Signed in as admin", await Site.SignIn(client, "admin", "admin123"));
        }

        [Fact]
        public async Task EmployeeIsGivenALoginChangedAndDeleted()
        {
            const string page = "UserMaster.aspx";
            HttpClient client = Site.NewClient();
            await Site.SignIn(client, "admin", "admin123");
            Assert.Contains("<td>Lecturer One</td>", await Site.Call(client, page, "fillEmployeeCodeByType", true, "T", true, true, "One", 0));

            Assert.Equal("Success", await Site.Call(client, page, "encPasswordAndSave", "2,", "pass1|", "2/", "lecturer1~"));
            string users = await Site.Call(client, page, "fillEmployeeCodeByType", false, "T", true, true, "One", 1);
            Assert.Contains("<td>Lecturer One</td><td>lecturer1</td><td>Staff</td>", users);
            Assert.DoesNotContain("Lecturer One", await Site.Call(client, page, "fillEmployeeCodeByType", true, "T", true, true, "One", 0));
            // Signing in on a brand-new client shows the saved password works apart from the
            // admin's session.
            Assert.Contains("Signed in as lecturer1", await Site.SignIn(Site.NewClient(), "lecturer1", "pass1"));

            // The arguments are employee id, new password, role number and login id, and the
            // listing below shows role 1 as Administrator.
            Assert.Equal("Success", await Site.Call(client, page, "updateUser", 2, "pass2", 1, "lecturer1"));
            Assert.Contains("<td>lecturer1</td><td>Administrator</td>", await Site.Call(client, page, "fillEmployeeCodeByType", false, "T", true, true, "", 0));
            Assert.Contains("Signed in as lecturer1", await Site.SignIn(Site.NewClient(), "lecturer1", "pass2"));

            Assert.Equal("Success", await Site.Call(client, page, "delUser", 2));
            // After deletion the employee appears again among those without a login.
            Assert.Contains("<td>Lecturer One</td>", await Site.Call(client, page, "fillEmployeeCodeByType", true, "T", true, true, "", 1));
        }

        [Fact]
        public void TickedEmployeeIsSavedFromThePageAndNotUpdatedWithoutAPassword()
        {
            // The using block quits the browser even when an assertion fails.
            using (IWebDriver browser = Site.Browser())
            {
                browser.Navigate().GoToUrl(Site.Url + "Login.aspx");
                browser.FindElement(By.Id("ctl00_CapPlaceHolder_txtUserName")).SendKeys("admin");
                browser.FindElement(By.Id("ctl00_CapPlaceHolder_txtPassword")).SendKeys("admin123");
                browser.FindElement(By.Id("ctl00_CapPlaceHolder_btnLogin")).Click();
                // Polls because the login post-back replaces the page while the label is being
                // read.
                Assert.True(Site.Until(() => browser.FindElement(By.Id("ctl00_CapPlaceHolder_lblMessage")).Text == "Signed in as admin"));
                browser.Navigate().GoToUrl(Site.Url + "UserMaster.aspx");
                // The row is found by its cell text, and the inputs are then looked up inside that
                // row only.
                IWebElement row = browser.FindElement(By.XPath("//table[@id='tblNew']//tr[td='Lecturer Two']"));
                row.FindElement(By.Id("chkSelect")).Click();
                row.FindElement(By.CssSelector("input[type=text]")).SendKeys("lecturer2");
                row.FindElement(By.CssSelector("input[type=password]")).SendKeys("pass3");
                browser.FindElement(By.Id("btnSave")).Click();
                Assert.Equal("Saved", browser.FindElement(By.Id("spnMessage")).Text);

                browser.FindElement(By.Id("rdoExisting")).Click();
                browser.FindElement(By.XPath("//table[@id='tblExisting']//tr[td='lecturer2']")).FindElement(By.ClassName("editimage")).Click();
                browser.FindElement(By.Id("btnUpdate")).Click();
                // Pressing update without entering a password is refused with this message, and
                // the sign-in below with the first password shows the user was left unchanged.
                Assert.Equal("Please enter login id and password", browser.FindElement(By.Id("spnMessage")).Text);
            }
            // Runs after the browser has closed and proves the password typed on the page was
            // stored.
            Assert.Contains("Signed in as lecturer2", Site.SignIn(Site.NewClient(), "lecturer2", "pass3").Result);
        }

        [Fact]
        public async Task SignInIsShownInBothStaffLoginReports()
        {
            const string page = "Admin/stafflogins.aspx";
            // The sign-in on a spare client records a login for the reports to list. The report
            // calls themselves use the shared client.
            await Site.SignIn(Site.NewClient(), "admin", "admin123");
            Assert.Contains("E001", await Site.Call(page, "FillStaff", "1"));
            string report = await Site.Call(page, "ShowStaffLogins", "1", "1", Today, Today, "Computer Science");
            Assert.Contains("<td class='cellBorder'>E001</td><td class='cellBorder'>Site Administrator</td>", report);

            // Department and id are each passed as a list ending in "|".
            report = await Site.Call(page, "ShowAllLogins", "Computer Science|", "1|", Today, Today);
            // The same day rewritten with a month abbreviation, as the report heading prints it.
            string day = DateTime.ParseExact(Today, "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);
            Assert.Contains("STAFF LOGINS FOR DATE RANGE " + day + " - " + day + "<", report);
            Assert.Contains("Department : Computer Science</td></tr><tr align='left'><td class='cellBorder'>1</td><td class='cellBorder'>E001</td>", report);
            // A past day range returns no login row for this employee.
            Assert.DoesNotContain("E001", await Site.Call(page, "ShowStaffLogins", "1", "1", "01/01/2001", "01/01/2001", "Computer Science"));
        }

        [Fact]
        public async Task WorkingHoursAreSavedListedEditedAndRemoved()
        {
            const string page = "Admin/staffworkinghours.aspx";
            // Shift 1 is saved for days 1 and 3, which the list shows as Monday and Wednesday.
            Assert.Equal("Success", await Site.Call(page, "SaveStaffWorkingHours", "09:00", "17:00", "10", "5", "13:00", "13:45", "5", "5", "1", new[] { 1, 3 }));
            string list = await Site.Call(page, "ShowStaffWorkingHours");
            Assert.Contains("<b>Shift:1</b>", list);
            Assert.Contains("<td align='left'>Monday</td><td align='center'>09:00</td>", list);
            Assert.Contains("<td align='left'>Wednesday</td><td align='center'>09:00</td>", list);

            // Saving again for day 3 alone replaces Wednesday's row and keeps Monday's, and the
            // angle brackets come back HTML-encoded.
            Assert.Equal("Success", await Site.Call(page, "SaveStaffWorkingHours", "09:30", "17:00", "10", "5", "13:00", "<13:45>", "5", "5", "1", new[] { 3 }));
            list = await Site.Call(page, "ShowStaffWorkingHours");
            Assert.Contains("<td align='left'>Wednesday</td><td align='center'>09:30</td>", list);
            Assert.Contains("<td align='center'>13:00</td><td align='center'>&lt;13:45&gt;</td>", list);
            Assert.Contains("<td align='left'>Monday</td><td align='center'>09:00</td>", list);

            // After this call no Monday row is left in the list.
            Assert.Equal("Success", await Site.Call(page, "RemoveShift", 1, 1));
            Assert.DoesNotContain("Monday", await Site.Call(page, "ShowStaffWorkingHours"));
        }
    }
}
