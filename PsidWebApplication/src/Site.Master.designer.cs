namespace PsidWebApplication
{
    public partial class Site
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Image iLogo;

        protected global::System.Web.UI.WebControls.Label LabelVersion;

        protected global::System.Web.UI.WebControls.Label LabelLastWrite;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;
    }
}
