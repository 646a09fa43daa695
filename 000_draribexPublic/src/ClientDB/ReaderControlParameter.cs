namespace draribex.Public.ClientDB
{
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// 带参数的读取器：结果读入内存后由DataReader逐行读取
    /// </summary>
    public class ReaderControlParameter
    {
        private DBAgent theDBAgent;
        private string theSQLText = "";
        private DbCommand theCommand;
        private IDataReader theDataReader;
        private bool theIsEmpty = true;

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

        public IDataReader DataReader
        {
            get { return theDataReader; }
        }

        public void initCommand()
        {
            closeReader();
            theCommand = theDBAgent.createCommand(theSQLText);
        }

        public void addParameter(object nValue, string nName)
        {
            theDBAgent.addParameter(theCommand, nValue, nName);
        }

        /// <summary>
        /// 执行并停在第一行
        /// </summary>
        public void loadReader()
        {
            loadReaderNotRead();
            theDataReader.Read();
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
            if (theDataReader != null)
            {
                theDataReader.Close();
            }
            DataTable tDataTable = theDBAgent.fillTable(theCommand, 0);
            theIsEmpty = tDataTable.Rows.Count == 0;
            theDataReader = tDataTable.CreateDataReader();
        }

        public bool isReaderEmpty()
        {
            return theIsEmpty;
        }

        public void closeReader()
        {
            if (theDataReader != null)
            {
                theDataReader.Close();
                theDataReader = null;
            }
            if (theCommand != null)
            {
                theCommand.Dispose();
                theCommand = null;
            }
        }
    }
}
