/*
 * Integration tests run the monitor service and its parts against a shared test database. Each
 * test builds its own Config folder and its own server line, and clears the static queues, so
 * results, queue rows and mails from other tests do not mix in. Helpers create rows the way the
 * pages would: accounts, groups, objects and rules. Until polls, because the service works on its
 * own threads. The later tests skip Main and step a GroupMonitor or a MonitorAlertCompare on the
 * test thread, using Queued to write the queued SQL and read the kinds of mail queued.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using draribex.InternetMonitor.ALertEntity;
using draribex.InternetMonitor.Chars;
using draribex.InternetMonitor.Control;
using draribex.InternetMonitor.MonitorEntityORM;
using draribex.InternetMonitor.MonitorGroupObject;
using draribex.InternetMonitor.Reports;
using draribex.Public.ClientDB;
using draribex.Public.Config;
using draribex.Public.Emails;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The monitor service (004) run in this process through Control.Main against the test
    /// database, a local SMTP server (aiosmtpd) and local targets: ping 127.0.0.1, a TCP port of a
    /// listener here, a page of an HttpListener here. Main reads Config\ under the current
    /// directory, so each test works in a temp folder with the shipped Config files, pointed at
    /// the test database, its own server line and its own SMTP port.
    /// </summary>
    [Collection("database")]
    public class MonitorTests : IDisposable
    {
        /// <summary>
        /// Given through the "database" collection; xUnit runs one test of a collection at a time,
        /// and the process-wide current directory and static queues set below depend on that.
        /// </summary>
        private readonly TestDatabase theDatabase;
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets a fresh folder.
        /// </summary>
        private readonly string theFolder = Path.Combine(Path.GetTempPath(), "garvitia-monitor-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// "line" plus eight hex digits, e.g. "line3f9a0c1b"; queries filter on ServerLineKey, so
        /// only this test's rows count.
        /// </summary>
        private readonly string theLine = "line" + Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Null until StartService; Dispose stops it only when set, and a test that stops it itself
        /// clears it.
        /// </summary>
        private Main theMain;
        private Process theSmtp;
        /// <summary>
        /// Appended from the process output thread and read by Mails, so every access takes a lock
        /// on it.
        /// </summary>
        private readonly StringBuilder theMails = new StringBuilder();
        private TcpListener theSocket;
        private HttpListener theWeb;

        public MonitorTests(TestDatabase nDatabase)
        {
            theDatabase = nDatabase;
            Directory.CreateDirectory(Path.Combine(theFolder, "Config"));
            // Copies the Config files from the build output folder InternetMonitorConfig.
            foreach (string tFile in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InternetMonitorConfig")))
            {
                File.Copy(tFile, Path.Combine(theFolder, "Config", Path.GetFileName(tFile)));
            }
            // Must happen before StartService, since Main reads the folder relative to the current
            // directory.
            Directory.SetCurrentDirectory(theFolder);
            ServerMapPath.ConfigFilePath = @"\Config";
            // Short sleeps, so a test takes seconds.
            string[] tSettings = { "mssql", theDatabase.ConnectionString, "line", theLine, "grouptype", "test", "dbagentactivesleep", "0",
                "monitorsqlupdatethreadsleep", "20", "sendmailsleep", "20", "savesyslogsleep", "20", "alertgroupupdatesleep", "100",
                "updateconfigsleep", "100", "monitorgroupupdatesleep", "100", "executeallbreaksleep", "20", "emailtimeout", "5000",
                "monitorsqlerrorsleep", "100", "syslogerrorsleep", "100" };
            // The array holds key/value pairs: i=0 sets "mssql" to the connection string, i=2 sets
            // "line" to theLine, and so on. Each Set rewrites the whole file.
            for (int i = 0; i < tSettings.Length; i += 2)
            {
                Set("System.config", tSettings[i], tSettings[i + 1]);
            }
            // Scalar gives null when no row matches, so the 'test' group type is inserted once and
            // then reused by later tests.
            if (theDatabase.Scalar("select GrouyTypeKey from draribex_InternetMonitor_GroupType where GrouyTypeKey='test'") == null)
            {
                theDatabase.Scalar("insert into draribex_InternetMonitor_GroupType (GrouyTypeKey, grouyTypeName, threadsleep, everyThreadMonitorCount) values ('test', '测试', 50, 2)");
            }
            // Static queues and the line key outlive a test, so leftovers from the previous test
            // are cleared here.
            MonitorSQLUpdate.Clear();
            SysLogControl.Clear();
            draribex.InternetMonitor.Emails.SendMailObserver.Clear();
            draribex.InternetMonitor.Lines.MonitorServerLine.setServerLineKey(theLine);
        }

        public void Dispose()
        {
            if (theMain != null)
            {
                // The service is stopped first, while its SMTP server and targets still exist.
                theMain.stop();
            }
            if (theSmtp != null)
            {
                theSmtp.Kill();
                theSmtp.WaitForExit();
            }
            theSocket?.Stop();
            theWeb?.Close();
            // Moves out of the folder before deleting it, so the delete does not remove the
            // process's current directory.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            Directory.Delete(theFolder, true);
        }

        private void Set(string nFile, string nKey, string nValue)
        {
            // A fresh NormalConfig each call means no cached values; setValue appends the key if
            // it is missing.
            NormalConfig tConfig = new NormalConfig();
            tConfig.confile = Path.Combine(theFolder, "Config", nFile);
            tConfig.setValue(nKey, nValue);
        }

        private DBAgent Agent()
        {
            return theDatabase.Agent();
        }

        private int Count(string nSQL)
        {
            // Convert.ToInt32 turns a null scalar into 0, so a query with no row counts as 0.
            return Convert.ToInt32(theDatabase.Scalar(nSQL));
        }

        private static void Until(Func<bool> nDone, string nWhat)
        {
            // Polls every 100 ms for up to 20 s. The final assert checks nDone once more, so a
            // condition met at the deadline still passes, and the message names what was awaited.
            DateTime tEnd = DateTime.Now.AddSeconds(20);
            while (!nDone() && DateTime.Now < tEnd)
            {
                Thread.Sleep(100);
            }
            Assert.True(nDone(), "gave up waiting: " + nWhat);
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a port. The listener is stopped again so the caller can
            // bind that port.
            TcpListener tListener = new TcpListener(IPAddress.Loopback, 0);
            tListener.Start();
            int tPort = ((IPEndPoint)tListener.LocalEndpoint).Port;
            tListener.Stop();
            return tPort;
        }

        /// <summary>Starts aiosmtpd on a free port, gathering what it prints; gives the port.</summary>
        private int StartSmtp()
        {
            int tPort = FreePort();
            // -u turns off Python's output buffering, so each received mail reaches
            // OutputDataReceived as it is printed; -l sets the listen address.
            theSmtp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + tPort)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            theSmtp.OutputDataReceived += (s, e) => { lock (theMails) { theMails.AppendLine(e.Data); } };
            theSmtp.BeginOutputReadLine();
            // Process.Start returns before the server listens, so this waits until a TCP connect
            // succeeds.
            Until(() => { try { new TcpClient("127.0.0.1", tPort).Close(); return true; } catch (SocketException) { return false; } }, "smtp server");
            // Written after the server is reachable; the service reads the SMTP address from this
            // key.
            Set("System.config", "systememailsmtp", "127.0.0.1:" + tPort);
            return tPort;
        }

        /// <summary>The mails received so far, their utf-8 Q-encoded subjects decoded.</summary>
        private string Mails()
        {
            string tText;
            lock (theMails)
            {
                tText = theMails.ToString();
            }
            // Decodes RFC 2047 Q-encoded words: "=41_b" gives the bytes 0x41, 0x20, 0x62, which is
            // "A b". The lazy group keeps two words on one line apart. IgnoreCase also matches
            // "UTF-8" and "q".
            return Regex.Replace(tText, @"=\?utf-8\?Q\?(.*?)\?=", m =>
            {
                MemoryStream tBytes = new MemoryStream();
                string tWord = m.Groups[1].Value;
                for (int i = 0; i < tWord.Length; i++)
                {
                    if (tWord[i] == '=')
                    {
                        // Takes the two hex digits after '='; adding 2 here plus the loop's
                        // increment moves past them.
                        tBytes.WriteByte(Convert.ToByte(tWord.Substring(i + 1, 2), 16));
                        i += 2;
                    }
                    else
                    {
                        tBytes.WriteByte((byte)(tWord[i] == '_' ? ' ' : tWord[i]));
                    }
                }
                return Encoding.UTF8.GetString(tBytes.ToArray());
            }, RegexOptions.IgnoreCase);
        }

        private int OpenSocket(int nPort)
        {
            theSocket = new TcpListener(IPAddress.Loopback, nPort);
            // ReuseAddress lets a test reopen the same port right after Stop, to bring a target
            // back online.
            theSocket.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            theSocket.Start();
            // Returns the bound port, which is the system-chosen port when 0 was passed.
            return ((IPEndPoint)theSocket.LocalEndpoint).Port;
        }

        /// <summary>A local web server answering 200 to every request; gives its port.</summary>
        private int StartWeb()
        {
            int tPort = FreePort();
            theWeb = new HttpListener();
            theWeb.Prefixes.Add("http://127.0.0.1:" + tPort + "/");
            theWeb.Start();
            // The thread keeps its own reference. Once Dispose closes the listener, GetContext
            // throws and the catch ends the loop.
            HttpListener tWeb = theWeb;
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext tContext = tWeb.GetContext();
                        tContext.Response.StatusCode = 200;
                        tContext.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true }.Start();
            return tPort;
        }

        private void StartService()
        {
            theMain = new Main();
            theMain.run();
        }

        /// <summary>A mail account of the user, as the e-mail account page adds it.</summary>
        private int MailAccount(int nUserID)
        {
            // Same order as the page: loadNull, beginAdd, field values, insert, endAdd, save. The
            // key is read only after save.
            EmailAcount tAccount = new EmailAcount();
            tAccount.DBAgent = Agent();
            tAccount.loadNull();
            tAccount.beginAdd();
            tAccount.Unit.UserID = nUserID;
            tAccount.Unit.EmailAccount = "user" + nUserID + "@localhost";
            tAccount.Unit.insert();
            tAccount.endAdd();
            tAccount.save();
            return tAccount.Unit.EmailAcountKey;
        }

        /// <summary>A group of the user on this test's server line, as AddMonitorGroup makes it.</summary>
        private int NewGroup(int nUserID)
        {
            MonitorGroupSQLCommand tCommand = new MonitorGroupSQLCommand();
            tCommand.DBAgent = Agent();
            // The group type "test" matches the System.config setting and the row inserted in the
            // constructor; theLine puts the group on this test's line.
            return tCommand.insertMonitorGroup("组" + nUserID, nUserID, "test", true, "", theLine);
        }

        /// <summary>
        /// A monitor object with its default alert rule sent to the account, as the object page
        /// adds it: checked every second, one try, offline after two errors, retried at once.
        /// </summary>
        private int NewObject(int nGroup, string nType, int nEntity, string nName, int nAccount, string nErrorPauseTime = "0")
        {
            MonitorObject tObject = new MonitorObject();
            tObject.DBAgent = Agent();
            tObject.loadNull();
            tObject.beginAdd();
            tObject.Unit.MonitorObjectTypeKey = nType;
            tObject.Unit.MonitorGroupKey = nGroup;
            tObject.Unit.MonitorObjectName = nName;
            tObject.Unit.MonitorEntityKey = nEntity;
            tObject.Unit.isRun = true;
            tObject.Unit.isDefault = false;
            tObject.Unit.CreatDate = DateTime.Now;
            tObject.Unit.MonitorCycle = 1;
            tObject.Unit.MonitorValueRecordCycle = 0;
            tObject.Unit.continueErrorCount = 2;
            tObject.Unit.Times = 1;
            tObject.Unit.Errrortimes = 1;
            tObject.Unit.MonitorRunType = 0;
            tObject.Unit.errorPauseTime = nErrorPauseTime;
            tObject.Unit.insert();
            tObject.endAdd();
            tObject.save();
            // Adds the object's default alert rule and sends it to the given account.
            tObject.InsertDefaultMonitorAlert(new ArrayList { nAccount });
            return tObject.Unit.MonitorObjectKey;
        }

        private int PingObject(int nGroup, string nName, int nAccount)
        {
            PingEntitySQLCommand tCommand = new PingEntitySQLCommand();
            tCommand.DBAgent = Agent();
            // The entity insert returns the key that the object stores as its MonitorEntityKey.
            return NewObject(nGroup, "ping", tCommand.insert("127.0.0.1"), nName, nAccount);
        }

        private int SocketObject(int nGroup, int nPort, string nName, int nAccount, string nErrorPauseTime = "0")
        {
            SocketEntitySQLCommand tCommand = new SocketEntitySQLCommand();
            tCommand.DBAgent = Agent();
            return NewObject(nGroup, "socket", tCommand.insert("127.0.0.1", nPort), nName, nAccount, nErrorPauseTime);
        }

        /// <summary>The "activate" button of the group page: the change goes to the service's queue.</summary>
        private void Activate(int nGroup)
        {
            MonitorGroup tGroup = new MonitorGroup();
            tGroup.DBAgent = Agent();
            tGroup.loadMonitorGroupKey(nGroup);
            tGroup.Unit.ActiveStat();
            tGroup.save();
        }

        /// <summary>A custom rule on the object, sent to the account, as the alert page adds it.</summary>
        private MonitorAlert NewRule(int nObject, int nAccount, string nProperty, string nType, string nMin, string nMax, int nSuccessTimes)
        {
            MonitorAlert tAlert = new MonitorAlert();
            tAlert.DBAgent = Agent();
            tAlert.loadNull();
            tAlert.beginAdd();
            tAlert.Unit.MonitorObjectKey = nObject;
            tAlert.Unit.MonitorAlertName = "规则" + nObject;
            tAlert.Unit.Property = nProperty;
            tAlert.Unit.PropertyName = nProperty;
            tAlert.Unit.Operatore = "=";
            tAlert.Unit.PropertyType = nType;
            tAlert.Unit.AlertValueMin = nMin;
            tAlert.Unit.AlertValueMax = nMax;
            tAlert.Unit.AlertSuccessTimes = nSuccessTimes;
            tAlert.Unit.IsRun = true;
            tAlert.Unit.isDefault = false;
            tAlert.Unit.ServerLineKey = theLine;
            tAlert.Unit.insert();
            tAlert.endAdd();
            tAlert.save();
            tAlert.InsertAlertAccount(new ArrayList { nAccount });
            return tAlert;
        }

        private int Entity(int nObject)
        {
            // Count reads a single key here, not a count; a missing object gives 0.
            return Count("select MonitorEntityKey from draribex_InternetMonitor_MonitorObject where MonitorObjectKey=" + nObject);
        }

        private int Results(string nTable, int nObject, string nWhere = "1=1")
        {
            // nWhere is appended as raw SQL, and the default "1=1" counts every row. Example:
            // Results("PingResult", 5, "isSuccess=1") counts rows of object 5's entity that have
            // isSuccess=1.
            return Count("select count(*) from draribex_InternetMonitor_" + nTable + " where MonitorEntityKey=" + Entity(nObject) + " and " + nWhere);
        }

        [Fact]
        public void TheServiceProbesEachObjectAndRecordsItsResults()
        {
            // "all" replaces the "test" type set in the constructor, so the service takes the
            // group in without Activate.
            Set("System.config", "grouptype", "all");
            int tAccount = MailAccount(801);
            int tGroup = NewGroup(801);
            int tPing = PingObject(tGroup, "本机", tAccount);
            int tSocket = SocketObject(tGroup, OpenSocket(0), "端口", tAccount);
            WebPage200EntitySQLCommand tWeb = new WebPage200EntitySQLCommand();
            tWeb.DBAgent = Agent();
            // The page address has no scheme, only host, port and path.
            int tPage = NewObject(tGroup, "weburl", tWeb.insert("127.0.0.1:" + StartWeb() + "/"), "网页", tAccount);

            StartService();
            // Two successes per object make sure each was probed more than once, not just once at
            // startup.
            Until(() => Results("PingResult", tPing, "isSuccess=1") >= 2 && Results("SocketResult", tSocket, "isSuccess=1") >= 2
                && Results("WebPage200Result", tPage, "isSuccess=1") >= 2, "a success of each object, twice");
            Assert.Equal(theLine, theDatabase.Scalar("select max(ServerLineKey) from draribex_InternetMonitor_PingResult where MonitorEntityKey=" + Entity(tPing)));
            Assert.Equal("127.0.0.1", theDatabase.Scalar("select max(IP) from draribex_InternetMonitor_PingResult where MonitorEntityKey=" + Entity(tPing)));
            Assert.True(Count("select min(TTL) from draribex_InternetMonitor_PingResult where MonitorEntityKey=" + Entity(tPing)) > 0);
            Assert.Equal("127.0.0.1", theDatabase.Scalar("select max(IP) from draribex_InternetMonitor_SocketResult where MonitorEntityKey=" + Entity(tSocket)));
            Assert.Equal(0, Results("WebPage200Result", tPage, "isSuccess=0"));
            // Started with grouptype "all": the group it took in counts as activated.
            Assert.True((bool)theDatabase.Scalar("select activeType from draribex_InternetMonitor_MonitorGroup where MonitorGroupKey=" + tGroup));

            // What the object's latency page shows: one point per recorded success.
            MonitorObject tObject = new MonitorObject();
            tObject.DBAgent = Agent();
            tObject.loadMonitorObjectKey(tPage);
            // Today's latency report for this line, turned into chart XML below.
            string tXML = ((EntityTimeoutResultReport)tObject.Unit.EntityResultReport(theLine)).TimeoutReport(DateTime.Now);
            string tChart = new MonitorObjectChar().CreatTimeoutChart(tXML);
            Assert.StartsWith("<chart ", tChart);
            Assert.True(Regex.Matches(tChart, "<set value='").Count >= 2);
            Assert.DoesNotContain("无数据", tChart);
            // With an empty report the chart shows the no-data text instead of points.
            Assert.Contains("无数据", new MonitorObjectChar().CreatTimeoutChart(""));
        }

        [Fact]
        public void AFailingObjectGoesErrorOfflineAndBackOnlineWithMails()
        {
            StartSmtp();
            int tAccount = MailAccount(802);
            int tGroup = NewGroup(802);
            int tPort = OpenSocket(0);
            int tSocket = SocketObject(tGroup, tPort, "sock802", tAccount);
            Activate(tGroup);
            StartService();
            // Waiting for a success first means the later failure is a change from a working
            // state.
            Until(() => Results("SocketResult", tSocket, "isSuccess=1") >= 1, "a first success");

            // With the listener stopped, connects are refused; with continueErrorCount 2, the
            // first error mails "失败" and the second "离线".
            theSocket.Stop();
            Until(() => Mails().Contains("端口 sock802失败"), "the error mail");
            Until(() => Mails().Contains("端口 sock802离线"), "the offline mail");
            Assert.Equal("offline", theDatabase.Scalar("select AlertStats from draribex_InternetMonitor_MonitorObject where MonitorObjectKey=" + tSocket));
            Assert.True(Results("SocketResult", tSocket, "isSuccess=0") >= 1);

            // Reopens the same port the object targets; ReuseAddress makes the rebind succeed.
            OpenSocket(tPort);
            Until(() => Mails().Contains("端口 sock802恢复正常"), "the back-online mail");
            Until(() => "online".Equals(theDatabase.Scalar("select AlertStats from draribex_InternetMonitor_MonitorObject where MonitorObjectKey=" + tSocket)), "the online state");
            Assert.Contains("To: user802@localhost", Mails());

            // What the alert list of the monitor pages reads back: the alert log of the user.
            Until(() => Count("select count(*) from draribex_SystemLog where UserID=802 and SystemLogTypeKey=5") >= 3, "the mail log");
            draribex.InternetMonitor.Views.AlertLog tLog = new draribex.InternetMonitor.Views.AlertLog();
            tLog.DBAgent = Agent();
            // Polled because log rows can lag behind the mails. The asserts read the first row
            // loaded, which is expected to be the recovery.
            Until(() => { tLog.LoadSystemLogLast(802, 3, "网络监控告警", 15); return tLog.count() >= 3; }, "the alert log");
            Assert.Equal("sock802", tLog.Unit.MonitorObjectName);
            Assert.Equal("组802", tLog.Unit.GroupName);
            Assert.Contains("恢复正常", tLog.Unit.LogTitle);
        }

        [Fact]
        public void GroupChangesQueuedInTheDatabaseReachTheRunningService()
        {
            int tAccount = MailAccount(803);
            // The service starts before the group exists, so the group can only reach it through
            // the update queue.
            StartService();

            // Added: the one-step add page makes the group and object, then activates it.
            int tGroup = NewGroup(803);
            int tPing = PingObject(tGroup, "ping803", tAccount);
            Activate(tGroup);
            Until(() => Results("PingResult", tPing, "ResultType=0") >= 2, "results of the added group");

            // Paused, then activated.
            MonitorGroup tPage = new MonitorGroup();
            tPage.DBAgent = Agent();
            tPage.loadMonitorGroupKey(tGroup);
            tPage.Unit.UpdateRunStat();
            tPage.Unit.update();
            tPage.save();
            Activate(tGroup);
            // The queue rows for this line are gone once the service has taken the change. The 1 s
            // sleep lets probes already running write their rows. With a 1 s cycle, any probe
            // still running would add a row during the 1.5 s that follows.
            Until(() => Count("select count(*) from draribex_InternetMonitor_MonitorGroupUpdate where ServerLineKey='" + theLine + "'") == 0, "the pause taken");
            Thread.Sleep(1000);
            int tPaused = Results("PingResult", tPing);
            Thread.Sleep(1500);
            Assert.Equal(tPaused, Results("PingResult", tPing));
            MonitorObject tObject = new MonitorObject();
            tObject.DBAgent = Agent();
            tObject.loadMonitorObjectKey(tPing);
            EntityResultReport tReport = tObject.Unit.EntityResultReport(theLine);
            // "pasue" is the message as the report gives it.
            Assert.Equal("pasue", tReport.OnlineReport(DateTime.Now).getLastResultReportStat().StatMessage);

            // Run again.
            tPage.loadMonitorGroupKey(tGroup);
            tPage.Unit.UpdateRunStat();
            tPage.Unit.update();
            tPage.save();
            Activate(tGroup);
            // The subquery finds the newest ResultType 2 row, the resume mark, so this waits for a
            // normal result written after the run resumed.
            Until(() => Results("PingResult", tPing, "ResultType=0 and creatDate>(select max(creatDate) from draribex_InternetMonitor_PingResult where ResultType=2 and MonitorEntityKey=" + Entity(tPing) + ")") >= 1,
                "results after the run again");
            Assert.Equal("modifysuccess", tReport.OnlineReport(DateTime.Now).getLastResultReportStat().StatMessage);
            // Lists the marks of type "2": the pause row first, then the resume row.
            EntityTimeoutResult tMarks = ((EntityTimeoutResultReport)tReport).RecordEntityResult(DateTime.Now, "2");
            Assert.Equal(2, tMarks.count());
            Assert.Equal("监控暂停", tMarks.Unit.ResultTypeMessage);
            tMarks.nextRecord();
            Assert.Equal("监控恢复", tMarks.Unit.ResultTypeMessage);

            // Deleted.
            tPage.loadMonitorGroupKey(tGroup);
            tPage.DelMonitorGroup();
            Until(() => Count("select count(*) from draribex_InternetMonitor_MonitorGroupUpdate where ServerLineKey='" + theLine + "'") == 0, "the delete taken");
            Thread.Sleep(1000);
            // Counted by line, not through Entity, since Entity reads the object row, which may be
            // gone after the delete.
            int tDeleted = Count("select count(*) from draribex_InternetMonitor_PingResult where ServerLineKey='" + theLine + "'");
            Thread.Sleep(1500);
            Assert.Equal(tDeleted, Count("select count(*) from draribex_InternetMonitor_PingResult where ServerLineKey='" + theLine + "'"));
            Assert.Null(theDatabase.Scalar("select MonitorGroupKey from draribex_InternetMonitor_MonitorGroup where MonitorGroupKey=" + tGroup));
        }

        [Fact]
        public void AlertRuleChangesQueuedInTheDatabaseReachTheRunningService()
        {
            StartSmtp();
            int tAccount = MailAccount(804);
            int tGroup = NewGroup(804);
            int tFirst = PingObject(tGroup, "first804", tAccount);
            int tSecond = PingObject(tGroup, "second804", tAccount);
            Activate(tGroup);
            StartService();
            Until(() => Results("PingResult", tFirst) >= 1 && Results("PingResult", tSecond) >= 1, "results of both objects");

            // Both rules are queued while the service waits, so one pass takes both rows.
            theMain.pause();
            // The wait gives a pass that is already running time to finish before the rules are
            // queued.
            Thread.Sleep(300);
            NewRule(tFirst, tAccount, "isSuccess", "bool", "True", "", 2).ActiveToUpdate();
            NewRule(tSecond, tAccount, "AverageTimeout", "double", "0", "100000", 2).ActiveToUpdate();
            // Exactly two rows shows that the paused service has taken neither.
            Assert.Equal(2, Count("select count(*) from draribex_InternetMonitor_AlertGroupUpdate where ServerLineKey='" + theLine + "'"));
            theMain.rePlay();
            // Each ping succeeds, so both rules match: isSuccess equals True, and AverageTimeout
            // lies between 0 and 100000. With times 2, the first match mails and the second mails
            // the pause.
            Until(() => Mails().Contains("Ping first804符合自定义告警（") && Mails().Contains("Ping second804符合自定义告警（"), "the rule mails");
            Until(() => Mails().Contains("Ping first804符合自定义告警已达次数，暂停告警") && Mails().Contains("Ping second804符合自定义告警已达次数，暂停告警"), "the rule pause mails");
            Assert.Equal(0, Count("select count(*) from draribex_InternetMonitor_AlertGroupUpdate where ServerLineKey='" + theLine + "'"));
        }

        [Fact]
        public void UpdateConfigFlagsReachTheRunningService()
        {
            StartSmtp();
            int tAccount = MailAccount(805);
            int tGroup = NewGroup(805);
            int tPing = PingObject(tGroup, "ping805", tAccount);
            // Times 1000 keeps the rule from pausing, so it goes on mailing after the SMTP
            // restart.
            NewRule(tPing, tAccount, "isSuccess", "bool", "True", "", 1000);
            Activate(tGroup);
            StartService();
            Until(() => Mails().Contains("Ping ping805符合自定义告警（"), "a rule mail");

            // The old server is killed and the buffer cleared, so later checks see only mails from
            // the server on the new port.
            theSmtp.Kill();
            theSmtp.WaitForExit();
            lock (theMails)
            {
                theMails.Length = 0;
            }
            StartSmtp();
            string tNewLine = theLine + "b";
            Set("System.config", "line", tNewLine);
            Set("template.config", "email_ping_comparesuccess_title", "新模板 {MonitorObjectName}");
            // The flags are written last, so when the service rereads, the new line, template and
            // SMTP port are already in the files.
            Set("update.config", "systemconfig", "true");
            Set("update.config", "templateconfig", "true");
            Set("update.config", "serverline", "true");

            Until(() => Mails().Contains("新模板 ping805"), "a mail through the new SMTP server with the new title");
            Until(() => Count("select count(*) from draribex_InternetMonitor_PingResult where ServerLineKey='" + tNewLine + "'") >= 1, "results on the new line");
            NormalConfig tUpdate = new NormalConfig();
            tUpdate.confile = Path.Combine(theFolder, "Config", "update.config");
            // The service sets each flag back to "false" after rereading. getValue notices the
            // file change through its write time.
            Until(() => tUpdate.getValue("systemconfig") == "false" && tUpdate.getValue("templateconfig") == "false" && tUpdate.getValue("serverline") == "false", "the flags cleared");
        }

        [Fact]
        public void PauseRePlayAndStopActOnTheWorkers()
        {
            int tAccount = MailAccount(806);
            int tGroup = NewGroup(806);
            int tPing = PingObject(tGroup, "ping806", tAccount);
            Activate(tGroup);
            StartService();
            Until(() => Results("PingResult", tPing) >= 1, "a result");

            theMain.pause();
            // The wait lets a pass already in flight finish before the baseline count.
            Thread.Sleep(500);
            int tPaused = Results("PingResult", tPing);
            Thread.Sleep(1500);
            Assert.Equal(tPaused, Results("PingResult", tPing));

            theMain.rePlay();
            Until(() => Results("PingResult", tPing) >= tPaused + 2, "results after rePlay");

            // After the full break that low disk space calls, rePlay starts the checks again for good.
            theMain.ExecuteAllBreak();
            theMain.rePlay();
            int tResumed = Results("PingResult", tPing);
            Until(() => Results("PingResult", tPing) >= tResumed + 3, "results after a full break and rePlay");

            theMain.stop();
            theMain = null;
            // stop is expected to have written out every queued statement.
            Assert.Empty(MonitorSQLUpdate.SQLQueue);
            int tStopped = Results("PingResult", tPing);
            Thread.Sleep(1500);
            Assert.Equal(tStopped, Results("PingResult", tPing));
        }

        /// <summary>Runs the group once, writes what it queued, and gives the alert kinds queued for mail.</summary>
        private string Step(draribex.InternetMonitor.Monitors.GroupMonitor nGroup)
        {
            // One pass on the test thread; nothing runs in the background here.
            nGroup.runMonitor();
            return Queued();
        }

        private string Queued()
        {
            MonitorSQLUpdate tUpdate = new MonitorSQLUpdate();
            // commandSQL is called until the queue reports empty.
            while (!tUpdate.IsEmpty())
            {
                tUpdate.commandSQL(Agent());
            }
            string tKinds = "";
            foreach (draribex.InternetMonitor.Emails.SendMailEntity tMail in draribex.InternetMonitor.Emails.SendMailObserver.SendMailQueue)
            {
                // Comma-joined kinds, e.g. "error" for one mail, "" for none.
                tKinds += (tKinds == "" ? "" : ",") + tMail.AlertContext.templateType;
            }
            // Clearing the queues means the next Step reports only its own mails.
            draribex.InternetMonitor.Emails.SendMailObserver.Clear();
            SysLogControl.Clear();
            return tKinds;
        }

        private draribex.InternetMonitor.Monitors.GroupMonitor GroupMonitor(int nGroup)
        {
            MonitorGroup tGroup = new MonitorGroup();
            tGroup.DBAgent = Agent();
            tGroup.loadMonitorGroupKey(nGroup);
            draribex.InternetMonitor.Monitors.GroupMonitor tMonitor = tGroup.Unit.GroupMonitor;
            // Without a thread sleep, a pass does not wait between objects.
            tMonitor.threadSleep = 0;
            return tMonitor;
        }

        private string Stat(int nObject)
        {
            // "state/error count", e.g. "error/1".
            return theDatabase.Scalar("select AlertStats from draribex_InternetMonitor_MonitorObject where MonitorObjectKey=" + nObject)
                + "/" + theDatabase.Scalar("select AlertContinueErrorCount from draribex_InternetMonitor_MonitorObject where MonitorObjectKey=" + nObject);
        }

        [Fact]
        public void TheAlertStateCountsErrorsGoesOfflineBacksOffAndComesBack()
        {
            int tAccount = MailAccount(811);
            int tGroup = NewGroup(811);
            int tPort = OpenSocket(0);
            // The port is closed from the start, so the first probe fails.
            theSocket.Stop();
            // Offline after two errors in a row; retried after 0.6 s, then every 2.4 s.
            int tSocket = SocketObject(tGroup, tPort, "sock811", tAccount, "0.01/0.04");
            // Cycle 0 lets every Step probe, even right after the previous one.
            theDatabase.Scalar("update draribex_InternetMonitor_MonitorObject set MonitorCycle=0 where MonitorObjectKey=" + tSocket);
            // This account takes every single recovery, which the "everyresuccess" below needs.
            theDatabase.Scalar("update draribex_InternetMonitor_AlertAccount set isSendEveryReSuccess=1 where AlertKey=" + tAccount);
            draribex.InternetMonitor.Monitors.GroupMonitor tMonitor = GroupMonitor(tGroup);

            // The first error brings the count to 1. The second reaches continueErrorCount 2,
            // switches to offline and resets the count to 0.
            Assert.Equal("error", Step(tMonitor));
            Assert.Equal("error/1", Stat(tSocket));
            Assert.Equal("offline", Step(tMonitor));
            Assert.Equal("offline/0", Stat(tSocket));
            OpenSocket(tPort);
            // Right after going offline the 0.6 s retry wait has not passed, so there is no probe
            // even though the port is open.
            Assert.Equal("", Step(tMonitor));
            theSocket.Stop();
            Thread.Sleep(700);
            // After 700 ms the retry runs but fails; being offline already, it sends nothing.
            Assert.Equal("", Step(tMonitor));
            OpenSocket(tPort);
            Thread.Sleep(700);
            // The next retry waits 2.4 s, so the open port is not probed yet.
            Assert.Equal("", Step(tMonitor));
            Assert.Equal("offline/0", Stat(tSocket));
            Thread.Sleep(1800);
            // 700 + 1800 = 2500 ms, past 2.4 s, so the retry succeeds and sends the offline
            // recovery.
            Assert.Equal("resuccess", Step(tMonitor));
            Assert.Equal("online/0", Stat(tSocket));

            // One error and back: a single recovery.
            theSocket.Stop();
            Assert.Equal("error", Step(tMonitor));
            OpenSocket(tPort);
            // One error without going offline ends with the every-recovery kind and not the
            // offline recovery.
            Assert.Equal("everyresuccess", Step(tMonitor));
            Assert.Equal("online/0", Stat(tSocket));

            // After a restart the stored state and error count go on.
            theSocket.Stop();
            Assert.Equal("error", Step(tMonitor));
            // A fresh GroupMonitor loaded from the database carries on from the stored "error/1",
            // so one more error makes it offline.
            Assert.Equal("offline", Step(GroupMonitor(tGroup)));
        }

        [Fact]
        public void ACustomRuleAlertsOnAMatchPausesAfterItsTimesAndReportsTheEnd()
        {
            int tAccount = MailAccount(812);
            int tGroup = NewGroup(812);
            int tPing = PingObject(tGroup, "ping812", tAccount);
            // The rule matches AverageTimeout between 0 and 50 and pauses after 2 matches.
            MonitorAlertCompare tCompare = new MonitorAlertCompare(NewRule(tPing, tAccount, "AverageTimeout", "double", "0", "50", 2).Unit);
            MonitorGroup tGroupRow = new MonitorGroup();
            tGroupRow.DBAgent = Agent();
            tGroupRow.loadMonitorGroupKey(tGroup);
            tCompare.MonitorGroupUnit = tGroupRow.Unit;
            tCompare.MonitorObjectUnit = tGroupRow.Unit.MonitorObject.Unit;
            // Builds a successful one-try ping result with the given timeout, compares it, and
            // gives the kinds of mail queued.
            Func<double, string> tFeed = nTimeout =>
            {
                draribex.InternetMonitor.MonitorEntityResults.MonitorEntityPingResult tResult = new draribex.InternetMonitor.MonitorEntityResults.MonitorEntityPingResult();
                tResult.isSuccess = true;
                tResult.MonitorTimes = 1;
                tResult.CalculateValue(nTimeout);
                tCompare.Compare(tResult);
                return Queued();
            };

            // 10 matches and mails; 20 is the second match and pauses; 30 matches while paused and
            // sends nothing; 100 falls outside the range and reports the end; 10 starts again.
            Assert.Equal("comparesuccess", tFeed(10));
            Assert.Equal("compareoffline", tFeed(20));
            Assert.Equal("", tFeed(30));
            Assert.Equal("comparerenosuccess", tFeed(100));
            Assert.Equal("comparesuccess", tFeed(10));
            // Not sent to this account, which takes no single recoveries.
            Assert.Equal("", tFeed(100));
            // After the non-match the count starts over, so this match mails again.
            Assert.Equal("comparesuccess", tFeed(10));

            // Times 1: the first match already pauses.
            tCompare = new MonitorAlertCompare(NewRule(tPing, tAccount, "AverageTimeout", "double", "0", "50", 1).Unit);
            tCompare.MonitorGroupUnit = tGroupRow.Unit;
            tCompare.MonitorObjectUnit = tGroupRow.Unit.MonitorObject.Unit;
            Assert.Equal("compareoffline", tFeed(10));
            Assert.Equal("", tFeed(20));
        }

        [Fact]
        public void EachAlertGoesToTheAccountsThatTakeIt()
        {
            int tEvery = MailAccount(813);
            // Three accounts of the same user, so only the account settings tell them apart.
            int tOnce = MailAccount(813);
            int tOff = MailAccount(813);
            int tGroup = NewGroup(813);
            int tPing = PingObject(tGroup, "ping813", tEvery);
            MonitorAlert tRule = NewRule(tPing, tOnce, "isSuccess", "bool", "True", "", 1);
            // The rule goes to all three accounts.
            tRule.InsertAlertAccount(new ArrayList { tEvery, tOff });
            // tEvery takes every single recovery but not the offline recovery; tOff is made
            // inactive.
            theDatabase.Scalar("update draribex_InternetMonitor_AlertAccount set isSendEveryReSuccess=1, isSendReSuccess=0 where AlertKey=" + tEvery);
            theDatabase.Scalar("update draribex_InternetMonitor_AlertAccount set isActive=0 where AlertKey=" + tOff);
            AlertAccountGroup tAccounts = new AlertAccountGroup(tRule.Unit);
            draribex.InternetMonitor.AlertContexts.AlertContext[] tContexts =
            {
                new draribex.InternetMonitor.AlertContexts.AlertContextError(), new draribex.InternetMonitor.AlertContexts.AlertContextOffLine(),
                new draribex.InternetMonitor.AlertContexts.AlertContextEveryReSuccess(), new draribex.InternetMonitor.AlertContexts.AlertContextReSuccess(),
                new draribex.InternetMonitor.AlertContexts.AlertContextCompareSuccess(), new draribex.InternetMonitor.AlertContexts.AlertContextCompareOffLine(),
                new draribex.InternetMonitor.AlertContexts.AlertContextCompareEveryReNOSuccess(), new draribex.InternetMonitor.AlertContexts.AlertContextCompareReNOSuccess(),
            };
            string tSent = "";
            foreach (draribex.InternetMonitor.AlertContexts.AlertContext tContext in tContexts)
            {
                tContext.MonitorAlertUnit = tRule.Unit;
                tAccounts.sendAlert(tContext);
                tSent += tContext.templateType + ":";
                foreach (draribex.InternetMonitor.Emails.SendMailEntity tMail in draribex.InternetMonitor.Emails.SendMailObserver.SendMailQueue)
                {
                    tSent += (tMail.AlertKey == tEvery ? "every" : tMail.AlertKey == tOnce ? "once" : "off") + " ";
                }
                draribex.InternetMonitor.Emails.SendMailObserver.Clear();
            }
            // tOff never appears. The every-recovery kinds go only to tEvery, the recovery kinds
            // only to tOnce, and the other kinds to both, in the order tOnce, tEvery.
            Assert.Equal("error:once every offline:once every everyresuccess:every resuccess:once comparesuccess:once every compareoffline:once every"
                + " compareeveryrenosuccess:every comparerenosuccess:once ", tSent);
        }

        [Fact]
        public void ACustomRuleComparesAResultPropertyByItsType()
        {
            draribex.InternetMonitor.MonitorEntityResults.MonitorEntityPingResult tResult = new draribex.InternetMonitor.MonitorEntityResults.MonitorEntityPingResult();
            tResult.isSuccess = true;
            tResult.Message = "ok";
            tResult.TTL = 64;
            tResult.MonitorTimes = 2;
            // Two tries of 10 and 14 give an average of 12, which the AverageTimeout checks below
            // rely on.
            tResult.CalculateValue(10);
            tResult.CalculateValue(14);
            Func<string, string, string, string, string, bool> tRule = (nProperty, nType, nOperatore, nMin, nMax) =>
            {
                MonitorAlertUnit tUnit = new MonitorAlertUnit();
                tUnit.Property = nProperty;
                tUnit.PropertyType = nType;
                tUnit.Operatore = nOperatore;
                tUnit.AlertValueMin = nMin;
                tUnit.AlertValueMax = nMax;
                return tResult.Compare(tUnit);
            };
            Assert.True(tRule("Message", "string", "=", "ok", ""));
            Assert.False(tRule("Message", "string", "<>", "ok", ""));
            Assert.True(tRule("Message", "string", "<>", "timeout", ""));
            // For int the range includes both ends, so TTL 64 matches 1 to 64.
            Assert.True(tRule("TTL", "int", "", "1", "64"));
            Assert.False(tRule("TTL", "int", "", "65", "128"));
            Assert.False(tRule("isSuccess", "bool", "=", "False", ""));
            Assert.True(tRule("AverageTimeout", "double", "", "12", "12"));
            Assert.False(tRule("AverageTimeout", "double", "", "12.5", "20"));
            // An unknown property never matches.
            Assert.False(tRule("NoSuchProperty", "string", "=", "", ""));
        }

        [Fact]
        public void OwnershipChecksFollowTheGroupsUser()
        {
            int tAccount = MailAccount(821);
            int tGroup = NewGroup(821);
            int tPing = PingObject(tGroup, "ping821", tAccount);
            // Keys of the default rule and its account, read back from the database.
            int tAlert = Count("select MonitorAlertKey from draribex_InternetMonitor_MonitorAlert where MonitorObjectKey=" + tPing);
            int tAlertAccount = Count("select AlertAccountKey from draribex_InternetMonitor_AlertAccount where MonitorAlertKey=" + tAlert);
            AlertTemplate tTemplate = new AlertTemplate();
            tTemplate.DBAgent = Agent();
            tTemplate.loadNull();
            tTemplate.beginAdd();
            tTemplate.Unit.AlertAccountKey = tAlertAccount;
            tTemplate.Unit.ResultType = "ping";
            tTemplate.Unit.ContextType = "error";
            tTemplate.Unit.TemplateTitle = "{MonitorObjectName}不通";
            tTemplate.Unit.TemplateContext = "{GroupName}";
            tTemplate.Unit.AlertType = "email";
            tTemplate.Unit.insert();
            tTemplate.endAdd();
            tTemplate.save();
            PingResultSQLCommand tResults = new PingResultSQLCommand();
            // InsertError gives a queued command; here it is executed directly on the test
            // database.
            CommandParameterQueueControl tError = tResults.InsertError(Entity(tPing), theLine);
            tError.DBAgent = Agent();
            tError.ExecuteNonQuery();
            int tResult = Count("select max(MonitorEntityResultKey) from draribex_InternetMonitor_PingResult where MonitorEntityKey=" + Entity(tPing));

            TablesSQLCommand tCheck = new TablesSQLCommand();
            tCheck.DBAgent = Agent();
            MonitorGroupObjectTablesSQLCommand tCount = new MonitorGroupObjectTablesSQLCommand();
            tCount.DBAgent = Agent();
            // User 821 owns every row; user 822 owns none.
            foreach (int tUser in new[] { 821, 822 })
            {
                bool tOwner = tUser == 821;
                Assert.Equal(tOwner, tCheck.CheckMonitorObjectIsUser(tUser, tPing));
                Assert.Equal(tOwner, tCheck.CheckMonitorAlertIsUser(tUser, tAlert));
                Assert.Equal(tOwner, tCheck.CheckAlertAccountIsUser(tUser, tAlertAccount));
                Assert.Equal(tOwner, tCheck.CheckAlertTemplateIsUser(tUser, tTemplate.Unit.TemplateKey));
                Assert.Equal(tOwner, tCheck.CheckMonitorObjectResultIsUser(tUser, "ping", tResult));
                Assert.Equal(tOwner ? 1 : 0, tCount.getMonitorObjectCount(tUser));
            }
            // The key after the newest result is not found, so the check is false even for the
            // owner.
            Assert.False(tCheck.CheckMonitorObjectResultIsUser(821, "ping", tResult + 1));
        }
    }
}
