/*
 * Shows one monitor group and lets the admin rename it, change its server, switch its run state,
 * activate it or delete it. The hosting page must set MonitorGroup before load. Every step reads
 * the group's current record through Unit and uses the group's own DBAgent, which each handler
 * opens with active() and closes at its end. The rename, server and run handlers write the record
 * with Unit.update() followed by save(), refresh the labels, then write a script that shows an
 * alert and reloads returnUrl. As the alert texts say, those changes take effect only once the
 * group is activated.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace _garvitia.CMSAdmin.InternetMonitor.ownControl
{
    public class MonitorGroupDetail : System.Web.UI.UserControl
    {
        protected DropDownListMonitorGroupGoTo theDropDownListMonitorGroupGoTo;
        protected System.Web.UI.WebControls.HyperLink HyperLinkList;
        protected System.Web.UI.WebControls.HyperLink HyperLinkPing;
        protected System.Web.UI.WebControls.HyperLink HyperLinkWeb;
        protected System.Web.UI.WebControls.HyperLink HyperLinkSocket;
        protected System.Web.UI.WebControls.TextBox TBGroupName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.Button ButtonEdit;
        protected System.Web.UI.WebControls.Button ButtonDel;
        protected System.Web.UI.WebControls.TextBox TBServer;
        protected System.Web.UI.WebControls.Button ButtonServer;
        protected System.Web.UI.WebControls.Label LabGroupType;
        protected System.Web.UI.WebControls.Label LabsrverLine;
        protected System.Web.UI.WebControls.Label LabcreatDate;
        protected System.Web.UI.WebControls.Label Labisrun;
        protected System.Web.UI.WebControls.Button ButtonisRun;
        protected System.Web.UI.WebControls.Label LabactiveType;
        protected System.Web.UI.WebControls.Button ButtonactiveType;
        protected System.Web.UI.WebControls.Label LabUpdate;

        /// <summary>
        /// Supplies the minutes figure shown in the activation and deletion alerts.
        /// </summary>
        protected CMSResource.SourceCode.Config.InternetMonitorConfig theInternetMonitorConfig = new CMSResource.SourceCode.Config.InternetMonitorConfig();
        private draribex.Public.Function.WebFormFunction theWebFormFunction = new draribex.Public.Function.WebFormFunction();


        /// <summary>
        /// 一个组
        /// </summary>
        private draribex.InternetMonitor.MonitorGroupObject.MonitorGroup theMonitorGroup;
        /// <summary>
        /// Must be set by the host before Page_Load, which dereferences it on every request.
        /// </summary>
        public draribex.InternetMonitor.MonitorGroupObject.MonitorGroup MonitorGroup
        {
            get { return theMonitorGroup; }
            set { theMonitorGroup = value; }    
        }



        /// <summary>
        /// Target of the reload script that each handler writes after a change.
        /// </summary>
        private string returnUrl = "";

        /// <summary>
        /// Shows the record's run message and labels the button with the opposite state: a running
        /// group offers pause, a stopped one offers run.
        /// </summary>
        private void isRun()
        {
            this.Labisrun.Text = this.theMonitorGroup.Unit.isRunMessage;
            if (this.theMonitorGroup.Unit.isRun)
            {
                this.ButtonisRun.Text = "改为暂停";
            }
            else
            { this.ButtonisRun.Text = "改为运行"; }
        }

        private void activeType()
        {
            this.LabactiveType.Text = this.theMonitorGroup.Unit.activeTypeMeaages;
            this.LabUpdate.Text = this.theMonitorGroup.Unit.IsUpdateMessage;
            // The activate button is visible only while the record's activeType is false; an
            // active group hides it.
            if (!this.theMonitorGroup.Unit.activeType)
            {
                this.ButtonactiveType.Text = "激活";
                this.ButtonactiveType.Visible = true;
            }
            else
            {
                this.ButtonactiveType.Visible = false;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
             int scount;
            // Fields and labels are filled only on the first request; postbacks keep their values
            // from view state.
            if (!this.IsPostBack)
            {
                //------------数据库打开
                this.theMonitorGroup.DBAgent.active();
                //---------------------
                this.theDropDownListMonitorGroupGoTo.DBAgent = this.theMonitorGroup.DBAgent;
                this.theDropDownListMonitorGroupGoTo.UserID = this.theMonitorGroup.Unit.UserID;
                this.theDropDownListMonitorGroupGoTo.SelectMonitorGroupKey = this.theMonitorGroup.Unit.MonitorGroupKey;
                this.TBGroupName.Text = this.theMonitorGroup.Unit.GroupName;
                this.TBServer.Text = this.theMonitorGroup.Unit.Server;
                this.LabGroupType.Text = this.theMonitorGroup.Unit.GroupType.Unit.grouyTypeName;
                this.LabcreatDate.Text = this.theMonitorGroup.Unit.creatDate.ToString();
                if (!this.theMonitorGroup.Unit.MonitorGroupServerLine.isEmpty())
                {
                    // Walks the server-line cursor count() times, calling nextRecord after each
                    // one. Every line name is appended with a trailing &nbsp;, so lines "A" and
                    // "B" give "A&nbsp;B&nbsp;".
                    for (scount = 0; scount <= this.theMonitorGroup.Unit.MonitorGroupServerLine.count() - 1; scount++)
                    {
                        this.LabsrverLine.Text = this.LabsrverLine.Text + this.theMonitorGroup.Unit.MonitorGroupServerLine.Unit.ServerLine.Unit.lineName + "&nbsp;";
                        this.theMonitorGroup.Unit.MonitorGroupServerLine.nextRecord();
                    }
                }

                this.isRun();
                this.activeType();
                // Each confirm returns false when cancelled, which stops the button's postback, so
                // the server handler never runs.
                this.ButtonDel.Attributes["OnClick"] = "return confirm('确定要删除监控组吗？删除监控组将同时删除监控组下所有监控对象，删除后不能恢复！')";
                this.ButtonisRun.Attributes["OnClick"] = "return confirm('确定要修改监控组运行状态吗？')";
                this.ButtonactiveType.Attributes["OnClick"] = "return confirm('确定激活监控组吗？请确认全部修改完本次监控组（包括监控对象的新增修改）再激活！')";
                // One base URL serves as the list link and, with a type and m=i appended, as the
                // three add links; the same URL is rebuilt below as returnUrl.
                string EditMonitorObject = "/CMSAdmin/InternetMonitor/EditMonitorObject.aspx?MonitorGroupKey=" + this.theMonitorGroup.Unit.MonitorGroupKey;
                this.HyperLinkPing.NavigateUrl = EditMonitorObject + "&t=ping&m=i";
                this.HyperLinkWeb.NavigateUrl = EditMonitorObject + "&t=weburl&m=i";
                this.HyperLinkSocket.NavigateUrl = EditMonitorObject + "&t=socket&m=i";
                this.HyperLinkList.NavigateUrl = EditMonitorObject;
                //------------数据库关闭
                this.theMonitorGroup.DBAgent.close();
                //-------------------------
            }
               
            // Computed outside the first-load block so it is also set on postbacks, where
            // Page_Load runs before the click handler that reads it.
            this.returnUrl = "/CMSAdmin/InternetMonitor/EditMonitorObject.aspx?MonitorGroupKey=" + this.theMonitorGroup.Unit.MonitorGroupKey;
        }
        /// <summary>
        /// Renames the group; UpdateUpdateStat runs before update() and save(), the same order
        /// ButtonServer_Click uses, and activeType() refreshes the activation labels before the
        /// reload.
        /// </summary>
        protected void ButtonEdit_Click(object sender, EventArgs e)
        {
             //------------数据库打开
            this.theMonitorGroup.DBAgent.active();
            //--------------------
            this.theMonitorGroup.Unit.GroupName = this.TBGroupName.Text;
            this.theMonitorGroup.Unit.UpdateUpdateStat();
            this.theMonitorGroup.Unit.update();
            this.theMonitorGroup.save();
            this.activeType();
            //------------数据库关闭
            this.theMonitorGroup.DBAgent.close();
            //-------------------------
            Response.Write("<script   language='javascript'>window.alert('修改成功！但此时监控组修改的内容未生效，需要点“激活”按钮才生效');location.replace('" + this.returnUrl + "');</script>");
        }
        /// <summary>
        /// Calls UpdateRunStat, the change the button text offers, then writes it with update() and
        /// save(); isRun() and activeType() refresh both status areas.
        /// </summary>
        protected void ButtonisRun_Click(object sender, EventArgs e)
        {
             //------------数据库打开
            this.theMonitorGroup.DBAgent.active();
            //-------------------
            this.theMonitorGroup.Unit.UpdateRunStat();
            this.theMonitorGroup.Unit.update();
            this.theMonitorGroup.save();
            this.isRun();
            this.activeType();
            //------------数据库关闭
            this.theMonitorGroup.DBAgent.close();
            //-------------------------
            Response.Write("<script   language='javascript'>window.alert('修改成功！但此时监控组修改的内容未生效，需要点“激活”按钮才生效');location.replace('" + this.returnUrl + "');</script>");
        }
        /// <summary>
        /// Only save() follows ActiveStat here, with no Unit.update() call; the alert tells the
        /// user the configured number of minutes before activation applies.
        /// </summary>
        protected void ButtonactiveType_Click(object sender, EventArgs e)
        {
             //------------数据库打开
            this.theMonitorGroup.DBAgent.active();
            //-------------------
            this.theMonitorGroup.Unit.ActiveStat();
            this.theMonitorGroup.save();
            this.activeType();
            //------------数据库关闭
            this.theMonitorGroup.DBAgent.close();
            //-------------------------
            Response.Write("<script   language='javascript'>window.alert('监控组激活成功！激活后监控组在" + this.theInternetMonitorConfig.getDefaultActiveTime() + "分钟左右生效。生效后“激活是否生效”会改为“已生效”。');location.replace('" + this.returnUrl + "');</script>");
        }
        /// <summary>
        /// DelMonitorGroup removes the group; because returnUrl names the deleted group, the script
        /// sends the browser to the monitor home page instead.
        /// </summary>
        protected void ButtonDel_Click(object sender, EventArgs e)
        {
            //------------数据库打开
            this.theMonitorGroup.DBAgent.active();
            //-------------------
            this.theMonitorGroup.DelMonitorGroup();
            //------------数据库关闭
            this.theMonitorGroup.DBAgent.close();
            //-------------------------
            Response.Write("<script   language='javascript'>window.alert('删除成功！"+this.theInternetMonitorConfig.getDefaultActiveTime()+"分钟左右生效。点确定返回首页。');location.replace('/CMSAdmin/InternetMonitor/');</script>");
        }
        /// <summary>
        /// Same flow as ButtonEdit_Click, but it stores the text box value in Server.
        /// </summary>
        protected void ButtonServer_Click(object sender, EventArgs e)
        {
            //------------数据库打开
            this.theMonitorGroup.DBAgent.active();
            //------------------
            this.theMonitorGroup.Unit.Server = this.TBServer.Text;
            this.theMonitorGroup.Unit.UpdateUpdateStat();
            this.theMonitorGroup.Unit.update();
            this.theMonitorGroup.save();
            this.activeType();
            //------------数据库关闭
            this.theMonitorGroup.DBAgent.close();
            //-------------------------
            Response.Write("<script   language='javascript'>window.alert('修改成功！但此时监控组修改的内容未生效，需要点“激活”按钮才生效');location.replace('" + this.returnUrl + "');</script>");
        }
    }
}
