/*
 * Wraps one parameterized command that runs at once through a DBAgent: initCommand builds it from
 * SQLText, addParameter appends values, and ExecuteNonQuery runs it. DBAgent must be set first,
 * and parameters only after initCommand, because addParameter works on the current command.
 */
namespace draribex.Public.ClientDB
{
    using System.Data.Common;

    /// <summary>
    /// 带参数的即时执行命令
    /// </summary>
    public class CommandParameterControl
    {
        private DBAgent theDBAgent;
        private string theSQLText = "";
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

        /// <summary>
        /// 按SQLText建立命令，参数随后加入
        /// </summary>
        public void initCommand()
        {
            // Disposing the old command first means a second initCommand starts with no
            // parameters.
            Close();
            theCommand = theDBAgent.createCommand(theSQLText);
        }

        public void addParameter(object nValue, string nName)
        {
            theDBAgent.addParameter(theCommand, nValue, nName);
        }

        public void ExecuteNonQuery()
        {
            if (theCommand == null)
            {
                // Without an earlier initCommand the SQL runs with no parameters; the command is
                // kept after running, so it can be run again until Close.
                initCommand();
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
