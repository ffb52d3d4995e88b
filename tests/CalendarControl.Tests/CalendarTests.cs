/*
 * Drives the served calendar tester page through TesterPage and checks what each postback renders.
 * Every test builds its own TesterPage from the shared SiteFixture client, so each one starts from
 * the page's first rendering. Within a test the steps depend on their order, because each postback
 * sends the form as the previous answer left it. Expected dates are worked out from ThisYear, and
 * result labels are read back through Shown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Xunit;

namespace CalendarControl.Tests
{
    // One test a job of the calendar, through the served tester page: calenderCtrl1 in popup mode
    // (DefaultDateType MaxYear, the look settings), calendarCtrl2 in panel mode (EndYearFirst, String, last day).
    public class CalendarTests : IClassFixture<SiteFixture>
    {
        #region Defaults

        /// <summary>
        /// Short month names in calendar order. Index Month - 1 gives a month's name, and each name
        /// also ends the id of that month's link and div, as in calenderCtrl1$lnk_Mar.
        /// </summary>
        private static readonly string[] Months = new string[] { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
        /// <summary>
        /// Taken once when the class loads, so every expectation in a run uses the same year.
        /// </summary>
        private static readonly int ThisYear = DateTime.Now.Year;
        private readonly SiteFixture _Site;

        #endregion

        public CalendarTests(SiteFixture site)
        {
            this._Site = site;
        }

        /// <summary>
        /// Parses a result label in the invariant culture's general format. For example, "1/31/0001
        /// 12:00:00 AM" gives 31 January of year 1. Any other shape makes ParseExact throw, and the
        /// test fails.
        /// </summary>
        private static DateTime Shown(string text)
        {
            return DateTime.ParseExact(text, "M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture);
        }

        [Fact]
        public void PopupModeMonthFillsTheBoxAndGetGivesItsFirstDay()
        {
            TesterPage page = new TesterPage(this._Site.Client);
            // Steps back one year before picking March, so the box should read last year's month.
            page.PostBack("calenderCtrl1$lnkPrevious");
            page.PostBack("calenderCtrl1$lnk_Mar");
            Assert.Equal("Mar " + (ThisYear - 1), TesterPage.Attribute(page.Tag("calenderCtrl1_txtDate"), "value"));

            // Get reads the box back, and for this control a month text gives that month's first
            // day at midnight.
            page.Click("btnGet");
            Assert.Equal(new DateTime(ThisYear - 1, 3, 1), Shown(page.Text("lblResult")));
        }

        [Fact]
        public void PanelModeImageOpensThePanelAtEndYearAndAMonthClosesIt()
        {
            TesterPage page = new TesterPage(this._Site.Client);
            // Until the image is clicked the panel's element is not in the page at all, so Has
            // tells open from closed.
            Assert.False(page.Has("calendarCtrl2_mainPanel"));
            page.ClickImage("calendarCtrl2$imgCalendar");
            // Opening starts at ThisYear - 5 rather than the current year.
            Assert.Equal((ThisYear - 5).ToString(), page.Text("calendarCtrl2_lblYear"));

            page.PostBack("calendarCtrl2$lnk_Jun");
            Assert.False(page.Has("calendarCtrl2_mainPanel"));
            Assert.Equal("Jun " + (ThisYear - 5), TesterPage.Attribute(page.Tag("calendarCtrl2_txtDate"), "value"));

            page.Click("btnGet2");
            // This control's Get gives the month's last day, so June yields the 30th.
            Assert.Equal(new DateTime(ThisYear - 5, 6, 30), Shown(page.Text("lblResult2")));
        }

        [Fact]
        public void YearNavigationStopsAtBeginYearAndEndYear()
        {
            TesterPage page = new TesterPage(this._Site.Client);
            // Next from the start still shows ThisYear, so the current year is the upper bound.
            page.PostBack("calenderCtrl1$lnkNext");
            Assert.Equal(ThisYear.ToString(), page.Text("calenderCtrl1_lblYear"));

            // Six steps back from ThisYear: the label reaches ThisYear - 5 at step 5 and stays
            // there at step 6, which is what Math.Max expects.
            for (int step = 1; step <= 6; step++)
            {
                page.PostBack("calenderCtrl1$lnkPrevious");
                Assert.Equal(Math.Max(ThisYear - step, ThisYear - 5).ToString(), page.Text("calenderCtrl1_lblYear"));
            }
            // One Next after reaching the floor shows ThisYear - 4, so the year stopped at
            // ThisYear - 5 and did not keep counting down.
            page.PostBack("calenderCtrl1$lnkNext");
            Assert.Equal((ThisYear - 4).ToString(), page.Text("calenderCtrl1_lblYear"));
        }

        [Fact]
        public void YearNavigationRefreshesOnlyTheYearWhileAMonthRefreshesTheBoxAndClosesThePopup()
        {
            TesterPage page = new TesterPage(this._Site.Client);
            // A year step posted through navUpdPanel must bring back only that panel, and a month
            // posted through calUpdMain only calUpdMain.
            Assert.Equal(new List<string> { "calenderCtrl1_navUpdPanel" },
                page.AsyncPostBack("calenderCtrl1$navUpdPanel", "calenderCtrl1$lnkPrevious"));
            Assert.Equal(new List<string> { "calenderCtrl1_calUpdMain" },
                page.AsyncPostBack("calenderCtrl1$calUpdMain", "calenderCtrl1$lnk_Mar"));
        }

        [Fact]
        public void CurrentMonthLinkShowsThisMonthWithItsInfoAndPicksIt()
        {
            // Expected link text. For example, month 3 gives "Mar " followed by the year.
            string thisMonth = Months[DateTime.Now.Month - 1] + " " + ThisYear;
            TesterPage page = new TesterPage(this._Site.Client);
            Assert.Equal(thisMonth, page.Text("calenderCtrl1_lnkCurrent"));
            Assert.Equal("This month:", page.Text("calenderCtrl1_lblCurrentInfo"));

            page.PostBack("calenderCtrl1$lnkCurrent");
            Assert.Equal(thisMonth, TesterPage.Attribute(page.Tag("calenderCtrl1_txtDate"), "value"));

            // Opens the panel before posting its current-month link, then checks that picking
            // closes it again.
            page.ClickImage("calendarCtrl2$imgCalendar");
            page.PostBack("calendarCtrl2$lnkCurrent");
            Assert.False(page.Has("calendarCtrl2_mainPanel"));
            Assert.Equal(thisMonth, TesterPage.Attribute(page.Tag("calendarCtrl2_txtDate"), "value"));
        }

        [Fact]
        public void GetOnAnEmptyBoxGivesTheFallbackDate()
        {
            TesterPage page = new TesterPage(this._Site.Client);
            page.Click("btnGet");
            // Shown's format has no fraction of a second, so the fallback is compared at whole
            // seconds.
            Assert.Equal(new DateTime(9999, 12, 31, 23, 59, 59), Shown(page.Text("lblResult")));

            page.Click("btnGet2");
            // calendarCtrl2 falls back to the last day of January in year 1.
            Assert.Equal(new DateTime(1, 1, 31), Shown(page.Text("lblResult2")));
        }

        [Fact]
        public async Task LookSettingsAreRenderedAndKeptAcrossPostbacks()
        {
            TesterPage page = new TesterPage(this._Site.Client);
            // Two rounds: the initial load, then after a Next postback, so the look settings must
            // survive the view state round trip. The postback sits in the loop's step part, so it
            // runs after each round's checks.
            for (int load = 0; load < 2; load++, page.PostBack("calenderCtrl1$lnkNext"))
            {
                foreach (string month in Months)
                    Assert.Equal("monthLink", TesterPage.Attribute(page.Tag("calenderCtrl1_div_" + month), "class"));
                Assert.Equal("monthCurrent", TesterPage.Attribute(page.Tag("calenderCtrl1_div_Current_Panel"), "class"));
                Assert.Equal("mainPanelCSS", TesterPage.Attribute(page.Tag("calenderCtrl1_mainPanel"), "class"));
                foreach (string image in new string[] { "Prev", "Next" })
                {
                    string source = TesterPage.Attribute(page.Tag("calenderCtrl1_img" + image), "src");
                    Assert.Equal("../CalendarControl/Images/" + image.ToLower() + ".gif", source);
                    // The image path is relative, so it resolves against the client's Tester/ base
                    // address, and the answer must be served as a GIF.
                    Assert.Equal("image/gif", (await this._Site.Client.GetAsync(source)).Content.Headers.ContentType.MediaType);
                }
            }
        }
    }
}
