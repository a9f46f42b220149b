/*
 * Tests logins against the authentication web service, including a two-step challenge. Each click
 * sends the method, username, password and the text of lState. A Challenge reply with a session ID
 * stores that ID in lState, locks the username and relabels the password field as OTP, so the next
 * click answers the challenge. Any other reply unlocks the username and clears lState, which
 * starts the exchange over.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Reflection;
using log4net;
using System.Diagnostics;
using System.Web.Services.Protocols;
using PsidWebApplication.PSIDAuthenticationService;


namespace PsidWebApplication
{
    public partial class PsidAuthenticate : System.Web.UI.Page
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        PSIDWebServicesHelper psid = new PSIDWebServicesHelper();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Reset on every request. The click handler runs after Page_Load and sets "OTP:" again
            // after each Challenge, so the label reads "OTP:" only while challenges continue.
            lPwd.Text = "Password:";
            TextBoxResult.ReadOnly = true;

            log.Debug("PsidAuthenticate - Page_Load, sender:" + sender + ", IsPostBack? " + this.IsPostBack);
            if (!IsPostBack)
            {
                using (AuthenticationService auth = psid.GetAuthenticationService())
                {
                    try
                    {
                        string[] methods = auth.GetMethods();
                        log.Debug("Authentication Methods: " + methods.Length);
                        foreach (string m in methods)
                        {
                            DropDownListMethods.Items.Add(m);
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Warn("GetAuthenticationMethods - Error Msg: " + ex.Message, ex);
                        return;
                    }
                }
            }


        }

        protected void ButtonAuthenticate_Click(object sender, EventArgs e)
        {
            log.Debug("ButtonAuthenticate_Click");
            string username = TextBoxUsername.Text;
            string passwd = TextBoxPassword.Text;
            string challengeinfo = lState.Text;
            // With an empty method list nothing is selected, and the click does nothing but log.
            if (DropDownListMethods.SelectedItem == null)
            {
                log.Debug("No authentication method.");
                return;
            }
            string method = DropDownListMethods.SelectedItem.Value;



            using (AuthenticationService auth = psid.GetAuthenticationService())
            {
                try
                {

                    AuthenticationReply ar = auth.Authenticate(method, username, passwd, challengeinfo);

                    // Both conditions are needed: a Challenge without a session ID is handled like
                    // any other reply and resets the form.
                    if (ar.SessionId != null && ar.Code == ReplyCode.Challenge)
                    {
                        TextBoxUsername.ReadOnly = true;
                        lPwd.Text = "OTP:";
                        lState.Text = ar.SessionId;
                    }
                    else
                    {
                        TextBoxUsername.ReadOnly = false;
                        lState.Text = "";
                    }


                    TextBoxResult.Text = "Reply Code: " + ar.Code + Environment.NewLine +
                        "Reply Message: " + ar.ReplyMessage;
                }
                catch (Exception ex)
                {
                    log.Warn("Authenticate - Error Msg: " + ex.Message, ex);
                    // Unlike a normal reply, an exception leaves lState and the username lock
                    // unchanged, so a pending challenge can be retried.
                    TextBoxResult.Text = "Error: " + ex.Message;
                    return;
                }
            }
        }
    }
}
