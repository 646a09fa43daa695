/*
 * Runs a real copy of the web site for end-to-end tests. WebSite copies the built web root into a
 * temporary folder and points its mail and site-address settings at local ports. It then creates
 * an empty database, starts scripts/start and polls until ASP.NET answers. Dispose stops that
 * process and the mail server and deletes the copy; the constructor calls it itself when any step
 * fails. InstalledSite then runs the installer over HTTP, and SiteCollection shares one such site
 * across a collection. Browser plays a user, holding cookies and posting ASP.NET forms back, while
 * MailCatcher collects mail through an SMTP server run as a child process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using draribex.Public.ClientDB;

namespace Enterprise.Tests
{
    /// <summary>
    /// A copy of the built web root (001_garvitia/src with bin/) served by scripts/start, with an
    /// empty database of its own and a local SMTP server for its mail. The installer's writes go
    /// to the copy, so each site begins uninstalled and the repository is never touched.
    /// Ports come from GARVITIA_PORT upwards when it is set, else from the system.
    /// </summary>
    public class WebSite : IDisposable
    {
        /// <summary>
        /// Found by walking up from the test binaries' folder to the one holding Enterprise.sln, so
        /// the tests must run from somewhere below that folder.
        /// </summary>
        public static readonly string Top = findTop(AppDomain.CurrentDomain.BaseDirectory);
        /// <summary>
        /// Zero, the value when unset, means each port is asked of the system. Otherwise ports are
        /// handed out counting up from this value, across every site in the process.
        /// </summary>
        private static int theNextPort = Convert.ToInt32(Environment.GetEnvironmentVariable("GARVITIA_PORT") ?? "0");

        /// <summary>
        /// The GUID in the folder name keeps the copies of several sites in one run apart.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "garvitia-web-" + Guid.NewGuid().ToString("N"));
        public readonly string Url;
        public readonly string Database;
        /// <summary>
        /// Field initialisers run before the constructor body, so the mail port is taken before the
        /// site and FastCGI ports.
        /// </summary>
        public readonly MailCatcher Mail = new MailCatcher(port());
        private Process theStart;

        /// <param name="nDatabase">Name suffix of the site's database (GARVITIA_WEB_DB, default garvitia_web, plus this).</param>
        public WebSite(string nDatabase)
        {
            Database = (Environment.GetEnvironmentVariable("GARVITIA_WEB_DB") ?? "garvitia_web") + nDatabase;
            int tPort = port();
            Url = "http://127.0.0.1:" + tPort;
            try
            {
                // The copy is made before any settings are written, so the edits below and the
                // installer's later writes land only in Root.
                copyFolder(Path.Combine(Top, "001_garvitia", "src"), Root);
                // Stands in for the person who reads the captcha picture: shows the code it holds.
                File.WriteAllText(Path.Combine(Root, "captcha.aspx"), "<%@ Page Language=\"C#\" %><%= Session[\"ValidateCodeCheck\"] %>");
                // Points the site's mail at this site's MailCatcher and its address setting at the
                // port it is about to listen on.
                setConfig(@"CMSResource\Config\CMS.config", "systememailsmtp", "127.0.0.1:" + Mail.Port);
                setConfig(@"CMSResource\Config\CMS.config", "website", "127.0.0.1:" + tPort);
                // Called before the server starts, so a subclass's settings are in place for the
                // first request.
                Configure();
                // Goes through the garvitia catalog because Database itself is being dropped and
                // made here; the name is spliced unquoted, so the suffix must be a plain
                // identifier.
                execute("garvitia", "DROP DATABASE IF EXISTS " + Database + "; CREATE DATABASE " + Database + " CHARACTER SET utf8mb4");

                ProcessStartInfo tStart = new ProcessStartInfo("bash", Path.Combine(Top, "scripts", "start"));
                tStart.UseShellExecute = false;
                tStart.RedirectStandardOutput = true;
                tStart.RedirectStandardError = true;
                // The start script serves Root instead of the repository's web root and skips
                // building. Its site and FastCGI ports come from the same port source as the mail
                // port.
                tStart.EnvironmentVariables["GARVITIA_WEBROOT"] = Root;
                tStart.EnvironmentVariables["GARVITIA_NO_BUILD"] = "1";
                tStart.EnvironmentVariables["GARVITIA_PORT"] = tPort.ToString();
                tStart.EnvironmentVariables["GARVITIA_FASTCGI_PORT"] = port().ToString();
                theStart = Process.Start(tStart);
                // Both redirected streams are read asynchronously so the child cannot stall on a
                // full pipe; no handler is attached, so the lines are dropped.
                theStart.BeginOutputReadLine();
                theStart.BeginErrorReadLine();
                // nginx answers 502 until the FastCGI server is up; then ASP.NET answers 404 here.
                for (int i = 0; new Browser(this).Status("/up.aspx") != 404; i++)
                {
                    // 120 tries half a second apart give the site at least a minute. On timeout,
                    // the FastCGI log under run/nginx-<port> goes into the exception.
                    if (i == 120)
                    {
                        throw new Exception("the site did not start: " + File.ReadAllText(Path.Combine(Top, "run", "nginx-" + tPort, "fastcgi.log")));
                    }
                    Thread.Sleep(500);
                }
            }
            catch
            {
                // Dispose checks theStart and Root before touching them, so it copes with a
                // half-built site; the original exception is then rethrown.
                Dispose();
                throw;
            }
        }

        /// <summary>What InstallAjax.aspx is asked by the installer page's script.</summary>
        public string InstallQuery(string nDBPassword)
        {
            // Built from this site's database name and the test user, with the database password
            // passed in by the caller.
            return "DBServer=127.0.0.1&DBName=" + Database + "&DBUser=" + TestDatabase.User + "&DBPassword=" + nDBPassword
                + "&AdminUser=admin&AdminPasword=" + TestDatabase.AdminPassword + "&AddIP=false";
        }

        public string ConnectionString
        {
            // Has the same form as TestDatabase's connection strings, so UserActorTests.Users can
            // reach this site's database.
            get { return "Data Source=127.0.0.1;Initial Catalog=" + Database + ";User ID=" + TestDatabase.User + ";Password=" + TestDatabase.Password; }
        }

        /// <summary>Makes a user as registration does, through the sign-in library.</summary>
        public void NewUser(string nName, string nPassword, string nEmail)
        {
            // Writes straight into the site's database through a page request run by AspNetHost,
            // not through the site's own server.
            AspNetHost.NewBrowser().Run((p, a) => UserActorTests.Users(p, a[0]).NewUser(a[1], a[2], a[3]).ToString(), ConnectionString, nName, nPassword, nEmail);
        }

        public object Scalar(string nSQL)
        {
            ReaderControl tReader = new ReaderControl();
            // Opens a new connection on each call; returns the first column of the first row, or
            // null when there is no row.
            tReader.DBAgent = agent(Database);
            tReader.SQLText = nSQL;
            tReader.loadReader();
            object tValue = tReader.isReaderEmpty() ? null : tReader.DataReader[0];
            tReader.closeReader();
            return tValue;
        }

        public string ReadFile(string nPath)
        {
            // Paths are given with backslashes, as in the site's config names, and are turned into
            // the platform's separator before reading from the copy.
            return File.ReadAllText(Path.Combine(Root, nPath.Replace('\\', Path.DirectorySeparatorChar)));
        }

        public void Dispose()
        {
            // The start script is sent SIGTERM through kill and then given up to 20 seconds to
            // exit.
            if (theStart != null && !theStart.HasExited)
            {
                Process.Start("kill", "-TERM " + theStart.Id).WaitForExit();
                theStart.WaitForExit(20000);
            }
            Mail.Dispose();
            // Deleting the copy also drops every change the installer made to it.
            if (Directory.Exists(Root))
            {
                Directory.Delete(Root, true);
            }
        }

        /// <summary>A subclass's own settings, written into the copy before the site starts.</summary>
        protected virtual void Configure()
        {
        }

        /// <summary>
        /// Edits a config file inside the copy, never the one under Top.
        /// </summary>
        protected void setConfig(string nFile, string nKey, string nValue)
        {
            draribex.Public.Config.NormalConfig tConfig = new draribex.Public.Config.NormalConfig();
            tConfig.confile = Path.Combine(Root, nFile);
            tConfig.setValue(nKey, nValue);
        }

        private static void execute(string nDatabase, string nSQL)
        {
            CommandParameterControl tCommand = new CommandParameterControl();
            tCommand.DBAgent = agent(nDatabase);
            tCommand.SQLText = nSQL;
            tCommand.ExecuteNonQuery();
        }

        private static DBAgent agent(string nDatabase)
        {
            DBAgent tAgent = new DBAgent();
            tAgent.DBType = MSSQLDBType.getInstance();
            tAgent.DriverType = new SQLDriverType();
            tAgent.DBdriver = "Data Source=127.0.0.1;Initial Catalog=" + nDatabase + ";User ID=" + TestDatabase.User + ";Password=" + TestDatabase.Password;
            tAgent.activeConnection();
            return tAgent;
        }

        private static int port()
        {
            // The lock keeps two sites from getting the same counted port. With the counter at
            // zero, a listener on port 0 lets the system pick a free loopback port, which is read
            // and released at once.
            lock (typeof(WebSite))
            {
                if (theNextPort > 0)
                {
                    return theNextPort++;
                }
            }
            TcpListener tListener = new TcpListener(IPAddress.Loopback, 0);
            tListener.Start();
            int tPort = ((IPEndPoint)tListener.LocalEndpoint).Port;
            tListener.Stop();
            return tPort;
        }

        private static string findTop(string nFolder)
        {
            // The trailing separator is trimmed so that GetDirectoryName moves to the parent. For
            // example, /a/tests/bin/ becomes /a/tests/bin and then /a/tests, and so on until
            // Enterprise.sln is found.
            return File.Exists(Path.Combine(nFolder, "Enterprise.sln")) ? nFolder : findTop(Path.GetDirectoryName(nFolder.TrimEnd(Path.DirectorySeparatorChar)));
        }

        private static void copyFolder(string nFrom, string nTo)
        {
            // Copies files, then recurses into subfolders. File.Copy does not overwrite, which
            // works because Root is a fresh GUID-named folder.
            Directory.CreateDirectory(nTo);
            foreach (string tFile in Directory.GetFiles(nFrom))
            {
                File.Copy(tFile, Path.Combine(nTo, Path.GetFileName(tFile)));
            }
            foreach (string tFolder in Directory.GetDirectories(nFrom))
            {
                copyFolder(tFolder, Path.Combine(nTo, Path.GetFileName(tFolder)));
            }
        }
    }

    /// <summary>A site installed through its installer's InstallAjax.aspx, with the admin admin/admin-pw.</summary>
    public class InstalledSite : WebSite
    {
        /// <summary>
        /// An empty suffix leaves the default database name on its own.
        /// </summary>
        public InstalledSite() : this("")
        {
        }

        /// <param name="nDatabase">Name suffix of the site's database (see WebSite).</param>
        protected InstalledSite(string nDatabase) : base(nDatabase)
        {
            // The answer is "1" once the installer has run (see InstallTests).
            string tAnswer = new Browser(this).Get("/CMSAdmin/Install/InstallAjax.aspx?" + InstallQuery(TestDatabase.Password));
            // This check is outside the base constructor's catch, so Dispose is called here before
            // throwing.
            if (tAnswer != "1")
            {
                Dispose();
                throw new Exception("InstallAjax.aspx answered: " + tAnswer);
            }
        }
    }

    /// <summary>
    /// xUnit makes one InstalledSite for the "site" collection and disposes it after that
    /// collection's last test.
    /// </summary>
    [Xunit.CollectionDefinition("site")]
    public class SiteCollection : Xunit.ICollectionFixture<InstalledSite>
    {
    }

    /// <summary>
    /// One browser on a site: keeps cookies, follows redirects, and posts a page's form back with
    /// its hidden fields and inputs as a browser does, plus the fields given and the button pressed.
    /// </summary>
    public class Browser
    {
        private readonly WebSite theSite;
        /// <summary>
        /// Shared by every request from this browser, so a sign-in cookie carries into later Get
        /// and Post calls.
        /// </summary>
        private readonly CookieContainer theCookies = new CookieContainer();

        /// <summary>The address of the page shown now, its body and content type, and the redirects that led to it.</summary>
        public string Url;
        /// <summary>
        /// Decoded as UTF-8 whatever the content type; Body keeps the raw bytes of the same answer.
        /// </summary>
        public string Html;
        public string ContentType;
        public byte[] Body;
        /// <summary>
        /// Cleared at the start of each Get or Post.
        /// </summary>
        public readonly List<string> Redirects = new List<string>();

        public Browser(WebSite nSite)
        {
            theSite = nSite;
        }

        public string Get(string nPath)
        {
            // nPath is resolved against the site's base address.
            return open(new Uri(new Uri(theSite.Url), nPath), null);
        }

        /// <summary>Posts the page's form; nFields are pairs of control ID (or name) and value.</summary>
        public string Post(string nButton, params string[] nFields)
        {
            // Only the first form on the current page is used. Singleline lets its inner markup
            // span lines, and its action must be double-quoted.
            Match tForm = Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"[^>]*>(.*?)</form>", RegexOptions.Singleline);
            Dictionary<string, string> tValues = new Dictionary<string, string>();
            foreach (Match tInput in Regex.Matches(tForm.Groups[2].Value, "<input[^>]*>"))
            {
                string tType = attribute(tInput.Value, "type");
                string tName = attribute(tInput.Value, "name");
                // Unchecked checkboxes and radios are left out, and other input types such as
                // submit buttons are skipped, as a browser omits them.
                if (tName != null && (tType == "hidden" || tType == "text" || tType == "password" || (tType == "checkbox" || tType == "radio") && tInput.Value.Contains("checked")))
                {
                    // A checked checkbox with no value attribute sends "on"; any other input
                    // without one sends an empty string.
                    tValues[tName] = attribute(tInput.Value, "value") ?? (tType == "checkbox" ? "on" : "");
                }
            }
            for (int i = 0; i < nFields.Length; i += 2)
            {
                // Fields given by ID get the naming-container prefix found in the form. For
                // example, ID UserName with name ctl00$Main$UserName is posted as
                // ctl00$Main$UserName; an ID not found in the form is posted as given.
                tValues[name(tForm.Groups[2].Value, nFields[i])] = nFields[i + 1];
            }
            // Only the pressed button is added, with its own value attribute, since a browser
            // submits just the button that was clicked.
            tValues[name(tForm.Groups[2].Value, nButton)] = attribute(Regex.Match(tForm.Groups[2].Value, "<input[^>]*name=\"([^\"]*\\$)?" + nButton + "\"[^>]*>").Value, "value");
            StringBuilder tData = new StringBuilder();
            foreach (KeyValuePair<string, string> tValue in tValues)
            {
                // Keys and values are percent-encoded; a null value, such as from a button without
                // a value attribute, becomes empty.
                tData.Append(tData.Length == 0 ? "" : "&").Append(Uri.EscapeDataString(tValue.Key)).Append('=').Append(Uri.EscapeDataString(tValue.Value ?? ""));
            }
            // The action is HTML-decoded and resolved against the current page, because it may be
            // relative and contain &amp;.
            return open(new Uri(new Uri(Url), WebUtility.HtmlDecode(tForm.Groups[1].Value)), tData.ToString());
        }

        /// <summary>The captcha as the person at the browser reads it: the picture is loaded, then read.</summary>
        public string Captcha()
        {
            // Url and Html are saved and put back, so a Post after Captcha still uses the form of
            // the page that was shown.
            string tPage = Url, tHtml = Html;
            // The picture's frame page is loaded first so the session holds a code, then the
            // captcha.aspx that WebSite wrote into the copy prints it.
            Get("/CMSResource/owncontrol/ValidateCodeFrame.aspx");
            string tCode = Get("/captcha.aspx");
            Url = tPage;
            Html = tHtml;
            return tCode;
        }

        /// <summary>Logs in through the login page.</summary>
        public string LogIn(string nName, string nPassword)
        {
            Get("/CMSAdmin/User/Login.aspx");
            // Captcha runs after the Get, using the session the login page started and restoring
            // that page for the Post.
            return Post("LoginButton", "UserName", nName, "Password", nPassword, "TBValidateCode", Captcha());
        }

        /// <summary>The status code of a GET, without following it.</summary>
        public int Status(string nPath)
        {
            try
            {
                // Redirects are not followed, so a 3xx status comes back as it is.
                using (HttpWebResponse tResponse = (HttpWebResponse)request(new Uri(new Uri(theSite.Url), nPath), null).GetResponse())
                {
                    return (int)tResponse.StatusCode;
                }
            }
            catch (WebException e)
            {
                // HTTP error answers come back as their status; 0 means no answer at all, such as
                // a refused connection while the server is starting.
                return e.Response == null ? 0 : (int)((HttpWebResponse)e.Response).StatusCode;
            }
        }

        private HttpWebRequest request(Uri nUrl, string nData)
        {
            HttpWebRequest tRequest = (HttpWebRequest)WebRequest.Create(nUrl);
            // open follows redirects itself, so it can record each Location and re-encode it.
            tRequest.AllowAutoRedirect = false;
            tRequest.CookieContainer = theCookies;
            tRequest.Timeout = 120000;
            if (nData != null)
            {
                tRequest.Method = "POST";
                tRequest.ContentType = "application/x-www-form-urlencoded";
                byte[] tBytes = Encoding.UTF8.GetBytes(nData);
                using (Stream tStream = tRequest.GetRequestStream())
                {
                    tStream.Write(tBytes, 0, tBytes.Length);
                }
            }
            return tRequest;
        }

        private string open(Uri nUrl, string nData)
        {
            Redirects.Clear();
            while (true)
            {
                HttpWebResponse tResponse;
                try
                {
                    // Error statuses throw WebException; the response it carries is used like a
                    // normal one, and only failures without a response propagate.
                    tResponse = (HttpWebResponse)request(nUrl, nData).GetResponse();
                }
                catch (WebException e) when (e.Response != null)
                {
                    tResponse = (HttpWebResponse)e.Response;
                }
                using (tResponse)
                using (MemoryStream tBody = new MemoryStream())
                {
                    // The body is read in full before the response is disposed.
                    tResponse.GetResponseStream().CopyTo(tBody);
                    if ((int)tResponse.StatusCode / 100 == 3)
                    {
                        string tLocation = Location(tResponse);
                        Redirects.Add(tLocation);
                        nUrl = new Uri(nUrl, tLocation);
                        // After a redirect the next request is a GET with no body, as a browser
                        // sends after a post.
                        nData = null;
                        continue;
                    }
                    Url = nUrl.ToString();
                    Body = tBody.ToArray();
                    ContentType = tResponse.ContentType;
                    Html = Encoding.UTF8.GetString(Body);
                    return Html;
                }
            }
        }

        /// <summary>Where a redirect sends the browser: Mono sends the address as UTF-8 bytes; browsers read them so.</summary>
        internal static string Location(HttpWebResponse nResponse)
        {
            // The Location header was read as ISO-8859-1, so turning it back into those bytes and
            // reading them as UTF-8 restores non-ASCII text. For example, é sent as bytes C3 A9
            // arrives as Ã© and comes back as é.
            return Encoding.UTF8.GetString(Encoding.GetEncoding("ISO-8859-1").GetBytes(nResponse.Headers["Location"]));
        }

        private static string name(string nForm, string nID)
        {
            // The optional prefix must end in $, so the ID matches only a whole last segment.
            // Regex.Escape makes IDs with special characters match literally.
            Match tName = Regex.Match(nForm, "name=\"([^\"]*\\$)?" + Regex.Escape(nID) + "\"");
            return tName.Success ? tName.Groups[1].Value + nID : nID;
        }

        private static string attribute(string nTag, string nName)
        {
            // The leading whitespace keeps name from matching inside data-name. Only double-quoted
            // values are read, and they are HTML-decoded.
            Match tValue = Regex.Match(nTag, "\\s" + nName + "=\"([^\"]*)\"");
            return tValue.Success ? WebUtility.HtmlDecode(tValue.Groups[1].Value) : null;
        }
    }

    /// <summary>
    /// A local SMTP server (aiosmtpd, Debian's python3-aiosmtpd) that keeps the mails it receives.
    /// </summary>
    public class MailCatcher : IDisposable
    {
        public readonly int Port;
        private readonly Process theServer;
        private readonly List<string> theMails = new List<string>();
        private StringBuilder theMail;

        public MailCatcher(int nPort)
        {
            Port = nPort;
            // -u keeps python's output unbuffered, so each printed line reaches read as soon as it
            // is written.
            ProcessStartInfo tStart = new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + nPort);
            tStart.UseShellExecute = false;
            tStart.RedirectStandardOutput = true;
            theServer = Process.Start(tStart);
            // Lines arrive on another thread, which is why read and Receive both lock theMails.
            theServer.OutputDataReceived += (s, e) => read(e.Data);
            theServer.BeginOutputReadLine();
        }

        /// <summary>The decoded body of the next mail sent to nTo; waits for it.</summary>
        public string Receive(string nTo)
        {
            // 200 tries 100 ms apart wait about 20 seconds before giving null.
            for (int i = 0; i < 200; i++)
            {
                lock (theMails)
                {
                    // Each stored mail begins with "\n", so a To header on its first line still
                    // matches; the address must be the whole header value.
                    int tIndex = theMails.FindIndex(m => m.Contains("\nTo: " + nTo + "\n"));
                    if (tIndex >= 0)
                    {
                        string tMail = theMails[tIndex];
                        // The mail is removed, so a later Receive for the same address waits for
                        // the next one.
                        theMails.RemoveAt(tIndex);
                        int tBody = tMail.IndexOf("\n\n");
                        // For base64, the text from the blank line on is joined without newlines
                        // and decoded as UTF-8; otherwise the body starts after the blank line.
                        return tMail.Contains("Content-Transfer-Encoding: base64")
                            ? Encoding.UTF8.GetString(Convert.FromBase64String(tMail.Substring(tBody).Replace("\n", "")))
                            : tMail.Substring(tBody + 2);
                    }
                }
                Thread.Sleep(100);
            }
            return null;
        }

        private void read(string nLine)
        {
            lock (theMails)
            {
                // The server prints each message between these two marker lines; lines outside a
                // pair are ignored.
                if (nLine == "---------- MESSAGE FOLLOWS ----------")
                {
                    theMail = new StringBuilder("\n");
                }
                else if (nLine == "------------ END MESSAGE ------------")
                {
                    theMails.Add(theMail.ToString());
                    theMail = null;
                }
                else if (theMail != null)
                {
                    theMail.Append(nLine).Append('\n');
                }
            }
        }

        public void Dispose()
        {
            // The server is killed outright; HasExited skips Kill when the process is already
            // gone.
            if (!theServer.HasExited)
            {
                theServer.Kill();
            }
        }
    }
}
