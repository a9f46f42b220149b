/*
 * Lets an operator add a software or hardware token to the user stored in the session under
 * "UserObject". On the first load the page shows the user name and current tokens, fills the
 * platform and code-digit drop-downs, and hides the entry controls. Choosing a platform then shows
 * either the code-digit picker with the soft-token button or the serial-number box with the
 * hardware button. Each add handler reads the session user, calls the user service, appends the
 * new token to the list box and replaces the session user with a fresh copy from the service.
 * Without a session user, the page shows a notice and fills nothing else.
 */
namespace PsidWebApplication
{

    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using log4net;
    using PSIDUserService;

    /// <summary>
    /// Adds software or hardware tokens to the user in session.
    /// </summary>
    public partial class AddToken : System.Web.UI.Page
    {
        /// <summary>
        /// BriroTro ID Web Services Helper
        /// </summary>
        private PSIDWebServicesHelper psid = new PSIDWebServicesHelper();

        /// <summary>
        /// The log.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Page Load.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event args.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only on first load
            log.Debug("Page_Load, sender:" + sender + ", IsPostBack? " + this.IsPostBack);
            // The lists are filled only on the first request, so later postbacks from the platform
            // drop-down or the add buttons do not add the same entries again.
            if (!this.IsPostBack)
            {
                // First load
                if (this.Session["UserObject"] == null)
                {
                    // With no session user the page stops here and leaves both drop-downs
                    // unfilled.
                    this.lUserName.Text = "No user in session";
                    return;
                }

                // The session value is cast directly to User, so any other type stored under this
                // key would throw here.
                User user = (User)this.Session["UserObject"];
                this.lUserName.Text = user.Username;
                // Each token is listed as "Name (Platform)", the same format both add handlers use
                // when they append a token.
                foreach (UserToken t in user.Tokens)
                {
                    this.lbCurrentTokens.Items.Add(new ListItem(t.Name + " (" + t.Platform + ")"));
                }

                // Hide details until needed
                this.lCodeDigits.Visible = false;
                // Both add buttons, the code-digit picker and the serial-number box stay hidden
                // until DropDownListPlatform_Changed decides which set to show.
                this.BtnAddSoftToken.Visible = false;
                this.BtnAddHwToken.Visible = false;
                this.DDLCodeDigits.Visible = false;
                this.lSN.Visible = false;
                this.TSerialNumber.Visible = false;

                if (user != null)
                {
                    log.Debug("Add Token - Username in session: " + user.Username);

                    // Fill platforms and digits
                    this.DropDownListPlatform.Items.Add(new ListItem("- Select platform -"));
                    // Each item's value equals its enum name. BtnAddSoftToken_Click parses it back
                    // with Enum.Parse, and the change handler compares it against Hardware and
                    // MTP. The placeholder added just before this is the item the soft-token
                    // handler rejects by its text.
                    this.DropDownListPlatform.Items.Add(new ListItem(UserTokenPlatform.WindowsMobile.ToString()));
                    this.DropDownListPlatform.Items.Add(new ListItem(UserTokenPlatform.Java.ToString()));
                    this.DropDownListPlatform.Items.Add(new ListItem(UserTokenPlatform.SymbianS60.ToString()));
                    this.DropDownListPlatform.Items.Add(new ListItem(UserTokenPlatform.SymbianUIQ.ToString()));
                    this.DropDownListPlatform.Items.Add(new ListItem(UserTokenPlatform.WindowsDesktop.ToString()));
                    this.DropDownListPlatform.Items.Add(new ListItem(UserTokenPlatform.Hardware.ToString()));
                    this.DropDownListPlatform.Items.Add(new ListItem(UserTokenPlatform.MTP.ToString()));

                    // The code lengths are offered in the order 8, 7, 6, so 8 is the first and
                    // initially selected entry. The soft-token handler falls back to 6 only if the
                    // value cannot be parsed.
                    this.DDLCodeDigits.Items.Add(new ListItem("8"));
                    this.DDLCodeDigits.Items.Add(new ListItem("7"));
                    this.DDLCodeDigits.Items.Add(new ListItem("6"));
                }
                else
                {
                    log.Debug("Add Token - No username in session. ");
                    this.lUserName.Text = "An error occured.";
                }
            }
        }

        /// <summary>
        /// Platform changed.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event args.</param>
        protected void DropDownListPlatform_Changed(object sender, EventArgs e)
        {
            // Hide everything at first...
            this.lSN.Visible = false;
            // All six entry controls are hidden first, so switching between platform kinds never
            // leaves the previous set visible.
            this.TSerialNumber.Visible = false;
            this.BtnAddHwToken.Visible = false;
            this.DDLCodeDigits.Visible = false;
            this.BtnAddSoftToken.Visible = false;
            this.lCodeDigits.Visible = false;

            // Hardware and MTP tokens are added by serial number. Every other selection, including
            // the "- Select platform -" placeholder, shows the soft-token controls instead.
            if (this.DropDownListPlatform.SelectedValue == UserTokenPlatform.Hardware.ToString() ||
                this.DropDownListPlatform.SelectedValue == UserTokenPlatform.MTP.ToString())
            {
                this.lSN.Visible = true;
                this.TSerialNumber.Visible = true;
                this.BtnAddHwToken.Visible = true;
            }
            else
            {
                this.DDLCodeDigits.Visible = true;
                this.BtnAddSoftToken.Visible = true;
                this.lCodeDigits.Visible = true;
            }
        }


