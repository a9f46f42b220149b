namespace PsidWebApplication
{
    using System.IO;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using log4net;

    /// <summary> 
    /// The log page. 
    /// </summary>
    public partial class LogPage : System.Web.UI.Page
    {
        /// <summary>
        /// The log.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Retrieves and returns the specified logfile.
        /// </summary>
        /// <param name="filename">File name.</param>
        /// <param name="ignoreFileSize">Ignore file size.</param>
        /// <returns>Contents of the log file.</returns>
        public string GetLogFile(string filename, bool ignoreFileSize)
        {
            // Reads a log file through a temporary copy so that the file the server is still
            // writing to is only read from, never opened for writing.
            log.Debug("Filename: " + filename + " (ignore file size? " + ignoreFileSize + ")");

            // Path
            string tempfilename = Path.GetFileName(filename);
            // Only the file-name part of the input is kept for the copy, so the copy always lands
            // in the temp folder under this page's directory; that folder must exist and be
            // writable.
            string localDir = Server.MapPath("./");
            tempfilename = Path.GetFullPath(localDir + "temp/" + tempfilename);
            log.Debug("Temp filename: " + tempfilename);

            // Check log
            if (!File.Exists(filename))
            {
                log.Debug("Log filename not available.");
                return "Logfile not available.";
            }

            FileInfo f = new FileInfo(filename);
            log.Debug("Log file size: " + f.Length);

            // Check log size is not too large.
            if (!ignoreFileSize && f.Length >= 20480000)
            {
                // The limit is 20,480,000 bytes, which is 20,000 KiB; the check can be bypassed by
                // the ignore-file-size flag.
                return "Log file(" + filename + ") is larger than 20MB, refusing to display...";
            }

            // Copy then open for read only.
            File.Copy(filename, tempfilename, true);
            // The copy is opened read-only with ReadWrite sharing so other readers of the temp
            // copy are not blocked.
            FileStream fs = new FileStream(tempfilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            StreamReader sr = new StreamReader(fs);

            // Read
            string logtext = sr.ReadToEnd();
            sr.Close();
            fs.Close();

            return logtext;
        }
    }
}
