/*
 * Shows the admin log in a text box when the refresh button is clicked; the file is read by
 * GetLogFile from the LogPage base class.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using log4net;
using System.Reflection;

namespace PsidWebApplication
{
    public partial class ViewAdminLog : LogPage
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        PSIDWebServicesHelper psid = new PSIDWebServicesHelper();

        protected void Page_Load(object sender, EventArgs e)
        {
            log.Debug("");
        }

        protected void btnLogRefresh_Click(object sender, EventArgs e)
        {
            // display admin log file in text box

            string appPath = psid.GetPSIDBinPathFromAppSettings();
            // The path goes up one level from the configured bin path into the logs folder next to
            // it; the checkbox state is passed as GetLogFile's second argument.
            tLogWindow.Text = GetLogFile(appPath + "/../logs/admin.log", cbIgnoreFileSize.Checked);
        }
    }
}
