/*
 * Holds the last full HTML answer and rebuilds each postback from its form fields, then swaps in
 * the new answer. All reads run regular expressions over that held HTML and expect attributes
 * written as name="value". Async postbacks add the ScriptManager field and the X-MicrosoftAjax
 * header. They leave the held HTML as it was, because their answer is a delta and not a page.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace CalendarControl.Tests
{
    // The tester page as a browser holds it: every postback sends the form's fields back, view state included.
    public sealed class TesterPage
    {
        #region Defaults

        private readonly HttpClient _Client;
        private string _Html;

        #endregion

        public TesterPage(HttpClient client)
        {
            this._Client = client;
            this._Html = client.GetStringAsync("CalendarTester.aspx").Result;
        }

        #region Postbacks

        public void PostBack(string eventTarget)
        {
            this.Post(eventTarget, null);
        }

        public void Click(string buttonName)
        {
            // A button's name being present in the form is what marks it as the one clicked.
            // __EVENTTARGET stays empty.
            this.Post("", null, buttonName, "Get");
        }

        public void ClickImage(string imageButtonName)
        {
            // Image buttons post click coordinates as name.x and name.y instead of their name, and
            // any point inside the image will do.
            this.Post("", null, imageButtonName + ".x", "5", imageButtonName + ".y", "5");
        }

        // An UpdatePanel's postback: returns the ids of the panels that the answer renders anew.
        public List<string> AsyncPostBack(string panelName, string eventTarget)
        {
            // Reads the ScriptManager's name from its _initialize call in the page script. The
            // field under that name carries panel|target.
            string scriptManager = Regex.Match(this._Html, @"PageRequestManager._initialize\('([^']+)'").Groups[1].Value;
            string delta = this.Post(eventTarget, "Delta=true", scriptManager, panelName + "|" + eventTarget, "__ASYNCPOST", "true");
            List<string> panels = new List<string>();
            // Each panel in a delta appears as an updatePanel record followed by its client id.
            // For example, "|updatePanel|calenderCtrl1_navUpdPanel|" yields
            // calenderCtrl1_navUpdPanel.
            foreach (Match match in Regex.Matches(delta, @"\|updatePanel\|([^|]+)\|"))
                panels.Add(match.Groups[1].Value);
            return panels;
        }

        private string Post(string eventTarget, string microsoftAjax, params string[] extraFields)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            // Only hidden and text inputs are sent, which covers view state and the date boxes.
            // Buttons come only from extraFields, so only the clicked one posts.
            foreach (Match input in Regex.Matches(this._Html, @"<input\b[^>]*>"))
            {
                string type = Attribute(input.Value, "type");
                if (type == "hidden" || type == "text")
                    fields[Attribute(input.Value, "name")] = Attribute(input.Value, "value") ?? "";
            }
            fields["__EVENTTARGET"] = eventTarget;
            // extraFields is read in name, value pairs after the page's fields, so a pair
            // overrides any input with the same name.
            for (int i = 0; i < extraFields.Length; i += 2)
                fields[extraFields[i]] = extraFields[i + 1];

            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, "CalendarTester.aspx");
            request.Content = new FormUrlEncodedContent(fields);
            if (microsoftAjax != null)
                request.Headers.Add("X-MicrosoftAjax", microsoftAjax);
            HttpResponseMessage response = this._Client.SendAsync(request).Result;
            response.EnsureSuccessStatusCode();
            string body = response.Content.ReadAsStringAsync().Result;
            // Only full-page answers replace the held HTML.
            if (microsoftAjax == null)
                this._Html = body;
            return body;
        }

        #endregion

        #region Reading

        public bool Has(string id)
        {
            return this._Html.Contains("id=\"" + id + "\"");
        }

        public string Tag(string id)
        {
            // Returns the whole opening tag that carries the id, or an empty string when none
            // matches.
            return Regex.Match(this._Html, "<[^<>]*\\bid=\"" + id + "\"[^>]*>").Value;
        }

        public string Text(string id)
        {
            // Takes the text up to the next '<', so an element whose content begins with a tag
            // gives an empty string. A missing id also gives an empty string.
            return WebUtility.HtmlDecode(Regex.Match(this._Html, "\\bid=\"" + id + "\"[^>]*>([^<]*)<").Groups[1].Value);
        }

        public static string Attribute(string tag, string name)
        {
            Match match = Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"");
            // Null when the attribute is absent, which Post turns into an empty value.
            return match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value) : null;
        }

        #endregion
    }
}
