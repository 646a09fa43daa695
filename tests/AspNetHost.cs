/*
 * Hosts an ASP.NET application in this process, in a new temporary folder built from the test
 * output, and runs test jobs as the load step of page requests inside it. AspNetHost builds the
 * folder and the application host once, under a lock, and then hands out PageRunner instances.
 * Each PageRunner acts as a separate browser whose cookies and session carry over between its Run
 * calls. Run replays the stored cookies into a new request and processes a JobPage that calls the
 * job. It then keeps the response's unexpired cookies and rethrows any job failure as text.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using System.Web.UI;

namespace Enterprise.Tests
{
    /// <summary>
    /// Runs code inside page requests of an ASP.NET application hosted in this process, for the
    /// library jobs that need a Page (sign cookie, session). The application's folder is a copy
    /// of the test output: bin/, CMSResource/ and the test config as web.config.
    /// </summary>
    public static class AspNetHost
    {
        /// <summary>
        /// Created on the first NewBrowser call and shared by every later call. It is a proxy to an
        /// object in the hosted application's domain.
        /// </summary>
        private static PageRunner theHost;

        /// <summary>A new browser in the one hosted application of this test run.</summary>
        public static PageRunner NewBrowser()
        {
            // The lock stops two concurrent first calls from building two folders and two hosts.
            lock (typeof(AspNetHost))
            {
                if (theHost == null)
                {
                    theHost = Create();
                }
            }
            return theHost.NewBrowser();
        }

        private static PageRunner Create()
        {
            string tBase = AppDomain.CurrentDomain.BaseDirectory;
            // A GUID in the folder name keeps separate test runs from sharing a folder.
            string tRoot = Path.Combine(Path.GetTempPath(), "garvitia-host-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(tRoot, "bin"));
            // Deletes the whole folder, recursively, when the test domain unloads.
            AppDomain.CurrentDomain.DomainUnload += (s, e) => Directory.Delete(tRoot, true);
            // Copies each top-level file of the test output into bin, where ASP.NET loads
            // assemblies from. The only subfolder copied is CMSResource.
            foreach (string tFile in Directory.GetFiles(tBase))
            {
                File.Copy(tFile, Path.Combine(tRoot, "bin", Path.GetFileName(tFile)));
            }
            copyFolder(Path.Combine(tBase, "CMSResource"), Path.Combine(tRoot, "CMSResource"));
            File.Copy(Path.Combine(tBase, "Enterprise.Tests.dll.config"), Path.Combine(tRoot, "web.config"));
            // Returns a proxy to a PageRunner created inside the new application's domain, with
            // the temporary folder as the physical root of the virtual root "/".
            return (PageRunner)ApplicationHost.CreateApplicationHost(typeof(PageRunner), "/", tRoot);
        }

        /// <summary>
        /// Recursive, depth-first copy: the folder's files are copied first, then each subfolder
        /// under the same name.
        /// </summary>
        private static void copyFolder(string nFrom, string nTo)
        {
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

    /// <summary>
    /// Lives in the hosted application; keeps one browser's cookie and session between requests.
    /// </summary>
    public class PageRunner : MarshalByRefObject
    {
        private HttpCookieCollection theCookies = new HttpCookieCollection();
        private readonly HttpSessionStateContainer theSession = new HttpSessionStateContainer("test", new SessionStateItemCollection(),
            new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);

        /// <summary>
        /// Returning null gives the remoted runner an unlimited lease, so the proxy does not expire
        /// between tests.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>Runs nJob (a lambda that captures nothing) as the Page_Load of a request.</summary>
        public string Run(Func<Page, string[], string> nJob, params string[] nArgs)
        {
            // Each run is a new request for Default.aspx with an empty query; its output goes into
            // a StringWriter that nothing reads.
            HttpContext tContext = new HttpContext(new SimpleWorkerRequest("Default.aspx", "", new StringWriter()));
            foreach (string tName in theCookies.AllKeys)
            {
                tContext.Request.Cookies.Add(theCookies[tName]);
            }
            // The same container is attached on every run, so session values last between runs of
            // one runner.
            SessionStateUtility.AddHttpSessionStateToContext(tContext, theSession);
            // Set so that library code reading HttpContext.Current sees this request.
            HttpContext.Current = tContext;
            JobPage tPage = new JobPage(nJob, nArgs);
            ((IHttpHandler)tPage).ProcessRequest(tContext);
            // Each response cookie replaces the stored cookie of that name. An unset Expires
            // (MinValue) or a future one keeps it; a past one drops it. Only the name and value
            // are kept.
            foreach (string tName in tContext.Response.Cookies.AllKeys)
            {
                HttpCookie tCookie = tContext.Response.Cookies[tName];
                theCookies.Remove(tName);
                if (tCookie.Expires == DateTime.MinValue || tCookie.Expires > DateTime.Now)
                {
                    theCookies.Add(new HttpCookie(tName, tCookie.Value));
                }
            }
            // The page catches the job's exception, so it is rethrown here as a new Exception
            // whose message is the original's full text.
            if (tPage.JobError != null)
            {
                throw new Exception(tPage.JobError);
            }
            return tPage.Result;
        }

        /// <summary>A new browser in the same application.</summary>
        public PageRunner NewBrowser()
        {
            // Runs in the hosted domain, so the new runner shares the application but starts with
            // no cookies and its own session container.
            return new PageRunner();
        }

        public string Cookie(string nName)
        {
            return theCookies[nName] == null ? null : theCookies[nName].Value;
        }

        private class JobPage : Page
        {
            private readonly Func<Page, string[], string> theJob;
            private readonly string[] theArgs;
            public string Result;
            public string JobError;

            public JobPage(Func<Page, string[], string> nJob, string[] nArgs)
            {
                theJob = nJob;
                theArgs = nArgs;
            }

            /// <summary>
            /// The job runs as the page's load, and any exception is stored as text so that Run
            /// sees it.
            /// </summary>
            protected override void OnLoad(EventArgs e)
            {
                try
                {
                    Result = theJob(this, theArgs);
                }
                catch (Exception ex)
                {
                    JobError = ex.ToString();
                }
            }
        }
    }
}
