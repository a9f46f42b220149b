/*
 * Sends a message through the notification web service. The first load fills the drop-down with
 * the method names the service reports. The button sends the selected method, the message text and
 * the recipient string, then writes the reply into the result box. Each handler creates its own
 * service client and disposes of it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using log4net;
using System.Reflection;
using PsidWebApplication.PSIDNotificationService;

namespace PsidWebApplication
{
    public partial class NotifyUser : System.Web.UI.Page
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        PSIDWebServicesHelper psid = new PSIDWebServicesHelper();

        protected void Page_Load(object sender, EventArgs e)
        {
            log.Debug("Page_Load, Sender:" + sender + ", IsPostBack? " + this.IsPostBack);

            // Filled only on the first load, because postbacks keep the items through view state;
            // if GetMethods throws, the failure is logged and the list stays empty.
            if (!IsPostBack)
            {
                using (NotificationService noti = psid.GetNotificationService())
                {
                    try
                    {


                        string[] methods = noti.GetMethods();

                        foreach (string m in methods)
                        {
                            log.Debug("Method: " + m);
                            DropDownListNotifications.Items.Add(m);
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Warn("GetNotificationMethods - Error Msg: " + ex.Message, ex);
                        return;
                    }

                }
            }
        }

        protected void BtnNotify_Click(object sender, EventArgs e)
        {
            if (TextBoxMessage != null && TextBoxNotifyString != null)
            {
                using (NotificationService noti = psid.GetNotificationService())
                {
                    try
                    {
                        // Arguments are passed in the order method, message, recipient, matching
                        // Notify(method, message, to).
                        NotificationReply nr = noti.Notify(DropDownListNotifications.SelectedValue, TextBoxMessage.Text, TextBoxNotifyString.Text);
                        log.Debug("Code: " + nr.Code + ", PreprocessTo: " + nr.PreProcessTo + ", Message: " + nr.Message);

                        TextBoxResult.Text = "Sending message to " + nr.PreProcessTo.ToString() + " (" + TextBoxNotifyString.Text + ") using " + DropDownListNotifications.SelectedValue + ".";
                        TextBoxResult.Text += "\n\n";
                        TextBoxResult.Text += "Reply Code: '" + nr.Code + "'\n" + "Message: '" + nr.Message + "'";
                        // The inputs are cleared only after a reply has been shown; on an
                        // exception the catch only logs, so the inputs and the previous result
                        // text stay as they were.
                        TextBoxNotifyString.Text = "";
                        TextBoxMessage.Text = "";

                    }
                    catch (Exception ex)
                    {
                        log.Warn("Notify - Error Msg: " + ex.Message, ex);
                        return;
                    }
                }

            }
        }
    }
}
