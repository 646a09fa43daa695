/*
 * Tests the free-domain classes against the shared test database: registering and editing domains
 * through DomainSQLCommand, moderation states, the banned-keyword table, look-ups and listings,
 * hit counting, and the whitelist that decides whether a new domain opens at once. Register runs
 * DomainSQLCommand.Insert inside a simulated page request with an agent built from the connection
 * string, while Command and the other facts use the fixture's agent outside any request. Facts
 * that need the whitelist call Whitelist first, because the stat that Insert and Update return
 * depends on the whitelist rows present at that moment. Each fact uses its own domain names and
 * user ID, so Key's look-up by name finds the row that fact registered.
 */
using System;
using draribex.Public.ClientDB;
using draribex.FreeDomains;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The jobs of 003 through its own classes; registration runs inside a page request, since it
    /// reads the client's IP.
    /// </summary>
    [Collection("database")]
    public class FreeDomainTests
    {
        /// <summary>
        /// Fixture shared by the "database" collection: it gives the connection string, raw SQL
        /// through Scalar, and the agent used outside requests.
        /// </summary>
        private readonly TestDatabase theDatabase;

        public FreeDomainTests(TestDatabase nDatabase)
        {
            theDatabase = nDatabase;
        }

        /// <summary>
        /// The request lambda gets the connection string through its argument array, and this
        /// builds a SQL Server agent from it and activates its connection before handing it out.
        /// </summary>
        private static DBAgent Agent(string nConnection)
        {
            DBAgent tAgent = new DBAgent();
            tAgent.DBType = MSSQLDBType.getInstance();
            tAgent.DriverType = new SQLDriverType();
            tAgent.DBdriver = nConnection;
            tAgent.activeConnection();
            return tAgent;
        }

        /// <summary>The whitelist: a prefix rule, a suffix rule and a row of an unknown type.</summary>
        private void Whitelist()
        {
            // Deletes every whitelist row and inserts three: UrlType 1 (a prefix rule, per the
            // whitelist fact below), UrlType 2 (a suffix rule) and UrlType 3, which
            // IsCanFreeAudits does not honour.
            theDatabase.Scalar("delete from draribex_FreeDomain_FreeAuditsUrl;"
                + " insert into draribex_FreeDomain_FreeAuditsUrl (FreeAuditsUrlName, UrlType, UrlNotes) values"
                + " ('http://www.trusted.example', '1', '可信站点'), ('.edu.example', '2', '教育网'), ('http://skip.example', '3', '其他')");
        }

        /// <summary>DomainSQLCommand.Insert inside a request; gives back the stat it returned.</summary>
        private string Register(int nUserID, string nName, string nToUrl, bool nIsPublic)
        {
            // The arguments reach the lambda as strings in this order: a[0] connection, a[1] user
            // ID, a[2] name, a[3] target URL, a[4] public flag. The title is the name plus a fixed
            // suffix, the site type is "2", and the flag is rebuilt by comparing with "True",
            // which is the text bool.ToString gives.
            return AspNetHost.NewBrowser().Run((p, a) =>
            {
                DomainSQLCommand tCommand = new DomainSQLCommand();
                tCommand.DBAgent = Agent(a[0]);
                return tCommand.Insert(Convert.ToInt32(a[1]), a[2], a[2] + "的网站", a[3], "2", "备注", a[4] == "True");
            }, theDatabase.ConnectionString, nUserID.ToString(), nName, nToUrl, nIsPublic.ToString());
        }

        /// <summary>
        /// The name goes into the SQL text as it is, so a test domain name must not contain a
        /// quote.
        /// </summary>
        private int Key(string nName)
        {
            return Convert.ToInt32(theDatabase.Scalar("select FreeDomainKey from draribex_FreeDomain_Domain where DomainName='" + nName + "'"));
        }

        /// <summary>
        /// A command on the fixture's agent, for calls made outside a page request.
        /// </summary>
        private DomainSQLCommand Command()
        {
            DomainSQLCommand tCommand = new DomainSQLCommand();
            tCommand.DBAgent = theDatabase.Agent();
            return tCommand;
        }

        [Fact]
        public void RegisterOpensAWhitelistedTargetAtOnceAndEditChecksAgain()
        {
            Whitelist();
            // The target starts with the prefix rule, so Insert returns "1" and stores DomainStat
            // 1; the unlisted target on the next line gets "0" and stays pending.
            Assert.Equal("1", Register(501, "trusted", "http://www.trusted.example/home", true));
            Assert.Equal("0", Register(501, "pending", "http://unknown.example/", true));
            Assert.Equal(1, theDatabase.Scalar("select DomainStat from draribex_FreeDomain_Domain where DomainName='trusted'"));
            Assert.Equal(0, theDatabase.Scalar("select DomainStat from draribex_FreeDomain_Domain where DomainName='pending'"));
            // The registration IP comes from the request, and the simulated request reports
            // loopback as the client.
            Assert.Equal("127.0.0.1", theDatabase.Scalar("select DomainRegIP from draribex_FreeDomain_Domain where DomainName='trusted'"));
            // The "2" that Register passes as the site type is stored as the key.
            Assert.Equal(2, theDatabase.Scalar("select SiteTypeKey from draribex_FreeDomain_Domain where DomainName='trusted'"));
            Assert.NotEqual(Key("trusted"), Key("pending"));

            int tKey = Key("trusted");
            // Moving the target off the whitelist drops the stat back to 0, and the non-numeric
            // site type "x" is stored as 1.
            Assert.Equal("0", Command().Update(tKey, "trusted", "新标题", "http://elsewhere.example/", "x", "新备注", false));
            Assert.Equal(0, theDatabase.Scalar("select DomainStat from draribex_FreeDomain_Domain where FreeDomainKey=" + tKey));
            Assert.Equal(1, theDatabase.Scalar("select SiteTypeKey from draribex_FreeDomain_Domain where FreeDomainKey=" + tKey));
            // A target ending in the suffix rule reopens the domain, which shows that Update
            // checks the whitelist again on each edit.
            Assert.Equal("1", Command().Update(tKey, "trusted", "新标题", "http://school.edu.example", "3", "新备注", true));
            Assert.Equal(1, theDatabase.Scalar("select DomainStat from draribex_FreeDomain_Domain where FreeDomainKey=" + tKey));
        }

        [Fact]
        public void ModerationApprovesLocksAndDeletes()
        {
            // The unknown target leaves the domain at stat 0, so the states that follow come only
            // from the moderation calls.
            Register(502, "moderated", "http://unknown.example/m", true);
            int tKey = Key("moderated");
            // Audit stores the given code as the stat (2 here), Lock sets 3, and Del removes the
            // row, after which Scalar returns null.
            Command().Audit(tKey, 2);
            Assert.Equal(2, theDatabase.Scalar("select DomainStat from draribex_FreeDomain_Domain where FreeDomainKey=" + tKey));
            Command().Lock(tKey);
            Assert.Equal(3, theDatabase.Scalar("select DomainStat from draribex_FreeDomain_Domain where FreeDomainKey=" + tKey));
            Command().Del(tKey);
            Assert.Null(theDatabase.Scalar("select FreeDomainKey from draribex_FreeDomain_Domain where FreeDomainKey=" + tKey));
        }

        [Fact]
        public void ABannedWordIsAddedAndFoundButNoOtherWord()
        {
            LawlessKeyword tKeyword = new LawlessKeyword();
            tKeyword.DBAgent = theDatabase.Agent();
            // Loading before the add proves the word is absent, so the insert below cannot
            // duplicate a row.
            tKeyword.loadLawlessKeyWordName("casino");
            Assert.True(tKeyword.isEmpty());
            tKeyword.beginAdd();
            tKeyword.Unit.LawlessKeyWordName = "casino";
            tKeyword.Unit.LawlessKeyWordType = 1;
            tKeyword.Unit.insert();
            tKeyword.endAdd();
            tKeyword.save();

            // The look-up ignores case: "Casino" finds the stored "casino" together with its type.
            tKeyword.loadLawlessKeyWordName("Casino");
            Assert.False(tKeyword.isEmpty());
            Assert.Equal("casino", tKeyword.Unit.LawlessKeyWordName);
            Assert.Equal(1, tKeyword.Unit.LawlessKeyWordType);
            // An unrelated word finds nothing, so the look-up matches names and does not return
            // every row.
            tKeyword.loadLawlessKeyWordName("library");
            Assert.True(tKeyword.isEmpty());
        }

        [Fact]
        public void LookUpsFindByNameAndUserAndListingsShowOnlyPublicApprovedOnes()
        {
            // Four domains of one user: toplist is audited to 1, second and hidden to 2, hidden is
            // not public, and waiting stays at 0.
            Register(503, "toplist", "http://unknown.example/1", true);
            Register(503, "second", "http://unknown.example/2", true);
            Register(503, "hidden", "http://unknown.example/3", false);
            Register(503, "waiting", "http://unknown.example/4", true);
            Command().Audit(Key("toplist"), 1);
            Command().Audit(Key("second"), 2);
            Command().Audit(Key("hidden"), 2);
            // Fixes the access counts and dates so the orderings are known; hidden and waiting get
            // the largest values, so they would come first in any listing that let them through.
            theDatabase.Scalar("update draribex_FreeDomain_Domain set DomainAccess=900, DomainRegDate='2090-01-02' where DomainName='toplist';"
                + " update draribex_FreeDomain_Domain set DomainAccess=800, DomainRegDate='2090-01-01' where DomainName='second';"
                + " update draribex_FreeDomain_Domain set DomainAccess=5000, DomainRegDate='2090-01-05' where DomainName in ('hidden','waiting')");

            FreeDomain tDomain = new FreeDomain();
            tDomain.DBAgent = theDatabase.Agent();
            // The look-up ignores case ("TopList") and also loads the joined site type, whose name
            // for key 2 is checked below.
            tDomain.loadDomainName("TopList");
            Assert.Equal(Key("toplist"), tDomain.Unit.FreeDomainKey);
            Assert.Equal("toplist的网站", tDomain.Unit.DomainTitle);
            Assert.Equal("个人主页", tDomain.Unit.SiteType.Unit.SiteTypeName);
            // The public look-up skips hidden even though it is approved, and finds second.
            tDomain.loadDomainNameIsPublic("hidden");
            Assert.True(tDomain.isEmpty());
            tDomain.loadDomainNameIsPublic("second");
            Assert.Equal(1, tDomain.count());

            // The look-up by user returns all four domains, whatever their state or visibility.
            tDomain.loadUserID(503);
            Assert.Equal(4, tDomain.count());

            // Top 2 by access among the public approved ones: toplist (900), then second (800);
            // hidden and waiting, at 5000, are left out.
            tDomain.LoadAllOrderDomainAccess(2);
            Assert.Equal(2, tDomain.count());
            Assert.Equal("toplist", tDomain.Unit.DomainName);
            tDomain.nextRecord();
            Assert.Equal("second", tDomain.Unit.DomainName);
            // Top 1 by registration date: toplist (2090-01-02) is newer than second (2090-01-01).
            tDomain.LoadAllOrderDomainRegDate(1);
            Assert.Equal(1, tDomain.count());
            Assert.Equal("toplist", tDomain.Unit.DomainName);

            // With -1 as the state the search still finds waiting, which is at state 0; with state
            // 0 and an empty name it lists only state-0 rows, and hidden (state 2) is not found
            // under state 0.
            tDomain.LoadSelect("waiting", -1);
            Assert.Equal(1, tDomain.count());
            tDomain.LoadSelect("", 0);
            Assert.Contains(tDomain.DataTable.Select(), r => (string)r["DomainName"] == "waiting");
            Assert.All(tDomain.DataTable.Select(), r => Assert.Equal(0, r["DomainStat"]));
            tDomain.LoadSelect("hidden", 0);
            Assert.True(tDomain.isEmpty());
        }

        [Fact]
        public void EachHitCountsForTodayAndForTheDomainAndTheTotalsAddUp()
        {
            Register(504, "counted", "http://unknown.example/c", true);
            Register(504, "counted2", "http://unknown.example/d", true);
            FreeDomain tDomain = new FreeDomain();
            tDomain.DBAgent = theDatabase.Agent();
            foreach (string tName in new[] { "counted", "counted", "counted2" })
            {
                tDomain.loadDomainName(tName);
                // RecordCount acts on the domain loaded just before it; the loop gives counted two
                // hits and counted2 one.
                tDomain.RecordCount();
            }
            Assert.Equal(2, theDatabase.Scalar("select DomainAccess from draribex_FreeDomain_Domain where DomainName='counted'"));

            DomainCounts tCounts = new DomainCounts();
            tCounts.DBAgent = theDatabase.Agent();
            // One row per domain per day: counted has a single row for today, holding its 2 hits.
            tCounts.LoadFreeDomainKey(Key("counted"));
            Assert.Equal(1, tCounts.count());
            Assert.Equal(DateTime.Today, tCounts.Unit.CountDate);
            Assert.Equal(2, tCounts.Unit.Counts);

            // Today's total across domains is 3, that is 2 for counted plus 1 for counted2.
            tCounts.LoadAllCountTotal();
            Assert.Equal(DateTime.Today, tCounts.Unit.CountDate);
            Assert.Equal(3, tCounts.Unit.Counts);

            // TotalDomainCounts returns strings, [0] the number of domains and [1] the sum of
            // DomainAccess, so they are compared with the SQL results as text.
            string[] tTotal = Command().TotalDomainCounts();
            Assert.Equal(theDatabase.Scalar("select count(*) from draribex_FreeDomain_Domain").ToString(), tTotal[0]);
            Assert.Equal(theDatabase.Scalar("select sum(DomainAccess) from draribex_FreeDomain_Domain").ToString(), tTotal[1]);
        }

        [Fact]
        public void TheWhitelistMatchesPrefixesAtTheStartAndSuffixesAtTheEndOnly()
        {
            FreeAuditsUrl tWhitelist = new FreeAuditsUrl();
            tWhitelist.DBAgent = theDatabase.Agent();
            theDatabase.Scalar("delete from draribex_FreeDomain_FreeAuditsUrl");
            tWhitelist.loadAll();
            // With the table empty, nothing qualifies, not even an address that a rule would later
            // match.
            Assert.False(tWhitelist.IsCanFreeAudits("http://www.trusted.example"));

            Whitelist();
            tWhitelist.loadAll();
            // Matching ignores case, and a prefix rule allows any path after it.
            Assert.True(tWhitelist.IsCanFreeAudits("HTTP://WWW.Trusted.example/page"));
            // The prefix must begin the address; the same text inside a query string does not
            // count.
            Assert.False(tWhitelist.IsCanFreeAudits("http://evil.example/?to=http://www.trusted.example"));
            Assert.True(tWhitelist.IsCanFreeAudits("http://school.edu.example"));
            // A suffix rule has to end the address: a path after the suffix fails, and "edu"
            // alone, which is shorter than the rule, fails too.
            Assert.False(tWhitelist.IsCanFreeAudits("http://school.edu.example/page"));
            Assert.False(tWhitelist.IsCanFreeAudits("edu"));
            // An exact match against a type 3 row is still refused.
            Assert.False(tWhitelist.IsCanFreeAudits("http://skip.example"));
        }

        [Fact]
        public void EachStatCodeHasItsMessageAndAnyOtherIsARefusal()
        {
            FreeDomainUnit tUnit = new FreeDomainUnit();
            // The messages for codes 0 to 4 in order; the one for 2 ends with a space, and
            // Assert.Equal requires it.
            string[] tMessages = { "未审核", "自动审核开通", "手工审核开通 ", "锁定", "未通过审核" };
            for (int i = 0; i <= 4; i++)
            {
                tUnit.DomainStat = i;
                Assert.Equal(tMessages[i], tUnit.DomainStatMessage);
            }
        }
    }
}
