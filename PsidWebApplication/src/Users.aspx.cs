/*
 * Admin page to look up a user by name, show the user's details and flags, and create, update or
 * delete the user through the user service. The user being worked on is kept in the session under
 * "UserObject". Searches and the token buttons reload it from the service, the three checkboxes
 * edit that session copy, and Update sends it back. ShowUser alone decides which controls are
 * enabled: none for an empty name box, only Create for a name found solely by the storage lookup,
 * and all but Create for an existing user. The token buttons open popup pages that read the same
 * session entry.
 */
using PsidWebApplication.PSIDUserService;
using System;
using System.Web.UI;
using log4net;
using System.Reflection;

namespace PsidWebApplication
{
    public partial class PSIDUsers : System.Web.UI.Page
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        PSIDWebServicesHelper psid = new PSIDWebServicesHelper();

        protected void Page_Load(object sender, EventArgs e)
        {
            log.Debug("Page_Load, Sender:" + sender + ", IsPostBack? " + IsPostBack);
            if (!IsPostBack)
            {
                // The script opens the popup in the browser. Because it does not cancel the click,
                // the button still posts back to its server handler, which reloads the user from
                // the service.
                BtnAddToken.Attributes.Add("onclick", "window.open('AddToken.aspx',null,'height=350, width=250,status= no, resizable= no, scrollbars=no, toolbar=no,location=no,menubar=no ');");
                BtnDelToken.Attributes.Add("onclick", "window.open('DelToken.aspx',null,'height=350, width=250,status= no, resizable= no, scrollbars=no, toolbar=no,location=no,menubar=no ');");
                BtnSyncToken.Attributes.Add("onclick", "window.open('SyncToken.aspx',null,'height=350, width=250,status= no, resizable= no, scrollbars=no, toolbar=no,location=no,menubar=no ');");
                // A user left in the session from an earlier visit is shown at once. ShowUser
                // makes every control visible, so for a null user the block below hides them all
                // again.
                User user = (User)Session["UserObject"];
                ShowUser(user);
                if (user == null)
                {
                    CheckBoxDisabled.Visible = false;
                    CheckBoxLocked.Visible = false;
                    CheckBoxTimeLocked.Visible = false;
                    ResultTextBox.Visible = false;
                    ButtonCreate.Visible = false;
                    ButtonCreate.Enabled = false;
                    ButtonDelete.Visible = false;
                    ButtonDelete.Enabled = false;
                    ButtonUpdate.Visible = false;
                    ButtonUpdate.Enabled = false;
                    BtnAddToken.Visible = false;
                    BtnDelToken.Visible = false;
                    BtnSyncToken.Visible = false;
                }
            }
        }

