/*
 * Drives the internet monitor pages of the installed site through Browser, and runs the monitor
 * service as its own process for the facts that need results from it. MonitorService copies the
 * service's config folder into a temp folder, writes the database, SMTP and sleep settings into
 * System.config, starts the service under mono and blocks until its output shows it has started;
 * disposing it stops the process and deletes the folder. The page facts add groups and objects
 * through the forms, press group buttons whose changes the service picks up from queue tables, and
 * then poll the database or pages with Until, because the service works on its own schedule.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using draribex.Public.ClientDB;
using draribex.Public.Config;
using draribex.Public.Emails;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The monitor service as scripts/monitor runs it (InternetMonitorService.exe under Mono), from a
    /// temp folder whose Config/ points at the site's database and SMTP server, with short sleeps.
    /// </summary>
    public class MonitorService : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance keeps every service's working folder apart.
        /// </summary>
        private readonly string theFolder = Path.Combine(Path.GetTempPath(), "garvitia-service-" + Guid.NewGuid().ToString("N"));
        private readonly Process theService;

        public MonitorService(WebSite nSite)
        {
            // The service runs with this folder as its working directory, and these copies of the
            // config files make up its Config folder.
            Directory.CreateDirectory(Path.Combine(theFolder, "Config"));
            foreach (string tFile in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InternetMonitorConfig")))
            {
                File.Copy(tFile, Path.Combine(theFolder, "Config", Path.GetFileName(tFile)));
            }
            // Key/value pairs in one flat array: the connection string and the SMTP host:port of
            // the test mail server point the service at the site, and the sleep values set how
            // quickly it reacts within a test's waiting time.
            string[] tSettings = { "mssql", nSite.ConnectionString, "systememailsmtp", "127.0.0.1:" + nSite.Mail.Port, "dbagentactivesleep", "0",
                "sendmailsleep", "20", "alertgroupupdatesleep", "100", "monitorgroupupdatesleep", "100", "updateconfigsleep", "100" };
            // Steps by 2, reading the key at i and its value at i + 1, so the array must hold an
            // even count; each pair is written to System.config with a fresh NormalConfig.
            for (int i = 0; i < tSettings.Length; i += 2)
            {
                NormalConfig tConfig = new NormalConfig();
                tConfig.confile = Path.Combine(theFolder, "Config", "System.config");
                tConfig.setValue(tSettings[i], tSettings[i + 1]);
            }
            ProcessStartInfo tStart = new ProcessStartInfo("mono", Path.Combine(WebSite.Top, "004_draribexInternetMonitor", "service", "bin", "Debug", "net48", "InternetMonitorService.exe"));
            tStart.WorkingDirectory = theFolder;
            // UseShellExecute must be false to redirect output and to set environment variables.
            tStart.UseShellExecute = false;
            tStart.RedirectStandardOutput = true;
            // The service's output is written and read as UTF-8 so that its Chinese lines decode
            // and the start marker below can match.
            tStart.StandardOutputEncoding = System.Text.Encoding.UTF8;
            tStart.EnvironmentVariables["LANG"] = "zh_CN.UTF-8";
            theService = Process.Start(tStart);
            // Started once its last thread is added (the groups it found are active by then).
            ManualResetEvent tStarted = new ManualResetEvent(false);
            // Runs once per output line; e.Data is null when the stream ends, which the check
            // skips.
            theService.OutputDataReceived += (s, e) =>
            {
                if (e.Data != null && e.Data.Contains("添加告警组更新线程"))
                {
                    tStarted.Set();
                }
            };
            // Reading begins only after the handler is attached, so the marker line cannot go
            // unseen.
            theService.BeginOutputReadLine();
            // Waits up to 60 s. A constructor that throws leaves nothing for a using block to
            // dispose, so the process and folder are cleaned up here before the exception.
            if (!tStarted.WaitOne(60000))
            {
                Dispose();
                throw new Exception("the monitor service did not start");
            }
        }

        public void Dispose()
        {
            if (!theService.HasExited)
            {
                // TERM lets the service stop on its own, it gets 20 s to exit, and only then is it
                // killed.
                Process.Start("kill", "-TERM " + theService.Id).WaitForExit();
                if (!theService.WaitForExit(20000))
                {
                    theService.Kill();
                }
            }
            // Removes the folder with its copied config, recursively.
            Directory.Delete(theFolder, true);
        }
    }

    /// <summary>The internet monitor pages, with the monitor service running on the site's database.</summary>
    [Collection("site")]
    public class MonitorSiteTests
    {
        private const string Pages = "/CMSAdmin/InternetMonitor/";
        private readonly WebSite theSite;

        public MonitorSiteTests(InstalledSite nSite)
        {
            theSite = nSite;
        }

        /// <summary>
        /// Polls every 200 ms for up to 40 s, then checks once more so that a timeout fails with
        /// nWhat in the message.
        /// </summary>
        private static void Until(Func<bool> nDone, string nWhat)
        {
            DateTime tEnd = DateTime.Now.AddSeconds(40);
            while (!nDone() && DateTime.Now < tEnd)
            {
                Thread.Sleep(200);
            }
            Assert.True(nDone(), "gave up waiting: " + nWhat);
        }

        /// <summary>
        /// Converts the first column of the first row, so it also serves for single key look-ups.
        /// </summary>
        private int Count(string nSQL)
        {
            return Convert.ToInt32(theSite.Scalar(nSQL));
        }

        /// <summary>A new user (mailbox name@localhost), signed in.</summary>
        private Browser User(string nName)
        {
            // The password is "pw-" plus the name, and the mailbox name@localhost is where the
            // alert mails to this user are received.
            theSite.NewUser(nName, "pw-" + nName, nName + "@localhost");
            Browser tBrowser = new Browser(theSite);
            tBrowser.LogIn(nName, "pw-" + nName);
            return tBrowser;
        }

        private int UserID(string nName)
        {
            return Count("select UserID from draribex_User where UserName='" + nName + "'");
        }

        /// <summary>The text of the page's window.alert.</summary>
        private static string Alert(Browser nBrowser)
        {
            // Returns "" when the page has no alert, since an unmatched group's Value is empty;
            // the refused deletes rely on this.
            return Regex.Match(nBrowser.Html, @"window\.alert\('([^']*)'\)").Groups[1].Value;
        }

        /// <summary>The key named in the page's location.replace.</summary>
        private static int Key(Browser nBrowser, string nName)
        {
            // Reads the digits after "nName=" in the redirect; without a match Convert.ToInt32("")
            // throws a FormatException, which fails the test.
            return Convert.ToInt32(Regex.Match(nBrowser.Html, @"location\.replace\('[^']*" + nName + @"=(\d+)'\)").Groups[1].Value);
        }

        private int Group(Browser nBrowser, string nName, string nServer)
        {
            // Post acts on the form of the page fetched last, so the form page is loaded first;
            // after the button name come field name/value pairs.
            nBrowser.Get(Pages + "AddMonitorGroup.aspx");
            nBrowser.Post("ButtonSave", "TBGroupName", nName, "TBServer", nServer);
            Assert.Equal("监控组添加成功！请添加实际的监控对象（如Ping、网页、端口等）！", Alert(nBrowser));
            return Key(nBrowser, "MonitorGroupKey");
        }

        private int AddObject(Browser nBrowser, int nGroup, string nType, params string[] nFields)
        {
            // t names the object type (ping, socket or weburl) and m=i opens the form in insert
            // mode.
            nBrowser.Get(Pages + "EditMonitorObject.aspx?MonitorGroupKey=" + nGroup + "&t=" + nType + "&m=i");
            nBrowser.Post("ButtonSave", nFields);
            Assert.Equal("监控对象添加成功！添加或者修改完毕全部监控对象后，需要点 激活 按钮生效", Alert(nBrowser));
            return Key(nBrowser, "MonitorObjectKey");
        }

        private void GroupButton(Browser nBrowser, int nGroup, string nButton, string nAlert)
        {
            // Some confirmations go on past the given text, so only the start is compared.
            nBrowser.Get(Pages + "EditMonitorObject.aspx?MonitorGroupKey=" + nGroup);
            nBrowser.Post(nButton);
            Assert.StartsWith(nAlert, Alert(nBrowser));
        }

        private static TcpListener Listen()
        {
            // Port 0 lets the system choose a free loopback port, which Port reads back from
            // LocalEndpoint.
            TcpListener tListener = new TcpListener(IPAddress.Loopback, 0);
            tListener.Start();
            return tListener;
        }

        private static string Port(TcpListener nListener)
        {
            return ((IPEndPoint)nListener.LocalEndpoint).Port.ToString();
        }

        /// <summary>A group with one TCP port object on a local port that is closed once added.</summary>
        private int GroupWithClosedPort(Browser nBrowser, string nName, out int nObject)
        {
            // The port is taken to learn a free number, then released after the object is added,
            // so the service's checks of it fail and raise alerts.
            int tGroup = Group(nBrowser, nName + "组", "127.0.0.1");
            TcpListener tListener = Listen();
            nObject = AddObject(nBrowser, tGroup, "socket", "TBMonitorObjectName", nName + "端口", "TBSocketPort", Port(tListener));
            tListener.Stop();
            return tGroup;
        }

        private string Results(string nType, int nObject, string nWhere)
        {
            // nType picks the result table (Ping, Socket or WebPage200); the object is mapped to
            // its MonitorEntityKey, and nWhere may refer to the result row as r.
            return "select count(*) from draribex_InternetMonitor_" + nType + "Result r where r.MonitorEntityKey=(select MonitorEntityKey from draribex_InternetMonitor_MonitorObject where MonitorObjectKey="
                + nObject + ") and " + nWhere;
        }

        [Fact]
        public void TheOverviewListsTheGroupsAndTheLatestAlerts()
        {
            Browser tBrowser = User("im24");
            int tObject;
            int tGroup = GroupWithClosedPort(tBrowser, "im24", out tObject);
            // Activated before the service starts, so the group is among those it loads at
            // start-up.
            GroupButton(tBrowser, tGroup, "ButtonactiveType", "监控组激活成功！");
            using (new MonitorService(theSite))
            {
                // Each poll loads the overview again until the failure alert line for the port
                // shows up.
                Until(() => tBrowser.Get(Pages).Contains("端口 im24端口失败（"), "the alert line on the overview");
            }
            // These checks read the last overview loaded: the group row, its edit link, an object
            // count of 1, and the failure counter at 1.
            Assert.Contains("im24组</td><td>&nbsp;默认监控组类型</td><td>&nbsp;运行</td><td>&nbsp;已激活", tBrowser.Html);
            Assert.Contains("EditMonitorObject.aspx?MonitorGroupKey=" + tGroup + "'", tBrowser.Html);
            Assert.Contains("LabeMonitorObjectCount\">1</span>", tBrowser.Html);
            Assert.Contains("连续失败1次", tBrowser.Html);
        }

        [Fact]
        public void OneStepAddsAWorkingWebAddressOnlyOnce()
        {
            Browser tBrowser = User("im25");
            tBrowser.Get(Pages + "OneAddWebUrl.aspx");
            // The first visit gives the user a mailbox of their address, ticked for the alerts.
            Assert.Contains(">im25@localhost</label>", tBrowser.Html);
            // Puts a domain on the server blacklist; the post with www in front is still refused.
            theSite.Scalar("insert into draribex_InternetMonitor_BlackServerAddress (ServerAddress) values ('blocked.invalid')");
            tBrowser.Post("ButtonSave", "TBGroupName", "im25站", "TBWebUrlServer", "www.blocked.invalid/");
            Assert.Contains("您输入的域名或者IP在“不允许监控域名IP列表”中", tBrowser.Html);
            // A port opened and closed at once, so the test fetch made on save fails and no group
            // is stored.
            TcpListener tClosed = Listen();
            tClosed.Stop();
            tBrowser.Post("ButtonSave", "TBWebUrlServer", "127.0.0.1:" + Port(tClosed) + "/");
            Assert.Contains("测试失败，请修改服务器，返回结果：", tBrowser.Html);
            Assert.Equal(0, Count("select count(*) from draribex_InternetMonitor_MonitorGroup where GroupName='im25站'"));

            // The site's own public page is the target, so the test fetch succeeds.
            string tUrl = new Uri(theSite.Url).Authority + "/CMSWeb/InternetMonitor/default.aspx";
            tBrowser.Post("ButtonSave", "TBWebUrlServer", tUrl);
            Assert.Equal("一步添加网站监控成功，您可以按实际情况微调监控参数！", Alert(tBrowser));
            int tObject = Key(tBrowser, "MonitorObjectKey");
            // The object is stored as weburl, named after the group, with a 60 cycle.
            Assert.Equal("weburl/im25站/60", theSite.Scalar("select concat(o.MonitorObjectTypeKey, '/', o.MonitorObjectName, '/', o.MonitorCycle) from draribex_InternetMonitor_MonitorObject o where o.MonitorObjectKey=" + tObject));
            // Activated at once: the service's queue has the new group.
            Assert.Equal("1/add", theSite.Scalar("select concat(g.activeType, '/', u.updateStat) from draribex_InternetMonitor_MonitorObject o join draribex_InternetMonitor_MonitorGroup g on g.MonitorGroupKey=o.MonitorGroupKey"
                + " join draribex_InternetMonitor_MonitorGroupUpdate u on u.MonitorGroupKey=g.MonitorGroupKey where o.MonitorObjectKey=" + tObject));
            // The default alert goes to the user's own mailbox, which was created on the first
            // visit.
            Assert.Equal("im25@localhost", theSite.Scalar("select e.EmailAccount from draribex_InternetMonitor_MonitorAlert a join draribex_InternetMonitor_AlertAccount c on c.MonitorAlertKey=a.MonitorAlertKey"
                + " join draribex_EmailAcount e on e.EmailAcountKey=c.AlertKey where a.isDefault=1 and a.MonitorObjectKey=" + tObject));
            tBrowser.Get(Pages + "EditMonitorObject.aspx?m=u&MonitorObjectKey=" + tObject);
            // The edit form shows the URL as it was entered.
            Assert.Contains("value=\"" + tUrl + "\"", tBrowser.Html);

            tBrowser.Get(Pages + "OneAddWebUrl.aspx");
            // The same address in a new group is refused as a duplicate.
            tBrowser.Post("ButtonSave", "TBGroupName", "im25站2", "TBWebUrlServer", tUrl);
            Assert.Contains("同一个IP地址或者域名只能添加一次的网页是否正常监控监控", tBrowser.Html);
        }

        [Fact]
        public void AGroupAndItsObjectsAreEditedPausedRunAndDeletedWhileTheServiceRuns()
        {
            // The service runs for the whole fact, so each activation is picked up while the pages
            // are in use.
            using (new MonitorService(theSite))
            {
                Browser tBrowser = User("im26");
                int tGroup = Group(tBrowser, "im26组", "127.0.0.1");
                // Another user asking for this group's key is told the group cannot be found.
                Browser tOther = User("im26b");
                tOther.Get(Pages + "EditMonitorObject.aspx?MonitorGroupKey=" + tGroup);
                Assert.Contains("找不到监控组", tOther.Html);

                // The ping address comes from the group's server.
                int tPing = AddObject(tBrowser, tGroup, "ping");
                TcpListener tListener = Listen();
                // The socket object points at an open listener, so its checks succeed until the
                // listener is stopped.
                int tSocket = AddObject(tBrowser, tGroup, "socket", "TBSocketServer", "127.0.0.1", "TBSocketPort", Port(tListener));
                int tWeb = AddObject(tBrowser, tGroup, "weburl", "TBWebUrlServer", new Uri(theSite.Url).Authority + "/CMSWeb/InternetMonitor/Source.aspx");
                tBrowser.Get(Pages + "EditMonitorObject.aspx?MonitorGroupKey=" + tGroup + "&t=socket&m=i");
                // The same server and port again are refused as a duplicate socket object.
                tBrowser.Post("ButtonSave", "TBSocketServer", "127.0.0.1", "TBSocketPort", Port(tListener));
                Assert.Contains("同一个IP地址或者域名只能添加一次的Socket监控", tBrowser.Html);

                tBrowser.Get(Pages + "EditMonitorObject.aspx?m=u&MonitorObjectKey=" + tPing);
                // A cycle of 30 is rejected (the range is 60 to 3600), and 120 is accepted.
                tBrowser.Post("ButtonSave", "TBMonitorObjectName", "本机", "TBMonitorCycle", "30");
                Assert.Contains("请输入60和3600之间的数字", tBrowser.Html);
                tBrowser.Post("ButtonSave", "TBMonitorObjectName", "本机", "TBMonitorCycle", "120");
                Assert.Equal("监控对象修改成功！添加或者修改完毕全部监控对象后，需要点 激活 按钮生效", Alert(tBrowser));
                tBrowser.Get(Pages + "EditMonitorObject.aspx?MonitorGroupKey=" + tGroup);
                Assert.Contains("'>本机</a>", tBrowser.Html);
                // Editing an object leaves the group unactivated until the activate button is
                // pressed.
                Assert.Contains("未激活", tBrowser.Html);

                GroupButton(tBrowser, tGroup, "ButtonactiveType", "监控组激活成功！激活后监控组在1分钟左右生效。");
                // Waits for a success from each of the three objects, proving the service built
                // the group.
                Until(() => Count(Results("Ping", tPing, "isSuccess=1")) >= 1 && Count(Results("Socket", tSocket, "isSuccess=1")) >= 1
                    && Count(Results("WebPage200", tWeb, "isSuccess=1")) >= 1, "the service's first results of the new group");

                // Toggles the group to paused; the button then offers switching back to run.
                GroupButton(tBrowser, tGroup, "ButtonisRun", "修改成功！但此时监控组修改的内容未生效，需要点“激活”按钮才生效");
                Assert.Contains("value=\"改为运行\"", tBrowser.Get(Pages + "EditMonitorObject.aspx?MonitorGroupKey=" + tGroup));
                GroupButton(tBrowser, tGroup, "ButtonactiveType", "监控组激活成功！");
                // The service deletes the group's queue row once it has handled the update, so an
                // empty queue means the pause was taken.
                Until(() => Count("select count(*) from draribex_InternetMonitor_MonitorGroupUpdate where MonitorGroupKey=" + tGroup) == 0, "the pause taken");

                GroupButton(tBrowser, tGroup, "ButtonisRun", "修改成功！");
                GroupButton(tBrowser, tGroup, "ButtonactiveType", "监控组激活成功！");
                // Run again, the service builds the group anew and checks at once.
                Until(() => Count(Results("Socket", tSocket, "ResultType=0 and r.MonitorEntityResultKey>(select max(MonitorEntityResultKey) from draribex_InternetMonitor_SocketResult where ResultType=2 and MonitorEntityKey=r.MonitorEntityKey)")) >= 1,
                    "a result after the resume");
                // Stopped only after the resumed check has succeeded, so that check could connect.
                tListener.Stop();

                // Deleting the web object through PublicDeal leaves the ping and socket objects.
                tBrowser.Get(Pages + "PublicDeal.aspx?DealType=MonitorObjectDel&MonitorObjectKey=" + tWeb);
                Assert.StartsWith("监控对象删除成功！", Alert(tBrowser));
                Assert.Equal(2, Count("select count(*) from draribex_InternetMonitor_MonitorObject where MonitorGroupKey=" + tGroup));
                // Deleting the group goes through the queue too; once the queue is empty, the
                // group and its objects are gone from the tables and the overview.
                GroupButton(tBrowser, tGroup, "ButtonDel", "删除成功！1分钟左右生效。");
                Until(() => Count("select count(*) from draribex_InternetMonitor_MonitorGroupUpdate where MonitorGroupKey=" + tGroup) == 0, "the delete taken");
                Assert.Equal(0, Count("select count(*) from draribex_InternetMonitor_MonitorGroup where MonitorGroupKey=" + tGroup));
                Assert.Equal(0, Count("select count(*) from draribex_InternetMonitor_MonitorObject where MonitorGroupKey=" + tGroup));
                Assert.DoesNotContain("im26组", tBrowser.Get(Pages));
            }
        }

        /// <summary>A mailbox of the user, added as the e-mail account page adds one.</summary>
        private int Mailbox(string nName, string nAddress)
        {
            // Builds its own agent from the site's connection string, and loadNull gives the empty
            // set that the add sequence writes into.
            DBAgent tAgent = new DBAgent();
            tAgent.DBType = MSSQLDBType.getInstance();
            tAgent.DriverType = new SQLDriverType();
            tAgent.DBdriver = theSite.ConnectionString;
            tAgent.activeConnection();
            EmailAcount tAccount = new EmailAcount();
            tAccount.DBAgent = tAgent;
            tAccount.loadNull();
            tAccount.beginAdd();
            tAccount.Unit.UserID = UserID(nName);
            tAccount.Unit.EmailAccount = nAddress;
            tAccount.Unit.insert();
            tAccount.endAdd();
            tAccount.save();
            // The new key is read from the unit after save.
            return tAccount.Unit.EmailAcountKey;
        }

        [Fact]
        public void AlertGroupsRecipientsAndTemplatesAreAddedAndDeleted()
        {
            Browser tBrowser = User("im27");
            int tObject;
            // Activating the group gives it the default alert with the user's mailbox, which the
            // rest of the fact builds on.
            GroupButton(tBrowser, GroupWithClosedPort(tBrowser, "im27", out tObject), "ButtonactiveType", "监控组激活成功！");
            string tPage = Pages + "EditMonitorAlertGroup.aspx?MonitorObjectKey=" + tObject;
            int tDefault = Count("select MonitorAlertKey from draribex_InternetMonitor_MonitorAlert where isDefault=1 and MonitorObjectKey=" + tObject);

            tBrowser.Get(tPage + "&g=group&m=i");
            Assert.Contains("value=\"im27端口告警\"", tBrowser.Html);
            // A custom alert with thresholds 0 to 500 and 2 successes; it is stored with the
            // AverageTimeout property and the user's mailbox.
            tBrowser.Post("ButtonGroupSave", "TBAlertValueMin", "0", "TBAlertValueMax", "500", "TBAlertSuccessTimes", "2");
            Assert.Equal("自定义告警对象添加成功！", Alert(tBrowser));
            int tCustom = Count("select MonitorAlertKey from draribex_InternetMonitor_MonitorAlert where isDefault=0 and MonitorObjectKey=" + tObject);
            Assert.Equal("AverageTimeout/0/500/2/im27@localhost", theSite.Scalar("select concat(a.Property, '/', a.AlertValueMin, '/', a.AlertValueMax, '/', a.AlertSuccessTimes, '/', e.EmailAccount)"
                + " from draribex_InternetMonitor_MonitorAlert a join draribex_InternetMonitor_AlertAccount c on c.MonitorAlertKey=a.MonitorAlertKey join draribex_EmailAcount e on e.EmailAcountKey=c.AlertKey where a.MonitorAlertKey=" + tCustom));
            // The running service is told through its queue.
            Assert.Equal(1, Count("select count(*) from draribex_InternetMonitor_AlertGroupUpdate where MonitorObjectKey=" + tObject));
            // The list names the custom alert and offers a delete link for it but none for the
            // default alert.
            tBrowser.Get(tPage);
            Assert.Contains("im27端口告警", tBrowser.Html);
            Assert.Contains("DealType=MonitorAlertDel&MonitorAlertKey=" + tCustom + "'", tBrowser.Html);
            Assert.DoesNotContain("DealType=MonitorAlertDel&MonitorAlertKey=" + tDefault + "'", tBrowser.Html);

            // Only the user's mailboxes that the alert does not have yet are offered.
            int tSecond = Mailbox("im27", "im27b@localhost");
            // The form for the default alert preselects the second mailbox and leaves out the
            // first, which that alert already has.
            tBrowser.Get(tPage + "&m=i&g=acount&t=email&MonitorAlertKey=" + tDefault);
            Assert.Contains("value=\"" + tSecond + "\" checked=\"checked\"", tBrowser.Html);
            Assert.DoesNotContain(">im27@localhost</label>", tBrowser.Html);
            tBrowser.Post("ButtonSave", "RadioButtonListEmailAcount", tSecond.ToString());
            Assert.Equal("添加告警接受帐号成功", Alert(tBrowser));
            // Key of the new link between the default alert and the second mailbox.
            int tAccount = Count("select AlertAccountKey from draribex_InternetMonitor_AlertAccount where MonitorAlertKey=" + tDefault + " and AlertKey=" + tSecond);

            // The text starts from template.config.
            tBrowser.Get(tPage + "&g=template&m=i&t=email&AlertAccountKey=" + tAccount);
            // The title field starts from the template text, with its placeholders in braces.
            Assert.Contains("value=\"端口 {MonitorObjectName}失败（{AlertShortDateTime}）\"", tBrowser.Html);
            tBrowser.Post("ButtonContext", "TBTemplateTitle", "{MonitorObjectName}不通");
            Assert.Equal("自定义告警内容添加成功", Alert(tBrowser));
            int tTemplate = Count("select TemplateKey from draribex_InternetMonitor_AlertTemplate where AlertAccountKey=" + tAccount);
            // The custom title is stored as a socket template of the error kind.
            Assert.Equal("socket/error/{MonitorObjectName}不通", theSite.Scalar("select concat(resultType, '/', contextType, '/', templateTitle) from draribex_InternetMonitor_AlertTemplate where TemplateKey=" + tTemplate));
            Assert.Contains("自定义告警内容：失败状态", tBrowser.Get(tPage));

            Browser tOther = User("im27x");
            // Another user's delete of the template gives no alert, and so does the owner's delete
            // of the default alert; the counts below show both rows remain.
            tOther.Get(Pages + "PublicDeal.aspx?DealType=AlertTemplateDel&TemplateKey=" + tTemplate);
            tBrowser.Get(Pages + "PublicDeal.aspx?DealType=MonitorAlertDel&MonitorAlertKey=" + tDefault);
            Assert.Equal("", Alert(tBrowser));
            Assert.Equal(1, Count("select count(*) from draribex_InternetMonitor_AlertTemplate where TemplateKey=" + tTemplate));
            Assert.Equal(1, Count("select count(*) from draribex_InternetMonitor_MonitorAlert where MonitorAlertKey=" + tDefault));

            // Template, account link and custom alert are deleted in that order; the last redirect
            // leads back to the alert page.
            tBrowser.Get(Pages + "PublicDeal.aspx?DealType=AlertTemplateDel&TemplateKey=" + tTemplate);
            Assert.Equal("自定义告警内容删除完毕！", Alert(tBrowser));
            tBrowser.Get(Pages + "PublicDeal.aspx?DealType=AlertAccountDel&AlertAccountKey=" + tAccount);
            Assert.Equal("告警接受帐号删除完毕！", Alert(tBrowser));
            tBrowser.Get(Pages + "PublicDeal.aspx?DealType=MonitorAlertDel&MonitorAlertKey=" + tCustom);
            Assert.Equal("自定义告警对象删除完毕！", Alert(tBrowser));
            Assert.Equal(tPage, Regex.Match(tBrowser.Html, @"location\.replace\('([^']*)'\)").Groups[1].Value);
            Assert.Equal(0, Count("select count(*) from draribex_InternetMonitor_AlertTemplate where TemplateKey=" + tTemplate));
            // The default alert keeps its original mailbox link after the second one is deleted.
            Assert.Equal(1, Count("select count(*) from draribex_InternetMonitor_AlertAccount where MonitorAlertKey=" + tDefault));
            Assert.Equal(0, Count("select count(*) from draribex_InternetMonitor_MonitorAlert where MonitorAlertKey=" + tCustom));
        }

        [Fact]
        public void TheReportsShowTheMinutesTheTimesTheResultsAndTheAlertsSent()
        {
            Browser tBrowser = User("im28");
            int tGroup = Group(tBrowser, "im28组", "127.0.0.1");
            TcpListener tListener = Listen();
            // One object on an open port and one on a port closed right after it is added.
            int tObject = AddObject(tBrowser, tGroup, "socket", "TBMonitorObjectName", "在线端口", "TBSocketPort", Port(tListener));
            TcpListener tClosed = Listen();
            int tDown = AddObject(tBrowser, tGroup, "socket", "TBMonitorObjectName", "断开端口", "TBSocketPort", Port(tClosed));
            tClosed.Stop();
            // Activated before the service starts, so the service loads the group at start-up.
            GroupButton(tBrowser, tGroup, "ButtonactiveType", "监控组激活成功！");
            using (new MonitorService(theSite))
            {
                // The alert mail for the closed port reaches the user's mailbox through the test
                // SMTP server, with the failure counter at 1.
                string tMail = theSite.Mail.Receive("im28@localhost");
                Assert.Contains("监控组：im28组，监控对象：断开端口（非默认）", tMail);
                Assert.Contains("连续失败1次", tMail);
                Until(() => Count(Results("Socket", tObject, "isSuccess=1")) >= 1, "a success");
            }
            // Stopped after the service, so every result it saved has been a success.
            tListener.Stop();
            string tChar = Pages + "MonitorObjectChar.aspx?MonitorObjectKey=";

            tBrowser.Get(tChar + tObject + "&CharType=record");
            // Finds a success row in the record view and the link to its snapshot.
            Match tSnapshot = Regex.Match(tBrowser.Html, @"<td>监控结果</td><td>成功</td>.*?href='(Snapshot\.aspx\?MonitorEntityResultKey=\d+&type=socket)'");
            Assert.True(tSnapshot.Success, tBrowser.Html);
            tBrowser.Get(Pages + tSnapshot.Groups[1].Value);
            Assert.Contains("LabSocketIP\">127.0.0.1</span>", tBrowser.Html);
            Assert.Contains("LabPer\">100%</span>", tBrowser.Html);
            Browser tOther = User("im28x");
            // The snapshot link opened by another user finds no result.
            tOther.Get(Pages + tSnapshot.Groups[1].Value);
            Assert.Contains("找不到监控对象结果", tOther.Html);

            tBrowser.Get(tChar + tObject + "&CharType=timeout");
            // The chart data sits in a dataXML attribute, HTML-encoded over URL-encoded, so it is
            // decoded in that order back to the chart XML.
            string tXML = WebUtility.UrlDecode(WebUtility.HtmlDecode(Regex.Match(tBrowser.Html, "dataXML=([^\"]*)\"").Groups[1].Value));
            Assert.StartsWith("<chart ", tXML);
            Assert.Contains("<set value='", tXML);

            tBrowser.Get(tChar + tDown + "&CharType=send");
            Assert.Contains("端口 断开端口失败（", tBrowser.Html);
            // Filters the send log to today and e-mail, which lists what was sent to the mailbox.
            tBrowser.Post("ButtonDay", "SelectDate", "RadioButtonToday", "DropDownListSendType", "email");
            Assert.Contains("im28@localhost发送内容：", tBrowser.Html);

            // The grid shows the minutes before this one; the share counts a minute once the state has held for half of one.
            DateTime tFirst = (DateTime)theSite.Scalar(Results("Socket", tObject, "isSuccess=1").Replace("count(*)", "min(r.creatDate)"));
            // Waits until both 31 s have passed and the clock minute has changed: a first success
            // at 10:15:40 waits until 10:16:11; one at 10:15:05 passes 31 s at 10:15:36 but waits
            // on to 10:16:00.
            while (DateTime.Now < tFirst.AddSeconds(31) || DateTime.Now.ToString("HH:mm") == tFirst.ToString("HH:mm"))
            {
                Thread.Sleep(500);
            }
            tBrowser.Get(tChar + tObject);
            // The hour is written without padding and the minute with two digits, for example "
            // 9:05".
            Assert.Contains(" " + tFirst.Hour + ":" + tFirst.ToString("mm") + "分  成功'><font color='#00FF00'>S</font>", tBrowser.Html);
            Assert.Contains("成功率100%", tBrowser.Html);
        }

        [Fact]
        public void ThePublicPagesHaveTheirTitles()
        {
            Browser tBrowser = new Browser(theSite);
            // These pages are opened without signing in.
            Assert.Contains("网络监控-garvitia", tBrowser.Get("/CMSWeb/InternetMonitor/default.aspx"));
            Assert.Contains("网络监控源码-garvitia", tBrowser.Get("/CMSWeb/InternetMonitor/Source.aspx"));
            Assert.Contains("网络监控免费下载-garvitia", tBrowser.Get("/CMSWeb/InternetMonitor/FreeDownload.aspx"));
            Assert.Contains("<h2>邮件和短信告警</h2>", tBrowser.Get("/CMSWeb/InternetMonitor/EmailSMS.aspx"));
        }

        [Fact]
        public void TheSuperAdminSeesEveryUsersGroups()
        {
            Browser tUser = User("im30");
            // The group has an empty server.
            Group(tUser, "im30组", "");
            tUser.Get("/CMSMaster/InternetMonitor/");
            // A plain user who asks for the admin listing is redirected to the site root.
            Assert.Equal("/", tUser.Redirects[0]);

            Browser tAdmin = new Browser(theSite);
            tAdmin.LogIn("admin", TestDatabase.AdminPassword);
            tAdmin.Get("/CMSMaster/InternetMonitor/");
            Assert.Contains("im30组", tAdmin.Html);
            // The admin listing names each group's owner with a link that switches to that user.
            Assert.Contains("<a href='/CMSMaster/Permission/MasterChange.aspx?type=touser&userName=im30&userID=" + UserID("im30") + "'>im30</a>", tAdmin.Html);
        }
    }
}
