/*
 * Counts the entries in the "BriroTroID_AuditLog" Windows event log by instance ID on every page
 * load and draws the totals as three bars in one chart series. Nothing is cached, so the whole log
 * is read again on each request. The chart's "tLogins" series is looked up by name, so it must
 * already exist in the page markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing;
using log4net;
using System.Reflection;
using System.Web.UI.DataVisualization.Charting;
using System.Diagnostics;

namespace PsidWebApplication
{
    public partial class ChartAuditSummary : System.Web.UI.Page
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        PSIDWebServicesHelper psid = new PSIDWebServicesHelper();

        protected void Page_Load(object sender, EventArgs e)
        {
            EventLog eventLog = new EventLog("BriroTroID_AuditLog");
            eventLog.Source = "BriroTroID";
            // Count is used only for the debug line; the loop below walks the entries itself.
            int amountLogs = eventLog.Entries.Count;
            log.Debug("Count: " + amountLogs);

            int challenged = 0;
            int succeeded = 0;
            int failed = 0;
            int errors = 0;

            // Entries with any other instance ID match no case and are not counted.
            foreach (EventLogEntry entry in eventLog.Entries)
            {
                // 1 counts as succeeded, 2 as failed, 3 as challenged and 4 as errors. Only
                // succeeded and failed are charted.
                switch (entry.InstanceId)
                {
                    case 1:
                        succeeded++;
                        break;
                    case 2:
                        failed++;
                        break;
                    case 3:
                        challenged++;
                        break;
                    case 4:
                        errors++;
                        break;
                }
            }
            // Closed only after the loop, because the entries are enumerated from the open log.
            eventLog.Close();

            // The total adds only succeeded and failed entries, so 7 successes, 3 failures and 2
            // challenges give 10.
            int logins = succeeded + failed;

            DataPoint dpLogins = new DataPoint();
            DataPoint dpSucceeded = new DataPoint();
            DataPoint dpFailed = new DataPoint();

            // The three points sit at consecutive X values in the order total, succeeded, failed,
            // which fixes their order along the axis; each label shows the raw count.
            dpLogins.XValue = 2005;
            dpLogins.YValues = new double[] { logins };
            dpLogins.Label = logins.ToString();
            dpLogins.LabelBackColor = Color.Wheat;
            dpLogins.Color = Color.CornflowerBlue;

            dpSucceeded.XValue = 2006;
            dpSucceeded.YValues = new double[] { succeeded };
            dpSucceeded.Label = succeeded.ToString();
            dpSucceeded.LabelBackColor = Color.Wheat;
            dpSucceeded.Color = Color.LimeGreen;

            dpFailed.XValue = 2007;
            dpFailed.YValues = new double[] { failed };
            dpFailed.Label = failed.ToString();
            dpFailed.LabelBackColor = Color.Wheat;
            dpFailed.Color = Color.OrangeRed;

            chAuditSummary.Series["tLogins"].Points.Add(dpLogins);
            chAuditSummary.Series["tLogins"].Points.Add(dpSucceeded);
            chAuditSummary.Series["tLogins"].Points.Add(dpFailed);
            chAuditSummary.ApplyPaletteColors();
        }
    }
}
