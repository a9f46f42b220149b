/*
 * Shows the configured version string in the master page, along with the last-modified time of the
 * file behind the current request. If that time cannot be read, the current time is shown instead.
 */
using Obtavo.Config3;
using System;
using System.IO;
using System.Web.UI;

namespace PsidWebApplication
{
    public partial class Site : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            LabelVersion.Text = ConfigurationStatic.Instance().Version;

            string lastWriteTimeAsString;
            DateTime lastWriteTime = DateTime.Now;
            // The current time is the fallback when reading the file fails.
            lastWriteTimeAsString = lastWriteTime.ToString(); // set default as today
            try
            {
                // MapPathSecure turns the executing page's virtual path into a physical path. Any
                // exception from that call or from reading the file's time is caught, and the
                // fallback is kept.
                string thisFile = MapPathSecure(Page.Request.CurrentExecutionFilePath);
                lastWriteTime = new FileInfo(thisFile).LastWriteTime;    // last modify time
                lastWriteTimeAsString = lastWriteTime.ToString();
            }
            catch (Exception ex)
            {
            }
            LabelLastWrite.Text = "Last changed: " + lastWriteTimeAsString;
        }
    }
}
