namespace draribex.Public.ClientDB
{
    using System.Data;

    /// <summary>
    /// 不带参数的读取器：结果读入内存后由DataReader逐行读取，loadReader后已在第一行
    /// </summary>
    public class ReaderControl
    {
        private DBAgent theDBAgent;
        private string theSQLText = "";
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

        public void loadReader()
        {
            closeReader();
            using (System.Data.Common.DbCommand tCommand = theDBAgent.createCommand(theSQLText))
            {
                theDataReader = theDBAgent.fillTable(tCommand, 0).CreateDataReader();
            }
            theIsEmpty = !theDataReader.Read();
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
        }
    }
}
