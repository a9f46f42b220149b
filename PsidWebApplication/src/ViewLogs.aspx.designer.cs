namespace PsidWebApplication
{

    public partial class ViewLogs
    {
        protected global::System.Web.UI.WebControls.TextBox tLogWindow;

        protected global::System.Web.UI.WebControls.CheckBox cbIgnoreFileSize;

        protected global::System.Web.UI.WebControls.Button btnLogRefresh;
    }
}
