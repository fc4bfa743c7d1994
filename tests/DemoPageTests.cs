/*
 * Drives the running demo site over HTTP the way a browser would. Get fetches the first page, and
 * Post replays that page's hidden fields together with __EVENTTARGET and __EVENTARGUMENT, as
 * __doPostBack does. Each Post is fed the page returned by the previous call, so state carried in
 * hidden fields passes along the whole sequence within a test. The assertions then check the
 * returned markup and the change report that Message extracts.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace ZendeRio.Web.UI.Tests
{
    /// <summary>
    /// Goes over HTTP through the running demo (DEMO_URL, set by tests/run), posting back as a browser would.
    /// </summary>
    public class DemoPageTests
    {
        private const string CustTarget = "ctl00$b$custPageSizer";
        private const string DdlField = "ctl00$b$ddlPageSizerPageNumbers";
        /// <summary>
        /// When DEMO_URL is unset a local address is used; Post appends "Default.aspx" straight
        /// onto it, so the value must end with a slash.
        /// </summary>
        private static readonly string Url = Environment.GetEnvironmentVariable("DEMO_URL") ?? "http://127.0.0.1:8080/";

        private static string Post(string page, string target, string argument, string field = null, string value = null)
        {
            var form = new NameValueCollection();
            // Only hidden inputs whose attributes come in exactly this order (type, name, id,
            // value) are matched and copied; any others are not sent back.
            foreach (Match m in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]+\" value=\"([^\"]*)\""))
                form[m.Groups[1].Value] = m.Groups[2].Value;
            // These are set after the copy so they override any hidden fields of the same name.
            form["__EVENTTARGET"] = target;
            form["__EVENTARGUMENT"] = argument;
            // Lets a test send one visible field as well, such as the drop-down's selection; when
            // it is null, only hidden fields and the event pair are posted.
            if (field != null)
                form[field] = value;
            using (var client = new WebClient())
                return client.Encoding.GetString(client.UploadValues(Url + "Default.aspx", form));
        }

        private static string Get()
        {
            using (var client = new WebClient())
                return client.DownloadString(Url);
        }

        private static string Link(int size)
        {
            // This is the markup an inactive size renders as; for example, Link(40) gives an
            // anchor calling __doPostBack with the custom sizer's name and '40', showing the text
            // 40.
            return string.Format("<a href=\"javascript:__doPostBack('{0}','{1}')\">{1}</a>", CustTarget, size);
        }

        private static string Message(string page)
        {
            // A failed Regex.Match has an empty Value, so a page that reports no change yields "".
            return Regex.Match(page, "ControlID: \\w+, PageSize: \\d+").Value;
        }

        [Fact]
        public void FirstRequestListsBothSelectorsWith20Active()
        {
            string page = Get();

            Assert.Contains("<b>20</b>", page);
            Assert.DoesNotContain(Link(20), page);
            // This covers the ten sizes 10 to 100. The link list marks 20 active, while the
            // drop-down starts with 10 selected.
            for (int size = 10; size <= 100; size += 10)
            {
                if (size != 20)
                    Assert.Contains(Link(size), page);
                Assert.Contains(string.Format("<option{0} value=\"{1}\">{1}</option>", size == 10 ? " selected=\"selected\"" : "", size), page);
            }
            Assert.Equal("", Message(page));
        }

        [Fact]
        public void ClickingASizeSetsItAndReportsTheChange()
        {
            // After the click, 40 turns bold and 20 becomes a link again; the next click on 70
            // makes 40 a link in turn.
            string page = Post(Get(), CustTarget, "40");
            Assert.Equal("ControlID: custPageSizer, PageSize: 40", Message(page));
            Assert.Contains("<b>40</b>", page);
            Assert.Contains(Link(20), page);

            page = Post(page, CustTarget, "70");
            Assert.Equal("ControlID: custPageSizer, PageSize: 70", Message(page));
            Assert.Contains("<b>70</b>", page);
            Assert.Contains(Link(40), page);
        }

        [Fact]
        public void ChoosingASizeInTheDropDownSetsItAndReportsTheChange()
        {
            string selected30 = "<option selected=\"selected\" value=\"30\">30</option>";
            // This is a drop-down change: the target is the field's own name, the argument is
            // empty, and the new value travels in the field.
            string page = Post(Get(), DdlField, "", DdlField, "30");
            Assert.Equal("ControlID: ddlPageSizer, PageSize: 30", Message(page));
            Assert.Contains(selected30, page);

            // The selection 30 is posted again alongside the click, and it stays selected after
            // the other sizer changes.
            page = Post(page, CustTarget, "40", DdlField, "30");
            Assert.Contains(selected30, page);

            // Posting the same value again is no change and raises nothing: the message stays the last one.
            page = Post(page, DdlField, "", DdlField, "30");
            Assert.Equal("ControlID: custPageSizer, PageSize: 40", Message(page));
            Assert.Contains(selected30, page);
        }
    }
}
