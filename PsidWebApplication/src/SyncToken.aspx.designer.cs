namespace PsidWebApplication
{
    public partial class SyncToken
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Image iLogo;

        protected global::System.Web.UI.WebControls.Label lUserName;

        protected global::System.Web.UI.WebControls.ListBox lbCurrentTokens;

        protected global::System.Web.UI.WebControls.TextBox tOTP;

        protected global::System.Web.UI.WebControls.Button BtnSyncToken;

        protected global::System.Web.UI.WebControls.Label lResult;
    }
}
