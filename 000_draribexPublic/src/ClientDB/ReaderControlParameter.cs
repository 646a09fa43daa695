/*
 * Adds parameters to ReaderControl: initCommand creates the command, addParameter fills it, and
 * loadReader or loadReaderNotRead executes it. The command survives execution and can be run again
 * until closeReader disposes it.
 */
namespace draribex.Public.ClientDB
{
    using System.Data.Common;

    /// <summary>
    /// 带参数的读取器：结果读入内存后由DataReader逐行读取
    /// </summary>
    public class ReaderControlParameter : ReaderControl
    {
        private DbCommand theCommand;

        public void initCommand()
        {
            // closeReader here also disposes the previous command, so parameters never carry over.
            closeReader();
            theCommand = DBAgent.createCommand(SQLText);
        }

        public void addParameter(object nValue, string nName)
        {
            // initCommand must come first; with no command this call throws.
            DBAgent.addParameter(theCommand, nValue, nName);
        }

        /// <summary>
        /// 执行并停在第一行
        /// </summary>
        public override void loadReader()
        {
            loadReaderNotRead();
            DataReader.Read();
        }

        /// <summary>
        /// 执行但不读行
        /// </summary>
        public void loadReaderNotRead()
        {
            if (theCommand == null)
            {
                initCommand();
            }
            fill(DBAgent.fillTable(theCommand, 0));
        }

        public override void closeReader()
        {
            base.closeReader();
            if (theCommand != null)
            {
                theCommand.Dispose();
                theCommand = null;
            }
        }
    }
}
