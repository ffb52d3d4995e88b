namespace WebApplication1
{
    public partial class CalendarTester
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::EvleRex.Core.Calendar calenderCtrl1;
        protected global::System.Web.UI.WebControls.Button btnGet;
        protected global::System.Web.UI.WebControls.Label lblResult;
        protected global::EvleRex.Core.Calendar calendarCtrl2;
        protected global::System.Web.UI.WebControls.Button btnGet2;
        protected global::System.Web.UI.WebControls.Label lblResult2;
    }
}
