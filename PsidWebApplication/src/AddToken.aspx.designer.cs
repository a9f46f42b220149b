namespace PsidWebApplication
{

    public partial class AddToken
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager smRedemption;

        protected global::System.Web.UI.WebControls.Image iLogo;

        protected global::System.Web.UI.UpdatePanel up1;

        protected global::System.Web.UI.WebControls.Panel pnl1;

        protected global::System.Web.UI.WebControls.Label lUserName;

        protected global::System.Web.UI.WebControls.DropDownList DropDownListPlatform;

        protected global::System.Web.UI.WebControls.Label lCodeDigits;

        protected global::System.Web.UI.WebControls.DropDownList DDLCodeDigits;

        protected global::System.Web.UI.WebControls.Label lSN;

        protected global::System.Web.UI.WebControls.TextBox TSerialNumber;

        protected global::System.Web.UI.WebControls.Button BtnAddSoftToken;

        protected global::System.Web.UI.WebControls.Button BtnAddHwToken;

        protected global::System.Web.UI.WebControls.Label lErrorMsg;

        protected global::System.Web.UI.WebControls.ListBox lbCurrentTokens;
    }
}
