/*
 * Login form control. Every load, including the postback of the login button, binds a
 * DBWebUserLogin to the control's agent and reads from ActorConfig whether to show the validation
 * code and the registration link. It then logs out any current user and closes the agent. The
 * button handler checks the code if one is required, reopens the agent and logs in. It then
 * redirects to the page stored under "logPage" in the session or to the admin root, or shows the
 * failure reason.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using draribex.Public.Web;
using draribex.UserActor;
using _garvitia.CMSResource.owncontrol;

namespace _garvitia.CMSResource.SourceCode.User
{
    public class UserLogin : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Label UserNameLabel;
        protected System.Web.UI.WebControls.TextBox UserName;
        protected System.Web.UI.WebControls.RequiredFieldValidator UserNameRequired;
        protected System.Web.UI.WebControls.Label PasswordLabel;
        protected System.Web.UI.WebControls.TextBox Password;
        protected System.Web.UI.WebControls.RequiredFieldValidator PasswordRequired;
        protected System.Web.UI.WebControls.Label Label1;
        protected _garvitia.CMSResource.owncontrol.ValidateCode theValidateCode;
        protected System.Web.UI.WebControls.Literal FailureText;
        protected System.Web.UI.WebControls.Button LoginButton;

        private DBWebUserLogin theDBWebUserLogin;

        public draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Page_Load runs before the click handler, so this instance is the one
            // LoginButton_Click uses.
            theDBWebUserLogin = new DBWebUserLogin(this.Page);
            theDBWebUserLogin.DBAgent = theDBAgent;
            //控制是否显示验证码
            if (theActorConfig.getHaveValidateCode() == "true")
            {
                isShowCode = true;
                this.theValidateCode.reflashMessage = "换一张";
                this.theValidateCode.errorMessage = "请输验证码";
            }
            //控制是否显示验证码

            //控制是否显示注册

            if (theActorConfig.getIsShowUserReg() == "true")
            {
                this.IsCanReg = true;
            }
            //控制是否显示注册

            theDBWebUserLogin.Logout();
            // Logout runs on every load, so showing or posting the form ends any existing login
            // first. Because the agent is closed here, LoginButton_Click reopens it with active().
            theDBAgent.close();
        }

        /// <summary>
        /// Public flags set true in Page_Load from ActorConfig; each stays false unless its setting
        /// is exactly "true".
        /// </summary>
        public bool isShowCode = false;

        public bool IsCanReg=false;

        protected void LoginButton_Click(object sender, EventArgs e)
        {
            bool nflag = false;
            //验证码功能
            if (theActorConfig.getHaveValidateCode() == "true")
            {
                nflag = theValidateCode.CheckCode();
            }
            else
            {
                nflag = true;
            }
            //验证码功能

            //登录 验证
            if (nflag == true)
            {

                theDBAgent.active();
                int flag = theDBWebUserLogin.Login(this.UserName.Text, this.Password.Text);
                // Any non-negative result counts as success; for a negative one the reason comes
                // from getUserLoginStatMessags.
                if (flag >= 0)
                {
                    this.FailureText.Visible = false;
                    if (Session["logPage"] != null)
                    {
                        if(Session["logPage"].ToString()!="")
                        {
                            // Passing false does not end the response, so the session entry is
                            // still cleared below and the stored path is used only once.
                            Response.Redirect(Session["logPage"].ToString(), false);
                        }
                        Session["logPage"] = "";
                        Session["logPage"] = null;
                    }
                    else
                    {
                        Response.Redirect("/CMSAdmin/", false);
                    }

                }
                else
                {
                    this.FailureText.Visible = true;
                    this.FailureText.Text = "登录失败，失败原因：" + theDBWebUserLogin.getUserLoginStatMessags() + "！";

                }

                theDBAgent.close();

            }
            else
            {

                this.FailureText.Visible = true;
                this.FailureText.Text = "您输入的验证码有误，请重新输入！";

            }



        }

        /// <summary>
        ///用户中心 配置
        /// </summary>
        ActorConfig theActorConfig = new ActorConfig();
    }
}
