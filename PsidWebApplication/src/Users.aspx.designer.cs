namespace PsidWebApplication
{
    public partial class PSIDUsers
    {
        protected global::System.Web.UI.WebControls.Panel Panel1;

        protected global::System.Web.UI.WebControls.TextBox TextBoxUsername;

        protected global::System.Web.UI.WebControls.Button ButtonSearch;

        protected global::System.Web.UI.WebControls.TextBox ResultTextBox;

        protected global::System.Web.UI.WebControls.Button BtnAddToken;

        protected global::System.Web.UI.WebControls.Button BtnDelToken;

        protected global::System.Web.UI.WebControls.Button BtnSyncToken;

        protected global::System.Web.UI.WebControls.CheckBox CheckBoxLocked;

        protected global::System.Web.UI.WebControls.CheckBox CheckBoxTimeLocked;

        protected global::System.Web.UI.WebControls.CheckBox CheckBoxDisabled;

        protected global::System.Web.UI.WebControls.Button ButtonCreate;

        protected global::System.Web.UI.WebControls.Button ButtonUpdate;

        protected global::System.Web.UI.WebControls.Button ButtonDelete;
    }
}
