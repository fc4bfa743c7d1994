/*
 * Replaces PageSizer's templated items with one auto-posting DropDownList listing the same sizes.
 * The list is created lazily and added in OnInit. DataBind runs in OnPreRender and again in
 * RenderControl, and each run clears the children. The header step therefore re-adds and empties
 * the list, page steps add options, and the active size is selected. A selection change sets
 * PageSize and raises PageSizeChanged.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System;

namespace ZendeRio.Web.UI
{
    /// <summary>
    /// Выбор кол-ва элементов на странице через выпадающий список
    /// </summary>
    [ParseChildren(false)]
    [ToolboxData("<{0}:PageSizerDropDown runat=server></{0}:PageSizerDropDown>")]
    public class PageSizerDropDown : PageSizer
    {
        private DropDownList _ddlPageNumbers;

        private DropDownList PageNumbers
        {
            get
            {
                if (_ddlPageNumbers == null)
                {
                    _ddlPageNumbers = new DropDownList();
                    // A fixed ID, so the posted value finds the list again on the next request.
                    _ddlPageNumbers.ID = ID + "PageNumbers";
                    _ddlPageNumbers.AutoPostBack = true;
                    _ddlPageNumbers.CausesValidation = false;
                }

                return _ddlPageNumbers;
            }
        }

        public PageSizerDropDown()
        {
        }

        protected override void OnInit(EventArgs e)
        {
            PageNumbers.SelectedIndexChanged += PageNumbers_SelectedIndexChanged;
            // Added during init so the list loads its posted value and raises SelectedIndexChanged
            // on postback.
            Controls.Add(PageNumbers);

            base.OnInit(e);
        }

        protected override void OnPreRender(EventArgs e)
        {
            // The items are built before view state is saved, so the next postback can match them.
            DataBind();

            base.OnPreRender(e);
        }

        protected override void CreateItemTemplate(int pageSize, TemplateType type)
        {
            switch (type)
            {
                case TemplateType.HeaderTemplate:
                    // DataBind has just cleared Controls; the header comes first whenever any size
                    // is listed, so this is where the list returns.
                    PageNumbers.Items.Clear();
                    Controls.Add(PageNumbers);
                    break;

                case TemplateType.PageTemplate:
                case TemplateType.ActivePageTemplate:
                    PageNumbers.Items.Add(new ListItem(pageSize.ToString(), pageSize.ToString()));
                    if (type == TemplateType.ActivePageTemplate)
                        PageNumbers.SelectedValue = pageSize.ToString();
                    break;

                // Separators and the footer have no counterpart in a list and are ignored.
                default:
                    break;
            }
        }

        private void PageNumbers_SelectedIndexChanged(object sender, EventArgs e)
        {
            int pageValue;

            // An empty or non-numeric value leaves PageSize unchanged and raises no event.
            if (int.TryParse(PageNumbers.SelectedValue, out pageValue))
            {
                PageSize = pageValue;
                OnPageSizeChanged();
            }
        }
    }
}
