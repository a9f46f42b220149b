namespace PsidWebApplication
{

    using System;
    using log4net;

    /// <summary>
    /// Used to view the BriroTro ID Web Services log file.
    /// </summary>
    public partial class ViewWSLog : LogPage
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
            // Loading the page only writes a debug entry; the log is read when the refresh button
            // is clicked.
            log.Debug(String.Empty);
        }

        /// <summary>
        /// Refresh button click.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event args.</param>
        protected void btnLogRefresh_Click(object sender, EventArgs e)
        {
            // The web services log sits in a logs folder beside the bin folder taken from the
            // application settings.
            tLogWindow.Text = GetLogFile(psid.GetPSIDBinPathFromAppSettings() + "/../logs/psid-ws.log", cbIgnoreFileSize.Checked);
        }
    }
}
