/*
 * Renders a choice of page sizes as templated PageSizeItem children and reports the chosen size
 * through PageSizeChanged. Each DataBind, run at least from RenderControl, clears the children and
 * rebuilds them as header, pages with separators between, then footer. Sizes come from RowsCount
 * via Utils.PageSizes, else from the ForcePageSize list, else from steps of 10 up to MaxPageSize.
 * Each item passes through CreateItemTemplate and InitializeItem, which fill it from Templates or
 * drop it. A click posts the size to RaisePostBackEvent, which stores it in PageSize so the next
 * rebuild marks that size active.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.Compilation;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Configuration;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Security.Permissions;

namespace ZendeRio.Web.UI
{
    [ToolboxData("<{0}:PageSizer runat=server></{0}:PageSizer>")]
    [AspNetHostingPermission(SecurityAction.LinkDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    [ParseChildren(true)]
    [PersistChildren(false)]
    [DefaultProperty("PageSize")]
    [DefaultEvent("PageSizeChanged")]
    public class PageSizer : WebControl, IPostBackEventHandler
    {
        public delegate void PageSizeChangedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Not kept in view state, so on each request it is this default or whatever markup or code
        /// sets.
        /// </summary>
        private int _maxPageSize = 100;
        /// <summary>
        /// Fallback for PageSize only while view state has no entry; 10 is the first size the
        /// default branch of DataBind lists, so it starts active there.
        /// </summary>
        private int _pageSize = 10;

        public event PageSizeChangedEventHandler PageSizeChanged;

        private PageSizeTemplates _templates;

        /// <summary>
        /// Задает и возвращает шаблоны для данного элемента управления
        /// </summary>
        [Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [MergableProperty(false)]
        public PageSizeTemplates Templates
        {
            get { return _templates; }
            set { _templates = value; }
        }

        private int _rowsCount;

        /// <summary>
        /// Возвращает или задает общее количество элементов
        /// </summary>
        [
        DefaultValue(0),
        Description("Общее количество элементов")
        ]
        public int RowsCount
        {
            get 
            {
                // View state is read first; the field is used only when no entry exists.
                Object rowsCount = ViewState["_rowsCount"];
                return (rowsCount != null) ? (int)rowsCount : _rowsCount;
            }
            set 
            {
                ViewState["_rowsCount"] = value;
                _rowsCount = value;
            }
        }

        /// <summary>
        /// Возвращает или задает максимально возможное кол-во элементов на странице. 
        /// Используется, если не указаны свойства <see cref="RowsCount"/> и <see cref="ForcePageSize"/>
        /// </summary>
        [
        DefaultValue(100),
        Description("Максимальное кол-во элементов на странице")
        ]
        public int MaxPageSize
        {
            get
            {
                return _maxPageSize;
            }
            set { _maxPageSize = value; }
        }

        /// <summary>
        /// Возвращает или задает выбранное кол-во элементов на странице
        /// </summary>
        [
        DefaultValue(10),
        Description("Выбранное кол-во элементов на странице")
        ]
        public int PageSize
        {
            get 
            {
                Object pageSize = ViewState["_pageSize"];
                return (pageSize != null) ? (int)pageSize : _pageSize;              
            }
            set 
            {
                ViewState["_pageSize"] = value;
                _pageSize = value;
            }
        }

        /// <summary>
        /// Not kept in view state. Empty entries are dropped, but any other entry int.Parse can't
        /// read makes DataBind throw.
        /// </summary>
        private string _forcePageSize;

        /// <summary>
        /// Установить количество элементов на страницу вручную
        /// </summary>
        [
        Description("Установить кол-во элементов вручную. Элементы указываются через запятую"),
        DefaultValue("")
        ]
        public string ForcePageSize
        {
            get { return _forcePageSize; }
            set { _forcePageSize = value; }
        }

        public override void RenderControl(HtmlTextWriter writer)
        {
            // Rebuilding on each render means the items reflect property values as they stand at
            // render time, including a PageSize set by a postback event.
            DataBind();

            base.RenderControl(writer);
        }

        public override void DataBind()
        {
            // ClearPages runs after this call, so the closing base.DataBind, not this one, reaches
            // the items built below.
            base.DataBind();

            ClearPages();
            // Stays 0 until the first page is made; it tells the first pass (header) from later
            // ones (separator) and sizes the footer.
            int lastPageSize = 0;


            if (RowsCount > 0)
            {
                // With RowsCount 100 this gives Header(10), Page 10, Separator(10), Page 20,
                // Separator(20), Page 40, Separator(40), Page 80, then Footer(80).
                foreach (int currPageSize in Utils.PageSizes(10, RowsCount))
                {
                    if (lastPageSize == 0)
                        CreateItemTemplateInternal(currPageSize, TemplateType.HeaderTemplate);
                    else
                        CreateItemTemplateInternal(lastPageSize, TemplateType.SeparatorTemplate);

                    lastPageSize = currPageSize;
                    CreateItemTemplateInternal(currPageSize, TemplateType.PageTemplate);
                }
            }
            else if (!String.IsNullOrEmpty(ForcePageSize))
            {
                // "5,,25" gives Header(5), Page 5, Separator(5), Page 25, then Footer(25).
                String[] pages = ForcePageSize.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var page in pages)
                {
                    if (lastPageSize == 0)
                        CreateItemTemplateInternal(int.Parse(page), TemplateType.HeaderTemplate);
                    else
                        CreateItemTemplateInternal(lastPageSize, TemplateType.SeparatorTemplate);

                    lastPageSize = int.Parse(page);
                    CreateItemTemplateInternal(lastPageSize, TemplateType.PageTemplate);
                }
            }
            else
            {
                // With MaxPageSize 35 this lists 10, 20, 30. Below 10 the loop never runs, and
                // only a footer with size 0 is made.
                for (int currPageSize = 10; currPageSize <= MaxPageSize; currPageSize += 10)
                {
                    if (currPageSize == 10)
                        CreateItemTemplateInternal(currPageSize, TemplateType.HeaderTemplate);

                    lastPageSize = currPageSize;
                    CreateItemTemplateInternal(currPageSize, TemplateType.PageTemplate);

                    // Here the separator follows its page and is skipped after the last one, e.g.
                    // none after 30 when MaxPageSize is 35.
                    if (currPageSize + 10 <= MaxPageSize)
                        CreateItemTemplateInternal(currPageSize, TemplateType.SeparatorTemplate);
                }
            }

            // Made in every branch, carrying the last page size or 0.
            CreateItemTemplateInternal(lastPageSize, TemplateType.FooterTemplate);
            base.DataBind();
        }

        private void CreateItemTemplateInternal(int pageSize, TemplateType type)
        {
            switch (type)
            {
                case TemplateType.PageTemplate:
                    // A size equal to PageSize gets ActivePageTemplate. With RowsCount 5 the only
                    // size listed is 5, so the default PageSize 10 matches nothing.
                    if (pageSize == PageSize)
                        this.CreateItemTemplate(pageSize, TemplateType.ActivePageTemplate);
                    else
                        this.CreateItemTemplate(pageSize, TemplateType.PageTemplate); break;
                default:
                    this.CreateItemTemplate(pageSize, type); break;
            }          
        }

        /// <summary>
        /// Создает новый PageSizeItem и инициализирует его, а затем добавляет в коллекцию дочерних элементов
        /// </summary>        
        protected virtual void CreateItemTemplate(int pageSize, TemplateType type)
        {
            PageSizeItem item = new PageSizeItem(this, type, pageSize);
            // An item whose template is missing is never added, so with Templates unset the
            // control gets no children.
            if (this.InitializeItem(item))
                this.AddPageSizeControl(item);
        }

        /// <summary>
        /// Удаляет все дочерние контролы
        /// </summary>
        private void ClearPages()
        {
            this.Controls.Clear();
        }

        /// <summary>
        /// Добавляет указанный PageSizeItem в коллекцию всех дочерних контролов данного контрола 
        /// </summary>
        /// <param name="item">добавляемый элемент</param>
        protected void AddPageSizeControl(PageSizeItem item)
        {
            this.Controls.Add(item);
        }

        /// <summary>
        /// Инициализирует указанный объект <see cref="PageSizeItem"/> согласно шаблона с указанным типом. 
        /// Шаблон выбирается из набора шаблонов <see cref="PageSizer.Templates"/>, если он есть
        /// </summary>
        /// <param name="item">Объект PageSizeItem, требующий инициализации</param>
        /// <returns>true - если Item был инициализирован, иначе - false</returns>
        protected virtual bool InitializeItem(PageSizeItem item)
        {
            bool initialized = false;
            // Without a Templates object nothing is instantiated and false is returned.
            if (this.Templates != null)
            {
                ITemplate pageTemplate = null;
                switch (item.PageType)
                {
                    case TemplateType.ActivePageTemplate:
                        pageTemplate = Templates.ActivePageTemplate; break;
                    case TemplateType.FooterTemplate:
                        pageTemplate = Templates.FooterTemplate; break;
                    case TemplateType.HeaderTemplate:
                        pageTemplate = Templates.HeaderTemplate; break;
                    case TemplateType.PageTemplate:
                        pageTemplate = Templates.PageTemplate; break;
                    case TemplateType.SeparatorTemplate:
                        pageTemplate = Templates.SeparatorTemplate; break;
                    default:
                        // HiddenPageTemplate, which has no matching property, ends up here.
                        throw new NotImplementedException();
                }

                if (pageTemplate != null)
                {
                    // The item is a naming container, so controls from the same template in
                    // different items don't clash in ID.
                    pageTemplate.InstantiateIn(item);
                    initialized = true;
                }
            }
            return initialized;
        }

        #region [ IPostBackEventHandler ]
        /// <summary>
        /// Обрабатывает событие обратной отправки и устанавливает выбранное кол-во элементов на странице
        /// </summary>
        /// <param name="eventArgument">Выбранное кол-во элементов на странице</param>
        public void RaisePostBackEvent(string eventArgument)
        {
            // The argument is the size text from a PageSizeItem postback string, and text that
            // isn't a number makes Convert.ToInt32 throw. PageSize is set before the event, so
            // handlers see the new value.
            PageSize = Convert.ToInt32(eventArgument);
            OnPageSizeChanged();
        }

        /// <summary>
        /// Вызов события PageSizeChanged
        /// </summary>
        protected virtual void OnPageSizeChanged()
        {
            // The event args are empty, so handlers read the new size from PageSize.
            if (PageSizeChanged != null)
                PageSizeChanged(this, EventArgs.Empty);
        }
        #endregion
    }
}
