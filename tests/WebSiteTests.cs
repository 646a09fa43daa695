/*
 * Drives the site end to end through a Browser against a WebSite fixture and checks pages,
 * redirects, mail, files and database rows. InstallTests gets its own fresh site, runs the
 * installer on it, and checks what the installer writes. SignInTests share one installed site
 * through the "site" collection, so every test there sees the same database and users. Each fact
 * walks a single user journey in order, and later steps depend on the session state that earlier
 * posts left in that Browser.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>J1: a fresh site opens on its installer, which installs it.</summary>
    public class InstallTests : IClassFixture<InstallTests.FreshSite>
    {
        /// <summary>
        /// xUnit builds one FreshSite for the whole class and hands it to the constructor, so the
        /// installer runs against a site that no other test class touches.
        /// </summary>
        public class FreshSite : WebSite
        {
            public FreshSite() : base("_install")
            {
            }
        }

        private readonly WebSite theSite;

        public InstallTests(FreshSite nSite)
        {
            theSite = nSite;
        }

        [Fact]
        public void TheInstallerMakesTheTablesTheAdminAndTheSettings()
        {
            Browser tBrowser = new Browser(theSite);
            tBrowser.Get("/CMSAdmin/");
            // A site that is not installed must send the back office straight to the installer,
            // with exactly one redirect.
            Assert.Equal(new[] { "/CMSAdmin/Install/" }, tBrowser.Redirects);

            // The deliberately wrong database password must stop the install at the connection
            // check before anything is written.
            tBrowser.Post("ButtonInstall", "TBServer", "127.0.0.1", "TBDBName", theSite.Database, "TBDBUser", TestDatabase.User, "TBDBPassword", "wrong",
                "TextBoxAdminUserName", "admin", "TextBoxAdminPassword", TestDatabase.AdminPassword, "TextBoxAdminPassword1", TestDatabase.AdminPassword);
            Assert.Contains("数据库连接错误，请检查数据库配置", tBrowser.Html);
            // An empty onload shows the page did not start the install script after the failed
            // connection.
            Assert.Contains("onload=\"\"", tBrowser.Html);

            // Only the password fields are named here, so the test expects the server, database
            // and admin name posted before to still be in the form.
            tBrowser.Post("ButtonInstall", "TBDBPassword", TestDatabase.Password, "TextBoxAdminPassword", TestDatabase.AdminPassword, "TextBoxAdminPassword1", TestDatabase.AdminPassword);
            Assert.Contains("onload=\"ajaxSubmit();\"", tBrowser.Html);
            // The page embeds the install request as script variables; they are pulled out here so
            // the test can replay what the browser script would send.
            string tData = Regex.Match(tBrowser.Html, "var data = \"(.*)\";").Groups[1].Value;
            string tPageUrl = Regex.Match(tBrowser.Html, "var pageUrl = \"(.*)\";").Groups[1].Value;
            // The embedded query must match the one the fixture builds from the correct database
            // password.
            Assert.Equal(theSite.InstallQuery(TestDatabase.Password), tData);
            // What the page's script does with them.
            Assert.Equal("1", tBrowser.Get("/CMSAdmin/Install/InstallAjax.aspx?" + tData));
            Assert.Contains("安装成功！管理员：admin", tBrowser.Get("/CMSAdmin/Install/" + tPageUrl));

            // The installer must have rewritten web.config with the database type, the test
            // catalog, the log4net section and in-process sessions.
            string tWebConfig = theSite.ReadFile("web.config");
            Assert.Contains("<add key=\"cmsdbype\" value=\"1\" />", tWebConfig);
            Assert.Contains("Initial Catalog=" + theSite.Database + ";", tWebConfig);
            Assert.Contains("<section name=\"log4net\"", tWebConfig);
            Assert.Matches("<sessionState [^>]*mode=\"InProc\"", tWebConfig);
            Assert.Contains("<add key=\"isinstall\" value=\"1\" />", theSite.ReadFile(@"CMSResource\Config\CMS.config"));
            // The admin account created by the installer must carry the master power.
            Assert.Equal("master", theSite.Scalar("select p.UserPowerName from draribex_User u join draribex_User_Power p on p.UserID=u.UserID where u.UserName='admin'"));
            // The query reads the email template table, so the installer must have created it.
            Assert.NotNull(theSite.Scalar("select count(*) from draribex_EmailTemplate"));

            // Once installed, the installer page must refuse to run again.
            Assert.Contains("系统已经安装", tBrowser.Get("/CMSAdmin/Install/"));
        }
    }

    /// <summary>J2-J9 on an installed site, and the rules they rest on.</summary>
    [Collection("site")]
    public class SignInTests
    {
        private readonly WebSite theSite;

        /// <summary>
        /// xUnit supplies InstalledSite as the fixture of the "site" collection, so users made by
        /// one test stay for the others; each test therefore uses a user name no other test uses.
        /// </summary>
        public SignInTests(InstalledSite nSite)
        {
            theSite = nSite;
        }

        [Fact]
        public void TheCaptchaPictureIsAGifWhoseCodeTheSessionKeeps()
        {
            Browser tBrowser = new Browser(theSite);
            tBrowser.Get("/CMSResource/owncontrol/ValidateCodeFrame.aspx");
            Assert.Equal("image/gif", tBrowser.ContentType);
            // The first four bytes are the GIF signature. Width and height follow as little-endian
            // 16-bit values at offsets 6 and 8, so the picture must be 96 by 29.
            Assert.Equal("GIF8", Encoding.ASCII.GetString(tBrowser.Body, 0, 4));
            Assert.Equal(96, BitConverter.ToUInt16(tBrowser.Body, 6));
            Assert.Equal(29, BitConverter.ToUInt16(tBrowser.Body, 8));
            // Read in the same session, the code behind the picture must be exactly four digits.
            Assert.Matches("^[0-9]{4}$", tBrowser.Get("/captcha.aspx"));
        }

        [Fact]
        public void ACaptchaCodeCountsOnceAndOnlyForItsPicture()
        {
            Browser tBrowser = new Browser(theSite);
            tBrowser.Get("/CMSAdmin/User/Login.aspx");
            string tCode = tBrowser.Captcha();
            // Sends a code that is sure to differ, for example "1111" when the real code is
            // "0000".
            tBrowser.Post("LoginButton", "UserName", "admin", "Password", TestDatabase.AdminPassword, "TBValidateCode", tCode == "0000" ? "1111" : "0000");
            Assert.Contains("您输入的验证码有误，请重新输入！", tBrowser.Html);
            // The right code is refused after one wrong try, so a failed attempt uses the code up.
            tBrowser.Post("LoginButton", "UserName", "admin", "Password", TestDatabase.AdminPassword, "TBValidateCode", tCode);
            Assert.Contains("您输入的验证码有误，请重新输入！", tBrowser.Html);

            tCode = tBrowser.Captcha();
            tBrowser.Post("LoginButton", "UserName", "admin", "Password", "wrong", "TBValidateCode", tCode);
            Assert.Contains("登录失败", tBrowser.Html);
            // A code that was already used in a login with a wrong password cannot be used again.
            tBrowser.Post("LoginButton", "UserName", "admin", "Password", TestDatabase.AdminPassword, "TBValidateCode", tCode);
            Assert.Contains("您输入的验证码有误，请重新输入！", tBrowser.Html);
        }

        [Fact]
        public void LogInNeedsTheRightPasswordAndCaptcha()
        {
            Browser tBrowser = new Browser(theSite);
            tBrowser.LogIn("admin", "wrong");
            Assert.Contains("登录失败，失败原因：用户名或者密码错！", tBrowser.Html);

            tBrowser.Get("/CMSAdmin/User/Login.aspx");
            string tCode = tBrowser.Captcha();
            tBrowser.Post("LoginButton", "UserName", "admin", "Password", TestDatabase.AdminPassword, "TBValidateCode", tCode == "0000" ? "1111" : "0000");
            Assert.Contains("您输入的验证码有误，请重新输入！", tBrowser.Html);

            tBrowser.LogIn("admin", TestDatabase.AdminPassword);
            // A successful login from the login page lands on the back office root with one
            // redirect.
            Assert.Equal(new[] { "/CMSAdmin/" }, tBrowser.Redirects);
        }

        [Fact]
        public void ABackOfficePageSendsAVisitorToLogInAndBackAfterwards()
        {
            Browser tBrowser = new Browser(theSite);
            tBrowser.Get("/CMSAdmin/User/UserInfo.aspx");
            // An anonymous visit to a protected page is redirected to login.
            Assert.Equal(new[] { "/CMSAdmin/User/Login.aspx" }, tBrowser.Redirects);
            tBrowser.Post("LoginButton", "UserName", "admin", "Password", TestDatabase.AdminPassword, "TBValidateCode", tBrowser.Captcha());
            // After login the user goes back to the page first asked for.
            Assert.Equal(new[] { "/CMSAdmin/User/UserInfo.aspx" }, tBrowser.Redirects);
        }

        [Fact]
        public void LogOutEndsTheSignIn()
        {
            Browser tBrowser = new Browser(theSite);
            tBrowser.LogIn("admin", TestDatabase.AdminPassword);
            Assert.Contains("<a href='/CMSAdmin/logout.aspx'>", tBrowser.Html);
            tBrowser.Get("/CMSAdmin/logout.aspx");
            // Logging out redirects to the back office root, which then sends the signed-out
            // visitor on to login, so two redirects in that order.
            Assert.Equal(new[] { "/CMSAdmin/", "/CMSAdmin/User/Login.aspx" }, tBrowser.Redirects);
        }

        [Fact]
        public void RegisteringRefusesATakenNameAndSignsTheNewUserIn()
        {
            Browser tBrowser = new Browser(theSite);
            tBrowser.Get("/CMSAdmin/User/Register.aspx");
            tBrowser.Post("ButtonCheckUser", "TBUserName", "admin");
            // Both the name check and the full registration must refuse a name that is already
            // registered.
            Assert.Contains("对不起，您要注册的用户名admin 已经被注册", tBrowser.Html);
            tBrowser.Post("ButtonReg", "TBUserName", "admin", "TBUserPassword", "pw-nina1", "TBUserPassword1", "pw-nina1", "TBUserEmail", "nina@example.com", "TBValidateCode", "1234");
            Assert.Contains("对不起，您要注册的用户名admin 已经被注册", tBrowser.Html);

            tBrowser.Post("ButtonReg", "TBUserName", "nina", "TBUserPassword", "pw-nina1", "TBUserPassword1", "pw-nina1", "TBUserEmail", "nina@example.com", "TBValidateCode", "1234");
            Assert.Contains("注册成功, 您已经用注册用户登录！", tBrowser.Html);
            Assert.Contains("用户名：nina", tBrowser.Html);
            // Registration must also send a welcome mail to the given address.
            Assert.Contains("nina，您好！您已注册为garvitia的用户", theSite.Mail.Receive("nina@example.com"));
        }

        [Fact]
        public void AForgottenPasswordIsResetThroughTheMailedLink()
        {
            theSite.NewUser("rita", "pw-rita1", "rita@example.com");
            Browser tBrowser = new Browser(theSite);
            tBrowser.Get("/CMSAdmin/User/UserGetPassword.aspx");
            tBrowser.Post("ButtonGet", "TBUserName", "rita", "TBUserEmail", "rita@example.com", "TBValidateCode", tBrowser.Captcha());
            Assert.Contains("取回密码认证邮件已经发到您的邮箱", tBrowser.Html);

            // Takes the first http link in the mail, which holds the reset token.
            string tLink = Regex.Match(theSite.Mail.Receive("rita@example.com"), @"http://\S+").Value;
            // A link with a changed token must fail.
            Assert.Contains("取回密码失败", tBrowser.Get(tLink + "x"));
            tBrowser.Get(tLink);
            // New passwords that do not match must not be saved.
            tBrowser.Post("Button1", "TBUserName", "rita", "TBUserPassword", "pw-rita2", "TBUserPassword1", "pw-rita3", "TBValidateCode", "1234");
            Assert.DoesNotContain("密码修改成功", tBrowser.Html);
            tBrowser.Post("Button1", "TBUserName", "rita", "TBUserPassword", "pw-rita2", "TBUserPassword1", "pw-rita2", "TBValidateCode", "1234");
            Assert.Contains("密码修改成功，请重新登录！", tBrowser.Html);
            // The reset password must work for a normal login.
            tBrowser.LogIn("rita", "pw-rita2");
            Assert.Equal(new[] { "/CMSAdmin/" }, tBrowser.Redirects);
        }

        [Fact]
        public void ChangingThePasswordNeedsTheOldOneAndEndsTheSignIn()
        {
            theSite.NewUser("eddy", "pw-eddy1", "eddy@example.com");
            Browser tBrowser = new Browser(theSite);
            tBrowser.LogIn("eddy", "pw-eddy1");
            tBrowser.Get("/CMSAdmin/User/EditUserPassword.aspx");
            // New equal to old is refused first, then a wrong old password, and only then is a
            // valid change accepted.
            tBrowser.Post("Button1", "TextBoxOldPassword", "pw-eddy1", "TextBoxNewPassword", "pw-eddy1", "TextBoxNewPassword1", "pw-eddy1");
            Assert.Contains("新旧密码要不一样，请重新输入", tBrowser.Html);
            tBrowser.Post("Button1", "TextBoxOldPassword", "wrong", "TextBoxNewPassword", "pw-eddy2", "TextBoxNewPassword1", "pw-eddy2");
            Assert.Contains("旧密码错误，请重新输入", tBrowser.Html);
            tBrowser.Post("Button1", "TextBoxOldPassword", "pw-eddy1", "TextBoxNewPassword", "pw-eddy2", "TextBoxNewPassword1", "pw-eddy2");
            Assert.Contains("密码更改成功，需要重新登录！", tBrowser.Html);

            tBrowser.Get("/CMSAdmin/");
            // A password change ends the session, so the back office sends the user to login.
            Assert.Equal(new[] { "/CMSAdmin/User/Login.aspx" }, tBrowser.Redirects);
            tBrowser.LogIn("eddy", "pw-eddy2");
            // This login was reached through the root redirect and returns to Default.aspx
            // instead.
            Assert.Equal(new[] { "/CMSAdmin/Default.aspx" }, tBrowser.Redirects);
        }

        [Fact]
        public void TheUserSeesTheirNameAndChangesTheirEmail()
        {
            theSite.NewUser("mona", "pw-mona1", "mona@example.com");
            Browser tBrowser = new Browser(theSite);
            tBrowser.LogIn("mona", "pw-mona1");
            tBrowser.Get("/CMSAdmin/User/UserInfo.aspx");
            Assert.Contains(">mona</span>", tBrowser.Html);
            Assert.Contains("value=\"mona@example.com\"", tBrowser.Html);
            tBrowser.Post("Button1User", "TBUserEmail", "mona@example.org");
            Assert.Contains("window.alert('修改成功！')", tBrowser.Html);
            // The change must reach the database, not just the page's alert.
            Assert.Equal("mona@example.org", theSite.Scalar("select UserEmail from draribex_User where UserName='mona'"));
        }

        [Fact]
        public void TheBackOfficeHomeShowsTheMenuAndTheMessagePageItsText()
        {
            Browser tBrowser = new Browser(theSite);
            tBrowser.LogIn("admin", TestDatabase.AdminPassword);
            Assert.Contains("用户管理后台-garvitia", tBrowser.Html);
            Assert.Contains("/CMSAdmin/User/UserInfo.aspx", tBrowser.Html);
            Assert.Contains("用户信息", tBrowser.Html);

            // The message is escaped so its & does not split the query. The page must then
            // HTML-encode it, and with t=b it must offer a history.back() link.
            tBrowser.Get("/CMSAdmin/message.aspx?m=" + Uri.EscapeDataString("已保存 a&b") + "&t=b");
            Assert.Contains("已保存 a&amp;b", tBrowser.Html);
            Assert.Contains("href=\"javascript:history.back()\"", tBrowser.Html);
        }
    }
}
