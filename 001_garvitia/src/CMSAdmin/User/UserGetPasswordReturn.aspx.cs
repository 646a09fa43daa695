/*
 * Handles the page opened from a password-retrieval email link. On the first request it checks the
 * UserID and Code query values and shows one of two views. View 1 is the change-password form,
 * with the user id kept in a hidden field. View 0 shows an error message. On postback
 * Button1_Click checks the code again against the hidden user id before changing the user name and
 * password. Each handler opens its own database agent from WebConection and closes it before it
 * returns.
 */
namespace _garvitia.CMSAdmin.User
{
    using System;
    using System.Transactions;
    using draribex.UserActor;
    using draribex.Public.Function;
    using draribex.Public.ClientDB;

    using _garvitia.CMSResource.SourceCode;


    public partial class UserGetPasswordReturn : System.Web.UI.Page
    {
        private DBWebUserLogin theDBWebUserLogin;
        protected void Page_Load(object sender, EventArgs e)
        {
            theDBWebUserLogin = new DBWebUserLogin(this);
            // Only the first GET checks the link. Postbacks keep the view chosen here.
            if (IsPostBack == false)
            {
                theDBAgent = WebConection.getDBAgent();
                theDBWebUserLogin.DBAgent = theDBAgent;
                // Both values must be present and non-empty, and UserID must pass isNumber before
                // it reaches Convert.ToInt32 below.
                if (Request["UserID"] != null && Request["UserID"] != "" & Request["Code"] != null && Request["Code"] != "" && theCFunction.isNumber(Request["UserID"]))
                {
                    // Checks that the code is valid for this user id. The message in the else
                    // branch tells the user the email link is valid for three days.
                    if (theDBWebUserLogin.InitUserPasswordIsValid(Convert.ToInt32(Request["UserID"]), Request["Code"]) == true)
                    {
                        // Keeps the id for the postback. Button1_Click reads it from here, not
                        // from the query string.
                        HiddenFieldUserID.Value = Request["UserID"];
                        theMultiView.ActiveViewIndex = 1;
                    }
                    else
                    {
                        theMultiView.ActiveViewIndex = 0;
                        LabMessage.Text = "取回密码失败，请检查访问的邮件链接是否完整，取回密码邮件有效期3天以内。";
                    }
                }
                else
                {
                    theMultiView.ActiveViewIndex = 0;
                    LabMessage.Text = "取回密码链接有误。";
                }
                theDBAgent.close();
            }
        }

        private DBAgent theDBAgent = new DBAgent();
        private CFunction theCFunction = new CFunction();

        /// <summary>
        /// Chooses the master page at run time. This is only allowed in PreInit, before the master
        /// is built.
        /// </summary>
        protected void Page_PreInit(object sender,
EventArgs e)
        {
            _garvitia.CMSResource.SourceCode.Config.MasterConfig theMasterConfig = new _garvitia.CMSResource.SourceCode.Config.MasterConfig();
            this.Page.MasterPageFile = theMasterConfig.getDefaultMaster();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // IsValid reflects the page's validators, such as the required, pattern and
            // password-match checks on the form.
            if (!IsValid)
            {
                return;
            }
            theDBAgent = WebConection.getDBAgent();
            theDBWebUserLogin.DBAgent = theDBAgent;
            // The hidden field comes back from the client, so the code is checked again against
            // that id before anything changes. If Code is missing, the change is refused.
            if (Request["Code"] == null || theDBWebUserLogin.InitUserPasswordIsValid(Convert.ToInt32(HiddenFieldUserID.Value), Request["Code"]) != true)
            {
                LabError.Text = "修改密码有误";
                theDBAgent.close();
                return;
            }


            // Passes the new user name and password together with the checked id.
            if (theDBWebUserLogin.InitUserPasswordChangePassword(Convert.ToInt32(HiddenFieldUserID.Value), TBUserName.Text, TBUserPassword.Text) == true)
            {
                // On success an alert script goes back to the browser and sends it to the login
                // page.
                Response.Write("<script   language='javascript'>window.alert('密码修改成功，请重新登录！');window.location.href='/CMSAdmin/User/Login.aspx'</script>"); 
            }
            else
            {
                LabError.Text = "修改密码有误";
            }
            theDBAgent.close();

        }
    }
}
