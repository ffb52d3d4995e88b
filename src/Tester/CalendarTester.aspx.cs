/*
 * Test page hosting two Calendar controls. Each button reads its own calendar's DateChosen and
 * shows the result as text in the matching label, whether it is a DateTime or a string.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvleRex.Core;

namespace WebApplication1
{
    public partial class CalendarTester : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnGet_Click(object sender, EventArgs e)
        {
            lblResult.Text = calenderCtrl1.DateChosen.ToString();
        }

        protected void btnGet2_Click(object sender, EventArgs e)
        {
            lblResult2.Text = calendarCtrl2.DateChosen.ToString();
        }

    }

}
