/*
 * Reads the Windows event log "BriroTroID_AuditLog" and shows its entries from the last seven days
 * in a text box, optionally only those whose message contains the typed user name. Page_Load hides
 * the text box on every request, and the search click, which runs after it, shows and fills it.
 * The scan walks from the newest entry backwards and stops at the first one older than the cutoff.
 */
namespace PsidWebApplication
{

    using System;
    using System.Diagnostics;
    using System.Text;
    using System.Web.UI;
    using log4net;

    /// <summary>
    /// Shows the audit events of the last 7 days, optionally for one user.
    /// </summary>
    public partial class AuditUser : System.Web.UI.Page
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
            // Hidden on every load, postbacks included, so the box is shown only in a request
            // where btnSearchUser_Click sets it visible again.
            tLogWindow.Visible = false;
        }

        /// <summary>
        /// Search user button click.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event args.</param>
        protected void btnSearchUser_Click(object sender, EventArgs e)
        {
            tLogWindow.Visible = true;
            string username = this.tUserName.Text;

            log.Debug("btnLogRefresh_Click");

            EventLog myLog = new EventLog("BriroTroID_AuditLog");
            myLog.Source = "BriroTroID";
            StringBuilder sb = new StringBuilder();

            int count = myLog.Entries.Count;
            log.Debug("Count: " + count);

            // Last 7 days messages
            bool daysAgo = false;
            DateTime criticalDate = DateTime.Now;
            // Walks newest first: with count = 100, i = 1 reads Entries[99] and i = 100 reads
            // Entries[0]; the first entry older than the cutoff ends the loop through daysAgo.
            for (int i = 1; i <= count && !daysAgo; i++)
            {
                // An entry that throws while being read is skipped and the scan goes on with the
                // next older index.
                try
                {
                    EventLogEntry ev = myLog.Entries[count - i];
                    DateTime writtenDate = ev.TimeWritten;
                    // Keeps entries written at or after now minus seven days.
                    if (writtenDate.CompareTo(criticalDate.AddDays(-7)) >= 0)
                    {
                        // A null or empty name keeps every recent entry; otherwise String.Contains
                        // does a case-sensitive substring match on the message.
                        if (String.IsNullOrEmpty(username))
                        {
                            string entry = "== EVENT==\nDate: " + ev.TimeWritten + "\n" + ev.Message + "\n\n";
                            sb.Append(entry);
                        }
                        else if (ev.Message.Contains(username))
                        {
                            string entry = "== EVENT==\nDate: " + ev.TimeWritten + "\n" + ev.Message + "\n\n";
                            sb.Append(entry);
                        }
                    }
                    else
                    {
                        log.Debug("Found an event from " + ev.TimeWritten.ToShortDateString() + " which is more than 7 days ago.");
                        daysAgo = true;
                    }
                }
                catch
                {
                }
            }

            myLog.Close();

            // Left empty when no entry matches.
            tLogWindow.Text = sb.ToString();
        }
    }
}
