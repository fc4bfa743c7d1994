/*
 * Tests PageSizer in-process, without a web server. RecordingPageSizer overrides item creation, so
 * DataBind yields a compact string such as "H10 P10 S10 A20" listing each item's type and size.
 * The Template class binds each item's PageSize into a Literal, so RenderControl output shows the
 * order and the values. OnPage places a sizer with RowsCount 75 and PageSize 20 inside a new Page,
 * which the rendering and postback tests build on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace ZendeRio.Web.UI.Tests
{
    /// <summary>
    /// PageSizer in-process: its size lists, templates and postback handling.
    /// </summary>
    public class PageSizerTests
    {
        /// <summary>
        /// Records each item DataBind asks for as the type's initial and the size, e.g. "A20" for an active 20.
        /// </summary>
        private class RecordingPageSizer : PageSizer
        {
            /// <summary>
            /// Items grows on every DataBind; Sizes binds each fresh instance only once.
            /// </summary>
            public readonly List<string> Items = new List<string>();

            protected override void CreateItemTemplate(int pageSize, TemplateType type)
            {
                // This takes the first letter of the enum name, which gives H, P, A, S or F in the
                // expected strings.
                Items.Add(type.ToString()[0] + pageSize.ToString());
            }
        }

        /// <summary>
        /// Writes the format with the item's PageSize when the item is bound.
        /// </summary>
        private class Template : ITemplate
        {
            private readonly string _format;

            public Template(string format)
            {
                _format = format;
            }

            public void InstantiateIn(Control container)
            {
                var literal = new Literal();
                // The text is set at DataBinding rather than at instantiation, so PageSize is read
                // only once the item is bound; for example, "]{0}" with 40 gives "]40".
                literal.DataBinding += (s, e) => literal.Text = string.Format(_format, ((PageSizeItem)container).PageSize);
                container.Controls.Add(literal);
            }
        }

        private static string Sizes(RecordingPageSizer sizer)
        {
            sizer.DataBind();
            return string.Join(" ", sizer.Items);
        }

        private static PageSizer OnPage(PageSizeTemplates templates)
        {
            var sizer = new PageSizer { ID = "sizer", RowsCount = 75, PageSize = 20, Templates = templates };
            new Page().Controls.Add(sizer);
            return sizer;
        }

        private static string Render(PageSizer sizer)
        {
            var text = new StringWriter();
            sizer.RenderControl(new HtmlTextWriter(text));
            return text.ToString();
        }

        private static PageSizeTemplates Templates()
        {
            return new PageSizeTemplates
            {
                HeaderTemplate = new Template("["),
                PageTemplate = new Template("p{0}"),
                ActivePageTemplate = new Template("a{0}"),
                SeparatorTemplate = new Template("|"),
                FooterTemplate = new Template("]{0}")
            };
        }

        [Fact]
        public void SizesDoubleFrom10BelowRowsCount()
        {
            // With RowsCount 75, the sizes double through 10, 20 and 40; 80 is not below 75, so
            // the list stops, and the footer gets the last size. With RowsCount 7, the list holds
            // only 7.
            Assert.Equal("H10 P10 S10 A20 S20 P40 F40", Sizes(new RecordingPageSizer { RowsCount = 75, PageSize = 20 }));
            Assert.Equal("H7 P7 F7", Sizes(new RecordingPageSizer { RowsCount = 7 }));
        }

        [Fact]
        public void ForcePageSizeListsItsEntriesInOrder()
        {
            // The empty entry between the commas is skipped, leaving 5, 15 and 25 in their given
            // order, with 15 active.
            Assert.Equal("H5 P5 S5 A15 S15 P25 F25", Sizes(new RecordingPageSizer { ForcePageSize = "5,,15,25", PageSize = 15 }));
        }

        [Fact]
        public void MaxPageSizeGivesStepsOf10()
        {
            // With nothing set, the list runs from 10 to 100 in steps of 10, and 10 is active.
            Assert.Equal("H10 A10 S10 P20 S20 P30 S30 P40 S40 P50 S50 P60 S60 P70 S70 P80 S80 P90 S90 P100 F100",
                Sizes(new RecordingPageSizer()));
            // A MaxPageSize below the first step leaves no sizes, so only a footer with size 0 is
            // made.
            Assert.Equal("F0", Sizes(new RecordingPageSizer { MaxPageSize = 5 }));
        }

        [Fact]
        public void TemplatesRenderInOrderWithThePageSizeBound()
        {
            // The header, page, separator and active items render in order, and the footer is
            // bound to the last size, 40; without templates, only the empty span is rendered.
            Assert.Equal("<span id=\"sizer\">[p10|a20|p40]40</span>", Render(OnPage(Templates())));
            Assert.Equal("<span id=\"sizer\"></span>", Render(OnPage(null)));
        }

        [Fact]
        public void PostBackSetsPageSizeAndRaisesPageSizeChanged()
        {
            PageSizer sizer = OnPage(Templates());
            sizer.DataBind();
            // Index 0 is the header, so index 1 is the first page item, the one for size 10.
            var item = (PageSizeItem)sizer.Controls[1];
            Assert.Equal("javascript:__doPostBack('sizer','10')", item.PostBackHyperLink);
            Assert.Equal("__doPostBack('sizer','10')", item.PostBackButton);

            var senders = new List<object>();
            sizer.PageSizeChanged += (s, e) => senders.Add(s);
            sizer.RaisePostBackEvent("30");
            Assert.Equal(30, sizer.PageSize);
            Assert.Equal(new object[] { sizer }, senders);
            // A non-numeric argument is expected to surface as a FormatException rather than be
            // ignored.
            Assert.Throws<FormatException>(() => sizer.RaisePostBackEvent("x"));

            PageSizer alone = OnPage(null);
            // A sizer with no templates still takes the posted size.
            alone.RaisePostBackEvent("50");
            Assert.Equal(50, alone.PageSize);
        }

        [Fact]
        public void ToolboxMarkupNamesTheControlClass()
        {
            foreach (var type in new[] { typeof(PageSizer), typeof(PageSizerDropDown) })
            {
                var data = ((ToolboxDataAttribute)Attribute.GetCustomAttribute(type, typeof(ToolboxDataAttribute))).Data;
                // The {0} in ToolboxData is filled with the tag prefix; formatting it with "zr"
                // must give matching open and close tags named after the class.
                Assert.Equal("<zr:" + type.Name + " runat=server></zr:" + type.Name + ">", string.Format(data, "zr"));
            }
        }
    }
}
