/*
 * xUnit tests that drive an installed copy of the site through a scripted Browser and check both
 * the HTML returned and the database behind it. Each test creates its users through the WebSite
 * fixture of the "site" collection, logs in, follows links or posts forms, and asserts on page
 * texts and on values read with Scalar. All tests in the collection share one site, so rows a test
 * leaves behind, such as its users, are visible to the others.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>On an installed site: the user's mail accounts, the super-admin's pages and the IP download page.</summary>
    [Collection("site")]
    public class AdminSiteTests
    {
        private readonly WebSite theSite;

        public AdminSiteTests(InstalledSite nSite)
        {
            theSite = nSite;
        }

        [Fact]
        public void AUserAddsTestsEditsAndDeletesAMailAccount()
        {
            theSite.NewUser("olga", "pw-olga1", "olga@example.com");
            Browser tBrowser = new Browser(theSite);
            tBrowser.LogIn("olga", "pw-olga1");
            tBrowser.Get("/CMSAdmin/Email/default.aspx");
            // The SMTP address points at a port that closedPort has just freed, so the test mail
            // fails. The page must then refuse to save the account, which the null Scalar below
            // checks.
            tBrowser.Post("ButtonSave", "TBEmailAccount", "olga@example.com", "TBEmailSMTP", "127.0.0.1:" + closedPort(), "TBEmailPassword", "pw");
            Assert.Contains("测试发送邮件发生错误", tBrowser.Html);
            Assert.Null(theSite.Scalar("select EmailAcountKey from draribex_EmailAcount where EmailAccount='olga@example.com'"));

            // With SMTP and password left empty, the save succeeds and a test mail reaches
            // theSite.Mail for that address. Posting the same account again must be refused as a
            // duplicate.
            tBrowser.Post("ButtonSave", "TBEmailAccount", "olga@example.com", "TBEmailSMTP", "", "TBEmailPassword", "");
            Assert.Contains("新增邮件帐号成功！", tBrowser.Html);
            Assert.NotNull(theSite.Mail.Receive("olga@example.com"));
            tBrowser.Get("/CMSAdmin/Email/default.aspx");
            Assert.Contains("<td>olga@example.com</td>", tBrowser.Html);
            tBrowser.Post("ButtonSave", "TBEmailAccount", "olga@example.com");
            Assert.Contains("同一个邮件帐号只能添加一次", tBrowser.Html);

            int tKey = (int)theSite.Scalar("select EmailAcountKey from draribex_EmailAcount where EmailAccount='olga@example.com'");
            tBrowser.Get("/CMSAdmin/Email/default.aspx");
            // The edit link is read from the list page rather than built, so the test also checks
            // that the list offers it for this key.
            tBrowser.Get("/CMSAdmin/Email/" + Regex.Match(tBrowser.Html, "href='(default.aspx\\?ModifyType=u&EmailAcountKey=" + tKey + ")'").Groups[1].Value);
            Assert.Contains("value=\"olga@example.com\"", tBrowser.Html);
            tBrowser.Post("ButtonSave", "TBEmailCC", "olga@example.org");
            Assert.Contains("修改成功！", tBrowser.Html);
            Assert.NotNull(theSite.Mail.Receive("olga@example.com"));
            Assert.Equal("olga@example.org", theSite.Scalar("select EmailCC from draribex_EmailAcount where EmailAcountKey=" + tKey));

            theSite.NewUser("pavel", "pw-pavel1", "pavel@example.com");
            Browser tOther = new Browser(theSite);
            tOther.LogIn("pavel", "pw-pavel1");
            // Another user must neither open nor delete olga's account by key. The edit page
            // reports it can't be found, and the row count stays 1.
            tOther.Get("/CMSAdmin/Email/default.aspx?ModifyType=u&EmailAcountKey=" + tKey);
            Assert.Contains("找不到修改的邮件帐号", tOther.Html);
            tOther.Get("/CMSAdmin/Email/Delete.aspx?EmailAcountKey=" + tKey);
            Assert.Equal(1, theSite.Scalar("select count(*) from draribex_EmailAcount where EmailAcountKey=" + tKey));

            // An alert of the monitor that sends to the account.
            theSite.Scalar("insert into draribex_InternetMonitor_AlertAccount (AlertAccountKey, MonitorAlertKey, AlertSenderType, AlertKey, isActive, isSendEveryReSuccess, isSendReSuccess, Continuerrrorcount, CreatDate)"
                + " values (9001, 9001, 'email', " + tKey + ", 1, 0, 0, 1, now())");
            // Deletion is refused while an alert row points at the account through AlertKey. Once
            // that row is removed, the same delete succeeds and the count drops to 0.
            tBrowser.Get("/CMSAdmin/Email/default.aspx");
            tBrowser.Get("/CMSAdmin/Email/" + Regex.Match(tBrowser.Html, "href='(Delete.aspx\\?EmailAcountKey=" + tKey + ")'").Groups[1].Value);
            Assert.Contains("网络监控的告警邮件有用到该邮箱帐号，所以不能删除！", tBrowser.Html);
            theSite.Scalar("delete from draribex_InternetMonitor_AlertAccount where AlertAccountKey=9001");
            tBrowser.Get("/CMSAdmin/Email/Delete.aspx?EmailAcountKey=" + tKey);
            Assert.Contains("删除成功！", tBrowser.Html);
            Assert.Equal(0, theSite.Scalar("select count(*) from draribex_EmailAcount where EmailAcountKey=" + tKey));
        }

        [Fact]
        public void TheSuperAdminActsAsAUserAndSwitchesBack()
        {
            theSite.NewUser("quinn", "pw-quinn1", "quinn@example.com");
            int tUserID = (int)theSite.Scalar("select UserID from draribex_User where UserName='quinn'");
            Browser tBrowser = new Browser(theSite);
            tBrowser.LogIn("admin", TestDatabase.AdminPassword);
            // Acting as the user redirects to the user admin area and offers a link back. After
            // switching back, the "switch back" text no longer appears.
            tBrowser.Get("/CMSMaster/Permission/MasterChange.aspx?type=touser&userName=quinn&userID=" + tUserID);
            Assert.Equal("/CMSAdmin", tBrowser.Redirects[0]);
            Assert.Contains("用户名：quinn", tBrowser.Html);
            Assert.Contains("/CMSMaster/Permission/MasterChange.aspx?type=tomaster", tBrowser.Html);
            tBrowser.Get("/CMSMaster/Permission/MasterChange.aspx?type=tomaster");
            Assert.Equal("/CMSMaster", tBrowser.Redirects[0]);
            Assert.Contains("用户名：admin", tBrowser.Html);
            Assert.DoesNotContain("切换回MasterAdmin", tBrowser.Html);
        }

        [Fact]
        public void TheSuperAdminReadsTheLogFilesAndNothingOutsideTheirFolder()
        {
            // Writes a file straight into the site's log folder so the listing page has something
            // to link to.
            File.WriteAllText(Path.Combine(theSite.Root, "CMSResource", "Log", "test.log"), "一行日志");
            Browser tBrowser = new Browser(theSite);
            tBrowser.LogIn("admin", TestDatabase.AdminPassword);
            tBrowser.Get("/CMSMaster/Public/Log/default.aspx");
            tBrowser.Get("/CMSMaster/Public/Log/" + Regex.Match(tBrowser.Html, "href='(Read.aspx\\?fileName=test.log)'").Groups[1].Value);
            Assert.Contains("一行日志", tBrowser.Html);
            // A relative path climbing out of the log folder toward web.config must be refused. A
            // string from that file must not reach the page.
            tBrowser.Get("/CMSMaster/Public/Log/Read.aspx?fileName=" + Uri.EscapeDataString(@"..\..\web.config"));
            Assert.Contains("打开错误：文件不在日志目录中", tBrowser.Html);
            Assert.DoesNotContain("cmsmssql", tBrowser.Html);
        }

        [Fact]
        public void TheSuperAdminPagesThroughAllUsers()
        {
            // Ten extra users push the list past its first page. admin then sits on a later page,
            // and the last pager link reaches it.
            for (int i = 0; i < 10; i++)
            {
                theSite.NewUser("list" + i, "pw-list1", "list" + i + "@example.com");
            }
            Browser tBrowser = new Browser(theSite);
            tBrowser.LogIn("admin", TestDatabase.AdminPassword);
            tBrowser.Get("/CMSMaster/Public/User/Default.aspx");
            Assert.Contains("<td>list9</td>", tBrowser.Html);
            Assert.DoesNotContain("<td>admin</td>", tBrowser.Html);
            // Pager links are __doPostBack calls with the grid's control id and a Page$n argument,
            // quoted plainly or as &#39;. The last match is the last pager link on the page.
            MatchCollection tPages = Regex.Matches(tBrowser.Html, "__doPostBack\\((?:'|&#39;)([^'&]*theGridView)(?:'|&#39;),(?:'|&#39;)(Page\\$[0-9]+)");
            // Posting that target and argument replays a click on the pager.
            tBrowser.Post("", "__EVENTTARGET", tPages[tPages.Count - 1].Groups[1].Value, "__EVENTARGUMENT", tPages[tPages.Count - 1].Groups[2].Value);
            Assert.Contains("<td>admin</td>", tBrowser.Html);
        }

        [Fact]
        public void OnlyAUserWithTheMasterPowerSeesTheSuperAdminHome()
        {
            theSite.NewUser("sasha", "pw-sasha1", "sasha@example.com");
            Browser tBrowser = new Browser(theSite);
            tBrowser.LogIn("sasha", "pw-sasha1");
            tBrowser.Get("/CMSMaster/");
            // A user without the master power is redirected to the site root.
            Assert.Equal(new[] { "/" }, tBrowser.Redirects);

            tBrowser = new Browser(theSite);
            tBrowser.LogIn("admin", TestDatabase.AdminPassword);
            tBrowser.Get("/CMSMaster/");
            Assert.Contains("欢迎进入超级管理后台", tBrowser.Html);

            // The admin logs out and another user signs in in the same browser.
            tBrowser.Get("/CMSAdmin/logout.aspx");
            // Logging sasha in, in the browser that held admin's session, checks that admin's
            // master rights don't carry over to the next user.
            tBrowser.LogIn("sasha", "pw-sasha1");
            tBrowser.Get("/CMSMaster/");
            Assert.Equal(new[] { "/" }, tBrowser.Redirects);
        }

        [Fact]
        public void TheIPConvertDownloadPageHasItsTitle()
        {
            // Get returns the page HTML, matched here for its title with any whitespace around the
            // text.
            Assert.Matches("<title>\\s*IP地址库转换下载-garvitia\\s*</title>", new Browser(theSite).Get("/CMSWeb/DownLoad/IPConvert.aspx"));
        }

        private static int closedPort()
        {
            // Binding port 0 lets the system pick a free port. Once the listener stops, nothing
            // listens there, so the mail test's connection cannot be accepted.
            TcpListener tListener = new TcpListener(IPAddress.Loopback, 0);
            tListener.Start();
            int tPort = ((IPEndPoint)tListener.LocalEndpoint).Port;
            tListener.Stop();
            return tPort;
        }
    }
}
