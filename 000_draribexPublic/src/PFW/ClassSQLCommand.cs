/*
 * Base for command-style classes. It holds the DBAgent, plus a table name that subclasses set. It
 * runs one-off statements and closes a reader kept by a subclass.
 */
namespace draribex.Public.PFW
{
    using draribex.Public.ClientDB;

    /// <summary>
    /// SQL命令类的基类
    /// </summary>
    public class ClassSQLCommand
    {
        private DBAgent theDBAgent;
        protected string tableName = "";
        protected ReaderControl theReaderControl;

        public ClassSQLCommand()
        {
        }

        public DBAgent DBAgent
        {
            get { return theDBAgent; }
            set { theDBAgent = value; }
        }

        /// <summary>
        /// 执行一条完整的SQL
        /// </summary>
        protected void execCommand(string nSQL)
        {
            // Each call builds, runs and closes its own command, so DBAgent must be set first.
            CommandParameterControl tCommand = new CommandParameterControl();
            tCommand.DBAgent = theDBAgent;
            tCommand.SQLText = nSQL;
            tCommand.initCommand();
            tCommand.ExecuteNonQuery();
            tCommand.Close();
        }

        public void close()
        {
            // The null check and the clearing below let close be called repeatedly; a second call
            // does nothing.
            if (theReaderControl != null)
            {
                theReaderControl.closeReader();
                theReaderControl = null;
            }
        }
    }
}
