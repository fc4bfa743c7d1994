namespace ZendeRio.Web.UI
{
    /// <summary>
    /// Указывает тип страницы
    /// </summary>
    public enum TemplateType
    {
        /// <summary>
        /// Основная страница
        /// </summary>
        PageTemplate,

        /// <summary>
        /// Активная страница
        /// </summary>
        ActivePageTemplate,

        /// <summary>
        /// Has no matching template in PageSizeTemplates. PageSizer.InitializeItem throws
        /// NotImplementedException for any type it does not list.
        /// </summary>
        HiddenPageTemplate,
        /// <summary>
        /// Страница-заголовок
        /// </summary>
        HeaderTemplate,

        /// <summary>
        /// Страница-подвал
        /// </summary>
        FooterTemplate,

        /// <summary>
        /// Разделитель страниц
        /// </summary>
        SeparatorTemplate
    }
}
