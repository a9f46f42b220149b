namespace PsidWebApplication
{

    using System;
    using System.Diagnostics;
    using System.Text;
    using System.Web.UI;
    using log4net;

    /// <summary>
    /// Logging for rejected, error, success counters.
    /// </summary>
    public partial class ViewPSIDEventLog : System.Web.UI.Page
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
            log.Debug("Page_Load");
        }

        /// <summary>
        /// Refresh button click.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event args.</param>
        protected void btnLogRefresh_Click(object sender, EventArgs e)
        {
            log.Debug("btnLogRefresh_Click");

            // The audit event log name and the source below must match what the authentication
            // server writes its audit events to.
            EventLog myLog = new EventLog("BriroTroID_AuditLog");
            myLog.Source = "BriroTroID";
            StringBuilder sb = new StringBuilder();

            // The total includes every entry in the log, so it can exceed the sum of the four
            // counters when other instance IDs are present.
            int count = myLog.Entries.Count;
            log.Debug("Count: " + count);

            // Instance IDs are 1=success 2=failure 3=waitchallenge 4=other errors
            int success = 0;
            int reject = 0;
            int errors = 0;
            int challenged = 0;
            foreach (EventLogEntry ev in myLog.Entries)
            {
                // Only instance IDs 1 to 4 are counted.
                switch (ev.InstanceId)
                {
                    case 1:
                        success++;
                        break;
                    case 2:
                        reject++;
                        break;
                    case 3:
                        challenged++;
                        break;
                    case 4:
                        errors++;
                        break;
                }
            }

            log.Debug("success: " + success + ", rejected: " + reject + ", error: " + errors);

            // Entry 0 is the oldest event, which gives the start date of the totals; an empty log
            // counts from today.
            sb.Append("Total BriroTro ID authentication events (since " + (count > 0 ? myLog.Entries[0].TimeWritten : DateTime.Now).ToShortDateString() + "):" + count + "\n");
            sb.Append("Succeeded:" + success + "\n");
            sb.Append("Challenged:" + challenged + "\n");
            sb.Append("Rejected:" + reject + "\n");
            sb.Append("Errors:" + errors + "\n");
            sb.Append("\n\n");

            // The newest entries are at the end of the log
            for (int i = 0; i < 25; i++)
            {
                try
                {
                    // Reads backwards from the newest entry; when the log holds fewer than 25
                    // entries the index goes negative and the empty catch skips those rows.
                    string entry = "== EVENT==\nDate: " + myLog.Entries[count - 1 - i].TimeWritten + "\n" + myLog.Entries[count - 1 - i].Message + "\n\n";
                    sb.Append(entry);
                }
                catch
                {
                }
            }

            myLog.Close();

            tLogWindow.Text = sb.ToString();
        }
    }
}
