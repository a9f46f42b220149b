namespace PsidWebApplication {
    
    
    public partial class DelToken {
        
        /// <summary>
        /// form1 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        /// iLogo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Image iLogo;
        
        /// <summary>
        /// lUserName control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lUserName;
        
        /// <summary>
        /// lbDelToken control.
        /// </summary>
        protected global::System.Web.UI.WebControls.ListBox lbDelToken;
        
        /// <summary>
        /// btnDelToken control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnDelToken;
    }
}
