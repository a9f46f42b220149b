namespace PsidWebApplication {
    
    
    public partial class NotifyUser {
        
        /// <summary>
        /// Panel1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel Panel1;
        
        /// <summary>
        /// DropDownListNotifications control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList DropDownListNotifications;
        
        /// <summary>
        /// TextBoxNotifyString control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox TextBoxNotifyString;
        
        /// <summary>
        /// TextBoxMessage control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox TextBoxMessage;
        
        /// <summary>
        /// BtnNotify control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button BtnNotify;
        
        /// <summary>
        /// TextBoxResult control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox TextBoxResult;
    }
}
