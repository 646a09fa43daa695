/*
 * Installer form. On load it shows view 0 when the config says installed ("1"); otherwise it shows
 * view 1 and creates InstallCMS. CustomValidatorDB tests the database connection on the server
 * during validation. A valid click does not install anything itself. Instead it fills the
 * protected strings data, pageUrl, bodyrun and ajaxrun, which the markup renders so that the
 * client-side ajaxSubmit() does the work, and it disables the button.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
namespace _garvitia.CMSAdmin.Install
{
    public class _default : System.Web.UI.Page
    {
        private _garvitia.CMSResource.SourceCode.InstallCMS theInstallCMS;
        protected HtmlForm form1;
        protected MultiView MultiView;
        protected View ViewError;
        protected View ViewInstall;
        protected TextBox TBServer;
        protected RequiredFieldValidator RequiredFieldValidatorServer;
        protected TextBox TBDBName;
        protected RequiredFieldValidator RequiredFieldValidatorDBName;
        protected TextBox TBDBUser;
        protected RequiredFieldValidator RequiredFieldValidatorDBUser;
        protected TextBox TBDBPassword;
        protected CheckBox CheckBoxIP;
        protected CustomValidator CustomValidatorDB;
        protected TextBox TextBoxAdminUserName;
        protected RequiredFieldValidator RequiredFieldValidatorAdminUserName;
        protected RegularExpressionValidator RegularExpressionValidatorAdminUserName;
        protected TextBox TextBoxAdminPassword;
        protected RequiredFieldValidator RequiredFieldValidatorAdminPassword;
        protected RegularExpressionValidator RegularExpressionValidatorAdminPassword;
        protected TextBox TextBoxAdminPassword1;
        protected CompareValidator CompareValidator1;
        protected Button ButtonInstall;
        /// <summary>
        /// URL-encoded query string of all form values. It stays empty until a valid click fills
        /// it.
        /// </summary>
        protected string data = "";
        protected string bodyrun = "";
        protected string pageUrl="";
        protected string ajaxrun = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSResource.SourceCode.Config.CMSConfig theConfig=new  _garvitia.CMSResource.SourceCode.Config.CMSConfig();
            if (theConfig.getisInstall() == "1")
            {
                this.MultiView.ActiveViewIndex = 0;
            }
            else
            {
                this.MultiView.ActiveViewIndex = 1;
                // theInstallCMS exists only on this branch. CustomValidatorDB_ServerValidate
                // dereferences it, so the database test works only while the site is not
                // installed.
                this.theInstallCMS = new  _garvitia.CMSResource.SourceCode.InstallCMS(this);
            }
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
           // IsValid includes the custom database test, which runs during postback validation
           // before this click handler.
           if (this.Page.IsValid)
            {
                // Each value goes through Uri.EscapeDataString, so a password such as "a&b"
                // becomes "a%26b" and cannot split the query string. AddIP is the checkbox bool
                // lowercased to "true" or "false".
                this.data="DBServer="+Uri.EscapeDataString(this.TBServer.Text)+"&DBName="+Uri.EscapeDataString(this.TBDBName.Text)+"&DBUser="+Uri.EscapeDataString(this.TBDBUser.Text)+
                    "&DBPassword="+Uri.EscapeDataString(this.TBDBPassword.Text)+"&AdminUser="+Uri.EscapeDataString(this.TextBoxAdminUserName.Text)+
                    "&AdminPasword="+Uri.EscapeDataString(this.TextBoxAdminPassword.Text)+"&AddIP="+this.CheckBoxIP.Checked.ToString().ToLower();
                // Target page for after the install, carrying the escaped admin user name and
                // password as query values.
                this.pageUrl = "success.aspx?user=" + Uri.EscapeDataString(this.TextBoxAdminUserName.Text) + "&password=" + Uri.EscapeDataString(this.TextBoxAdminPassword.Text);
                // Names the client function to call; while this is empty, no ajax submit is
                // triggered.
                this.bodyrun = "ajaxSubmit();";
                // Waiting markup shown while the install runs.
                this.ajaxrun = "<div id=\"main\" style=\"text-align:center;width:100%\">安装中，请稍候(需要30分钟左右)...<br/><br/><img src=\"/CMSAdmin/images/wait.gif\"/></div>";
                // Disabling the button keeps the rendered page from offering a second install
                // submit.
                this.ButtonInstall.Enabled = false;
            }
        }

        protected void CustomValidatorDB_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // TestBataBase returns an empty string when the connection works. Otherwise it returns
            // an error text, which is appended to the validator message.
            string returnStr = theInstallCMS.TestBataBase(this.TBServer.Text, this.TBDBName.Text, this.TBDBUser.Text, this.TBDBPassword.Text);
            if (returnStr != "")
            {

                this.CustomValidatorDB.ErrorMessage = "数据库连接错误，请检查数据库配置，错误信息：" + returnStr;
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }
    }
}
