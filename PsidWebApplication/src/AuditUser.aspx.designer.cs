namespace PsidWebApplication
{

    public partial class AuditUser
    {
        protected global::System.Web.UI.WebControls.Panel Panel1;

        protected global::System.Web.UI.WebControls.TextBox tUserName;

        protected global::System.Web.UI.WebControls.Button btnSearchUser;

        protected global::System.Web.UI.WebControls.TextBox tLogWindow;
    }
}
