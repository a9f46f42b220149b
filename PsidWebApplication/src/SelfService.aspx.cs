/*
 * Self-service page that shows whether the signed-in user's account is locked and lets that user
 * unlock it. On the first load it strips any domain prefix from the authenticated name and fetches
 * that user from the user service. It stores the result in the session under "UserObject", the key
 * the AddToken and Users pages also read. The button then works on that session copy.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using log4net;
using System.Reflection;
using PsidWebApplication.PSIDUserService;

namespace PsidWebApplication
{
    public partial class SelfService : System.Web.UI.Page
    {
        PSIDWebServicesHelper psid = new PSIDWebServicesHelper();
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string username = User.Identity.Name;
                if (username.Contains(@"\")) {
                    username = username.Substring(username.IndexOf(@"\")+1);
                }
                log.Debug("Username: " + username);
                TextBoxUsername.Text = username;
                try
                {
                    UserService servUser = psid.GetUserService();
                    User user = servUser.Get(username);
                    // If the service knows no such user, the button stays disabled and nothing is
                    // stored in the session.
                    if (user == null)
                    {
                        ButtonLockUnlock.Enabled = false;
                        return;
                    }
                    else {
                        ShowUser(user);
                        Session["UserObject"] = user;
                    }
                }
                catch (Exception ex)
                {
                    // A service failure also leaves the button disabled; only the message is
                    // logged.
                    log.Warn("E: " + ex.Message);
                    ButtonLockUnlock.Enabled = false;
                }
            }
        }
        private void ShowUser(User user)
        {
            // The button is enabled only for a locked account, and its caption reads Un-lock in
            // both branches. An unlocked user therefore has no button to press.
            if (user.Locked)
            {
                ButtonLockUnlock.Enabled = true;
                ButtonLockUnlock.Text = "Un-lock";
            }
            else {
                ButtonLockUnlock.Enabled = false;
                ButtonLockUnlock.Text = "Un-lock";
            }
        }

        protected void ButtonLockUnlock_Click(object sender, EventArgs e)
        {
            User user = (User)Session["UserObject"];
            if (user != null)
            {
                // The flag is flipped on the session copy and the whole object is sent to Update.
                // Because the button is enabled only when the account is locked, a click unlocks
                // it.
                user.Locked = !user.Locked;
                UserService servUser = psid.GetUserService();
                servUser.Update(user);
                // The button is redrawn from the flipped local value, not from a reloaded copy, so
                // after an unlock it becomes disabled.
                ShowUser(user);
            }
        }
    }
}
