/*
 * Lists every file in the CMSResource\Log folder under the server path as a link to Read.aspx,
 * after the master permission check, and takes the outer master page from configuration.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using draribex.Public.Config;
using _garvitia.CMSResource.SourceCode.Config;
using _garvitia.CMSMaster.Permission;

namespace _garvitia.CMSMaster.Public.Log
{
    public partial class _default : System.Web.UI.Page
    {
        protected string fileList = "";
        protected void Page_Load(object sender, EventArgs e)
        {

            CMSMasterCheck.Check(this);

            DirectoryInfo theDir = new DirectoryInfo(ServerMapPath.getServerPath() + "CMSResource\\Log");
            // Only files directly in the folder are listed. An empty folder leaves fileList empty.
            foreach (FileInfo f in theDir.GetFiles("*"))  //获取目录所有的文件。
            {
                fileList += "<p><a href='Read.aspx?fileName=" + f.Name + "' target='_blank'>" + f.Name + "</a></p><br>";
            }

        }

        protected void Page_PreInit(object sender, EventArgs e)
        {
            // This runs in PreInit because MasterPageFile can only be changed during that stage.
            this.Page.Master.Master.MasterPageFile = new MasterConfig().getDefaultMaster();
        }

    }
}
