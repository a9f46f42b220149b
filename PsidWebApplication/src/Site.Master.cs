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

            string fileSizeAsString;
            // Defaults to the current time so the label still shows a timestamp if the page file
            // cannot be mapped or read.
            DateTime fileCreationTime = System.DateTime.Now;
            fileSizeAsString = fileCreationTime.ToString(); // set default as today
            try
            {
                // CurrentExecutionFilePath is the requested .aspx page, so the date shown belongs
                // to that page, not to this master page.
                string ThisFile = MapPathSecure(Page.Request.CurrentExecutionFilePath);
                fileCreationTime = new System.IO.FileInfo(ThisFile).LastWriteTime;    // last modify time
                fileSizeAsString = fileCreationTime.ToString();
            }
            catch (Exception ex)
            {
            }
            LabelLastWrite.Text = "Last changed: " + fileSizeAsString;
        }
    }
}
