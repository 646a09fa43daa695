/*
 * Admin page that creates an internet-monitor group and then sends the user on to add monitor
 * objects to it. Loading only runs the monitor permission check. Saving inserts a group with the
 * form's name and server, owned by the logged-in user, using the group type and server line from
 * InternetMonitorConfig. It then closes the command and connection and redirects with the new key.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace _garvitia.CMSAdmin.InternetMonitor
{
    public class AddMonitorGroup : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.TextBox TBGroupName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorGroupName;
        protected System.Web.UI.WebControls.TextBox TBServer;
        protected System.Web.UI.WebControls.Button ButtonSave;

        private draribex.Public.ClientDB.DBAgent theDBAgent=new draribex.Public.ClientDB.DBAgent();
        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSAdmin.InternetMonitor.Permission.AdminCheckInternetMonitor.Check(this);
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            // IsValid is false when any validator on the page failed, so nothing is inserted then.
            if (this.Page.IsValid)
            {
                theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
                _garvitia.CMSResource.SourceCode.Config.InternetMonitorConfig theInternetMonitorConfig = new _garvitia.CMSResource.SourceCode.Config.InternetMonitorConfig();
                draribex.InternetMonitor.MonitorGroupObject.MonitorGroupSQLCommand theMonitorGroupSQLCommand = new draribex.InternetMonitor.MonitorGroupObject.MonitorGroupSQLCommand();
                theMonitorGroupSQLCommand.DBAgent = theDBAgent;
                int nMonitorGroupKey = theMonitorGroupSQLCommand.insertMonitorGroup(TBGroupName.Text,
                    _garvitia.CMSAdmin.Permission.AdminCheck.getLoginUserID(this),
                    theInternetMonitorConfig.getDefaultGroupTypeKey(), true,
                    TBServer.Text, theInternetMonitorConfig.getDefaultServerLine());
                theMonitorGroupSQLCommand.close();
                theDBAgent.close();

                // location.replace swaps the history entry, and the returned nMonitorGroupKey
                // selects the new group on the next page.
                Response.Write("<script   language='javascript'>window.alert('监控组添加成功！请添加实际的监控对象（如Ping、网页、端口等）！');location.replace('/CMSAdmin/InternetMonitor/EditMonitorObject.aspx?MonitorGroupKey=" + nMonitorGroupKey + "');</script>");
            }
        }
        protected void Page_PreInit(object sender, EventArgs e)
        {
            // Master page files can only be changed during PreInit. This sets the one used by this
            // page's master's own master.
            this.Page.Master.Master.MasterPageFile = new _garvitia.CMSResource.SourceCode.Config.MasterConfig().getDefaultMaster();
        }
    }
}
