/*
 * Holds SQL and parameters until a queue assigns a DBAgent, then builds a fresh command on each
 * ExecuteNonQuery. Only the name and value of each stored SqlParameter are copied onto the
 * provider's own parameter, so type, size and direction set on it are not passed on.
 */
namespace draribex.Public.ClientDB
{
    using System.Collections;
    using System.Data.Common;
    using System.Data.SqlClient;

    /// <summary>
    /// 可排队的命令：先保存SQL与参数，到执行时才由队列指定DBAgent；执行失败时抛出异常
    /// </summary>
    public class CommandParameterQueueControl
    {
        private DBAgent theDBAgent;
        private string theSQLText = "";
        private ArrayList theParameters = new ArrayList();
        private DbCommand theCommand;

        public DBAgent DBAgent
        {
            get { return theDBAgent; }
            set { theDBAgent = value; }
        }

        public string SQLText
        {
            get { return theSQLText; }
            set { theSQLText = value; }
        }

        public void addParameter(SqlParameter nParameter)
        {
            theParameters.Add(nParameter);
        }

        public void ExecuteNonQuery()
        {
            Close();
            theCommand = theDBAgent.createCommand(theSQLText);
            // Parameters are added in the order they were queued; errors from executeNonQuery are
            // not caught and reach the caller.
            foreach (SqlParameter tParameter in theParameters)
            {
                theDBAgent.addParameter(theCommand, tParameter.Value, tParameter.ParameterName);
            }
            theDBAgent.executeNonQuery(theCommand);
        }

        public void Close()
        {
            if (theCommand != null)
            {
                theCommand.Dispose();
                theCommand = null;
            }
        }
    }
}
