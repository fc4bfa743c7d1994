/*
 * A templated child of PageSizer that carries one page size and the template type chosen for it. A
 * template instantiated into it can bind to PageSize or to the two postback strings, which send
 * the size back to the parent PageSizer as the event argument.
 */
using System;
using System.ComponentModel;
using System.Web.UI;

namespace ZendeRio.Web.UI
{
    /// <summary>
    /// Описывает кол-во элементов на странице обзора
    /// </summary>
    [ToolboxItem(false)]
    public class PageSizeItem : Control, INamingContainer
    {
        private readonly TemplateType _pageType;
        private readonly int _pageSize;
        private readonly PageSizer _parent;

        /// <summary>
        /// Тип страницы
        /// </summary>
        public TemplateType PageType
        {
            get { return _pageType; }
        }

        /// <summary>
        /// Размер страницы
        /// </summary>
        public int PageSize
        {
            get
            {
                return _pageSize;
            }
        }

        public String PostBackButton
        {
            get
            {
                // Reads Page, so the item must already be in a page's control tree. The script
                // targets the parent, so the parent's RaisePostBackEvent receives the size as
                // text.
                return Page.ClientScript.GetPostBackEventReference(_parent, PageSize.ToString());
            }
        }

        public String PostBackHyperLink
        {
            get
            {
                return Page.ClientScript.GetPostBackClientHyperlink(_parent, PageSize.ToString());
            }
        }

        public PageSizeItem(PageSizer parent, TemplateType pageType, int pageSize)
        {
            // Items are cleared and rebuilt on each PageSizer.DataBind, so they have nothing to
            // restore from view state.
            EnableViewState = false;
            _parent = parent;
            _pageType = pageType;
            _pageSize = pageSize;
        }
    }
}
