namespace PsidWebApplication {
    
    
    public partial class ViewAdminLog {
        
        /// <summary>
        /// tLogWindow control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox tLogWindow;
        
        /// <summary>
        /// cbIgnoreFileSize control.
        /// </summary>
        protected global::System.Web.UI.WebControls.CheckBox cbIgnoreFileSize;
        
        /// <summary>
        /// btnLogRefresh control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnLogRefresh;
    }
}