        protected void ButtonSearch_Click(object sender, EventArgs e)
        {
            // The result box is shown even when the search stops early on an empty name.
            ResultTextBox.Visible = true;
            try
            {
                String username = TextBoxUsername.Text;
                // An empty name box ends the search without changing the session user or the
                // display.
                if (String.IsNullOrEmpty(username))
                {
                    log.Debug("Search - Empty username.");
                    return;
                }
                log.Debug("Search - Username: " + username);
                User user;
                using (UserService servUser = psid.GetUserService())
                {
                    user = servUser.Get(username);
                }

                /*
                 * ShowUser will appropriately handle a null user.
                 */
                ShowUser(user);

                // A null result is stored as well, so an unknown name clears any user left from an
                // earlier search, and the checkbox handlers then do nothing.
                Session["UserObject"] = user;
            }
            catch (Exception ex)
            {
                // A failed lookup leaves the earlier session user and display as they were.
                log.Warn("Search - Error Msg: " + ex.Message, ex);
            }

        }
        /// <summary>
        /// Sets visibility on all controls, then chooses one of four states: empty name box; name
        /// found only by the storage lookup; name found nowhere or the storage lookup failed; or an
        /// existing user. Every null-user branch returns early with its own Enabled and Checked
        /// settings.
        /// </summary>
        private void ShowUser(User user)
        {
            // Everything is made visible first, so the branches below only change Enabled and
            // Checked.
            CheckBoxDisabled.Visible = true;
            CheckBoxLocked.Visible = true;
            CheckBoxTimeLocked.Visible = true;

            ResultTextBox.Visible = true;

            ButtonCreate.Visible = true;
            ButtonDelete.Visible = true;
            ButtonUpdate.Visible = true;
            BtnAddToken.Visible = true;
            BtnDelToken.Visible = true;
            BtnSyncToken.Visible = true;

            if (user == null)
            {
                // An empty name box means nothing has been searched, so every action is disabled.
                if (String.IsNullOrEmpty(TextBoxUsername.Text))
                {
                    //If the text-box is empty, show all things disabled.
                    log.Debug("ShowUser - text field empty or null.");
                    ButtonCreate.Enabled = false;
                    ButtonDelete.Enabled = false;
                    ButtonUpdate.Enabled = false;
                    BtnAddToken.Enabled = false;
                    BtnDelToken.Enabled = false;
                    BtnSyncToken.Enabled = false;

                    CheckBoxDisabled.Enabled = false;
                    CheckBoxLocked.Enabled = false;
                    CheckBoxTimeLocked.Enabled = false;

                    CheckBoxDisabled.Checked = false;
                    CheckBoxLocked.Checked = false;
                    CheckBoxTimeLocked.Checked = false;
                    return;
                }
                else
                {
                    // This text remains only when the storage lookup finds nothing or throws; the
                    // found branch overwrites it.
                    ResultTextBox.Text = "User not found.";
                    using (UserService storage = psid.GetUserService())
                    {

                        try
                        {
                            // A hit from GetStorageUser makes Create the only enabled action,
                            // because no service user exists yet for this name.
                            User storageUser = storage.GetStorageUser(TextBoxUsername.Text);
                            if (storageUser != null)
                            {
                                log.Debug("ShowUser - user found in user storage: " + storageUser);
                                ResultTextBox.Text = "Press 'Create' to create the BriroTro ID user.\n\n";
                                ResultTextBox.Text += "Username: " + storageUser.Username + "\n";
                                ResultTextBox.Text += "DN: " + storageUser.DistinguishedName + "\n";
                                ButtonCreate.Enabled = true;
                                ButtonDelete.Enabled = false;
                                ButtonUpdate.Enabled = false;
                                BtnAddToken.Enabled = false;
                                BtnDelToken.Enabled = false;
                                BtnSyncToken.Enabled = false;

                                CheckBoxDisabled.Enabled = false;
                                CheckBoxLocked.Enabled = false;
                                CheckBoxTimeLocked.Enabled = false;

                                CheckBoxDisabled.Checked = false;
                                CheckBoxLocked.Checked = false;
                                CheckBoxTimeLocked.Checked = false;
                                return;
                            }
                            else
                            {
                                log.Debug("ShowUser - user not found in user storage");
                                ButtonCreate.Enabled = false;
                                ButtonDelete.Enabled = false;
                                ButtonUpdate.Enabled = false;
                                BtnAddToken.Enabled = false;
                                BtnDelToken.Enabled = false;
                                BtnSyncToken.Enabled = false;

                                CheckBoxDisabled.Enabled = false;
                                CheckBoxLocked.Enabled = false;
                                CheckBoxTimeLocked.Enabled = false;

                                CheckBoxDisabled.Checked = false;
                                CheckBoxLocked.Checked = false;
                                CheckBoxTimeLocked.Checked = false;
                                return;
                            }
                        }
                        catch (Exception ex)
                        {
                            log.Warn("ShowUser - Error Msg: " + ex.Message, ex);
                            ButtonCreate.Enabled = false;
                            ButtonDelete.Enabled = false;
                            ButtonUpdate.Enabled = false;
                            BtnAddToken.Enabled = false;
                            BtnDelToken.Enabled = false;
                            BtnSyncToken.Enabled = false;

                            CheckBoxDisabled.Enabled = false;
                            CheckBoxLocked.Enabled = false;
                            CheckBoxTimeLocked.Enabled = false;

                            CheckBoxDisabled.Checked = false;
                            CheckBoxLocked.Checked = false;
                            CheckBoxTimeLocked.Checked = false;
                            return;
                        }
                    }
                }
            }
            // Reaching this point means user is not null, since every null path above returns.
            ButtonCreate.Enabled = false;
            ButtonDelete.Enabled = true;
            ButtonUpdate.Enabled = true;
            BtnAddToken.Enabled = true;
            BtnDelToken.Enabled = true;
            BtnSyncToken.Enabled = true;

            CheckBoxDisabled.Enabled = true;
            CheckBoxLocked.Enabled = true;
            CheckBoxTimeLocked.Enabled = true;

            // The name box is rewritten with the name as the service returned it, and the Create
            // and token handlers read that box.
            TextBoxUsername.Text = user.Username;
            ResultTextBox.Text = "Username: " + user.Username + "\n";
            ResultTextBox.Text += "DN: " + user.DistinguishedName + "\n";
            // CreateTime and LastLogin go to the DateTime(long) constructor, so they are read as
            // ticks. A LastLogin of 0 is shown as N/A rather than as year 1.
            ResultTextBox.Text += "Date created: " + new DateTime(user.CreateTime) + "\n";
            if (user.LastLogin == 0)
            {
                ResultTextBox.Text += "Last Login: N/A \n";
            }
            else
            {
                ResultTextBox.Text += "Last Login: " + new DateTime( user.LastLogin) + "\n";
            }
            ResultTextBox.Text += "OATH: ";
            // Delete Token is enabled only when the user has at least one token. Token names are
            // listed separated by spaces.
            if (user.Tokens.Length == 0)
            {
                // No Tokens
                BtnDelToken.Enabled = false;
                ResultTextBox.Text += "N/A";
            }
            else
            {
                BtnDelToken.Enabled = true;
                foreach (UserToken ut in user.Tokens)
                {
                    ResultTextBox.Text += ut.Name + " ";
                }
            }

            // The checkboxes mirror the loaded user, so Update sends the flags back unchanged
            // unless they were edited.
            CheckBoxLocked.Checked = user.Locked;
            CheckBoxTimeLocked.Checked = user.TimeLocked;
            CheckBoxDisabled.Checked = user.Disabled;
        }

