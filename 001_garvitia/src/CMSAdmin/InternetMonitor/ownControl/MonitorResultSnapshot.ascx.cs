/*
 * Shows one stored monitoring result. It activates the agent, asks EntityResult for a result
 * object matching MonitorObjectTypeKey, and loads it by MonitorEntityResultKey. It fills the
 * shared timing labels, then switches the MultiView to the type-specific view and fills that
 * view's extra fields. The parent control must set DBAgent and both keys before Page_Load runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using draribex.Public.ClientDB;
using draribex.InternetMonitor.MonitorEntityORM;

namespace _garvitia.CMSAdmin.InternetMonitor.ownControl
{
    /// <summary>
    /// MonitorResultSnapshot 的摘要说明
    /// </summary>
    public partial class MonitorResultSnapshot : System.Web.UI.UserControl
    {
        /// <summary>
        /// Used only when the parent never assigns the write-only DBAgent property.
        /// </summary>
        private DBAgent theDBAgent = new DBAgent();
        /// <summary>
        /// 激活数据库连接(兼容bool)
        /// </summary>
        public DBAgent DBAgent
        {
            set
            {
                theDBAgent = value;
            }
        }
        /// <summary>
        /// 监控结果Key,必须先声明这个再载入
        /// </summary>
        public int MonitorEntityResultKey = 0;
        /// <summary>
        /// 监控对象类型Key,必须先声明这个再载入
        /// </summary>
        public string MonitorObjectTypeKey = "";

        /// <summary>
        /// Typed as EntityTimeoutResult so the shared timing fields are reachable. Type-specific
        /// fields need a further cast.
        /// </summary>
        private EntityTimeoutResult theEntityResult;
        protected void Page_Load(object sender, EventArgs e)
        {
            theDBAgent.active();
            // If the factory returns an object that is not an EntityTimeoutResult, this cast
            // throws InvalidCastException.
            theEntityResult = (EntityTimeoutResult)EntityResult.GetEntityResult(this.MonitorObjectTypeKey);
            theEntityResult.DBAgent = theDBAgent;
            // Loading must follow the DBAgent assignment, since the load runs on that agent.
            theEntityResult.LoadMonitorEntityResultKey(MonitorEntityResultKey);

            this.LabServerLine.Text = theEntityResult.Unit.ServerLine.Unit.lineName;
            this.LabcreatDate.Text = theEntityResult.Unit.creatDate.ToString();
            this.LabisSuccess.Text = theEntityResult.Unit.isSuccessMessage;
            this.LabisSuccess.Text = theEntityResult.Unit.isSuccessMessage;
            this.LabisSuccess.Text = theEntityResult.Unit.isSuccessMessage;
            this.LabisSuccess.Text = theEntityResult.Unit.isSuccessMessage;

            this.LabAverageTimeout.Text = theEntityResult.Unit.AverageTimeout.ToString();
            this.LabMaxtimeout.Text = theEntityResult.Unit.Maxtimeout.ToString();
            this.LabMintimeout.Text = theEntityResult.Unit.Mintimeout.ToString();
            this.LabMonitorTimes.Text = theEntityResult.Unit.MonitorTimes.ToString();
            this.LabErrorTimes.Text = theEntityResult.Unit.ErrorTimes.ToString();
            // SuccessPer is scaled as a fraction; for example, 0.95 gives 95 and is shown as
            // "95%".
            this.LabPer.Text = (theEntityResult.Unit.SuccessPer * 100) + "%";
            this.LabMessage.Text = theEntityResult.Unit.isSuccessMessage;
            this.TextBoxEveryResult.Text = theEntityResult.Unit.FormatEveryResult();
            // For "weburl" only the view is switched. Any other key leaves the active view
            // unchanged.
            switch (this.MonitorObjectTypeKey)
            {
                case "ping":
                    this.theMultiView.SetActiveView(this.ViewPing);
                    // Casting to PingResult exposes its own Unit, which carries IP, Buffer and
                    // TTL.
                    this.LabIP.Text = ((PingResult)theEntityResult).Unit.IP;
                    this.LabBuffer.Text = ((PingResult)theEntityResult).Unit.Buffer.ToString();
                    this.LabTTL.Text = ((PingResult)theEntityResult).Unit.TTL.ToString();
                    break;

                case "socket":
                    this.theMultiView.SetActiveView(this.ViewSocket);
                    // Socket results add only the target IP to the common fields.
                    this.LabSocketIP.Text = ((SocketResult)theEntityResult).Unit.IP;
                    break;

                case "weburl":
                    this.theMultiView.SetActiveView(this.Viewweburl);
                    break;

                default:
                    break;
            }
            // Both the result and the agent are closed only after every label has been filled.
            theEntityResult.close();
            theDBAgent.close();
        }
    }
}
