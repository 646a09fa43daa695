/*
 * Lets a logged-in admin change their own password. Button1_Click opens a connection and refuses a
 * new password equal to the old one. It then checks the old password against the current login
 * name with TestLogin, saves the new one with EditPassword, and logs the user out so they must
 * sign in again. The outcome is shown in LabeMessage, and the connection is closed after any of
 * the three outcomes.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using _garvitia.CMSAdmin.Permission;

using draribex.Public.ClientDB;
using draribex.UserActor;

namespace _garvitia.CMSAdmin.User
{
    public class EditUserPassword : System.Web.UI.Page
    {
        protected TextBox TextBoxOldPassword;
        protected RequiredFieldValidator RequiredFieldValidatorServer5;
        protected TextBox TextBoxNewPassword;
        protected RequiredFieldValidator RequiredFieldValidatorServer3;
        protected RegularExpressionValidator RegularExpressionValidator2;
        protected TextBox TextBoxNewPassword1;
        protected CompareValidator CompareValidatorUserPassword;
        protected Label LabeMessage;
        protected Button Button1;

        private draribex.Public.ClientDB.DBAgent theDBAgent = new DBAgent();
        private draribex.UserActor.DBWebUserLogin theDBWebUserLogin;

        /// <summary>
        /// AdminCheck.Check runs on every request, before the click handler.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSAdmin.Permission.AdminCheck.Check(this);
        }

        protected void Page_PreInit(object sender, EventArgs e)
        {
            // Sets the master page of this page's own master, i.e. the outer layout.
            this.Page.Master.MasterPageFile = new _garvitia.CMSResource.SourceCode.Config.MasterConfig().getDefaultMaster();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
            theDBWebUserLogin = new DBWebUserLogin(this);
            theDBWebUserLogin.DBAgent = theDBAgent;
            // Compares the raw text box values. Identical text stops the change before any
            // database call.
            if (TextBoxOldPassword.Text == TextBoxNewPassword.Text)
            {
                LabeMessage.Text = "新旧密码要不一样，请重新输入";
            }
            else
            {
                // A TestLogin result of -1 is treated as a wrong old password, and any other value
                // lets the change proceed.
                if (theDBWebUserLogin.TestLogin(theDBWebUserLogin.getLoginUserName(), TextBoxOldPassword.Text) == -1)
                {
                    LabeMessage.Text = "旧密码错误，请重新输入";
                }
                else
                {
                    theDBWebUserLogin.EditPassword(theDBWebUserLogin.getLoginUserName(), TextBoxNewPassword.Text);
                    LabeMessage.Text = "密码更改成功，需要重新登录！";
                    theDBWebUserLogin.Logout();
                }
            }
            theDBAgent.close();
        }
    }
}
