/*
 * Demo code-behind: a master page with an empty load handler, and a page hosting two page-size
 * controls. The page assigns the custom sizer's templates on every load and sets an initial size
 * of 20 only on the first request. Each sizer's PageSizeChanged handler writes that control's ID
 * and new size to a literal, then data-binds the control.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZendeRio.Web.UI;

namespace Demo
{
    public class Index : System.Web.UI.MasterPage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected ContentPlaceHolder b;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }

    public class DefaultPage : System.Web.UI.Page
    {
        protected PageSizer custPageSizer;
        protected PageSizerDropDown ddlPageSizer;
        protected Literal litMessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Mono's page compiler fails on <Templates> markup (CS0841), so the templates are set here.
            custPageSizer.Templates = new PageSizeTemplates
            {
                PageTemplate = LoadTemplate("~/PageTemplate.ascx"),
                ActivePageTemplate = LoadTemplate("~/ActivePageTemplate.ascx")
            };

            // The check keeps postbacks from writing 20 over a size that was chosen later.
            if (!IsPostBack)
            {
                custPageSizer.PageSize = 20;
            }
        }

        protected void custPageSizer_PageSizeChanged(object sender, EventArgs e)
        {
            // The ID and size are both read from the control after the change, so the message
            // shows the new size.
            litMessage.Text = string.Format("ControlID: {0}, PageSize: {1}", custPageSizer.ID, custPageSizer.PageSize);
            custPageSizer.DataBind();
        }

        protected void ddlPageSizer_PageSizeChanged(object sender, EventArgs e)
        {
            litMessage.Text = string.Format("ControlID: {0}, PageSize: {1}", ddlPageSizer.ID, ddlPageSizer.PageSize);
            ddlPageSizer.DataBind();
        }
    }
}
