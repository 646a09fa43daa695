/*
 * Drives the free sub-domain pages of an installed site through Browser. Signed-in users fill in
 * the RegDomain form, and the admin account acts through Deal.aspx links; the tests then check
 * pages, mail and the draribex_FreeDomain tables. A target under an address added by Whitelist
 * opens at once (DomainStat 1), while any other target waits for review (0). Admin actions lead to
 * 2 (approved by hand), 3 (locked) or 4 (rejected). Visit sends a raw request with a sub-domain
 * Host header, so the forwarding answer itself can be checked.
 */
using System;
using System.Net;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>The free sub-domain pages, served, on an installed site.</summary>
    [Collection("site")]
    public class FreeDomainSiteTests
    {
        /// <summary>
        /// The site is shared by every class in the "site" collection, so each test uses its own
        /// user names and j-numbered domain names.
        /// </summary>
        private readonly WebSite theSite;

        public FreeDomainSiteTests(InstalledSite nSite)
        {
            theSite = nSite;
        }

        /// <summary>A new user, signed in.</summary>
        private Browser User(string nName)
        {
            // The password is derived from the name so a later sign-in needs nothing else.
            theSite.NewUser(nName, "pw-" + nName, nName + "@example.com");
            Browser tBrowser = new Browser(theSite);
            tBrowser.LogIn(nName, "pw-" + nName);
            return tBrowser;
        }

        private Browser Admin()
        {
            Browser tBrowser = new Browser(theSite);
            tBrowser.LogIn("admin", TestDatabase.AdminPassword);
            return tBrowser;
        }

        /// <summary>The domain form of RegDomain.aspx (nQuery "?t=m&amp;DomainName=x" edits), filled in and sent.</summary>
        private string Register(Browser nBrowser, string nName, string nToUrl, string nSiteType = "2", string nIsPublic = "True", string nQuery = "")
        {
            // The page must be fetched first so the post carries its form state and the captcha
            // issued for it.
            nBrowser.Get("/CMSWeb/FreeDomain/RegDomain.aspx" + nQuery);
            // Site type "2" and public "True" are the defaults; nQuery opens the edit form of an
            // existing domain instead of a blank one.
            return nBrowser.Post("ButtonSave", "TBDomainName", nName, "TBDomainTitle", nName + "的网站", "TBDomainNotes", "关于" + nName,
                "TBDomainToUrl", nToUrl, "DropDownListSiteType", nSiteType, "DropDownListIsPublic", nIsPublic, "TBValidateCode", nBrowser.Captcha());
        }

        private void Whitelist(string nUrl)
        {
            // UrlType '1' marks an address whose targets skip review; a target that starts with it
            // opens at once.
            theSite.Scalar("insert into draribex_FreeDomain_FreeAuditsUrl (FreeAuditsUrlName, UrlType, UrlNotes) values ('" + nUrl + "', '1', '免审核')");
        }

        private object Domain(string nColumn, string nName)
        {
            // Returns null when no domain has that name, which tests use to check absence.
            return theSite.Scalar("select " + nColumn + " from draribex_FreeDomain_Domain where DomainName='" + nName + "'");
        }

        [Fact]
        public void VisitorsSeeTheTotalsTheListsAndThePublicDomainsCards()
        {
            Whitelist("http://j18.example/");
            Browser tUser = User("fd_lucy");
            Register(tUser, "j18pub", "http://j18.example/pub");
            Register(tUser, "j18priv", "http://j18.example/priv", "2", "False");
            Register(tUser, "j18wait", "http://wait18.example/");

            Browser tBrowser = new Browser(theSite);
            tBrowser.Get("/");
            // The home page total must match the count and the sum of DomainAccess read straight
            // from the table.
            Assert.Contains("已注册免费域名 " + theSite.Scalar("select count(*) from draribex_FreeDomain_Domain") + " 个，总访问量 "
                + theSite.Scalar("select sum(DomainAccess) from draribex_FreeDomain_Domain") + " 次", tBrowser.Html);

            tBrowser.Get("/CMSWeb/FreeDomain/Mark.aspx");
            Assert.Contains("免费域名分类-garvitia", tBrowser.Html);
            // The title has no category prefix on the main list; a category page, checked below,
            // puts its name before the '|'.
            Assert.DoesNotContain("|免费域名分类", tBrowser.Html);
            Assert.Contains("<a href=/FreeDomain_j18pub.html", tBrowser.Html);
            // Non-public (j18priv) and unreviewed (j18wait) domains must not be listed.
            Assert.DoesNotContain("j18priv", tBrowser.Html);
            Assert.DoesNotContain("j18wait", tBrowser.Html);
            Assert.Contains("href=/FreeDomainMark_2.html>个人主页</a>", tBrowser.Html);
            // j18pub was registered with site type 2, so it shows on category page 2 only and not
            // on 3.
            Assert.Contains("j18pub.freesite.example", tBrowser.Get("/FreeDomainMark_2.html"));
            Assert.Contains("个人主页|免费域名分类", tBrowser.Html);
            Assert.DoesNotContain("j18pub.freesite.example", tBrowser.Get("/FreeDomainMark_3.html"));

            tBrowser.Get("/FreeDomain_j18pub.html");
            Assert.Contains("j18pub的网站-j18pub.freedomain.example-个人主页-garvitia", tBrowser.Html);
            Assert.Contains("关于j18pub", tBrowser.Html);
            foreach (string tName in new[] { "j18priv", "nosuch" })
            {
                tBrowser.Get("/FreeDomain_" + tName + ".html");
                // A private domain and an unknown name both redirect to the same message page.
                Assert.Equal(new[] { "/CMSAdmin/message.aspx?m=找不到免费域名&t=b" }, tBrowser.Redirects);
                Assert.Contains("找不到免费域名", tBrowser.Html);
            }

            Assert.Contains("免费二级域名-garvitia", tBrowser.Get("/CMSWeb/FreeDomain/"));
            Assert.Contains("注册免费域名-garvitia", tBrowser.Get("/CMSWeb/FreeDomain/Reg.aspx"));
            Assert.Contains("免费域名帮助-garvitia", tBrowser.Get("/CMSWeb/FreeDomain/Help.aspx"));
            Assert.Contains("免费域名下载-garvitia", tBrowser.Get("/CMSWeb/FreeDomain/FreeDomainDown.aspx"));
        }

        [Fact]
        public void ASignedInUserRegistersAndEditsASubDomainWithinTheRules()
        {
            Browser tBrowser = new Browser(theSite);
            tBrowser.Get("/CMSWeb/FreeDomain/RegDomain.aspx");
            // An anonymous visitor is sent to the login page.
            Assert.Equal(new[] { "/CMSAdmin/User/Login.aspx" }, tBrowser.Redirects);

            Whitelist("http://j19.example/");
            tBrowser = User("fd_nick");
            Register(tBrowser, "j19open", "http://j19.example/a?b=1");
            Assert.Contains("RegResult.aspx?DomainStat=1&", tBrowser.Url);
            // The target matches the whitelisted address, so the domain opens at once with status
            // 1 and a mail saying so.
            Assert.Contains("域名 j19open.freesite.example 已经开通，转向 http://j19.example/a?b=1。", tBrowser.Html);
            Assert.Contains("免费域名j19open已注册，转向http://j19.example/a?b=1，状态：自动审核开通", theSite.Mail.Receive("fd_nick@example.com"));
            Register(tBrowser, "j19wait", "http://wait19.example/");
            Assert.Contains("等待管理员审核", tBrowser.Html);
            Assert.Contains("免费域名j19wait已注册，转向http://wait19.example/，状态：未审核", theSite.Mail.Receive("fd_nick@example.com"));

            tBrowser.Get("/CMSWeb/FreeDomain/RegDomain.aspx");
            // A wrong captcha must stop the save before any other check.
            tBrowser.Post("ButtonSave", "TBDomainName", "j19x", "TBDomainTitle", "x", "TBDomainToUrl", "http://x19.example/", "TBValidateCode", "wrong");
            Assert.Contains("验证码输入错误，请重新输入！", tBrowser.Html);
            // A name already taken and a target already used are each refused.
            Assert.Contains("‘j19open’ 已经被申请了", Register(tBrowser, "j19open", "http://other19.example/"));
            Assert.Contains("转发地址‘http://wait19.example/’ 已经被申请了", Register(tBrowser, "j19other", "http://wait19.example/"));
            Browser tAdmin = Admin();
            tAdmin.Get("/CMSMaster/FreeDomain/Deal.aspx?dealType=DomainName&DomainName=j19bad");
            tAdmin.Get("/CMSMaster/FreeDomain/Deal.aspx?dealType=DomainToUrlDeal&DomainToUrlDeal=http://bad19.example/");
            // The blacklist check ignores case: J19Bad is refused after the admin listed j19bad.
            Assert.Contains("‘J19Bad’ 已经被占用", Register(tBrowser, "J19Bad", "http://ok19.example/"));
            Assert.Contains("‘http://bad19.example/’ 不能使用", Register(tBrowser, "j19ok", "http://bad19.example/"));
            // A refused registration stores nothing.
            Assert.Null(Domain("DomainName", "j19ok"));

            tBrowser.Get("/CMSWeb/FreeDomain/RegDomain.aspx?t=m&DomainName=j19wait");
            Assert.Contains("value=\"j19wait的网站\"", tBrowser.Html);
            // Editing j19wait to a whitelisted target with site type 3 reopens it automatically:
            // status 1, type 3.
            Register(tBrowser, "j19wait", "http://j19.example/wait", "3", "True", "?t=m&DomainName=j19wait");
            Assert.Contains("已经开通", tBrowser.Html);
            Assert.Equal(3, Domain("SiteTypeKey", "j19wait"));
            Assert.Equal(1, Domain("DomainStat", "j19wait"));

            // Once locked by the admin, the owner's edit form is refused.
            tAdmin.Get("/CMSMaster/FreeDomain/Deal.aspx?dealType=Lock&FreeDomainKey=" + Domain("FreeDomainKey", "j19open"));
            tBrowser.Get("/CMSWeb/FreeDomain/RegDomain.aspx?t=m&DomainName=j19open");
            Assert.Contains("域名被锁定，不能修改", tBrowser.Html);
        }

        [Fact]
        public void AUserListsCountsAndDeletesOnlyTheirOwnDomains()
        {
            Whitelist("http://j20.example/");
            Browser tBrowser = User("fd_olga");
            Register(tBrowser, "j20a", "http://j20.example/a");
            Register(tBrowser, "j20b", "http://b20.example/");
            Browser tOther = User("fd_paul");
            Register(tOther, "j20paul", "http://paul20.example/");
            // Two daily counts (4 and 6) and a total of 10 for j20a, put in by hand for the counts
            // page.
            theSite.Scalar("insert into draribex_FreeDomain_DomainCount (FreeDomainKey, CountDate, Counts) values (" + Domain("FreeDomainKey", "j20a") + ", '2020-05-01', 4), ("
                + Domain("FreeDomainKey", "j20a") + ", '2020-05-02', 6); update draribex_FreeDomain_Domain set DomainAccess=10 where DomainName='j20a'");

            tBrowser.Get("/CMSAdmin/FreeDomain/");
            Assert.Contains("<td>j20a.freesite.example</td><td>自动审核开通</td>", tBrowser.Html);
            Assert.Contains("<td>j20b.freesite.example</td><td>未审核</td>", tBrowser.Html);
            Assert.DoesNotContain("j20paul", tBrowser.Html);

            tBrowser.Get("/CMSAdmin/FreeDomain/Counts.aspx?DomainName=j20a");
            Assert.Contains("j20a.freedomain.example", tBrowser.Html);
            // The counts page lists the newer day first.
            Assert.Matches("2020/5/2</td><td>6</td>\\s*</tr><tr>\\s*<td>2020/5/1</td><td>4</td>", tBrowser.Html);

            foreach (string tPage in new[] { "/CMSAdmin/FreeDomain/Counts.aspx", "/CMSAdmin/FreeDomain/DeleteDomain.aspx", "/CMSWeb/FreeDomain/RegDomain.aspx?t=m&" })
            {
                // Count, delete and edit pages all take DomainName; RegDomain's edit path already
                // has "?t=m&", so only "DomainName=" is added.
                tOther.Get(tPage + (tPage.EndsWith("&") ? "" : "?") + "DomainName=j20a");
                Assert.Contains("找不到免费域名", tOther.Html);
            }
            // The other user's delete attempt must leave the domain in place.
            Assert.NotNull(Domain("DomainName", "j20a"));

            tBrowser.Get("/CMSAdmin/FreeDomain/DeleteDomain.aspx?DomainName=j20b");
            Assert.Contains("window.alert('删除成功！')", tBrowser.Html);
            Assert.Null(Domain("DomainName", "j20b"));
            Assert.DoesNotContain("j20b", tBrowser.Get("/CMSAdmin/FreeDomain/"));
        }

        [Fact]
        public void TheSuperAdminReviewsLocksDeletesBlacklistsAndEditsDomains()
        {
            Browser tUser = User("fd_quin");
            foreach (string tName in new[] { "j21a", "j21b", "j21c" })
            {
                Register(tUser, tName, "http://" + tName + ".example/");
                // Each registration mails the owner; the mail is taken so later Receive calls get
                // the review mails.
                theSite.Mail.Receive("fd_quin@example.com");
            }
            tUser.Get("/CMSMaster/FreeDomain/");
            // A normal user is sent back to the home page from the admin area.
            Assert.Equal(new[] { "/" }, tUser.Redirects);

            Browser tBrowser = Admin();
            tBrowser.Get("/CMSMaster/FreeDomain/");
            // Status "-1" with the name j21a finds exactly one domain; status "0" with no name
            // lists the unreviewed ones with their owner.
            tBrowser.Post("ButtonSelect", "TBDomainName", "j21a", "DropDownListDomainStat", "-1");
            Assert.Contains(">1</span> 个域名", tBrowser.Html);
            tBrowser.Post("ButtonSelect", "TBDomainName", "", "DropDownListDomainStat", "0");
            Assert.Contains("j21b", tBrowser.Html);
            Assert.Contains("fd_quin", tBrowser.Html);
            string tKey = Domain("FreeDomainKey", "j21a").ToString();
            Assert.Contains("<a href='Deal.aspx?FreeDomainKey=" + tKey + "&dealType=Audit'>【通过审核】</a>", tBrowser.Html);

            // Audit sets status 2 and mails the owner; AuditNO below sets 4.
            Assert.Contains("window.alert('审核处理完毕！')", tBrowser.Get("/CMSMaster/FreeDomain/Deal.aspx?FreeDomainKey=" + tKey + "&dealType=Audit"));
            Assert.Equal(2, Domain("DomainStat", "j21a"));
            Assert.Contains("免费域名j21a的状态：手工审核开通", theSite.Mail.Receive("fd_quin@example.com"));
            tBrowser.Get("/CMSMaster/FreeDomain/Deal.aspx?FreeDomainKey=" + Domain("FreeDomainKey", "j21b") + "&dealType=AuditNO");
            Assert.Equal(4, Domain("DomainStat", "j21b"));
            Assert.Contains("免费域名j21b的状态：未通过审核", theSite.Mail.Receive("fd_quin@example.com"));
            Assert.Contains("window.alert('锁定完毕！')", tBrowser.Get("/CMSMaster/FreeDomain/Deal.aspx?dealType=Lock&FreeDomainKey=" + Domain("FreeDomainKey", "j21c")));
            Assert.Equal(3, Domain("DomainStat", "j21c"));
            // Del removes the row itself.
            Assert.Contains("window.alert('删除完毕！')", tBrowser.Get("/CMSMaster/FreeDomain/Deal.aspx?dealType=Del&FreeDomainKey=" + Domain("FreeDomainKey", "j21c")));
            Assert.Null(Domain("DomainName", "j21c"));

            Assert.Contains("域名前缀已经加入到黑名单！", tBrowser.Get("/CMSMaster/FreeDomain/Deal.aspx?dealType=DomainName&DomainName=J21Spam"));
            // The prefix blacklist ignores case: J21Spam is stored, and j21spam is then refused as
            // already present.
            Assert.Contains("域名前缀已经在黑名单中，不能再加入！", tBrowser.Get("/CMSMaster/FreeDomain/Deal.aspx?dealType=DomainName&DomainName=j21spam"));
            Assert.Contains("转发域名已经加入到黑名单！", tBrowser.Get("/CMSMaster/FreeDomain/Deal.aspx?dealType=DomainToUrlDeal&DomainToUrlDeal=http://spam21.example/"));
            // Forwarding addresses are stored with LawlessKeyWordType 2, prefixes with 1.
            Assert.Equal(2, theSite.Scalar("select LawlessKeyWordType from draribex_FreeDomain_LawlessKeyword where LawlessKeyWordName='http://spam21.example/'"));

            tBrowser.Get("/CMSMaster/FreeDomain/ModifyFreeDomain.aspx?UserID=" + Domain("UserID", "j21a") + "&DomainName=j21a");
            // Only the title is changed; the rest of the form keeps its loaded values, and a
            // captcha is still required.
            tBrowser.Post("ButtonSave", "TBDomainTitle", "改过的标题", "TBValidateCode", tBrowser.Captcha());
            Assert.Contains("RegResult.aspx", tBrowser.Url);
            Assert.Equal("改过的标题", Domain("DomainTitle", "j21a"));
        }

        /// <summary>A visit to nName.freesite.example/about.html: the answer's status and where it sends the visitor.</summary>
        private string Visit(string nName)
        {
            // The request goes to the site's own address, but the Host header names the sub-domain
            // so the site treats it as a visit there.
            HttpWebRequest tRequest = (HttpWebRequest)WebRequest.Create(theSite.Url + "/about.html");
            tRequest.Host = nName + ".freesite.example";
            // Redirects are not followed, so the 302 and its Location can be read.
            tRequest.AllowAutoRedirect = false;
            using (HttpWebResponse tResponse = (HttpWebResponse)tRequest.GetResponse())
            {
                return (int)tResponse.StatusCode + " " + Browser.Location(tResponse);
            }
        }

        [Fact]
        public void AVisitToAnOpenSubDomainIsForwardedToItsTargetAndCounted()
        {
            Whitelist("http://j23.example/");
            Browser tUser = User("fd_sam");
            Register(tUser, "j23open", "http://j23.example/home?a=1");
            Register(tUser, "j23wait", "http://wait23.example/");

            // The host is matched without regard to case, and the target keeps its query string.
            Assert.Equal("302 http://j23.example/home?a=1", Visit("J23Open"));
            Assert.Equal(1, Domain("DomainAccess", "j23open"));
            Assert.Equal(1, theSite.Scalar("select Counts from draribex_FreeDomain_DomainCount where CountDate=curdate() and FreeDomainKey=" + Domain("FreeDomainKey", "j23open")));
            // The owner's counts page shows today's date with one visit.
            Assert.Contains(DateTime.Now.ToString("yyyy/M/d") + "</td><td>1</td>", tUser.Get("/CMSAdmin/FreeDomain/Counts.aspx?DomainName=j23open"));

            string tNotFound = Visit("j23wait");
            // An unreviewed domain is redirected to the message page instead of its target and
            // gets no count.
            Assert.StartsWith("302 " + theSite.Url + "/CMSAdmin/message.aspx?m=", tNotFound);
            Browser tVisitor = new Browser(theSite);
            // Substring(4) drops the "302 " prefix, leaving the message URL.
            Assert.Equal(200, tVisitor.Status(tNotFound.Substring(4)));
            Assert.Contains("找不到免费域名", tVisitor.Get(tNotFound.Substring(4)));
            Assert.Equal(0, Domain("DomainAccess", "j23wait"));
            Assert.Equal(0L, Convert.ToInt64(theSite.Scalar("select count(*) from draribex_FreeDomain_DomainCount where FreeDomainKey=" + Domain("FreeDomainKey", "j23wait"))));
        }

        [Fact]
        public void TheSuperAdminSeesTheDailyTotalsEachDomainsCountsAndBothLists()
        {
            Whitelist("http://j22.example/");
            Browser tUser = User("fd_rosa");
            Register(tUser, "j22a", "http://j22.example/a");
            Register(tUser, "j22b", "http://j22.example/b");
            // j22b has two rows for one day, 8 and another 1 the next day, and j22a has 5 on the
            // same day as j22b's 8.
            theSite.Scalar("insert into draribex_FreeDomain_DomainCount (FreeDomainKey, CountDate, Counts) values (" + Domain("FreeDomainKey", "j22a") + ", '2001-02-03', 5), ("
                + Domain("FreeDomainKey", "j22b") + ", '2001-02-03', 8), (" + Domain("FreeDomainKey", "j22b") + ", '2001-02-04', 1)");

            Browser tBrowser = Admin();
            tBrowser.Get("/CMSMaster/FreeDomain/DayCount.aspx");
            // The daily totals add all domains per day, newest first: 5 + 8 = 13.
            Assert.Contains("<tr><td>2001/2/4</td><td>1</td></tr><tr><td>2001/2/3</td><td>13</td></tr>", tBrowser.Html);
            tBrowser.Get("/CMSMaster/FreeDomain/Counts.aspx?DomainName=j22b");
            Assert.Contains("j22b.freedomain.example", tBrowser.Html);
            Assert.Matches("2001/2/4</td><td>1</td>\\s*</tr><tr>\\s*<td>2001/2/3</td><td>8</td>", tBrowser.Html);

            Assert.Contains("<td>http://j22.example/</td><td>1</td><td>免审核</td>", tBrowser.Get("/CMSMaster/FreeDomain/FreeAuditsUrlList.aspx"));
            tBrowser.Get("/CMSMaster/FreeDomain/Deal.aspx?dealType=DomainName&DomainName=j22spam");
            // A prefix added through Deal.aspx appears in the list with type 1.
            Assert.Contains("<td>j22spam</td><td>1</td>", tBrowser.Get("/CMSMaster/FreeDomain/LawlessKeywordList.aspx"));
        }
    }
}
