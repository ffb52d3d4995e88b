// Stand-in for the AJAX Control Toolkit's PopupControlExtender, which no package registry here serves:
// only the members that the calendar calls. While enabled, clicking or focusing the target control shows
// the popup control just below it, moved by OffsetX/OffsetY, and a click outside both hides it again;
// Commit puts a value into the target text box, and the popup closes when its panel is rendered anew.
using System;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class PopupControlExtender : Control
    {
        #region Constants

        /// <summary>
        /// Commit here sets the target's Text on the server and leaves the popup open, unlike the
        /// toolkit, whose Commit sends client script that fills the box and hides the popup.
        /// </summary>
        private const string SCRIPT =
            "(function (targetId, popupId, offsetX, offsetY) {{" +
            " function toggle(e) {{" +
            "  var target = document.getElementById(targetId), popup = document.getElementById(popupId);" +
            "  if (!popup) return;" +
            "  if (e.target == target) {{" +
            "   var box = target.getBoundingClientRect();" +
            "   popup.style.left = (box.left + window.pageXOffset + offsetX) + 'px';" +
            "   popup.style.top = (box.bottom + window.pageYOffset + offsetY) + 'px';" +
            "   popup.style.display = 'block';" +
            "  }} else if (e.type == 'click' && !popup.contains(e.target)) popup.style.display = '';" +
            " }}" +
            " document.addEventListener('focusin', toggle, false);" +
            " document.addEventListener('click', toggle, false);" +
            "}})('{0}', '{1}', {2}, {3});";

        #endregion

        #region Defaults

        private string _TargetControlID;
        private string _PopupControlID;

        #endregion

        #region Page Life Cycle

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (this.Enabled)
                this.Page.ClientScript.RegisterStartupScript(typeof(PopupControlExtender), this.ClientID,
                    string.Format(SCRIPT, this.NamingContainer.FindControl(this.TargetControlID).ClientID,
                        this.NamingContainer.FindControl(this.PopupControlID).ClientID, this.OffsetX, this.OffsetY), true);
        }

        #endregion

        #region Public Methods

        public void Commit(string result)
        {
            ((ITextControl)this.NamingContainer.FindControl(this.TargetControlID)).Text = result;
        }

        #endregion

        #region Public Properties

        public string TargetControlID { get { return _TargetControlID; } set { _TargetControlID = value; } }
        public string PopupControlID { get { return _PopupControlID; } set { _PopupControlID = value; } }
        public int OffsetX { get { return (int)(ViewState["OffsetX"] ?? 0); } set { ViewState["OffsetX"] = value; } }
        public int OffsetY { get { return (int)(ViewState["OffsetY"] ?? 0); } set { ViewState["OffsetY"] = value; } }
        public bool Enabled { get { return (bool)(ViewState["Enabled"] ?? true); } set { ViewState["Enabled"] = value; } }

        #endregion
    }
}