        /// <summary>
        /// Add software token.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event args.</param>
        protected void BtnAddSoftToken_Click(object sender, EventArgs e)
        {
            // Any error label left visible by an earlier attempt is hidden before this one starts.
            this.lErrorMsg.Visible = false;

            log.Debug("Adding Token");
            ListItem selectedPlatform = DropDownListPlatform.SelectedItem;
            // The placeholder is matched by its text, so this string must stay identical to the
            // one added in Page_Load. Without this check, Enum.Parse below would throw on the
            // placeholder.
            if (selectedPlatform == null || selectedPlatform.Text == "- Select platform -")
            {
                lErrorMsg.Visible = true;
                lErrorMsg.Text = "* No platform selected";
                log.Debug("No platform selected");
                return;
            }

            log.Debug("Add Token: " + selectedPlatform);
            // If the session has expired, the click ends here without showing any message.
            User user = (User)this.Session["UserObject"];
            if (user == null)
            {
                log.Debug("No user.");
                return;
            }

            // Get selected platform
            UserTokenPlatform platform = (UserTokenPlatform)Enum.Parse(typeof(UserTokenPlatform), selectedPlatform.Value);
            // Enum.Parse just above reads the item's value, which is the enum name because the
            // items were built from ToString().
            log.Debug("Platform: " + platform);

            // The token name starts as the bare platform name and gets a numeric suffix only if
            // the user already has a token with that name.
            string name = platform.ToString();

            bool ok = false;
            // The suffix counter starts at 2, so a second Java token becomes Java_2 and a third
            // becomes Java_3.
            int ctr = 2;
            // Each pass scans all of the user's tokens for the current candidate. Example: with
            // existing tokens Java and Java_2, the first pass finds Java and tries Java_2. The
            // second pass finds Java_2 and tries Java_3. The third pass finds no match and stops.
            while (!ok)
            {
                bool exists = false;
                foreach (UserToken t in user.Tokens)
                {
                    if (t.Name == name)
                    {
                        exists = true;
                    }
                }

                if (exists)
                {
                    // The candidate is rebuilt from the platform name each time rather than
                    // extended, so names never stack up as Java_2_3.
                    name = platform.ToString() + "_" + ctr++;
                }
                else
                {
                    ok = true;
                }
            }

            // 6 is the code length used when the selected value cannot be converted.
            int codeDigits = 6;
            try
            {
                // Convert.ToInt16 throws on text that is not a number or does not fit in a short,
                // and the catch below then keeps the fallback of 6.
                codeDigits = Convert.ToInt16(DDLCodeDigits.SelectedValue);
                log.Debug("Code Digits: " + codeDigits);
            }
            catch (Exception)
            {
                log.Warn("Code Digits: '" + DDLCodeDigits.SelectedValue + "' is malformed. Default value " + codeDigits + " is used.");
            }

            // On a service failure the token list and the session are left unchanged and the
            // error message is shown.
            using (UserService servUser = psid.GetUserService())
            {
                try
                {
                    // The service adds the token under the unique name computed above. The list
                    // box is updated only after this call returns.
                    servUser.AddUserToken(user.Username, platform, name, codeDigits);
                    // The platform shown is the drop-down's value, which keeps the "Name
                    // (Platform)" format used in Page_Load.
                    this.lbCurrentTokens.Items.Add(new ListItem(name + " (" + this.DropDownListPlatform.SelectedValue + ")"));
                    // The session user is replaced by a fresh copy whose token list includes the
                    // new token. The uniqueness scan above reads that list on the next click.
                    this.Session["UserObject"] = servUser.Get(user.Username);
                }
                catch (Exception ex)
                {
                    log.Warn("AddSWToken - Error Msg: " + ex.Message, ex);
                    this.lErrorMsg.Visible = true;
                    this.lErrorMsg.Text = "* Token not added";
                }
            }
        }

        /// <summary>
        /// Add hardware token.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event args.</param>
        protected void BtnAddHwToken_Click(object sender, EventArgs e)
        {
            // The serial number is passed through as typed; an empty value goes to the service
            // unchanged. Clears any error message left over from an earlier click.
            string sn = this.TSerialNumber.Text;
            // The error label is cleared before the service is asked again.
            this.lErrorMsg.Visible = false;

            // As in the soft-token handler, a missing session user ends the click silently.
            User user = (User)this.Session["UserObject"];
            if (user == null)
            {
                log.Debug("No user.");
                return;
            }

            using (UserService servUser = psid.GetUserService())
            {
                try
                {
                    bool added;
                    // The last argument is true only for the MTP platform. Hardware, and any other
                    // selection, passes false.
                    if (DropDownListPlatform.SelectedValue == UserTokenPlatform.MTP.ToString())
                    {
                        added = servUser.AddUserTokenBySerialNumber(user.Username, sn, true);
                    }
                    else
                    {
                        added = servUser.AddUserTokenBySerialNumber(user.Username, sn, false);
                    }
                    // A false reply counts as a failure: the error label is shown, and neither the
                    // list box nor the session is changed.
                    if (!added)
                    {
                        this.lErrorMsg.Visible = true;
                        this.lErrorMsg.Text = "* Token not added";
                        return;
                    }
                    // Hardware tokens are listed under their serial number, not a generated name.
                    this.lbCurrentTokens.Items.Add(new ListItem(sn + " (" + this.DropDownListPlatform.SelectedValue + ")"));
                    // Reloading keeps the session copy's token list in step with the service, so
                    // later pages see the new token.
                    this.Session["UserObject"] = servUser.Get(user.Username);
                }
                catch (Exception ex)
                {
                    log.Warn("AddHWToken - Error Msg: " + ex.Message, ex);
                    this.lErrorMsg.Visible = true;
                    this.lErrorMsg.Text = "* Token not added";
                }
            }
        }
    }
}
