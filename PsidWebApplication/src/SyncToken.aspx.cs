/*
 * Resynchronises one OATH token of the user kept in Session["UserObject"] through the PSID user
 * service. Page_Load fills the token list only on the first request, and the click handler sends
 * the selected entry's value and the typed OTP to ResyncToken, then shows the service's answer in
 * lResult. Both handlers stop early when the session holds no user.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PsidWebApplication.PSIDUserService;
using log4net;
using System.Reflection;


namespace PsidWebApplication
{
    public partial class SyncToken : System.Web.UI.Page
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                lResult.Visible = false;
                User user = (User)Session["UserObject"];
                if (user == null) {
                    return;
                }
                lUserName.Text = user.Username;
                foreach (UserToken t in user.Tokens)
                {
                    // The value is the bare token name, which ResyncToken matches exactly against
                    // the stored token names; the shown text only adds the platform for display.
                    lbCurrentTokens.Items.Add(new ListItem(t.Name + " (" + t.Platform + ")", t.Name));
                }
            }
        }

        protected void BtnSyncToken_Click(object sender, EventArgs e)
        {
            string otp = tOTP.Text;
            if (String.IsNullOrEmpty(otp))
            {
                lResult.Visible = true;
                lResult.Text = "Please Enter an OTP";
                return;
            }
            ListItem li = lbCurrentTokens.SelectedItem;
            if (li == null)
            {
                log.Debug("No token selected.");
                return;
            }
            User user = (User)Session["UserObject"];
            if (user == null)
            {
                log.Debug("No user.");
                return;
            }
            lResult.Visible = true;
            UserService servUser = psid.GetUserService();
            // A window of 0 makes the server check its default of 10 codes from the stored
            // counter. The server trims the OTP, so " 123456 " is accepted, while an entry of only
            // blanks passes the empty check above and then comes back as "Failed".
            String result = servUser.ResyncToken(user.Username, li.Value, tOTP.Text, 0);
            // A result starting with "Failed" is shown in red; any other text in the default
            // colour.
            if (result.StartsWith("Failed"))
            {
                lResult.Style.Add("color", "#FF0000");
            }
            else
            {
                lResult.Style.Remove("color");
            }
            lResult.Text = "* " + result;
            tOTP.Text = "";
        }
        PSIDWebServicesHelper psid = new PSIDWebServicesHelper();
    }
}
