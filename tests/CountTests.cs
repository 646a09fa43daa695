/*
 * Exercises the visit-counting module against a real database. Sites are made with
 * CountSiteSQLCommand and visits are fed through PageInCount the way the page script would send
 * them. AutoRun or CountTotal then turn those visits into day, month, total and per-dimension
 * rows, which the report and chart classes read back. RecordVisits and MoveToYesterday build one
 * fixed day of four stored page views from three visitors and three addresses, and most expected
 * "PV/UV/IP" strings are traced from that day. The helpers return -1 or "none" for a missing row,
 * so a missing row is told apart from a zero.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using draribex.Count.Chart;
using draribex.Count.Control;
using draribex.Count.Module;
using draribex.Public.ClientDB;
using draribex.Public.Config;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The jobs of 002 through its own classes: counted sites, recorded visits, daily processing,
    /// reports and charts.
    /// </summary>
    [Collection("database")]
    public class CountTests
    {
        /// <summary>
        /// Site root used both as the base for the generated script file and as the path handed to
        /// Insert and Delete, so both calls must see the same root.
        /// </summary>
        private static readonly string theRoot = ServerMapPath.getServerPath();
        /// <summary>
        /// Static because xUnit builds a new CountTests for every test, and the report and chart
        /// tests must share the one site ReportSite prepares; null means it has not been built yet
        /// in this process.
        /// </summary>
        private static string theReportWid;
        private readonly TestDatabase theDatabase;

        /// <summary>
        /// The database fixture is shared by every class in the "database" collection, so each test
        /// makes its own site and checks only rows of that wid.
        /// </summary>
        public CountTests(TestDatabase nDatabase)
        {
            theDatabase = nDatabase;
        }

        private string AddSite(string nName)
        {
            // Insert returns the new site's key, and ToString turns it into the wid string that
            // names the per-site table draribex_Count_Site_{wid} and the script folder.
            CountSiteSQLCommand tCommand = new CountSiteSQLCommand();
            tCommand.DBAgent = theDatabase.Agent();
            // As ModifySite.ascx does.
            return tCommand.Insert(1, nName, "http://www.example.com", 1, theRoot + "CMSAdmin\\Count\\AddNew", theRoot).ToString();
        }

        private void Report(string nOp, string nWid, string nCid, string nInfo, string nNew, string nPageID, string nIP)
        {
            // Every report, even one that stores nothing (the short info of visitor 1004), is
            // expected to answer an empty string, so a non-empty reply fails at the call that
            // caused it.
            PageInCount tCount = new PageInCount();
            tCount.DBAgent = theDatabase.Agent();
            Assert.Equal("", tCount.PageInData(nOp, nWid, nCid, nInfo, nNew, nPageID, nIP));
        }

        /// <summary>
        /// One day of a site: visitor 1001 comes from Baidu (GB2312 keyword 你好) and opens a second
        /// page, 1002 types the address, 1003 is an old client from Google (UTF-8 keyword 你好), and
        /// one report with too few info fields.
        /// </summary>
        private void RecordVisits(string nWid)
        {
            // First page of visitor 1001, new flag "1", from 127.0.0.1. The referrer is a search
            // URL whose keyword is GB2312-encoded, and this visit later counts as one
            // search-engine visit.
            Report("pagein", nWid, "1001", "IE^6.0^zh-cn^Windows XP^1024*768^http://www.example.com/index.html^https://www.baidu.com/s?wd=%C4%E3%BA%C3", "1", "1", "127.0.0.1");
            // Second page (page id "2") of the same visitor, with the first page as referrer, so
            // it adds a page view but no new visitor, address or search visit.
            Report("pagein", nWid, "1001", "IE^6.0^zh-cn^Windows XP^1024*768^http://www.example.com/news.html^http://www.example.com/index.html", "0", "2", "127.0.0.1");
            // Info has only six fields, with no referrer, so this is the day's one direct access;
            // it is the only visit from 192.168.1.20.
            Report("pagein", nWid, "1002", "Firefox^3.0^en-us^Linux^1280*1024^http://www.example.com/index.html", "1", "1", "192.168.1.20");
            // New flag "0" makes 1003 the one old client; its referrer carries a UTF-8 keyword,
            // and the page is on https.
            Report("pagein", nWid, "1003", "Firefox^3.5^zh-cn^Windows XP^1024*768^https://www.example.com/about.html^http://www.google.com/search?q=%E4%BD%A0%E5%A5%BD&ie=utf-8", "0", "1", "10.0.0.5");
            // Only three info fields; the expected result is that no row is stored for 1004 but
            // the reply is still empty.
            Report("pagein", nWid, "1004", "IE^6.0^zh-cn", "1", "1", "127.0.0.1");
            // A pageout with null info and flag only sets the leave time of 1001's page 1, so the
            // day still has 4 rows, 3 of them without pageout.
            Report("pageout", nWid, "1001", null, null, "1", "127.0.0.1");
        }

        /// <summary>The recorded visits become yesterday's, and the site was last rolled up two days ago.</summary>
        private void MoveToYesterday(string nWid)
        {
            // Shifts both timestamps of every stored row back one day; rows with a null pageout
            // stay null under DATE_SUB.
            theDatabase.Scalar("update draribex_Count_Site_" + nWid + " set pagein=DATE_SUB(pagein, INTERVAL 1 DAY), pageout=DATE_SUB(pageout, INTERVAL 1 DAY)");
            // Without the older DealDate the roll-up would see nothing to do for yesterday.
            SetDealDate(nWid);
        }

        private void SetDealDate(string nWid)
        {
            // 50 hours back puts the last roll-up two calendar days ago at any hour, so the next
            // roll-up has to cover yesterday; isdeal is reset to '1' as the roll-up leaves it.
            theDatabase.Scalar("update draribex_Count_Site set isdeal='1', DealDate='" + DateTime.Now.AddHours(-50).ToString("yyyy-MM-dd HH:mm:ss") + "' where wid='" + nWid + "'");
        }

        private int Number(string nSQL)
        {
            object tValue = theDatabase.Scalar(nSQL);
            // A missing row (null) or a NULL column gives -1, so tests can assert on absence; any
            // other value goes through Convert.ToInt32.
            return tValue == null || tValue is DBNull ? -1 : Convert.ToInt32(tValue);
        }

        private static string Day(DateTime nDate)
        {
            // Quoted so the result drops straight into SQL as countDate='yyyy-MM-dd', comparing
            // whole days only.
            return "'" + nDate.ToString("yyyy-MM-dd") + "'";
        }

        /// <summary>PV/UV/IP of a table row for one day.</summary>
        private string Figures(string nTable, string nWid, DateTime nDate, string nWhere)
        {
            // Three separate queries with the same filter; nWhere may hold a join condition when
            // nTable lists two aliased tables. A missing row shows as "-1/-1/-1".
            return Number("select PV from " + nTable + " where wid='" + nWid + "' and countDate=" + Day(nDate) + " and " + nWhere) + "/"
                + Number("select UV from " + nTable + " where wid='" + nWid + "' and countDate=" + Day(nDate) + " and " + nWhere) + "/"
                + Number("select IP from " + nTable + " where wid='" + nWid + "' and countDate=" + Day(nDate) + " and " + nWhere);
        }

        /// <summary>PV/UV/IP of the row of a report (or chart set) whose field is nField.</summary>
        private static string Figures(string nXml, string nField)
        {
            // The report XML is read into a DataSet, and its first table holds one row per field,
            // including the total row named 合计.
            DataSet tData = new DataSet();
            tData.ReadXml(XmlReader.Create(new StringReader(nXml)));
            foreach (DataRow tRow in tData.Tables[0].Rows)
            {
                // The first row whose field matches wins; "none" tells a missing field apart from
                // a zero row.
                if (tRow["field"].ToString() == nField)
                {
                    return tRow["PV"] + "/" + tRow["UV"] + "/" + tRow["IP"];
                }
            }
            return "none";
        }

        private static int Rows(string nXml)
        {
            DataSet tData = new DataSet();
            tData.ReadXml(XmlReader.Create(new StringReader(nXml)));
            // Counts the rows of the first table of the XML.
            return tData.Tables[0].Rows.Count;
        }

        [Fact]
        public void AddingASiteMakesItsTableAndScriptAndDeletingRemovesThem()
        {
            // A non-ASCII name checks that the site name is stored and read back unchanged.
            string tWid = AddSite("新站点");
            Assert.Equal("新站点", theDatabase.Scalar("select siteName from draribex_Count_Site where wid='" + tWid + "'"));
            // The per-site visit table must exist right after Insert (count 0, not -1).
            Assert.Equal(0, Number("select count(*) from draribex_Count_Site_" + tWid));
            string tScript = theRoot + "count/js/" + tWid + "/comgarvitia.js";
            // The closing quote after the wid keeps, for example, wid 1 from matching a script
            // written for wid 12.
            Assert.Contains("/count/tongji.aspx?wid=" + tWid + "\"", File.ReadAllText(tScript));

            Report("pagein", tWid, "1", "IE^6.0^zh-cn^Windows XP^1024*768^http://www.example.com/", "1", "1", "127.0.0.1");
            AutoRun tRun = new AutoRun();
            tRun.DBAgent = theDatabase.Agent();
            // Counts today's visits for this one site, so the day row must show the single page
            // view.
            tRun.CountPageWid(DateTime.Now, tWid);
            Assert.Equal(1, Number("select PV from draribex_Count_Date where wid='" + tWid + "'"));

            CountSiteSQLCommand tCommand = new CountSiteSQLCommand();
            tCommand.DBAgent = theDatabase.Agent();
            // Delete gets the same root as Insert so it can remove the script file written there.
            tCommand.Delete(tWid, theRoot);
            Assert.Null(theDatabase.Scalar("select wid from draribex_Count_Site where wid='" + tWid + "'"));
            // Each of these tables is expected to lose every row of the deleted wid.
            foreach (string tTable in new[] { "Date", "UV", "IP", "Area", "Browser", "BrVer", "Lang", "OS", "Screen", "UrlFrom", "UrlFromDetail", "UrlCome", "UrlComeDetail" })
            {
                Assert.Equal(0, Number("select count(*) from draribex_Count_" + tTable + " where wid='" + tWid + "'"));
            }
            // information_schema with table_schema=database() checks that the per-site table was
            // dropped; lower() matches MySQL's lower-cased table names.
            Assert.Equal(0, Number("select count(*) from information_schema.tables where table_schema=database() and table_name=lower('draribex_Count_Site_" + tWid + "')"));
            Assert.False(File.Exists(tScript));
        }

        [Fact]
        public void VisitsAreRecordedWithTheirClientAndSearchEngineAndAShortInfoIsIgnored()
        {
            string tWid = AddSite("访问站点");
            RecordVisits(tWid);
            string tTable = "draribex_Count_Site_" + tWid;
            // 6 reports minus the pageout and the too-short 1004 leave 4 rows: 1001 pages 1 and 2,
            // 1002, 1003.
            Assert.Equal(4, Number("select count(*) from " + tTable));
            Assert.Equal(0, Number("select count(*) from " + tTable + " where cid=1004"));

            string tVisit = " from " + tTable + " a where cid=1001 and currentPageID=1";
            // Browser, language, OS and screen are stored as keys into the shared
            // draribex_WebBrowser tables, so the names are read back through joins.
            Assert.Equal("IE", theDatabase.Scalar("select b.comment from " + tTable + " a, draribex_WebBrowser_Browser b where a.browser=b.pk and cid=1001 and currentPageID=1"));
            Assert.Equal("zh-cn", theDatabase.Scalar("select b.comment from " + tTable + " a, draribex_WebBrowser_Lang b where a.lang=b.pk and cid=1001 and currentPageID=1"));
            Assert.Equal("Windows XP", theDatabase.Scalar("select b.comment from " + tTable + " a, draribex_WebBrowser_OS b where a.os=b.pk and cid=1001 and currentPageID=1"));
            Assert.Equal("1024*768", theDatabase.Scalar("select b.comment from " + tTable + " a, draribex_WebBrowser_Screen b where a.screen=b.pk and cid=1001 and currentPageID=1"));
            Assert.Equal("6.0 百度 你好 127.0.0.1 2130706433 True", theDatabase.Scalar("select concat(brver,' ',search,' ',keyword,' ',ips,' ',ip,' ',if(newFlg,'True','False'))" + tVisit));
            Assert.Equal(1, Number("select count(*)" + tVisit + " and pageout is not null"));
            // The Google referrer's UTF-8 keyword decodes to the same 你好, and the new flag "0" is
            // stored as false.
            Assert.Equal("谷歌 你好 False", theDatabase.Scalar("select concat(search,' ',keyword,' ',if(newFlg,'True','False')) from " + tTable + " where cid=1003"));
            // MySQL concat returns NULL if any part is NULL, so the two leading spaces prove
            // search and urlFrom are stored as empty strings for a typed address.
            Assert.Equal("  http://www.example.com/index.html", theDatabase.Scalar("select concat(search,' ',urlFrom,' ',urlCur) from " + tTable + " where cid=1002"));
            // Only 1001's first page got a pageout, so the other 3 rows stay null.
            Assert.Equal(3, Number("select count(*) from " + tTable + " where pageout is null"));
            // A name already known keeps its id.
            Assert.Equal(1, Number("select count(*) from draribex_WebBrowser_Browser where comment='IE'"));
        }

        [Fact]
        public void DailyProcessingFillsTheDayAndItsTablesAndTheRollUpTheMonthAndTotals()
        {
            // Today's visit 2001 is added after the day moves back, so today and yesterday hold
            // different rows: 1 and 4 page views.
            string tWid = AddSite("汇总站点");
            RecordVisits(tWid);
            MoveToYesterday(tWid);
            Report("pagein", tWid, "2001", "IE^7.0^zh-cn^Windows XP^1024*768^http://www.example.com/index.html", "1", "1", "127.0.0.1");
            DateTime tToday = DateTime.Now;
            DateTime tYesterday = tToday.AddDays(-1);

            AutoRun tRun = new AutoRun();
            tRun.DBAgent = theDatabase.Agent();
            // Counting the pages of today covers only visit 2001, so the yesterday row must not
            // exist yet (-1).
            tRun.CountPageALlWid(tToday);
            Assert.Equal("1/1/1", Figures("draribex_Count_Date", tWid, tToday, "1=1"));
            Assert.Equal(-1, Number("select PV from draribex_Count_Date where wid='" + tWid + "' and countDate=" + Day(tYesterday)));

            // The roll-up handles yesterday for every site: every row gets isdeal set, and the day
            // row, the dimension tables, month and totals are filled.
            tRun.CountTotalALlWid(0, 0);
            Assert.Equal(0, Number("select count(*) from draribex_Count_Site_" + tWid + " where isdeal=0"));
            Assert.Equal("4/3/3", Figures("draribex_Count_Date", tWid, tYesterday, "1=1"));
            // SE 2 (Baidu, Google) from 2 addresses, 1 direct access (1002) from 1 address, 1 old
            // client (1003).
            Assert.Equal("2 2 1 1 1", theDatabase.Scalar("select concat(SE,' ',SEIP,' ',directAccess,' ',directIP,' ',oldclient) from draribex_Count_Date where wid='" + tWid + "' and countDate=" + Day(tYesterday)));
            // The 24 hourly PV columns must add up to the day's 4 page views, and the UV columns
            // below to 3, whatever hour the visits fell in.
            Assert.Equal(4, Number("select " + string.Join("+", Enumerable.Range(1, 24).Select(i => "PVtime" + i)) + " from draribex_Count_Date where wid='" + tWid + "' and countDate=" + Day(tYesterday)));
            Assert.Equal(3, Number("select " + string.Join("+", Enumerable.Range(1, 24).Select(i => "UVtime" + i)) + " from draribex_Count_Date where wid='" + tWid + "' and countDate=" + Day(tYesterday)));
            // The month sums its day rows, today's included.
            Assert.Equal(tYesterday.Month == tToday.Month ? 5 : 4, Number("select PV from draribex_Count_Month where wid='" + tWid + "' and yearCount=" + tYesterday.Year + " and monthCount=" + tYesterday.Month));
            // After the roll-up DealDate is expected to move from two days ago to yesterday.
            Assert.Equal(tYesterday.Date, Convert.ToDateTime(theDatabase.Scalar("select DealDate from draribex_Count_Site where wid='" + tWid + "'")).Date);
            // Totals so far are yesterday only, 4/3/3, and maxPV is that day's 4 page views.
            Assert.Equal("4 3 3 4", theDatabase.Scalar("select concat(totalPV,' ',totalUV,' ',totalIP,' ',maxPV) from draribex_Count_Site where wid='" + tWid + "'"));
            Assert.Equal("1", theDatabase.Scalar("select isdeal from draribex_Count_Site where wid='" + tWid + "'"));

            // Visitor 1001 had two page views, so its UV row counts 2.
            Assert.Equal(2, Number("select totalUV from draribex_Count_UV where wid='" + tWid + "' and UV=1001"));
            Assert.Equal(2, Number("select PV from draribex_Count_IP where wid='" + tWid + "' and countDate=" + Day(tYesterday) + " and IP='127.0.0.1'"));
            Assert.Equal(3, Number("select count(*) from draribex_Count_IP where wid='" + tWid + "' and countDate=" + Day(tYesterday)));
            Assert.Equal("1/1/1", Figures("draribex_Count_SE", tWid, tYesterday, "SEKey='百度'"));
            Assert.Equal("1/1/1", Figures("draribex_Count_SE", tWid, tYesterday, "SEKey='谷歌'"));
            // One keyword row per engine: 你好 via Baidu and via Google.
            Assert.Equal(2, Number("select count(*) from draribex_Count_Keyword where wid='" + tWid + "' and keywords='你好'"));
            Assert.Equal("2/1/1", Figures("draribex_Count_Area", tWid, tYesterday, "country='本机地址' and areaType=1"));
            Assert.Equal("2/2/2", Figures("draribex_Count_Area", tWid, tYesterday, "country='局域网'"));
            Assert.Equal("2/2/2", Figures("draribex_Count_Browser a, draribex_WebBrowser_Browser b", tWid, tYesterday, "a.browser=b.pk and b.comment='Firefox'"));
            // zh-cn has 1001's two pages plus 1003, so 3 pages from 2 visitors; the 1024*768
            // screen below has the same three rows.
            Assert.Equal("3/2/2", Figures("draribex_Count_Lang a, draribex_WebBrowser_Lang b", tWid, tYesterday, "a.lang=b.pk and b.comment='zh-cn'"));
            Assert.Equal("1/1/1", Figures("draribex_Count_OS a, draribex_WebBrowser_OS b", tWid, tYesterday, "a.os=b.pk and b.comment='Linux'"));
            Assert.Equal("3/2/2", Figures("draribex_Count_Screen a, draribex_WebBrowser_Screen b", tWid, tYesterday, "a.screen=b.pk and b.comment='1024*768'"));
            Assert.Equal("2/1/1", Figures("draribex_Count_BrVer", tWid, tYesterday, "brver='6.0'"));
            // The empty urlFrom row is the typed address of 1002.
            Assert.Equal("1/1/1", Figures("draribex_Count_UrlFrom", tWid, tYesterday, "urlFrom=''"));
            // The https Baidu referrer is expected stored as its http host, with no path.
            Assert.Equal("1/1/1", Figures("draribex_Count_UrlFrom", tWid, tYesterday, "urlFrom='http://www.baidu.com'"));
            // The detail row keeps the full referrer, here 1001's own first page.
            Assert.Equal("1/1/1", Figures("draribex_Count_UrlFromDetail", tWid, tYesterday, "urlFrom='http://www.example.com/index.html'"));
            Assert.Equal("4/3/3", Figures("draribex_Count_UrlCome", tWid, tYesterday, "urlCome='http://www.example.com'"));
            // index.html was entered by 1001 (page 1) and 1002; news.html and about.html are other
            // rows.
            Assert.Equal("2/2/2", Figures("draribex_Count_UrlComeDetail", tWid, tYesterday, "urlCome='http://www.example.com/index.html'"));
        }

        [Fact]
        public void EachSiteIsRolledUpInTheHourWindowWhateverSiteCameFirst()
        {
            // Two sites rolled up one after the other, each with DealDate two days back, must both
            // end with DealDate yesterday; the first one must not use up the run for the second.
            string tFirst = AddSite("先汇总");
            string tSecond = AddSite("后汇总");
            SetDealDate(tFirst);
            SetDealDate(tSecond);
            AutoRun tRun = new AutoRun();
            tRun.DBAgent = theDatabase.Agent();
            tRun.CountTotalWid(0, 0, tFirst);
            tRun.CountTotalWid(0, 0, tSecond);
            foreach (string tWid in new[] { tFirst, tSecond })
            {
                Assert.Equal(DateTime.Now.AddDays(-1).Date, Convert.ToDateTime(theDatabase.Scalar("select DealDate from draribex_Count_Site where wid='" + tWid + "'")).Date);
            }
        }

        /// <summary>
        /// A site whose visits were rolled up as yesterday's, with one more visit counted today.
        /// </summary>
        private string ReportSite()
        {
            // Built once and kept in the static field, so the second test to run reuses the site
            // instead of adding another.
            if (theReportWid == null)
            {
                string tWid = AddSite("报表站点");
                RecordVisits(tWid);
                MoveToYesterday(tWid);
                CountTotal tTotal = new CountTotal();
                tTotal.DBAgent = theDatabase.Agent();
                // Rolls up yesterday for this site alone, the same work the roll-up test does for
                // all sites.
                tTotal.EveryDayDeal(tWid);
                Report("pagein", tWid, "2001", "IE^7.0^zh-cn^Windows XP^1024*768^http://www.example.com/index.html", "1", "1", "127.0.0.1");
                AutoRun tRun = new AutoRun();
                tRun.DBAgent = theDatabase.Agent();
                // Today's single visit is counted so the day list has both a 4 and a 1 page-view
                // day.
                tRun.CountPageWid(DateTime.Now, tWid);
                theReportWid = tWid;
            }
            return theReportWid;
        }

        [Fact]
        public void ReportsGiveTheRecordedFigures()
        {
            string tWid = ReportSite();
            DBAgent tAgent = theDatabase.Agent();
            DateTime tDay = DateTime.Now.AddDays(-1);

            CountArea tChina = new CountArea();
            tChina.DBAgent = tAgent;
            // The China and country area lists are loaded apart, and getDateXML merges them into
            // one report.
            tChina.loadAllCNDate(tDay, tWid);
            CountArea tArea = new CountArea();
            tArea.DBAgent = tAgent;
            tArea.loadAllCountryDate(tDay, tWid);
            string tXml = tArea.getDateXML(tChina);
            Assert.Equal("4/3/3", Figures(tXml, "合计"));
            Assert.Equal("2/1/1", Figures(tXml, "本机地址"));
            Assert.Equal("2/2/2", Figures(tXml, "局域网"));

            CountBrowser tBrowser = new CountBrowser();
            tBrowser.DBAgent = tAgent;
            tBrowser.loadDate(tDay, tWid);
            tXml = tBrowser.getDateXML();
            Assert.Equal("4/3/3", Figures(tXml, "合计"));
            Assert.Equal("2/1/1", Figures(tXml, "IE"));
            Assert.Equal("2/2/2", Figures(tXml, "Firefox"));

            CountBrVer tBrVer = new CountBrVer();
            tBrVer.DBAgent = tAgent;
            tBrVer.loadDate(tDay, tWid);
            tXml = tBrVer.getDateXML();
            // Version rows are labelled with browser and version, e.g. "IE 6.0" from 1001's two
            // pages.
            Assert.Equal("2/1/1", Figures(tXml, "IE 6.0"));
            Assert.Equal("1/1/1", Figures(tXml, "Firefox 3.5"));

            CountLang tLang = new CountLang();
            tLang.DBAgent = tAgent;
            tLang.loadDate(tDay, tWid);
            tXml = tLang.getDateXML();
            Assert.Equal("3/2/2", Figures(tXml, "zh-cn"));
            Assert.Equal("1/1/1", Figures(tXml, "en-us"));

            CountOS tOS = new CountOS();
            tOS.DBAgent = tAgent;
            tOS.loadDate(tDay, tWid);
            Assert.Equal("3/2/2", Figures(tOS.getDateXML(), "Windows XP"));

            CountScreen tScreen = new CountScreen();
            tScreen.DBAgent = tAgent;
            tScreen.loadDate(tDay, tWid);
            Assert.Equal("1/1/1", Figures(tScreen.getDateXML(), "1280*1024"));

            CountUrlFrom tFrom = new CountUrlFrom();
            tFrom.DBAgent = tAgent;
            tFrom.loadDate(tDay, tWid);
            tXml = tFrom.getDateXML();
            // A referrer's first visit of the day counts one visitor and one IP.
            Assert.Equal("4/4/4", Figures(tXml, "合计"));
            Assert.Equal("1/1/1", Figures(tXml, "直接输入"));
            Assert.Equal("1/1/1", Figures(tXml, "http://www.google.com"));

            CountUrlFromDetail tFromDetail = new CountUrlFromDetail();
            tFromDetail.DBAgent = tAgent;
            tFromDetail.loadDate(tDay, tWid);
            // The detail report keeps the referrer exactly as received, still percent-encoded.
            Assert.Equal("1/1/1", Figures(tFromDetail.getDateXML(), "https://www.baidu.com/s?wd=%C4%E3%BA%C3"));

            CountUrlComeDetail tCome = new CountUrlComeDetail();
            tCome.DBAgent = tAgent;
            tCome.loadDate(tDay, tWid);
            Assert.Equal("2/2/2", Figures(tCome.getDateXML(), "http://www.example.com/index.html"));

            CountSE tSE = new CountSE();
            tSE.DBAgent = tAgent;
            tSE.loadDate(tDay, tWid);
            tXml = tSE.getDateXML();
            // Only the two search visits count here, one per engine.
            Assert.Equal("2/2/2", Figures(tXml, "合计"));
            Assert.Equal("1/1/1", Figures(tXml, "百度"));

            CountKeyword tKeyword = new CountKeyword();
            tKeyword.DBAgent = tAgent;
            tKeyword.loadKeywords(tDay, tWid);
            tXml = tKeyword.getAllDateXML(tDay, tWid);
            DataSet tKeywords = new DataSet();
            tKeywords.ReadXml(XmlReader.Create(new StringReader(tXml)));
            // Row 0 is taken to be the heading or total row, so the keyword is read from row 1: 2
            // in all, 1 from Google, 1 from Baidu, none from others.
            DataRow tRow = tKeywords.Tables[0].Rows[1];
            Assert.Equal("你好 2 1 1 0 0", tRow["field"] + " " + tRow["total"] + " " + tRow["gg"] + " " + tRow["baidu"] + " " + tRow["yahoo"] + " " + tRow["other"]);
            // Naming one engine narrows the keyword list to it, and the search URL comes back
            // whole inside CDATA.
            tKeyword.loadOneKeywords(tDay, tWid, "谷歌");
            Assert.Contains("<field>你好</field><SEUrl><![CDATA[http://www.google.com/search?q=%E4%BD%A0%E5%A5%BD&ie=utf-8]]></SEUrl>", tKeyword.getOneDateXML(tDay, tWid, "谷歌"));

            CountIPSQLCommand tIPs = new CountIPSQLCommand();
            tIPs.DBAgent = tAgent;
            CountIP tIP = new CountIP();
            tIP.DBAgent = tAgent;
            tIP.loadDate(tDay, tWid);
            tXml = tIP.getDateXML("PV", tIPs.gettotalPVUV(tDay, tWid, "PV"));
            DataSet tIPData = new DataSet();
            tIPData.ReadXml(XmlReader.Create(new StringReader(tXml)));
            Assert.Equal("合计 4|127.0.0.1 2 50%", tIPData.Tables[0].Rows[0]["field"] + " " + tIPData.Tables[0].Rows[0]["V"] + "|"
                + tIPData.Tables[0].Rows[1]["field"] + " " + tIPData.Tables[0].Rows[1]["V"] + " " + tIPData.Tables[0].Rows[1]["per"]);

            CountDate tDate = new CountDate();
            tDate.DBAgent = tAgent;
            tDate.loadCountDateAll(tDay, tWid);
            Assert.Equal("4/3/3", Figures(tDate.getTimeXML(), "合计"));

            CountMonth tMonth = new CountMonth();
            tMonth.DBAgent = tAgent;
            tMonth.loadDate(tDay, tWid);
            // Unit holds the month read by loadDate; its figures are the 4/3/3 of yesterday.
            Assert.Equal("4 3 3", tMonth.Unit.PV + " " + tMonth.Unit.UV + " " + tMonth.Unit.IP);
        }

        [Fact]
        public void ChartsAreBuiltFromTheReportsWithEveryDayOnce()
        {
            string tWid = ReportSite();
            DBAgent tAgent = theDatabase.Agent();
            DateTime tDay = DateTime.Now.AddDays(-1);

            CountDate tDates = new CountDate();
            tDates.DBAgent = tAgent;
            // Loads the last 30 days, but only days with a row become categories: yesterday (4)
            // and today (1), each once.
            tDates.load30Date(tWid);
            string tChart = new CountDateChart().Creat30DateChart(tDates);
            // Dates use the current culture's short form "d", the same one the chart writes.
            Assert.Contains("<categories><category name='" + tDay.ToString("d") + "' /><category name='" + DateTime.Now.ToString("d") + "' /></categories>"
                + "<dataset seriesName='页面浏览量(PV)'><set value='4' /><set value='1' /></dataset>", tChart);

            CountBrowser tBrowser = new CountBrowser();
            tBrowser.DBAgent = tAgent;
            tBrowser.loadDate(tDay, tWid);
            tChart = new CountClientChart().CreatSEChart(tBrowser.getDateXML(), "browser");
            // The pie label and PV value come from the browser report rows.
            Assert.Contains("<set label='IE'  value='2' />", tChart);
            Assert.Contains("<set label='Firefox'  value='2' />", tChart);

            CountKeyword tKeyword = new CountKeyword();
            tKeyword.DBAgent = tAgent;
            tKeyword.loadKeywords(tDay, tWid);
            Assert.Contains("<set label='你好'  value='2' />", new CountKeywordChart().CreatAllChart(tKeyword.getAllDateXML(tDay, tWid)));

            CountSE tSE = new CountSE();
            tSE.DBAgent = tAgent;
            // Today has no search visit, so the engine chart is expected to show a single
            // placeholder slice 无数据 with value 1.
            tSE.loadDate(DateTime.Now, tWid);
            Assert.Contains("<set label='无数据' value='1'/>", new CountSEChart().CreatSEChart(tSE.getDateXML()));
        }

        [Fact]
        public void APieShowsNineSlicesAndTheRestOfTheTotalAsOther()
        {
            // A total row of 100 page views and eleven browsers: B1–B9 with 10 each and B10–B11
            // with 5 each.
            string tXml = "<CountBrowser><data field='合计' PV='100' PVper='100%' UV='100' UVper='100%' IP='100' IPper='100%'/>";
            for (int i = 1; i <= 11; i++)
            {
                tXml += "<data field='B" + i + "' PV='" + (i <= 9 ? 10 : 5) + "' PVper='' UV='1' UVper='' IP='1' IPper=''/>";
            }
            tXml += "</CountBrowser>";
            // All four pie builders take the same report layout and must cut it the same way.
            foreach (string tChart in new[] { new CountClientChart().CreatSEChart(tXml, "browser"), new UrlFromDetailChart().CreatSEChart(tXml),
                new UrlFromChart().CreatSEChart(tXml), new CountAreaChart().CreatSEChart(tXml) })
            {
                Assert.Contains("<set label='B9'  value='10' />", tChart);
                // Nine slices take 90 of 100, so 其它 is 100 − 90 = 10, drawn pulled out; B10 and
                // B11 get no slice of their own.
                Assert.Contains("<set label='其它'  value='10' isSliced='1'/>", tChart);
                Assert.DoesNotContain("B10", tChart);
            }
        }
    }
}
