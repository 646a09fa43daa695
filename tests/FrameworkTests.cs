/*
 * Checks framework rules the user classes rely on. Rows added, changed or removed on a User reach
 * the table only when save runs. SequenceNO keeps a separate counter per key name. Each database
 * type rewrites the date and boolean markers in its own SQL form.
 */
using draribex.Public.ClientDB;
using draribex.Public.PFW;
using draribex.UserActor;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The framework rules the user jobs rest on.
    /// </summary>
    [Collection("database")]
    public class FrameworkTests
    {
        /// <summary>
        /// Shared database fixture; user names are given a "save-" prefix so the counts see only
        /// these rows.
        /// </summary>
        private readonly TestDatabase theDatabase;

        public FrameworkTests(TestDatabase nDatabase)
        {
            theDatabase = nDatabase;
        }

        private void AddUser(User nUser, string nName)
        {
            // beginAdd opens a new row in the loaded set, the fields are filled and insert marks
            // it, and endAdd closes it; nothing reaches the table until save.
            nUser.beginAdd();
            nUser.Unit.UserName = nName;
            nUser.Unit.UserPassword = "pw";
            nUser.Unit.UserEmail = nName + "@example.com";
            nUser.Unit.insert();
            nUser.endAdd();
        }

        [Fact]
        public void SaveWritesAddedChangedAndRemovedRows()
        {
            User tUser = new User();
            tUser.DBAgent = theDatabase.Agent();
            // loadNull starts from an empty set, so save writes only the two rows added here.
            tUser.loadNull();
            AddUser(tUser, "save-one");
            AddUser(tUser, "save-two");
            tUser.save();
            Assert.Equal(2L, System.Convert.ToInt64(theDatabase.Scalar("select count(*) from draribex_User where UserName like 'save-%'")));

            tUser.LoadUser("save-one");
            tUser.Unit.UserEmail = "changed@example.com";
            // update marks the row as changed; save then writes only that row, leaving save-two's
            // email as it was.
            tUser.Unit.update();
            tUser.save();
            Assert.Equal("changed@example.com", theDatabase.Scalar("select UserEmail from draribex_User where UserName='save-one'"));
            Assert.Equal("save-two@example.com", theDatabase.Scalar("select UserEmail from draribex_User where UserName='save-two'"));

            tUser.LoadUser("save-two");
            // removeRecord only marks the row; it is still in the table until save runs.
            Assert.True(tUser.removeRecord());
            Assert.NotNull(theDatabase.Scalar("select UserID from draribex_User where UserName='save-two'"));
            tUser.save();
            Assert.Null(theDatabase.Scalar("select UserID from draribex_User where UserName='save-two'"));
            Assert.NotNull(theDatabase.Scalar("select UserID from draribex_User where UserName='save-one'"));
        }

        [Fact]
        public void SequenceGivesEachNameItsOwnIncreasingKeys()
        {
            SequenceNO tSequence = SequenceNO.getInstance(theDatabase.Agent());
            int tFirst = System.Convert.ToInt32(tSequence.getSequenceNO("TestKeyA"));
            int tSecond = System.Convert.ToInt32(tSequence.getSequenceNO("TestKeyA"));
            int tOther = System.Convert.ToInt32(tSequence.getSequenceNO("TestKeyB"));
            // The first key of a name is 1 and each call adds 1; a new name starts again at 1 and
            // does not share the counter.
            Assert.Equal(1, tFirst);
            Assert.Equal(2, tSecond);
            Assert.Equal(1, tOther);
        }

        [Fact]
        public void EachDatabaseTypeWritesTheMarkersInItsOwnForm()
        {
            // #@D…#@D wraps a date and #@true@# / #@false@# are booleans; each type rewrites them
            // into its own SQL.
            const string tSQL = "select * from t where d=#@D2024/3/5 00:00:00#@D and a=#@true@# and b=#@false@#";
            // MSSQL gets a quoted date padded to two digits and 1/0 for booleans; Access below
            // keeps the # date delimiters and writes true/false.
            Assert.Equal("select * from t where d='2024-03-05 00:00:00' and a=1 and b=0", MSSQLDBType.getInstance().formatSQL(tSQL));
            Assert.Equal("select * from t where d=#2024-03-05 00:00:00# and a=true and b=false", AccessDBType.getInstance().formatSQL(tSQL));
            // ToString is expected to give the full type name of each singleton.
            Assert.Equal("draribex.Public.ClientDB.MSSQLDBType", MSSQLDBType.getInstance().ToString());
            Assert.Equal("draribex.Public.ClientDB.AccessDBType", AccessDBType.getInstance().ToString());
        }
    }
}
