/*
 * Provides a month-and-year picker user control. The user steps through a bounded range of years,
 * then clicks a month or the current-month link, and the chosen text goes into a textbox, either
 * through an AjaxControlToolkit popup or through an inline panel. On the first request, Page_Load
 * fills unset settings with defaults, configures the child controls and saves every setting in
 * ViewState as a CalendarData snapshot. On postbacks it restores that snapshot, so the click
 * handlers see the same settings. DateChosen parses the textbox back into a DateTime, moves it to
 * the first or last day of the month, and returns it as a DateTime or a string.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AjaxControlToolkit;
using System.Linq;

namespace EvleRex.Core
{
    #region Call outs for enumerations

    /// <summary>
    /// Each enumeration starts at 1, so 0, the value of an unset property, means no choice was
    /// made; AssignDefaults replaces 0 with a default for ReturnFormat, DateMode, StartMode and
    /// CalendarMode.
    /// </summary>
    public enum CALENDARMODE { Panel = 1, Popup }
    public enum DATEDEFAULTS { MinYear = 1, MaxYear }
    public enum DATEMODE { ReturnFirstDayOfMonth = 1, ReturnLastDayOfMonth }
    public enum RETURNFORMAT { String = 1, Date }
    public enum STARTMODE { BeginYearFirst = 1, EndYearFirst }

    #endregion

    public partial class Calendar : System.Web.UI.UserControl
    {
        #region Constants

        /// <summary>
        /// These three-letter names must match the suffixes of the month panel IDs, because
        /// AssignControlDefaults finds each panel by "div_" plus the name.
        /// </summary>
        static string[] Months = new string[] { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };

        /// <summary>
        /// Number of years the picker reaches back from BeginYear; a Range of 0 or -1 falls back to
        /// this value.
        /// </summary>
        private static int RANGE_DEFAULT = 5;
        private static int POPUPOFFSETX_DEFAULT = 2;
        private static int POPUPOFFSETY_DEFAULT = 0;
        private static string DEFAULT_PREV_IMG = "Images/prev.gif";
        private static string DEFAULT_NEXT_IMG = "Images/next.gif";

        #endregion

        #region Defaults

        /// <summary>
        /// Backing fields for the public settings. They hold values for one request only and are
        /// refilled from ViewState on postbacks.
        /// </summary>
        private string _BeginYear;
        private string _EndYear;
        private int _Range;
        private RETURNFORMAT _ReturnFormat;
        private DATEMODE _DateMode;
        private string _DateOnError;
        private DATEDEFAULTS _DefaultDateType;
        private STARTMODE _StartMode;
        private string _CurrentDayOrMonthInfo;
        private CALENDARMODE _CalendarMode;
        private int _PopupOffsetX;
        private int _PopupOffsetY;
        private string _PreviousYearImageURL;
        private string _NextYearImageURL;
        private string _MonthLinkCSS;
        private string _MonthCurrentLinkCSS;

        #endregion

        #region Page Life Cycle

        /// <summary>
        /// The order matters: AssignDefaults must run before BuildPrevNextLinks, which reads the
        /// image URLs that AssignDefaults may default. Postbacks skip this setup because the child
        /// controls keep their own state, so only the settings need to be read back.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                AssignDefaults();
                BuildPrevNextLinks();
                BuildCurrentLink();
            }
            else
                RestoreData();
        }

        private void StoreData()
        {
            ViewState["CalendarDefaults"] = new CalendarData
            {
                BeginYear = BeginYear,
                CurrentDayOrMonthInfo = CurrentDayOrMonthInfo,
                CalendarMode = CalendarMode,
                DateOnError = DateOnError,
                DefaultDateType = DefaultDateType,
                EndYear = EndYear,
                MonthCurrentLinkCSS = MonthCurrentLinkCSS,
                MonthLinkCSS = MonthLinkCSS,
                NextYearImageURL = NextYearImageURL,
                PopupOffsetX = PopupOffsetX,
                PopupOffsetY = PopupOffsetY,
                PreviousYearImageURL = PreviousYearImageURL,
                Range = Range,
                ReturnFormat = ReturnFormat,
                StartMode = StartMode,
                DateMode = DateMode
            };
        }

        /// <summary>
        /// Relies on StoreData having saved the snapshot during the first request. Each field is
        /// copied back so the click handlers and DateChosen use the settings fixed then.
        /// </summary>
        private void RestoreData()
        {
            CalendarData CD = (CalendarData)ViewState["CalendarDefaults"];
            BeginYear = CD.BeginYear;
            CurrentDayOrMonthInfo = CD.CurrentDayOrMonthInfo;
            CalendarMode = CD.CalendarMode;
            DateOnError = CD.DateOnError;
            DefaultDateType = CD.DefaultDateType;
            EndYear = CD.EndYear;
            MonthCurrentLinkCSS = CD.MonthCurrentLinkCSS;
            MonthLinkCSS = CD.MonthLinkCSS;
            NextYearImageURL = CD.NextYearImageURL;
            PopupOffsetX = CD.PopupOffsetX;
            PopupOffsetY = CD.PopupOffsetY;
            PreviousYearImageURL = CD.PreviousYearImageURL;
            Range = CD.Range;
            ReturnFormat = CD.ReturnFormat;
            StartMode = CD.StartMode;
            DateMode = CD.DateMode;
        }

        private void AssignDefaults()
        {

            if ((Range == 0) || (Range == -1))
                Range = RANGE_DEFAULT;

            if (string.IsNullOrEmpty(BeginYear))
                BeginYear = DateTime.Now.ToString("yyyy");

            // EndYear counts back from BeginYear: with BeginYear Y and Range 5, EndYear is Y-5.
            // BeginYear is therefore the newest year the year buttons allow, and EndYear the
            // oldest.
            if (string.IsNullOrEmpty(EndYear))
                EndYear = (Convert.ToInt32(BeginYear) - Range).ToString();

            if (ReturnFormat == 0)
                ReturnFormat = RETURNFORMAT.Date;

            if (DateMode == 0)
                DateMode = DATEMODE.ReturnFirstDayOfMonth;

            // DateOnError is filled only when DefaultDateType is set; left at 0, it stays empty
            // and DateChosen falls back to DateTime.MinValue. The value is written in the current
            // culture's format and later parsed with Convert.ToDateTime.
            if ((string.IsNullOrEmpty(DateOnError)) && (DefaultDateType == DATEDEFAULTS.MinYear))
                DateOnError = DateTime.MinValue.ToString();

            if ((string.IsNullOrEmpty(DateOnError)) && (DefaultDateType == DATEDEFAULTS.MaxYear))
                DateOnError = DateTime.MaxValue.ToString();

            if (StartMode == 0)
                StartMode = STARTMODE.BeginYearFirst;

            if ((PopupOffsetX == 0) || (PopupOffsetX == -1))
                PopupOffsetX = POPUPOFFSETX_DEFAULT;

            // Unlike PopupOffsetX, an offset of 0 is kept here because the default is 0 anyway;
            // only -1 is replaced.
            if (PopupOffsetY == -1)
                PopupOffsetY = POPUPOFFSETY_DEFAULT;

            if (string.IsNullOrEmpty(PreviousYearImageURL))
                PreviousYearImageURL = DEFAULT_PREV_IMG;

            if (string.IsNullOrEmpty(NextYearImageURL))
                NextYearImageURL = DEFAULT_NEXT_IMG;

            if (CalendarMode == 0)
                CalendarMode = CALENDARMODE.Popup;

            // BeginYearFirst opens the picker on the newest year, EndYearFirst on the oldest.
            if (StartMode == STARTMODE.BeginYearFirst)
                lblYear.Text = BeginYear;
            else if (StartMode == STARTMODE.EndYearFirst)
                lblYear.Text = EndYear;

            popup1.OffsetX = PopupOffsetX;
            popup1.OffsetY = PopupOffsetY;

            AssignControlDefaults();

            // Panel mode shows the calendar image button, hides the month panel until the button
            // is clicked and disables the popup extender. Popup mode hides the button, enables the
            // extender and leaves the panel visible with its popup style.
            if (CalendarMode == CALENDARMODE.Panel)
            {
                imgCalendar.Visible = true;
                mainPanel.Visible = false;
                popup1.Enabled = false;
                mainPanel.CssClass = "";
            }
            else
            {
                imgCalendar.Visible = false;
                mainPanel.Visible = true;
                popup1.Enabled = true;
                mainPanel.CssClass = "mainPanelCSS";
            }

            // Called last so the snapshot holds the defaulted values rather than the raw property
            // values.
            StoreData();
        }

        private void AssignControlDefaults()
        {
            // MonthCurrentLinkCSS is applied only when MonthLinkCSS is also set.
            if (!string.IsNullOrEmpty(MonthLinkCSS))
            {
                Months.ToList().ForEach(delegate(string month)
                {
                    // The lookup must find a panel for every entry in Months, since its CssClass
                    // is set right away.
                    Panel pnl = (Panel)this.tblMonths.FindControl("div_" + month);
                    pnl.CssClass = this.MonthLinkCSS;
                });
                
                if (!string.IsNullOrEmpty(MonthCurrentLinkCSS))
                    this.div_Current_Panel.CssClass = this.MonthCurrentLinkCSS;
            }
        }

        private void BuildPrevNextLinks()
        {
            imgPrev.ImageUrl = PreviousYearImageURL;
            imgNext.ImageUrl = NextYearImageURL;
        }

        private void BuildCurrentLink()
        {
            if (!string.IsNullOrEmpty(CurrentDayOrMonthInfo))
                lblCurrentInfo.Text = CurrentDayOrMonthInfo;

            // Takes the first three letters of the current culture's full month name plus the
            // four-digit year, so "March" gives "Mar" followed by the year. lnkCurrent_Click
            // writes this text into the date field.
            lnkCurrent.Text = DateTime.Now.ToString("MMMM").Substring(0, 3) + " " + DateTime.Now.ToString("yyyy");
        }

        #endregion

        #region Control Events

        protected void monthLnk_Click(object sender, EventArgs e)
        {
            LinkButton lnkButton = sender as LinkButton;
            // Link IDs have the form lnk_Mar, so splitting on the underscore and taking index 1
            // yields "Mar", which is then joined with the shown year, giving "Mar Y".
            string month = lnkButton.ID.Split("_".ToCharArray())[1];
            // In popup mode Commit hands the text to the extender. In panel mode the text goes
            // straight into txtDate, and toggling the panel hides it again, since it was open for
            // the click.
            if (CalendarMode == CALENDARMODE.Popup)
                popup1.Commit(month + " " + lblYear.Text);
            else
            {
                this.txtDate.Text = month + " " + lblYear.Text;
                this.mainPanel.Visible = !this.mainPanel.Visible;
            }
        }

        protected void imgCalendar_Click(object sender, EventArgs e)
        {
            this.mainPanel.Visible = !this.mainPanel.Visible;
        }

        protected void lnkPreviousYear_Click(object sender, EventArgs e)
        {
            // Steps back one year unless that would go below EndYear: with EndYear Y-5 and Y-5
            // shown, Y-6 fails the check and the label stays.
            if (!(Convert.ToInt32(lblYear.Text) - 1 < Convert.ToInt32(EndYear)))
                lblYear.Text = (Convert.ToInt32(lblYear.Text) - 1).ToString();
        }

        protected void lnkNextYear_Click(object sender, EventArgs e)
        {
            // Mirrors the previous-year check, capped at BeginYear instead.
            if (!(Convert.ToInt32(lblYear.Text) + 1 > Convert.ToInt32(BeginYear)))
                lblYear.Text = (Convert.ToInt32(lblYear.Text) + 1).ToString();
        }

        protected void lnkCurrent_Click(object sender, EventArgs e)
        {
            // Uses the same popup or panel split as monthLnk_Click, with the current-month text.
            if (CalendarMode == CALENDARMODE.Popup)
                popup1.Commit(lnkCurrent.Text);
            else
            {
                this.txtDate.Text = lnkCurrent.Text;
                this.mainPanel.Visible = !this.mainPanel.Visible;
            }
        }

        #endregion

        #region Public Properties

        #region Calendar Properties

        /// <summary>
        /// Set from the control's markup attributes; on postbacks RestoreData overwrites them with
        /// the values saved on the first request.
        /// </summary>
        public string BeginYear { get { return _BeginYear; } set { _BeginYear = value; } }
        public string EndYear { get { return _EndYear; } set { _EndYear = value; } }
        public int Range { get { return _Range; } set { _Range = value; } }
        public RETURNFORMAT ReturnFormat { get { return _ReturnFormat; } set { _ReturnFormat = value; } }
        public DATEMODE DateMode { get { return _DateMode; } set { _DateMode = value; } }
        public string DateOnError { get { return _DateOnError; } set { _DateOnError = value; } }
        public DATEDEFAULTS DefaultDateType { get { return _DefaultDateType; } set { _DefaultDateType = value; } }
        public STARTMODE StartMode { get { return _StartMode; } set { _StartMode = value; } }
        public string CurrentDayOrMonthInfo { get { return _CurrentDayOrMonthInfo; } set { _CurrentDayOrMonthInfo = value; } }
        public CALENDARMODE CalendarMode { get { return _CalendarMode; } set { _CalendarMode = value; } }
        public int PopupOffsetX { get { return _PopupOffsetX; } set { _PopupOffsetX = value; } }
        public int PopupOffsetY { get { return _PopupOffsetY; } set { _PopupOffsetY = value; } }
        public string PreviousYearImageURL { get { return _PreviousYearImageURL; } set { _PreviousYearImageURL = value; } }
        public string NextYearImageURL { get { return _NextYearImageURL; } set { _NextYearImageURL = value; } }

        #endregion

        #region Control Properties

        public string MonthLinkCSS { get { return _MonthLinkCSS; } set { _MonthLinkCSS = value; } }
        public string MonthCurrentLinkCSS { get { return _MonthCurrentLinkCSS; } set { _MonthCurrentLinkCSS = value; } }

        #endregion

        #region Returns

        /// <summary>
        /// Parses txtDate with Convert.ToDateTime, so text such as "Mar Y" becomes the first day of
        /// that month. Empty or unreadable text falls back to DateOnError, or to DateTime.MinValue
        /// if DateOnError is empty.
        /// </summary>
        public object DateChosen
        {
            get
            {
                DateTime retVal;
                try
                {
                    retVal = Convert.ToDateTime(this.txtDate.Text);
                }
                catch
                {
                    retVal = !string.IsNullOrEmpty(DateOnError) ?
                    Convert.ToDateTime(DateOnError) : DateTime.MinValue;
                }

                if (DateMode == DATEMODE.ReturnLastDayOfMonth)
                {
                    // Adding a month and then removing a day turns the first of a month into its
                    // last day: 1 Feb becomes 1 Mar, then 28 or 29 Feb.
                    retVal = retVal.AddMonths(1).AddDays(-1);
                }


                // Returned as object, so the caller gets either a boxed DateTime or its default
                // string form; any other format value also yields the DateTime.
                if (ReturnFormat == RETURNFORMAT.Date)
                    return retVal;
                else if (ReturnFormat == RETURNFORMAT.String)
                    return retVal.ToString();
                else
                    return retVal;
            }
        }


        #endregion

        #endregion
    }

    /// <summary>
    /// Marked serializable so an instance can be kept in ViewState. It mirrors the Calendar
    /// settings one for one, is built by StoreData and is read back by RestoreData.
    /// </summary>
    [Serializable]
    class CalendarData
    {
        #region Defaults

        private string _BeginYear;
        private string _EndYear;
        private int _Range;
        private RETURNFORMAT _ReturnFormat;
        private DATEMODE _DateMode;
        private string _DateOnError;
        private DATEDEFAULTS _DefaultDateType;
        private STARTMODE _StartMode;
        private string _CurrentDayOrMonthInfo;
        private CALENDARMODE _CalendarMode;
        private int _PopupOffsetX;
        private int _PopupOffsetY;
        private string _PreviousYearImageURL;
        private string _NextYearImageURL;
        private string _MonthLinkCSS;
        private string _MonthCurrentLinkCSS;

        #endregion

        #region Public Properties

        #region Calendar Properties

        public string BeginYear { get { return _BeginYear; } set { _BeginYear = value; } }
        public string EndYear { get { return _EndYear; } set { _EndYear = value; } }
        public int Range { get { return _Range; } set { _Range = value; } }
        public RETURNFORMAT ReturnFormat { get { return _ReturnFormat; } set { _ReturnFormat = value; } }
        public DATEMODE DateMode { get { return _DateMode; } set { _DateMode = value; } }
        public string DateOnError { get { return _DateOnError; } set { _DateOnError = value; } }
        public DATEDEFAULTS DefaultDateType { get { return _DefaultDateType; } set { _DefaultDateType = value; } }
        public STARTMODE StartMode { get { return _StartMode; } set { _StartMode = value; } }
        public string CurrentDayOrMonthInfo { get { return _CurrentDayOrMonthInfo; } set { _CurrentDayOrMonthInfo = value; } }
        public CALENDARMODE CalendarMode { get { return _CalendarMode; } set { _CalendarMode = value; } }
        public int PopupOffsetX { get { return _PopupOffsetX; } set { _PopupOffsetX = value; } }
        public int PopupOffsetY { get { return _PopupOffsetY; } set { _PopupOffsetY = value; } }
        public string PreviousYearImageURL { get { return _PreviousYearImageURL; } set { _PreviousYearImageURL = value; } }
        public string NextYearImageURL { get { return _NextYearImageURL; } set { _NextYearImageURL = value; } }

        #endregion

        #region Control Properties

        public string MonthLinkCSS { get { return _MonthLinkCSS; } set { _MonthLinkCSS = value; } }
        public string MonthCurrentLinkCSS { get { return _MonthCurrentLinkCSS; } set { _MonthCurrentLinkCSS = value; } }

        #endregion

        #endregion

    }
}
