/*
 * Holds the templates a PageSizer uses to render its items, one per item kind.
 * PageSizer.InitializeItem picks a template by the item's TemplateType and instantiates it into a
 * PageSizeItem, and an item whose template is left unset isn't added at all. TemplateContainer
 * makes Container inside each template a PageSizeItem, so markup can read its PageSize or postback
 * strings.
 */
using System.Web.UI;
using System.ComponentModel;

namespace ZendeRio.Web.UI
{
    /// <summary>
    /// Обертка над шаблонами страниц PageSizer
    /// <seealso cref="PageSizer"/>
    /// </summary>
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [Browsable(false)]
	public class PageSizeTemplates
	{
        private ITemplate _pageTemplate;
        private ITemplate _activePageTemplate;
		private ITemplate _headerTemplate;
		private ITemplate _footerTemplate;
        private ITemplate _separatorTemplate;

        /// <summary>
        /// Шаблон страницы
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateContainer(typeof(PageSizeItem))]
        public ITemplate PageTemplate
        {
            get { return _pageTemplate; }
            set { _pageTemplate = value; }
        }

        /// <summary>
        /// Шаблон активной страницы
        /// </summary>
        [TemplateContainer(typeof(PageSizeItem))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate ActivePageTemplate
        {
            // Used instead of PageTemplate for the one item whose size equals PageSizer.PageSize.
            get { return _activePageTemplate; }
            set { _activePageTemplate = value; }
        }

		/// <summary>
		/// Шаблон страницы-шапки
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TemplateContainer(typeof(PageSizeItem))]
		public ITemplate HeaderTemplate
		{
            // Its container carries the first size listed.
            get { return _headerTemplate; }
            set { _headerTemplate = value; }
		}

		/// <summary>
		/// Шаблон страницы-подвала
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TemplateContainer(typeof(PageSizeItem))]
		public ITemplate FooterTemplate
		{
            // Its container carries the last size listed, or 0 when no page was produced.
            get { return _footerTemplate; }
            set { _footerTemplate = value; }
		}

        /// <summary>
        /// Разделитель страниц обзора
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateContainer(typeof(PageSizeItem))]
        public ITemplate SeparatorTemplate
        {
            // Placed between two page items; its container carries the size of the page before it,
            // not the one after.
            get { return _separatorTemplate; }
            set { _separatorTemplate = value; }
        }
	}
}
