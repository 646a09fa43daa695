/*
 * Shows a log file to master admins. The file name comes from "fileName" and is resolved against
 * CMSResource\Log\ under the server path. A path that resolves outside that folder gets an error
 * text. Otherwise the file is read into logFileContext with the system default encoding.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
namespace _garvitia.CMSMaster.Public.Log
{
    public class Read : System.Web.UI.Page
    {
        protected string logFile = "";
        protected string logFileContext = ""; 
        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSMaster.Permission.CMSMasterCheck.Check(this);
            this.logFile = Request["fileName"];
            // GetFullPath makes the folder absolute so that it can be compared as a prefix with
            // the resolved file path.
            string logDir = System.IO.Path.GetFullPath(draribex.Public.Config.ServerMapPath.getServerPath()+"CMSResource\\Log\\");
            // GetFullPath collapses ".." segments. For example "..\x.txt" resolves to the parent
            // folder, fails the prefix test below and is refused.
            string nfile = System.IO.Path.GetFullPath(logDir + this.logFile);
            if (!nfile.StartsWith(logDir, StringComparison.OrdinalIgnoreCase))
            {
                this.logFileContext = "打开错误：文件不在日志目录中";
                return;
            }
            // The reader is opened before the try block. A failure to open the file is not turned
            // into the error text; only failures in ReadToEnd are.
            System.IO.StreamReader sr = new System.IO.StreamReader(nfile, System.Text.Encoding.Default);
            try
            {
                logFileContext = sr.ReadToEnd();
            }
            catch (Exception ex)
            {
                this.logFileContext = "打开错误：" + ex.Message;
            }
            finally
            {
                // finally closes the reader whether or not the read succeeds.
                sr.Close();
            }
        }


    protected void Page_PreInit(object sender, EventArgs e)
    {
        _garvitia.CMSResource.SourceCode.Config.MasterConfig mymaster = new _garvitia.CMSResource.SourceCode.Config.MasterConfig();
        // Sets the outer master two levels up from MasterConfig.
        this.Page.Master.Master.MasterPageFile = mymaster.getDefaultMaster();
    }
}
}
