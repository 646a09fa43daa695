/*
 * Drives the visit statistics feature of an installed site over HTTP and checks the results,
 * partly by reading the database with SQL. A signed-in user adds sites, the site script records
 * visits, days are processed, and the reports and settings pages are checked. Helpers add a site
 * and scrape its wid, replay what the site script sends for a visit, post forms in the
 * AutoPostBack manner, and pull labels and chart XML out of the returned HTML. Tests that sign in
 * use distinct user names, so tests sharing the site do not see each other's sites.
 * CountTimerTests uses a separately configured InstalledSite that has the global count task on,
 * and changes its hours while the test runs.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>On an installed site: the visit statistics pages.</summary>
    [Collection("site")]
    public class CountSiteTests
    {
        private readonly WebSite theSite;

        public CountSiteTests(InstalledSite nSite)
        {
            theSite = nSite;
        }

        private Browser SignedIn(string nUser)
        {
            theSite.NewUser(nUser, "pw-" + nUser, nUser + "@example.com");
            Browser tBrowser = new Browser(theSite);
            tBrowser.LogIn(nUser, "pw-" + nUser);
            return tBrowser;
        }

        /// <summary>Adds a site through Add.aspx; its wid is the one in the script shown.</summary>
        internal static string AddSite(Browser nBrowser, string nName)
        {
            // Loads the form, then saves it with a site name, a fixed URL and site type "3".
            nBrowser.Get("/CMSAdmin/Count/Add.aspx");
            nBrowser.Post("ButtonSave", "TBsiteName", nName, "TBsiteUrl", "http://www.example.com", "DropDownListSiteType", "3");
            // The wid is the digits in the script path shown after saving. For example,
            // /count/js/17/comgarvitia.js gives "17". When nothing matches, the result is the
            // empty string.
            return Regex.Match(nBrowser.Html, "/count/js/(\\d+)/comgarvitia.js").Groups[1].Value;
        }

        /// <summary>What the site's script sends from a visitor's browser to the address it names.</summary>
        internal static string Visit(WebSite nSite, string nWid, string nOp, string nCid, string nPageID, string nInfo)
        {
            // The script is fetched by a new browser that is not signed in, as a visitor's browser
            // would fetch it.
            string tScript = new Browser(nSite).Get("/count/js/" + nWid + "/comgarvitia.js");
            // Takes the quoted address in the script that ends in ?wid=<wid>. The visit's fields
            // are appended to it as further query parameters.
            string tPost = Regex.Match(tScript, "\"([^\"]*\\?wid=" + nWid + ")\"").Groups[1].Value;
            // op, cid and currentPageID are always sent. info, a caret-separated list of client
            // details, is URL-escaped and sent with new=1 only when it is not null; the pageout
            // visits pass null.
            return new Browser(nSite).Get(tPost + "&op=" + nOp + "&cid=" + nCid + "&currentPageID=" + nPageID
                + (nInfo == null ? "" : "&new=1&info=" + Uri.EscapeDataString(nInfo)));
        }

        /// <summary>Posts the form as a control with AutoPostBack does: no button, the fields given.</summary>
        private static string Change(Browser nBrowser, params string[] nFields)
        {
            return nBrowser.Post("postback", nFields);
        }

        private static string Label(Browser nBrowser, string nID)
        {
            // Finds the element whose generated id ends in _<ID> and returns its text up to the
            // next tag. For example, _LabPV">2< gives "2". When there is no match, the result is
            // "".
            return Regex.Match(nBrowser.Html, "_" + nID + "\">([^<]*)<").Groups[1].Value;
        }

        /// <summary>The chart XML that the page embeds.</summary>
        private static string Chart(Browser nBrowser)
        {
            // The FlashVars attribute is HTML-decoded first. Everything after dataXML= is then
            // URL-decoded; 8 is the length of "dataXML=".
            string tVars = WebUtility.HtmlDecode(Regex.Match(nBrowser.Html, "name=\"FlashVars\" value=\"([^\"]*)\"").Groups[1].Value);
            return WebUtility.UrlDecode(tVars.Substring(tVars.IndexOf("dataXML=") + 8));
        }

        private int Number(string nSQL)
        {
            // Converts the single value a query returns; a null result becomes 0.
            return Convert.ToInt32(theSite.Scalar(nSQL));
        }

        [Fact]
        public void AUserAddsASiteSeesItsScriptAndDeletesIt()
        {
            Browser tUser = SignedIn("countann");
            tUser.Get("/CMSAdmin/Count/");
            Assert.Contains("href=\"Add.aspx\"", tUser.Html);
            string tWid = AddSite(tUser, "安的网站");
            Assert.Contains("window.alert('添加完毕，请把一段脚本放在您网站的所有页面中！')", tUser.Html);
            // The snippet appears HTML-encoded in the page and points at the script path for this
            // wid.
            string tSnippet = "&lt;script language=&quot;javascript&quot; type=&quot;text/javascript&quot; src=&quot;/count/js/" + tWid + "/comgarvitia.js&quot;&gt;&lt;/script&gt;";
            Assert.Contains(tSnippet, tUser.Html);
            // Adding a site creates a visit table of its own, named by the wid, which starts
            // empty.
            Assert.Equal(0, Number("select count(*) from draribex_Count_Site_" + tWid));
            // The script served for the site names the tongji.aspx recording address with the same
            // wid.
            Assert.Contains("/count/tongji.aspx?wid=" + tWid, tUser.Get("/count/js/" + tWid + "/comgarvitia.js"));

            Assert.Contains(tSnippet, tUser.Get("/CMSAdmin/Count/Script.aspx?wid=" + tWid));
            tUser.Get("/CMSAdmin/Count/");
            Assert.Contains("<td height=25>安的网站</td>", tUser.Html);
            Assert.Contains("<a href='PublicDeal.aspx?DealType=Del&wid=" + tWid + "'", tUser.Html);

            // A second user's delete request for the first user's site only redirects to the list,
            // and the site row stays in the database.
            Browser tOther = SignedIn("countbob");
            tOther.Get("/CMSAdmin/Count/PublicDeal.aspx?DealType=Del&wid=" + tWid);
            Assert.Equal(new[] { "/CMSAdmin/Count/" }, tOther.Redirects);
            Assert.DoesNotContain("安的网站", tOther.Html);
            Assert.NotNull(theSite.Scalar("select wid from draribex_Count_Site where wid='" + tWid + "'"));

            // The owner's delete removes the site row, after which the site script answers 404.
            tUser.Get("/CMSAdmin/Count/PublicDeal.aspx?DealType=Del&wid=" + tWid);
            Assert.Contains("window.alert('网站统计资料已经全部删除！');location.replace('/CMSAdmin/Count');", tUser.Html);
            Assert.Null(theSite.Scalar("select wid from draribex_Count_Site where wid='" + tWid + "'"));
            Assert.Equal(404, tUser.Status("/count/js/" + tWid + "/comgarvitia.js"));
        }

        [Fact]
        public void TheSiteScriptRecordsEachVisitAndItsLeaving()
        {
            string tWid = AddSite(SignedIn("countcai"), "记录站");
            string tTable = "draribex_Count_Site_" + tWid;
            // Each recorded pagein returns an empty body.
            Assert.Equal("", Visit(theSite, tWid, "pagein", "101", "1", "Chrome^120.0^zh-cn^Windows^1920*1080^http://www.example.com/a.html^http://www.baidu.com/s?wd=%C4%E3%BA%C3"));
            Assert.Equal("", Visit(theSite, tWid, "pagein", "102", "1", "Firefox^115.0^en-us^Linux^1280*1024^http://www.example.com/b.html"));
            Assert.Equal("", Visit(theSite, tWid, "pagein", "103", "1", "IE^8.0^zh-cn^WinXP^1024*768^http://www.example.com/a.html^http://www.google.com/search?q=%E4%BD%A0%E5%A5%BD&ie=utf-8"));
            // This visit sends only three info fields, and no row is stored for it, so the table
            // holds 3 rows and none has cid 104.
            Assert.Equal("", Visit(theSite, tWid, "pagein", "104", "1", "IE^8.0^zh-cn"));
            Assert.Equal(3, Number("select count(*) from " + tTable));
            Assert.Equal(0, Number("select count(*) from " + tTable + " where cid=104"));
            // Joins each visit row to the browser table and lists the browser names in cid order.
            Assert.Equal("Chrome,Firefox,IE", theSite.Scalar("select group_concat(b.comment order by a.cid) from " + tTable + " a join draribex_WebBrowser_Browser b on a.browser=b.pk"));
            // The referrer's search engine and its decoded keyword are stored with the client
            // address and the current page. Visit 103's referrer uses a different engine and
            // encoding but decodes to the same keyword.
            Assert.Equal("百度 你好 127.0.0.1 http://www.example.com/a.html", theSite.Scalar("select concat(search,' ',keyword,' ',ips,' ',urlCur) from " + tTable + " where cid=101"));
            Assert.Equal("谷歌 你好", theSite.Scalar("select concat(search,' ',keyword) from " + tTable + " where cid=103"));

            // Leaving is recorded on the existing cid 101 row, whose pageout column is then set.
            Assert.Equal("", Visit(theSite, tWid, "pageout", "101", "1", null));
            Assert.Equal(1, Number("select count(*) from " + tTable + " where pageout is not null and cid=101"));
        }

        [Fact]
        public void OpeningASiteProcessesTodayInTheConfiguredMode()
        {
            Browser tUser = SignedIn("countdan");
            string tWid = AddSite(tUser, "丹的网站");
            string tSecond = AddSite(tUser, "丹的二站");
            string tOthers = AddSite(SignedIn("countede"), "别人的网站");
            // One visit before processing, so today's PV after the first processing is 1.
            Visit(theSite, tWid, "pagein", "201", "1", "Chrome^120.0^zh-cn^Windows^1920*1080^http://www.example.com/a.html");

            // Opening another user's site redirects to the list.
            tUser.Get("/CMSAdmin/Count/defaultSubmit.aspx?wid=" + tOthers);
            Assert.Equal(new[] { "/CMSAdmin/Count/" }, tUser.Redirects);

            // Count.config countmode 1: the page runs today's processing through AjaxDayDeal.aspx.
            tUser.Get("/CMSAdmin/Count/defaultSubmit.aspx?wid=" + tWid);
            Assert.Contains("统计进行中", tUser.Html);
            Assert.Contains("<script type=\"text/javascript\">ajaxSubmit();</script>", tUser.Html);
            // Called directly, as the page's ajaxSubmit script would call it.
            Assert.Equal("1", tUser.Get("/CMSAdmin/Count/AjaxDayDeal.aspx?type=days"));
            tUser.Get("/CMSAdmin/Count/main.aspx?ajax=true");
            Assert.Equal("1", Label(tUser, "LabPV"));
            // Report links go through dealday.aspx with the target page, so today is processed
            // again before the report is shown.
            Assert.Contains("href=\"dealday.aspx?ajax=true&amp;page=se.aspx\"", tUser.Html);

            // A menu hop processes today again before the report.
            Visit(theSite, tWid, "pagein", "202", "1", "Chrome^120.0^zh-cn^Windows^1920*1080^http://www.example.com/b.html");
            tUser.Get("/CMSAdmin/Count/dealday.aspx?ajax=true&page=main.aspx");
            Assert.Contains("刷新当天数据", tUser.Html);
            // The timer's unique ID is read from the page's script data and posted as
            // __EVENTTARGET, which fires its tick.
            string tTimer = Regex.Match(tUser.Html, "\"uniqueID\":\"([^\"]*TimerDay)\"").Groups[1].Value;
            tUser.Post("TimerDay", "__EVENTTARGET", tTimer);
            Assert.Equal(new[] { "/CMSAdmin/Count/main.aspx?ajax=true" }, tUser.Redirects);
            // The tick processed visit 202 as well, so PV is now 2.
            Assert.Equal("2", Label(tUser, "LabPV"));
            tUser.Get("/CMSAdmin/Count/dealday.aspx?ajax=false&page=se.aspx");
            // With ajax=false, dealday redirects straight to the report page.
            Assert.Equal(new[] { "/CMSAdmin/Count/se.aspx?ajax=false" }, tUser.Redirects);

            // By hand: the button processes the day, and the report frame's button refreshes today.
            tUser.Get("/CMSAdmin/Count/defaultSubmit.aspx?wid=" + tWid + "&ajax=false");
            tUser.Post("ButDay");
            Assert.Equal(new[] { "/CMSAdmin/Count/main.aspx?ajax=false" }, tUser.Redirects);
            Visit(theSite, tWid, "pagein", "203", "1", "Chrome^120.0^zh-cn^Windows^1920*1080^http://www.example.com/c.html");
            tUser.Post("ButReflash");
            // After visit 203 and the refresh button, the site's date row holds PV 3. The query
            // reads one row for the wid.
            Assert.Equal(3, Number("select PV from draribex_Count_Date where wid='" + tWid + "'"));

            // Choosing the second site in the drop-down redirects to its own defaultSubmit page
            // with ajax=true.
            Change(tUser, "DropDownListSiteName", tSecond);
            Assert.Equal("/CMSAdmin/Count/defaultSubmit.aspx?wid=" + tSecond + "&ajax=true", tUser.Redirects[0]);
        }

        [Fact]
        public void EveryReportShowsTheDayChosenWithItsChart()
        {
            // The IP database's entry for the visitors' address.
            theSite.Scalar("INSERT INTO draribex_IPAddress (StartIP, EndIP, Country, City) VALUES (2130706432, 2147483647, N'北京市', N'海淀区')");
            Browser tUser = SignedIn("countfay");
            string tWid = AddSite(tUser, "报表站");
            Visit(theSite, tWid, "pagein", "301", "1", "IE^8.0^zh-cn^WinXP^1024*768^http://www.example.com/a.html^http://www.google.com/search?q=%E4%BD%A0%E5%A5%BD&ie=utf-8");
            // Visit 301 is moved back a day and the site's last processing is set 50 hours back.
            // Processing then gives the reports a yesterday with one visit and a today with two.
            theSite.Scalar("update draribex_Count_Site_" + tWid + " set pagein=DATE_SUB(pagein, INTERVAL 1 DAY)");
            theSite.Scalar("update draribex_Count_Site set isdeal='1', DealDate='" + DateTime.Now.AddHours(-50).ToString("yyyy-MM-dd HH:mm:ss") + "' where wid='" + tWid + "'");
            Visit(theSite, tWid, "pagein", "302", "1", "Chrome^120.0^zh-cn^Windows^1920*1080^http://www.example.com/a.html^http://www.baidu.com/s?wd=%C4%E3%BA%C3");
            Visit(theSite, tWid, "pagein", "303", "1", "Firefox^115.0^en-us^Linux^1280*1024^http://www.example.com/b.html");
            tUser.Get("/CMSAdmin/Count/defaultSubmit.aspx?wid=" + tWid);
            Assert.Equal("1", tUser.Get("/CMSAdmin/Count/AjaxDayDeal.aspx?type=days"));
            // Both dates use the current culture's short date format, as the pages print them.
            string tToday = DateTime.Now.ToString("d"), tYesterday = DateTime.Now.AddDays(-1).ToString("d");

            tUser.Get("/CMSAdmin/Count/main.aspx?ajax=true");
            // Site name, today's PV of 2 and yesterday's PV of 1.
            Assert.Equal("报表站 2 1", Label(tUser, "LabSiteName") + " " + Label(tUser, "LabPV") + " " + Label(tUser, "LabYPV"));
            Assert.Contains("<category name='" + tToday + "' />", Chart(tUser));

            tUser.Get("/CMSAdmin/Count/se.aspx?ajax=true");
            Assert.Contains("<td>百度</td><td>1</td>", tUser.Html);
            Assert.Matches("<set label='百度'\\s+value='1'", Chart(tUser));
            // Yesterday's only search referral is visit 301's, and that engine's name replaces
            // today's in the chart.
            Change(tUser, "SelectDay", "RadioButtonYesterday");
            Assert.Equal(tYesterday, Label(tUser, "LabDate"));
            Assert.Contains("<td>谷歌</td><td>1</td>", tUser.Html);
            Assert.DoesNotContain("百度", Chart(tUser));
            tUser.Post("ButtonDay");
            string tCalendar = Regex.Match(tUser.Html, "__doPostBack\\('([^']*CalendarDay)'").Groups[1].Value;
            // ASP.NET's Calendar posts a day as the number of days since 1 January 2000, so this
            // argument selects today.
            tUser.Post("CalendarDay", "__EVENTTARGET", tCalendar, "__EVENTARGUMENT", (DateTime.Today - new DateTime(2000, 1, 1)).Days.ToString());
            Assert.Equal(tToday, Label(tUser, "LabDate"));
            Assert.Contains("<td>百度</td><td>1</td>", tUser.Html);

            tUser.Get("/CMSAdmin/Count/keywords.aspx?ajax=true");
            Assert.Contains("<td>你好</td><td>1</td>", tUser.Html);
            Change(tUser, "DropDownListKeywords", "百度");
            // With the engine chosen, each keyword links to the full referrer URL it came from.
            Assert.Contains("<a href='http://www.baidu.com/s?wd=%C4%E3%BA%C3' target='_blank'>你好</a>", tUser.Html);
            Assert.Matches("value='1'", Chart(tUser));

            tUser.Get("/CMSAdmin/Count/last.aspx?ajax=true");
            // Visit 303 had no referrer and is listed under the no-referrer entry.
            Assert.Contains("<td>直接输入</td>", tUser.Html);
            // The client address falls in the range inserted at the start, so the region shown is
            // that row's city and district.
            Assert.Contains("<td>北京市 海淀区</td>", tUser.Html);

            tUser.Get("/CMSAdmin/Count/time.aspx?ajax=true");
            // Both of today's visits fall in the row for the current hour.
            Assert.Contains("<td>" + DateTime.Now.Hour + ":00 - " + (DateTime.Now.Hour + 1) + ":00</td><td>2</td>", tUser.Html);
            tUser.Get("/CMSAdmin/Count/day.aspx?ajax=true");
            Assert.Contains("<td>" + tToday + "</td><td>2<br>", tUser.Html);
            Assert.Contains("<td>" + tYesterday + "</td><td>1<br>", tUser.Html);
            Assert.Contains("<category name='" + tYesterday + "' />", Chart(tUser));

            tUser.Get("/CMSAdmin/Count/UrlFrom.aspx?ajax=true");
            Assert.Contains(">http://www.baidu.com</a></td><td>1</td>", tUser.Html);
            Assert.Contains("<td>直接输入</td><td>1</td>", tUser.Html);
            tUser.Get("/CMSAdmin/Count/UrlFromDetail.aspx?ajax=true");
            Assert.Contains("http://www.baidu.com/s?wd=%C4%E3%BA%C3", tUser.Html);
            tUser.Get("/CMSAdmin/Count/UrlCome.aspx?ajax=true");
            Assert.Contains("http://www.example.com</a></td><td>2</td>", tUser.Html);
            tUser.Get("/CMSAdmin/Count/UrlComeDetail.aspx?ajax=true");
            Assert.Contains("http://www.example.com/b.html</a></td><td>1</td>", tUser.Html);

            tUser.Get("/CMSAdmin/Count/Area.aspx?ajax=true");
            // The area report drills down from country to province to district, and each level
            // shows today's two visits.
            Assert.Contains("<td>中国</td><td>2</td>", tUser.Html);
            Change(tUser, "DropDownListCountry", "中国");
            Assert.Contains("<td>北京市</td><td>2</td>", tUser.Html);
            Change(tUser, "DropDownListCountry", "中国", "DropDownListProvince", "北京市");
            Assert.Contains("<td>海淀区</td><td>2</td>", tUser.Html);

            tUser.Get("/CMSAdmin/Count/ip.aspx?ajax=true");
            Assert.Equal("PV", Label(tUser, "LabPVUP"));
            Assert.Contains("<td>127.0.0.1</td><td>2</td>", tUser.Html);
            Change(tUser, "PVUV", "RadioButtonUV");
            // Switching to UV changes the column label.
            Assert.Equal("UV", Label(tUser, "LabPVUP"));

            tUser.Get("/CMSAdmin/Count/Client.aspx?ajax=true");
            Assert.Contains("<td>Chrome</td><td>1</td>", tUser.Html);
            Assert.Contains("<td>Firefox</td><td>1</td>", tUser.Html);
            Change(tUser, "DropDownListClient", "os");
            // The client report switches from browsers to operating systems, and the label and
            // rows change with it.
            Assert.Equal("操作系统", Label(tUser, "LabType"));
            Assert.Contains("<td>Linux</td><td>1</td>", tUser.Html);
            Assert.Matches("value='1'", Chart(tUser));
        }

        [Fact]
        public void TheSettingsEditTheSiteAndCleanItsData()
        {
            Browser tUser = SignedIn("countgus");
            string tWid = AddSite(tUser, "旧名字");
            string tTable = "draribex_Count_Site_" + tWid;
            Visit(theSite, tWid, "pagein", "401", "1", "Chrome^120.0^zh-cn^Windows^1920*1080^http://www.example.com/a.html");
            Visit(theSite, tWid, "pagein", "402", "1", "Chrome^120.0^zh-cn^Windows^1920*1080^http://www.example.com/b.html");
            tUser.Get("/CMSAdmin/Count/defaultSubmit.aspx?wid=" + tWid);
            tUser.Get("/CMSAdmin/Count/AjaxDayDeal.aspx?type=days");
            // Visit 401 is aged 40 days and the browser statistics 400 days. The 30-day detail
            // cleanup and the 365-day total cleanup then each have rows to remove.
            theSite.Scalar("update " + tTable + " set pagein=DATE_SUB(pagein, INTERVAL 40 DAY) where cid=401");
            theSite.Scalar("update draribex_Count_Browser set countDate=DATE_SUB(countDate, INTERVAL 400 DAY) where wid='" + tWid + "'");

            tUser.Get("/CMSAdmin/Count/Setting.aspx?ajax=true");
            Assert.Contains("value=\"旧名字\"", tUser.Html);
            Assert.Contains("/count/js/" + tWid + "/comgarvitia.js", tUser.Html);
            tUser.Post("ButtonSave", "TBsiteName", "新名字");
            Assert.Contains("window.alert('修改完毕')", tUser.Html);
            Assert.Equal("新名字", theSite.Scalar("select siteName from draribex_Count_Site where wid='" + tWid + "'"));

            tUser.Post("ButtonDetail", "TextBoxDetail", "30");
            Assert.Contains("window.alert('删除完毕！')", tUser.Html);
            // The 30-day detail cleanup removes visit 401 and keeps 402.
            Assert.Equal("402", theSite.Scalar("select group_concat(cid) from " + tTable).ToString());
            tUser.Post("ButtonTotal", "TextBoxTotal", "365");
            Assert.Contains("window.alert('删除完毕！')", tUser.Html);
            Assert.Equal(0, Number("select count(*) from draribex_Count_Browser where wid='" + tWid + "'"));
            // The total cleanup removes the aged browser rows but keeps the date row, which was
            // not aged.
            Assert.Equal(1, Number("select count(*) from draribex_Count_Date where wid='" + tWid + "'"));
            // Only the total box filled in.
            tUser.Post("ButtonTotal", "TextBoxDetail", "", "TextBoxTotal", "365");
            Assert.Contains("window.alert('删除完毕！')", tUser.Html);
            Assert.Equal("402", theSite.Scalar("select group_concat(cid) from " + tTable).ToString());

            tUser.Post("ButtonClear");
            Assert.Contains("window.alert('数据清零完毕！')", tUser.Html);
            // Clearing empties the site's visit table.
            Assert.Equal(0, Number("select count(*) from " + tTable));
        }

        [Fact]
        public void ThePublicPagesShowTheService()
        {
            Browser tVisitor = new Browser(theSite);
            tVisitor.Get("/CMSWeb/Count/default.aspx");
            Assert.Matches("<title>\\s*免费网站统计-garvitia\\s*</title>", tVisitor.Html);
            Assert.Contains("把统计代码放在网站的所有页面中", tVisitor.Html);
            tVisitor.Get("/CMSWeb/Count/download.aspx");
            Assert.Matches("<title>\\s*网站统计下载-garvitia\\s*</title>", tVisitor.Html);
        }

        [Fact]
        public void TheSuperAdminListsEverySiteWithItsOwner()
        {
            Browser tUser = SignedIn("counthal");
            AddSite(tUser, "哈尔的网站");
            int tUserID = Number("select UserID from draribex_User where UserName='counthal'");
            tUser.Get("/CMSMaster/Count/Default.aspx");
            // A signed-in user who is not the admin is redirected to the root from the master
            // page.
            Assert.Equal(new[] { "/" }, tUser.Redirects);

            Browser tAdmin = new Browser(theSite);
            tAdmin.LogIn("admin", TestDatabase.AdminPassword);
            tAdmin.Get("/CMSMaster/Count/Default.aspx");
            // The admin's list row shows the site name, today's date and a link to the owner's
            // permission page carrying the user name and UserID.
            Assert.Contains("<td height=25>哈尔的网站</td><td height=25>" + DateTime.Now.ToString("d") + "</td><td height=25><a href='/CMSMaster/Permission/MasterChange.aspx?type=touser&userName=counthal&userID=" + tUserID + "'>counthal</a></td>", tAdmin.Html);
        }
    }

    /// <summary>With the global task countautodeal, the site's timer rolls up the days inside the configured hours.</summary>
    public class CountTimerTests : IClassFixture<CountTimerTests.TimerSite>
    {
        /// <summary>
        /// An InstalledSite built with "_count" whose Configure turns on the countautodeal global
        /// task and sets globalmanucounttotalsleep to 1000. Its hours start at 24 and 24, which the
        /// test later widens to 0 and 24.
        /// </summary>
        public class TimerSite : InstalledSite
        {
            public TimerSite() : base("_count")
            {
            }

            protected override void Configure()
            {
                setConfig(@"CMSResource\Config\CMS.config", "globaltask", "countautodeal");
                setConfig(@"CMSResource\Config\Count.config", "globalmanucounttotalsleep", "1000");
                Hours("24", "24");
            }

            /// <summary>The hours in which the timer rolls up, as the admin edits them in Count.config.</summary>
            public void Hours(string nStart, string nEnd)
            {
                setConfig(@"CMSResource\Config\Count.config", "globalmanucounttotalstartime", nStart);
                setConfig(@"CMSResource\Config\Count.config", "globalmanucounttotalendtime", nEnd);
            }
        }

        private readonly TimerSite theSite;

        public CountTimerTests(TimerSite nSite)
        {
            theSite = nSite;
        }

        [Fact]
        public void TheTimerRollsUpYesterdayOnlyInsideItsHours()
        {
            theSite.NewUser("countivy", "pw-countivy", "countivy@example.com");
            Browser tUser = new Browser(theSite);
            tUser.LogIn("countivy", "pw-countivy");
            string tWid = CountSiteTests.AddSite(tUser, "定时站");
            CountSiteTests.Visit(theSite, tWid, "pagein", "501", "1", "Chrome^120.0^zh-cn^Windows^1920*1080^http://www.example.com/a.html");
            CountSiteTests.Visit(theSite, tWid, "pagein", "502", "1", "Firefox^115.0^en-us^Linux^1280*1024^http://www.example.com/b.html");
            // Both visits are moved back a day and the last processing set 50 hours back, so
            // yesterday is left for the timer to roll up.
            theSite.Scalar("update draribex_Count_Site_" + tWid + " set pagein=DATE_SUB(pagein, INTERVAL 1 DAY)");
            theSite.Scalar("update draribex_Count_Site set isdeal='1', DealDate='" + DateTime.Now.AddHours(-50).ToString("yyyy-MM-dd HH:mm:ss") + "' where wid='" + tWid + "'");
            string tYesterday = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
            // The site counts as rolled up once its DealDate reaches yesterday's date.
            string tRolledUp = "select count(*) from draribex_Count_Site where wid='" + tWid + "' and DealDate>='" + tYesterday + "'";

            // After three seconds with hours 24 and 24, the site must still be unprocessed.
            Thread.Sleep(3000);
            Assert.Equal(0, Convert.ToInt32(theSite.Scalar(tRolledUp)));
            theSite.Hours("0", "24");
            // Waits up to 120 polls of half a second, about 60 seconds, and stops as soon as the
            // roll-up shows.
            for (int i = 0; i < 120 && Convert.ToInt32(theSite.Scalar(tRolledUp)) == 0; i++)
            {
                Thread.Sleep(500);
            }
            // Yesterday's two visits become PV 2 in the date row, and every visit row in the
            // site's table ends up marked as processed.
            Assert.Equal(2, Convert.ToInt32(theSite.Scalar("select PV from draribex_Count_Date where wid='" + tWid + "' and countDate='" + tYesterday + "'")));
            Assert.Equal(0, Convert.ToInt32(theSite.Scalar("select count(*) from draribex_Count_Site_" + tWid + " where isdeal=0")));
        }
    }
}