        protected void CheckBoxLocked_CheckedChanged(object sender, EventArgs e)
        {
            User user = (User)Session["UserObject"];
            if (user == null)
            {
                // With no session user, the change is ignored.
                return;
            }
            log.Debug("CheckBoxLocked_CheckedChanged - User " + user.Username + ", locked? " + CheckBoxLocked.Checked);
            // Only the session copy changes here; nothing reaches the service until
            // ButtonUpdate_Click.
            user.Locked = CheckBoxLocked.Checked;
            Session["UserObject"] = user;
        }

        protected void CheckBoxTimeLocked_CheckedChanged(object sender, EventArgs e)
        {
            User user = (User)Session["UserObject"];
            if (user == null)
            {
                return;
            }
            log.Debug("CheckBoxTimeLocked_CheckedChanged - User " + user.Username + ", time-locked? " + CheckBoxTimeLocked.Checked);
            // As with Locked, only the session copy is edited.
            user.TimeLocked = CheckBoxTimeLocked.Checked;
            Session["UserObject"] = user;
        }

        protected void CheckBoxDisabled_CheckedChanged(object sender, EventArgs e)
        {
            User user = (User)Session["UserObject"];
            if (user == null)
            {
                return;
            }
            log.Debug("CheckBoxDisabled_CheckedChanged - User " + user.Username + ", disabled? " + CheckBoxDisabled.Checked);
            // As with Locked, only the session copy is edited.
            user.Disabled = CheckBoxDisabled.Checked;
            Session["UserObject"] = user;
        }

        protected void ButtonUpdate_Click(object sender, EventArgs e)
        {
            User user = (User)Session["UserObject"];
            if (user == null)
            {
                log.Debug("Update - No user in session.");
                return;
            }
            try
            {
                log.Debug("Update - Username: " + user.Username);
                log.Debug("Update - User Locked? " + user.Locked);
                using (UserService servUser = psid.GetUserService())
                {
                    // The whole session object is sent, including all three flags as edited
                    // through the checkboxes.
                    servUser.Update(user);
                    /* 
                     * Refresh user object from storage after the update
                     */
                    user = servUser.Get(user.Username);
                }

                // The reloaded copy goes to both the display and the session. If the reload
                // returns null, ShowUser falls into its not-found branches.
                ShowUser(user);
                Session["UserObject"] = user;

            }
            catch (Exception ex)
            {
                // On failure, the session still holds the edited object.
                log.Warn("Update - Error Msg: " + ex.Message, ex);
            }
        }

