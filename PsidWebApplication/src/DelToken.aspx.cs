/*
 * Lets the user held in the session remove one of their tokens. The list box is filled from that
 * user's tokens. The delete button rebuilds the token array without the chosen name, sends it to
 * the user service and reloads the user into the session. Both handlers need a User already stored
 * under "UserObject".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using log4net;
using System.Reflection;
using PsidWebApplication.PSIDUserService;
using System.Diagnostics;
using PsidWebApplication.PSIDNotificationService;

namespace PsidWebApplication
{
    public partial class DelToken : System.Web.UI.Page
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        PSIDWebServicesHelper psid = new PSIDWebServicesHelper();

        protected void Page_Load(object sender, EventArgs e)
        {
            btnDelToken.Attributes.Add("onclick", "return confirm_delete();");  // <- Java script for confirming delete
            User user = (User)Session["UserObject"];    // <- Get userinformation from Session variable
            lUserName.Text = user.Username;
            // Items are added only on the first load; on postbacks the list box keeps its items
            // from view state, so adding them again would duplicate them.
            if (!IsPostBack)
            {
                foreach (UserToken t in user.Tokens)
                {
                    // The visible text is the name plus the platform, but the value is the name
                    // alone, which is what the click handler matches on.
                    lbDelToken.Items.Add(new ListItem(t.Name + "(" + t.Platform + ")", t.Name));
                }
            }
        }

        protected void btnDelToken_Click(object sender, EventArgs e)
        {
            ListItem selectedItem = lbDelToken.SelectedItem; // <- Gets the selected item from the datatable
            if (selectedItem == null)
            {
                log.Debug("No token selected.");
                return;
            }

            log.Debug("Remove Token, li: " + selectedItem + " with name " + selectedItem.Value);
            User user = (User)Session["UserObject"];
            if (user == null)
            {
                log.Debug("No user.");
                return;
            }

            // remove token from user's token list

            UserToken[] oldTokens = user.Tokens;
            // Every token whose name equals the selected value is dropped, so tokens sharing a
            // name all go; with tokens A and B and A selected, only B is kept.
            List<UserToken> newTokens = new List<UserToken>();      // make temp token list
            foreach (UserToken t in user.Tokens)
            {
                if (t.Name != selectedItem.Value)
                    newTokens.Add(t);
            }

            user.Tokens = newTokens.ToArray();              // override orginal token list



            using (UserService servUser = psid.GetUserService())
            {
                try
                {
                    servUser.Update(user);
                    // The item is removed only after Update returns, so a failed update leaves the
                    // list as it was.
                    lbDelToken.Items.Remove(lbDelToken.SelectedItem);

                    // refresh page -> reload user object
                    User newUser = servUser.Get(user.Username);
                    // The session then holds the service's freshly fetched copy rather than the
                    // locally edited object.
                    Session["UserObject"] = newUser;
                }
                catch (Exception ex)
                {
                    // Failures are only logged, and the page shows no message; the session user
                    // gets its tokens back.
                    log.Warn("Delete Token - Error Msg: " + ex.Message, ex);
                    user.Tokens = oldTokens;
                    return;
                }
            }
        }
    }
}
