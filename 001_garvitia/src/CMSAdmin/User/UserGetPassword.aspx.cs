/*
 * Forgotten-password page. It checks a verification code, matches the entered user name against
 * the entered email, and mails a password-recovery message to a matching user. PreInit picks the
 * master page from configuration. Load builds the login helper and sets the title. The button
 * handler then opens a connection, uses the helper to look up the user, and hands that user to the
 * email control.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draribex.UserActor;
using draribex.Public.ClientDB;
using _garvitia.CMSResource.SourceCode;
using _garvitia.CMSResource.SourceCode.Config;
using _garvitia.CMSResource.SourceCode.Control;

namespace _garvitia.CMSAdmin.User
{
    public partial class UserGetPassword : System.Web.UI.Page
    {

        private DBWebUserLogin theDBWebUserLogin;

        private EmailControl theEmailControl;
        private DBAgent theDBAgent = new DBAgent();

        protected SEOConfig theSEOConfig = new SEOConfig();
    
        protected void Page_Load(object sender, EventArgs e)
        {


          
            // Built on every request, including postbacks, so the button handler always finds a
            // helper bound to this page.
            theDBWebUserLogin = new DBWebUserLogin(this);
            this.Page.Title = "用户会员忘记密码-" + theSEOConfig.getWebSite(); 
                
            
        }



        protected void Page_PreInit(object sender, EventArgs e)
        {

            this.Page.MasterPageFile = new MasterConfig().getDefaultMaster();

        }
        protected void ButtonGet_Click(object sender, EventArgs e)
        {

            // The code check comes first, so no database work happens when the code is wrong.
            if (theValidateCode.CheckCode())
            {
                theDBAgent = WebConection.getDBAgent();
                theDBWebUserLogin.DBAgent = theDBAgent;

                // Both the user name and the email must match one user. An empty result means they
                // do not match.
                draribex.UserActor.User theuser = theDBWebUserLogin.InitUserPassword (this.TBUserName .Text,this.TBUserEmail .Text);
                if (!theuser.isEmpty())
                {

                    theEmailControl = new EmailControl(theDBAgent, theuser);
                    theEmailControl.SendUserGetPassword();


                    Response.Write("<script   language='javascript'>window.alert('取回密码认证邮件已经发到您的邮箱，请收邮件后按提示进行操作！');</script>"); 
                
                    
                }
                else
                {
                    LabError.Text = "您输入的用户名和邮箱不对应，请重新输入注册时候的用户名和邮箱！";
                
                }
            }
            else
            {

                LabError.Text = "您输入的验证码错误，请重新输入！";
            
            }

            // Runs on every path. When the code check failed, this closes the agent the field was
            // first given, because no connection was requested.
            theDBAgent.close();

        
        
        }
}
}
