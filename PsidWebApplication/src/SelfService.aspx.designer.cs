namespace PsidWebApplication
{
    public partial class SelfService
    {
        protected global::System.Web.UI.WebControls.TextBox TextBoxUsername;

        protected global::System.Web.UI.WebControls.Button ButtonLockUnlock;
    }
}
