/*
 * End-to-end tests of the dated events page, the appointments page and the calendar page, mixing
 * direct page method calls through Site with browser runs that click through the forms. Events are
 * found again by the serial number taken from the listing, which then drives edits and deletes.
 * Browser tests stub window.confirm so that delete prompts answer yes without a dialog. Each test
 * removes the events it adds.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using OpenQA.Selenium;
using Xunit;

namespace CAP.Tests
{
    public class EventsTests
    {
        /// <summary>
        /// Reads an event's serial number from a listing, where the serial sits in a cell ending
        /// none'&gt; just before the name cell; the result is an empty string when no row has that
        /// name.
        /// </summary>
        private static string SerialNo(string list, string name)
        {
            // The name is escaped so characters such as . or ( in it match literally.
            return Regex.Match(list, @"none'>(\d+)</td><td>" + Regex.Escape(name) + "<").Groups[1].Value;
        }

        [Fact]
        public async Task EventOfADateIsAddedEditedAndDeleted()
        {
            const string page = "Admin/admin_adminevents.aspx";
            // A serial of 0 adds a new event for that date.
            Assert.Equal("Success", await Site.Call(page, "insertEvent", "15/01/2027", "10:00 AM", "Staff meeting", 0));
            string list = await Site.Call(page, "getEvents", "15/01/2027", true, true);
            string sno = SerialNo(list, "Staff meeting");
            Assert.Contains("<td>10:00 AM</td>", list);
            // The listing is filtered by date, so the next day must not show the event.
            Assert.DoesNotContain("Staff meeting", await Site.Call(page, "getEvents", "16/01/2027", true, true));

            // Passing the existing serial replaces that event's time and name in place, and the
            // serial is checked to be kept.
            Assert.Equal("Success", await Site.Call(page, "insertEvent", "15/01/2027", "11:30 AM", "Staff meeting moved", sno));
            list = await Site.Call(page, "getEvents", "15/01/2027", true, true);
            Assert.Equal(sno, SerialNo(list, "Staff meeting moved"));
            Assert.Contains("<td>11:30 AM</td>", list);

            // Deleting takes both the serial and the date; afterwards the date shows its
            // empty-list message.
            Assert.Equal("Success", await Site.Call(page, "delEvent", sno, "15/01/2027"));
            Assert.Contains("No Events Recorded", await Site.Call(page, "getEvents", "15/01/2027", true, true));
        }

        [Fact]
        public void EventFormFillsOnEditKeepsNameTo300CharactersAndClears()
        {
            // The using block disposes the browser even when an assertion fails.
            using (IWebDriver browser = Site.Browser())
            {
                browser.Navigate().GoToUrl(Site.Url + "Admin/admin_adminevents.aspx");
                IWebElement date = browser.FindElement(By.Id("txtdate"));
                // Ctrl+A selects the date already in the box so the typed date replaces it.
                date.SendKeys(Keys.Control + "a");
                date.SendKeys("20/01/2027");
                // Typing 310 characters keeps only 300, so the name field must cap its length at
                // 300.
                browser.FindElement(By.Id("txtname")).SendKeys(new string('x', 310));
                Assert.Equal(300, browser.FindElement(By.Id("txtname")).GetAttribute("value").Length);
                browser.FindElement(By.Id("txttime")).SendKeys("9:00 AM");
                browser.FindElement(By.Id("btnSave")).Click();
                Assert.Equal("Event saved", browser.FindElement(By.Id("lblmsg")).Text);

                // Clicks the first edit icon, which is the event just saved as long as that date
                // has no other events.
                browser.FindElement(By.CssSelector("#tblevents .editimage")).Click();
                Assert.Equal("9:00 AM", browser.FindElement(By.Id("txttime")).GetAttribute("value"));
                Assert.Equal(300, browser.FindElement(By.Id("txtname")).GetAttribute("value").Length);
                // Cancel must clear the form that edit filled.
                browser.FindElement(By.Id("btnCancel")).Click();
                Assert.Equal("", browser.FindElement(By.Id("txttime")).GetAttribute("value"));

                ((IJavaScriptExecutor)browser).ExecuteScript("window.confirm = function () { return true; };");
                // window.confirm was replaced just above to return true, so the delete prompt does
                // not stop the test.
                browser.FindElement(By.CssSelector("#tblevents .deleteimage")).Click();
                Assert.Equal("Event deleted", browser.FindElement(By.Id("lblmsg")).Text);
            }
        }

        [Fact]
        public async Task TodaysAppointmentIsAddedEditedAndDeleted()
        {
            const string page = "Admin/admin_eventsdisplay.aspx";
            // This page takes no date, so the appointment is added for the current day.
            Assert.Equal("Success", await Site.Call(page, "insertEvent", "4:00 PM", "Parents meet", 0));
            string list = await Site.Call(page, "getEvents");
            string sno = SerialNo(list, "Parents meet");
            Assert.NotEqual("", sno);

            Assert.Equal("Success", await Site.Call(page, "insertEvent", "5:00 PM", "Parents meet, hall B", sno));
            // The listing shows the name before the time.
            Assert.Contains("<td>Parents meet, hall B</td><td>5:00 PM</td>", await Site.Call(page, "getEvents"));

            Assert.Equal("Success", await Site.Call(page, "delEvent", sno));
            Assert.DoesNotContain("Parents meet", await Site.Call(page, "getEvents"));
        }

        [Fact]
        public void AddImageOpensTheNewAnnouncementBoxAndSaveAddsIt()
        {
            using (IWebDriver browser = Site.Browser())
            {
                browser.Navigate().GoToUrl(Site.Url + "Admin/admin_eventsdisplay.aspx");
                IWebElement box = browser.FindElement(By.Id("Addevent"));
                // The new announcement box starts hidden; the add button opens it and saving
                // closes it.
                Assert.False(box.Displayed);
                browser.FindElement(By.Id("btnAdd")).Click();
                Assert.True(box.Displayed);
                browser.FindElement(By.Id("txtname")).SendKeys("Library closed");
                browser.FindElement(By.Id("Button2")).Click();
                Assert.False(box.Displayed);
                // Site.Until is given the check because the table is filled again only after the
                // save completes.
                Assert.True(Site.Until(() => browser.FindElement(By.Id("EventTable")).Text.Contains("Library closed")));

                browser.FindElement(By.XPath("//tr[td='Library closed']//span[text()='Edit']")).Click();
                Assert.Equal("Library closed", browser.FindElement(By.Id("txtname")).GetAttribute("value"));
                ((IJavaScriptExecutor)browser).ExecuteScript("window.confirm = function () { return true; };");
                browser.FindElement(By.XPath("//tr[td='Library closed']//span[text()='Delete']")).Click();
                Assert.True(Site.Until(() => !browser.FindElement(By.Id("EventTable")).Text.Contains("Library closed")));
            }
        }

        [Fact]
        public async Task CalendarMarksADayWithEventsAndShowsThem()
        {
            // Today's date in the dd-MMM-yyyy form used by the calendar's onclick handlers, taken
            // from UTC moved forward 5.5 hours.
            string today = DateTime.UtcNow.AddHours(5.5).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);
            Assert.Equal("Success", await Site.Call("Admin/admin_eventsdisplay.aspx", "insertEvent", "3:00 PM", "Sports day", 0));
            // A day with events gets a getEvtByDate handler for that date in the calendar markup.
            Assert.Contains("getEvtByDate('" + today + "',this)", await Site.Get("Admin/calender.aspx"));

            using (IWebDriver browser = Site.Browser())
            {
                browser.Navigate().GoToUrl(Site.Url + "Admin/calender.aspx");
                browser.FindElement(By.CssSelector("td[onclick*='" + today + "']")).Click();
                IWebElement details = browser.FindElement(By.Id("divEventDetails"));
                Assert.True(Site.Until(() => details.Text.Contains("Sports day")));
                // The X span closes the details box.
                browser.FindElement(By.XPath("//span[text()='X']")).Click();
                Assert.False(details.Displayed);
            }
            // A date with no events returns an empty string rather than a message.
            Assert.Equal("", await Site.Call("Admin/calender.aspx", "getEvents", "01-Jan-2001"));
            // The event is deleted through the appointments page, which lists the current day's
            // events.
            string sno = SerialNo(await Site.Call("Admin/admin_eventsdisplay.aspx", "getEvents"), "Sports day");
            Assert.Equal("Success", await Site.Call("Admin/admin_eventsdisplay.aspx", "delEvent", sno));
        }
    }
}
