namespace PsidWebApplication {
    
    
    public partial class PsidAuthenticate {
        
        /// <summary>
        /// Panel1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel Panel1;
        
        /// <summary>
        /// DropDownListMethods control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList DropDownListMethods;
        
        /// <summary>
        /// TextBoxUsername control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox TextBoxUsername;
        
        /// <summary>
        /// lPwd control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lPwd;
        
        /// <summary>
        /// TextBoxPassword control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox TextBoxPassword;
        
        /// <summary>
        /// lState control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lState;
        
        /// <summary>
        /// ButtonAuthenticate control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button ButtonAuthenticate;
        
        /// <summary>
        /// TextBoxResult control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox TextBoxResult;
    }
}
