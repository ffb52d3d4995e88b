namespace EvleRex.Core
{
    public partial class Calendar
    {
        protected global::System.Web.UI.UpdatePanel calUpdMain;
        protected global::System.Web.UI.WebControls.TextBox txtDate;
        protected global::System.Web.UI.WebControls.ImageButton imgCalendar;
        protected global::AjaxControlToolkit.PopupControlExtender popup1;
        protected global::System.Web.UI.WebControls.Panel mainPanel;
        protected global::System.Web.UI.WebControls.Table Table1;
        protected global::System.Web.UI.UpdatePanel navUpdPanel;
        protected global::System.Web.UI.WebControls.Table Table2;
        protected global::System.Web.UI.WebControls.LinkButton lnkPrevious;
        protected global::System.Web.UI.WebControls.Image imgPrev;
        protected global::System.Web.UI.WebControls.Label lblYear;
        protected global::System.Web.UI.WebControls.LinkButton lnkNext;
        protected global::System.Web.UI.WebControls.Image imgNext;
        protected global::System.Web.UI.WebControls.Table tblMonths;
        protected global::System.Web.UI.WebControls.Panel div_Jan;
        protected global::System.Web.UI.WebControls.LinkButton lnk_Jan;
        protected global::System.Web.UI.WebControls.Panel div_Feb;
        protected global::System.Web.UI.WebControls.LinkButton lnk_Feb;
        protected global::System.Web.UI.WebControls.Panel div_Mar;
        protected global::System.Web.UI.WebControls.LinkButton lnk_Mar;
        protected global::System.Web.UI.WebControls.Panel div_Apr;
        protected global::System.Web.UI.WebControls.LinkButton lnk_Apr;
        protected global::System.Web.UI.WebControls.Panel div_May;
        protected global::System.Web.UI.WebControls.LinkButton lnk_May;
        protected global::System.Web.UI.WebControls.Panel div_Jun;
        protected global::System.Web.UI.WebControls.LinkButton lnk_Jun;
        protected global::System.Web.UI.WebControls.Panel div_Jul;
        protected global::System.Web.UI.WebControls.LinkButton lnk_Jul;
        protected global::System.Web.UI.WebControls.Panel div_Aug;
        protected global::System.Web.UI.WebControls.LinkButton lnk_Aug;
        protected global::System.Web.UI.WebControls.Panel div_Sep;
        protected global::System.Web.UI.WebControls.LinkButton lnk_Sep;
        protected global::System.Web.UI.WebControls.Panel div_Oct;
        protected global::System.Web.UI.WebControls.LinkButton lnk_Oct;
        protected global::System.Web.UI.WebControls.Panel div_Nov;
        protected global::System.Web.UI.WebControls.LinkButton lnk_Nov;
        protected global::System.Web.UI.WebControls.Panel div_Dec;
        protected global::System.Web.UI.WebControls.LinkButton lnk_Dec;
        protected global::System.Web.UI.WebControls.Label lblCurrentInfo;
        protected global::System.Web.UI.WebControls.Panel div_Current_Panel;
        protected global::System.Web.UI.WebControls.LinkButton lnkCurrent;
    }
}
