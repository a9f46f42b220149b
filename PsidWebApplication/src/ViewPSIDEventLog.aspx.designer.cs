namespace PsidWebApplication
{

    public partial class ViewPSIDEventLog
    {
        protected global::System.Web.UI.WebControls.TextBox tLogWindow;

        protected global::System.Web.UI.WebControls.Button btnLogRefresh;
    }
}
