/*
 * Exercises the DBWebUserLogin sign-in library against the shared test database. Each call runs
 * inside a page request made by AspNetHost's browser, where Users builds a new DBWebUserLogin with
 * its own connection from the given connection string. A browser object carries cookies from one
 * Run to the next, so a Login in one request is seen by IsLogined in a later one. Results come
 * back as text and are compared with the expected strings, while TestDatabase.Scalar reads or
 * changes rows directly. The database is shared, so each test uses user names no other test uses.
 */
using System;
using System.Web.UI;
using draribex.Public.ClientDB;
using draribex.UserActor;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The jobs of 005 through DBWebUserLogin, each inside a page request as the site makes them.
    /// </summary>
    [Collection("database")]
    public class UserActorTests
    {
        /// <summary>
        /// One instance serves every class in the collection, so rows written by one test remain
        /// for the others.
        /// </summary>
        private readonly TestDatabase theDatabase;

        public UserActorTests(TestDatabase nDatabase)
        {
            theDatabase = nDatabase;
        }

        /// <summary>
        /// Also called by TestDatabase and WebSite to make users. A new DBAgent per call means each
        /// request opens its own connection to the database in nConnection.
        /// </summary>
        internal static DBWebUserLogin Users(Page nPage, string nConnection)
        {
            DBWebUserLogin tLogin = new DBWebUserLogin(nPage);
            DBAgent tAgent = new DBAgent();
            tAgent.DBType = MSSQLDBType.getInstance();
            tAgent.DriverType = new SQLDriverType();
            tAgent.DBdriver = nConnection;
            tAgent.activeConnection();
            tLogin.DBAgent = tAgent;
            return tLogin;
        }

        /// <summary>
        /// Returns NewUser's result as text; a successful registration is expected to give "0".
        /// </summary>
        private string Register(PageRunner nBrowser, string nName, string nPassword, string nEmail)
        {
            return nBrowser.Run((p, a) => Users(p, a[0]).NewUser(a[1], a[2], a[3]).ToString(), theDatabase.ConnectionString, nName, nPassword, nEmail);
        }

        [Fact]
        public void RegisterMakesAUserWhoseNameIsThenTaken()
        {
            PageRunner tBrowser = AspNetHost.NewBrowser();
            Assert.Equal("0", Register(tBrowser, "alice", "pw-alice", "alice@example.com"));
            Assert.Equal("True", tBrowser.Run((p, a) => Users(p, a[0]).CheckHaveUserName(a[1]).ToString(), theDatabase.ConnectionString, "alice"));
            Assert.Equal("False", tBrowser.Run((p, a) => Users(p, a[0]).CheckHaveUserName(a[1]).ToString(), theDatabase.ConnectionString, "nobody"));
            Assert.Equal("alice@example.com", theDatabase.Scalar("select UserEmail from draribex_User where UserName='alice'"));
            // The stored password must differ from the one given, so it is not kept as typed; only
            // inequality is checked, not the form it is stored in.
            Assert.NotEqual("pw-alice", theDatabase.Scalar("select UserPassword from draribex_User where UserName='alice'"));
        }

        [Fact]
        public void LoginWithTheRightPasswordWritesTheSignAndAWrongOneDoesNot()
        {
            PageRunner tBrowser = AspNetHost.NewBrowser();
            Register(tBrowser, "carol", "secret", "carol@example.com");
            object tUserID = theDatabase.Scalar("select UserID from draribex_User where UserName='carol'");

            // A wrong password gives -1 and must leave no UserInfo cookie, so the browser stays
            // signed out in the next request too.
            Assert.Equal("-1", tBrowser.Run((p, a) => Users(p, a[0]).Login(a[1], a[2]).ToString(), theDatabase.ConnectionString, "carol", "wrong"));
            Assert.Null(tBrowser.Cookie("UserInfo"));
            Assert.Equal("False", tBrowser.Run((p, a) => Users(p, a[0]).IsLogined().ToString(), theDatabase.ConnectionString));

            // On success Login returns the user's ID. The UserInfo cookie it sets is what the
            // following request reads for IsLogined, the name and the ID.
            Assert.Equal(tUserID.ToString(), tBrowser.Run((p, a) => Users(p, a[0]).Login(a[1], a[2]).ToString(), theDatabase.ConnectionString, "carol", "secret"));
            Assert.NotNull(tBrowser.Cookie("UserInfo"));
            Assert.Equal("True carol " + tUserID, tBrowser.Run((p, a) =>
            {
                DBWebUserLogin tLogin = Users(p, a[0]);
                return tLogin.IsLogined() + " " + tLogin.getLoginUserName() + " " + tLogin.getLoginUserID();
            }, theDatabase.ConnectionString));

            // Logout runs in a request of its own; the request after it must see the user as
            // signed out.
            tBrowser.Run((p, a) => { Users(p, a[0]).Logout(); return ""; }, theDatabase.ConnectionString);
            Assert.Equal("False", tBrowser.Run((p, a) => Users(p, a[0]).IsLogined().ToString(), theDatabase.ConnectionString));
        }

        [Fact]
        public void ALockedUserGetsTheNegativeStatAndNoSign()
        {
            PageRunner tBrowser = AspNetHost.NewBrowser();
            Register(tBrowser, "dave", "pw-dave", "dave@example.com");
            // Scalar runs any SQL; here it sets UserStat to 2 directly, and Login must then answer
            // -2 without writing the cookie.
            theDatabase.Scalar("update draribex_User set UserStat=2 where UserName='dave'");
            Assert.Equal("-2", tBrowser.Run((p, a) => Users(p, a[0]).Login(a[1], a[2]).ToString(), theDatabase.ConnectionString, "dave", "pw-dave"));
            Assert.Null(tBrowser.Cookie("UserInfo"));
        }

        [Fact]
        public void EditPasswordReplacesTheOldPassword()
        {
            PageRunner tBrowser = AspNetHost.NewBrowser();
            Register(tBrowser, "erin", "old-pw", "erin@example.com");
            tBrowser.Run((p, a) => { Users(p, a[0]).EditPassword(a[1], a[2]); return ""; }, theDatabase.ConnectionString, "erin", "new-pw");
            // TestLogin checks a name and password without signing in. A -1 for the old password
            // shows it was replaced, and the new one is accepted.
            Assert.Equal("-1", tBrowser.Run((p, a) => Users(p, a[0]).TestLogin(a[1], a[2]).ToString(), theDatabase.ConnectionString, "erin", "old-pw"));
            Assert.NotEqual("-1", tBrowser.Run((p, a) => Users(p, a[0]).TestLogin(a[1], a[2]).ToString(), theDatabase.ConnectionString, "erin", "new-pw"));
        }

        [Fact]
        public void TheResetCodeIsCheckedAndSetsANewPassword()
        {
            PageRunner tBrowser = AspNetHost.NewBrowser();
            Register(tBrowser, "frank", "forgotten", "frank@example.com");
            // An address that differs from the user's stored one yields an empty result, so no
            // reset code is issued.
            Assert.Equal("True", tBrowser.Run((p, a) => Users(p, a[0]).InitUserPassword(a[1], a[2]).isEmpty().ToString(), theDatabase.ConnectionString, "frank", "other@example.com"));
            string tCode = tBrowser.Run((p, a) => Users(p, a[0]).InitUserPassword(a[1], a[2]).Unit.GetPasswordCode, theDatabase.ConnectionString, "frank", "frank@example.com");
            // The issued reset code is expected to be exactly 50 characters long.
            Assert.Equal(50, tCode.Length);
            string tUserID = theDatabase.Scalar("select UserID from draribex_User where UserName='frank'").ToString();

            Assert.Equal("True", tBrowser.Run((p, a) => Users(p, a[0]).InitUserPasswordIsValid(Convert.ToInt32(a[1]), a[2]).ToString(), theDatabase.ConnectionString, tUserID, tCode));
            Assert.Equal("False", tBrowser.Run((p, a) => Users(p, a[0]).InitUserPasswordIsValid(Convert.ToInt32(a[1]), a[2]).ToString(), theDatabase.ConnectionString, tUserID, "not-the-code"));
            // Moving GetPasswordCodeDate back four days makes the same, otherwise valid code fail,
            // so a code expires in less than four days.
            theDatabase.Scalar("update draribex_User set GetPasswordCodeDate=GetPasswordCodeDate - interval 4 day where UserName='frank'");
            Assert.Equal("False", tBrowser.Run((p, a) => Users(p, a[0]).InitUserPasswordIsValid(Convert.ToInt32(a[1]), a[2]).ToString(), theDatabase.ConnectionString, tUserID, tCode));

            // Setting the password through the reset path must also clear GetPasswordCode, which
            // is checked below as an empty string.
            Assert.Equal("True", tBrowser.Run((p, a) => Users(p, a[0]).InitUserPasswordChangePassword(Convert.ToInt32(a[1]), a[2], a[3]).ToString(), theDatabase.ConnectionString, tUserID, "frank", "remembered"));
            Assert.Equal(tUserID, tBrowser.Run((p, a) => Users(p, a[0]).TestLogin(a[1], a[2]).ToString(), theDatabase.ConnectionString, "frank", "remembered"));
            Assert.Equal("", theDatabase.Scalar("select GetPasswordCode from draribex_User where UserName='frank'"));
        }

        [Fact]
        public void OnlyTheFirstUserHoldsTheMasterPower()
        {
            PageRunner tAdmin = AspNetHost.NewBrowser();
            // The admin made by TestDatabase was the first user registered, so Login returns ID 1.
            Assert.Equal("1", tAdmin.Run((p, a) => Users(p, a[0]).Login(a[1], a[2]).ToString(), theDatabase.ConnectionString, "admin", TestDatabase.AdminPassword));
            Assert.Equal("True", tAdmin.Run((p, a) => Users(p, a[0]).UserHavePower("UserPowerMaster", "master").ToString(), theDatabase.ConnectionString));

            PageRunner tUser = AspNetHost.NewBrowser();
            Register(tUser, "grace", "pw-grace", "grace@example.com");
            tUser.Run((p, a) => Users(p, a[0]).Login(a[1], a[2]).ToString(), theDatabase.ConnectionString, "grace", "pw-grace");
            // A later user who signs in the same way must not hold master power.
            Assert.Equal("False", tUser.Run((p, a) => Users(p, a[0]).UserHavePower("UserPowerMaster", "master").ToString(), theDatabase.ConnectionString));
        }
    }
}
