namespace ZendeRio.Web.UI
{

}
