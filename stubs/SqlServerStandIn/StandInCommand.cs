// Stand-in for SQL Server: a command that rewrites the T-SQL it is given into MariaDB's
// dialect before running it, and hands results back with SQL Server's types.
namespace SqlServerStandIn
{
    using System.Data;
    using System.Data.Common;
    using MySqlConnector;

    public sealed class StandInCommand : DbCommand
    {
        private readonly MySqlCommand theInner = new MySqlCommand();
        private StandInConnection theConnection;
        private string theCommandText = "";

        public override string CommandText
        {
            get { return theCommandText; }
            set { theCommandText = value ?? ""; }
        }

        public override int CommandTimeout
        {
            get { return theInner.CommandTimeout; }
            set { theInner.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return theInner.CommandType; }
            set { theInner.CommandType = value; }
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return theInner.UpdatedRowSource; }
            set { theInner.UpdatedRowSource = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return theConnection; }
            set
            {
                theConnection = (StandInConnection)value;
                theInner.Connection = theConnection == null ? null : theConnection.Inner;
            }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return theInner.Parameters; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return theInner.Transaction; }
            set { theInner.Transaction = (MySqlTransaction)value; }
        }

        public override void Cancel()
        {
            theInner.Cancel();
        }

        /// <summary>
        /// This stub's Prepare does nothing, unlike SqlCommand, whose Prepare creates a prepared
        /// version of the command on the server. Here the text is rewritten only when the command
        /// executes.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return theInner.CreateParameter();
        }

        private void prepareText()
        {
            theInner.CommandText = TSqlRewriter.Rewrite(theCommandText);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior nBehavior)
        {
            prepareText();
            return new StandInDataReader(theInner.ExecuteReader(nBehavior));
        }

        public override int ExecuteNonQuery()
        {
            prepareText();
            return theInner.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            using (DbDataReader tReader = ExecuteReader())
            {
                return tReader.Read() && tReader.FieldCount > 0 ? tReader.GetValue(0) : null;
            }
        }

        protected override void Dispose(bool nDisposing)
        {
            if (nDisposing)
            {
                theInner.Dispose();
            }
            base.Dispose(nDisposing);
        }
    }
}