        protected void BtnAddToken_Click(object sender, EventArgs e)
        {
            // The token handlers reload by the name in the text box, not the session user, so a
            // different name typed before clicking switches the session to that user.
            String username = TextBoxUsername.Text;
            if (String.IsNullOrEmpty(username))
            {
                log.Debug("Add Token - Empty username.");
                return;
            }
            try
            {
                // Refresh
                using (UserService servUser = psid.GetUserService())
                {
                    User user = servUser.Get(username);
                    ShowUser(user);
                    Session["UserObject"] = user;
                }
            }
            catch (Exception ex)
            {
                log.Warn("Add Token - Error Msg: " + ex.Message, ex);
            }
        }
        protected void BtnDelToken_Click(object sender, EventArgs e)
        {
            // Like BtnAddToken_Click, this reloads whichever name is in the text box.
            String username = TextBoxUsername.Text;
            if (String.IsNullOrEmpty(username))
            {
                log.Debug("Delete Token - Empty username.");
                return;
            }
            try
            {
                // Refresh
                using (UserService servUser = psid.GetUserService())
                {
                    User user = servUser.Get(username);
                    ShowUser(user);
                    Session["UserObject"] = user;
                }
            }
            catch (Exception ex)
            {
                log.Warn("Delete Token - Error Msg: " + ex.Message, ex);
            }
        }
        protected void BtnSyncToken_Click(object sender, EventArgs e)
        {
            // Like BtnAddToken_Click, this reloads whichever name is in the text box.
            String username = TextBoxUsername.Text;
            if (String.IsNullOrEmpty(username))
            {
                log.Debug("Sync Token - Empty username.");
                return;
            }
            try
            {
                // Refresh
                using (UserService servUser = psid.GetUserService())
                {
                    User user = servUser.Get(username);
                    ShowUser(user);
                    Session["UserObject"] = user;
                }
            }
            catch (Exception ex)
            {
                log.Warn("Sync Token - Error Msg: " + ex.Message, ex);
            }

        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            log.Debug("ButtonCreate_Click");
            String username = TextBoxUsername.Text;
            if (String.IsNullOrEmpty(username))
            {
                log.Debug("Create - Empty username.");
                return;
            }
            try
            {
                log.Debug("Create - Username: " + username);
                using (UserService servUser = psid.GetUserService())
                {
                    // The returned user is shown and stored just like a search result. A null
                    // return runs ShowUser's not-found checks again.
                    User user = servUser.Create(username);
                    ShowUser(user);
                    Session["UserObject"] = user;
                }
            }
            catch (Exception ex)
            {
                log.Warn("Create - Error Msg: " + ex.Message, ex);
            }
        }
        protected void ButtonDelete_Click(object sender, EventArgs e)
        {
            log.Debug("ButtonDelete_Click");
            User user = (User)Session["UserObject"];
            if (user == null)
            {
                log.Debug("Delete - No user in session to delete. ");
                return;
            }
            try
            {
                string username = user.Username;
                log.Debug("Delete - Username: " + username);
                using (UserService servUser = psid.GetUserService())
                {
                    // The session object is passed to Delete. A false result leaves the display
                    // and the session user unchanged.
                    bool result = servUser.Delete(user);
                    if (!result)
                    {
                        return;
                    }
                    log.Debug("Delete - Result: " + result);
                    /* 
                    * Refresh user object
                    */
                    user = servUser.Get(username);


                    // If the reload returns null, ShowUser shows the storage-lookup state and the
                    // session user is cleared.
                    ShowUser(user);
                    Session["UserObject"] = user;

                }
            }
            catch (Exception ex)
            {
                log.Warn("Delete - Error Msg: " + ex.Message, ex);
            }
        }
    }
}
