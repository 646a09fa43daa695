/*
 * Hands out the next value of a named counter. Within one transaction it increments the counter
 * row, creates the row at 1 if it is missing, reads the value back and commits. getInstance only
 * wraps a DBAgent, and each call opens its own connection.
 */
namespace draribex.Public.PFW
{
    using System;
    using System.Data;
    using System.Data.Common;
    using draribex.Public.ClientDB;

    /// <summary>
    /// 序列号：按名称从表draribex_Sequence取递增的主键，每次调用取一个新值
    /// </summary>
    public class SequenceNO
    {
        private DBAgent theDBAgent;

        private SequenceNO(DBAgent nDBAgent)
        {
            theDBAgent = nDBAgent;
        }

        public static SequenceNO getInstance(DBAgent nDBAgent)
        {
            return new SequenceNO(nDBAgent);
        }

        public object getSequenceNO(string nName)
        {
            using (DbConnection tConnection = theDBAgent.openConnection())
            using (DbTransaction tTransaction = tConnection.BeginTransaction())
            {
                // Incrementing before reading means the select below sees this transaction's own
                // increment.
                int tRows = execute(tConnection, tTransaction, "update draribex_Sequence set SequenceNO=SequenceNO+1 where SequenceName=@SequenceName", nName);
                // Zero updated rows means the name is new. The counter starts at 1, and that is
                // the value returned.
                if (tRows == 0)
                {
                    execute(tConnection, tTransaction, "insert into draribex_Sequence (SequenceName, SequenceNO) values (@SequenceName, 1)", nName);
                }
                object tValue;
                using (DbCommand tCommand = command(tConnection, tTransaction, "select SequenceNO from draribex_Sequence where SequenceName=@SequenceName", nName))
                {
                    // The stored value comes back boxed, so the caller must convert it.
                    tValue = tCommand.ExecuteScalar();
                }
                // If any step above throws, Commit is skipped. Disposing the uncommitted
                // transaction then rolls it back.
                tTransaction.Commit();
                return tValue;
            }
        }

        private DbCommand command(DbConnection nConnection, DbTransaction nTransaction, string nSQL, string nName)
        {
            // Each statement runs on the caller's connection and transaction and takes the same
            // single @SequenceName parameter.
            DbCommand tCommand = theDBAgent.createCommand(nSQL);
            tCommand.Connection = nConnection;
            tCommand.Transaction = nTransaction;
            theDBAgent.addParameter(tCommand, nName, "@SequenceName");
            return tCommand;
        }

        private int execute(DbConnection nConnection, DbTransaction nTransaction, string nSQL, string nName)
        {
            using (DbCommand tCommand = command(nConnection, nTransaction, nSQL, nName))
            {
                return tCommand.ExecuteNonQuery();
            }
        }
    }
}
