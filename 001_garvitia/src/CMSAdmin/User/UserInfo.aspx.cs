/*
 * Lets a logged-in admin see their user name and change their email. Page_Load runs AdminCheck,
 * gets a connection and loads the current user through DBWebUserLogin on every request. That way
 * Button1User_Click, which runs after Page_Load on a postback, has theUser to edit. The fields are
 * filled only on the first request. The click handler reopens the same agent with active(), saves
 * the email and closes the agent again.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using _garvitia.CMSAdmin.Permission;

namespace _garvitia.CMSAdmin.User
{
    public class UserInfo : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label LabUserName;
        protected System.Web.UI.WebControls.TextBox TBUserEmail;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.Button Button1User;

        draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
        draribex.UserActor.User theUser = new draribex.UserActor.User();

        private draribex.UserActor.DBWebUserLogin theDBWebUserLogin;

        protected void Page_Load(object sender, EventArgs e)
        {

            AdminCheck.Check(this);
            //--------------数据库连接打开-------------------------
            this.theDBAgent = CMSResource.SourceCode.WebConection.getDBAgent();
            this.theDBWebUserLogin = new draribex.UserActor.DBWebUserLogin(this);
            this.theDBWebUserLogin.DBAgent = this.theDBAgent;
            //------------------------------------------------------
            this.theUser = this.theDBWebUserLogin.getUser();
            if (!this.IsPostBack)
            {
                // If no user is found, the fields stay blank.
                if (!this.theUser.isEmpty())
                {
                    this.LabUserName.Text = this.theUser.Unit.UserName;
                    this.TBUserEmail.Text = this.theUser.Unit.UserEmail;
                }
            }
            //--------------数据库连接关闭-------------------------
            this.theDBAgent.close();
            //------------------------------------------------------
        }

        protected void Page_PreInit(object sender, EventArgs e)
        {
            // Only one level up: sets the master file of this page's master during PreInit.
            this.Page.Master.MasterPageFile = new CMSResource.SourceCode.Config.MasterConfig().getDefaultMaster();
        }

        protected void Button1User_Click(object sender, EventArgs e)
        {
            //-------------------------------
            this.theDBAgent.active();//数据库打开
            //-------------------------------
            this.theUser.DBAgent = this.theDBAgent;
            this.theUser.Unit.UserEmail = this.TBUserEmail.Text; 
            // update() on the current record comes before save() on the user object, as in the
            // other edit handlers.
            this.theUser.Unit.update();
            this.theUser.save();
            //-------------------------------
            this.theDBAgent.close();//数据库关闭
            //-------------------------------
            Response.Write("<script   language='javascript'>window.alert('修改成功！');</script>");
        }
}
}
