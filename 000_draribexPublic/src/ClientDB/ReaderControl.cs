/*
 * Runs a query without parameters through a DBAgent, copies the whole result into memory and
 * exposes it as a forward-only reader over that table. theIsEmpty records whether the last fill
 * had rows, so callers can test for results without calling Read.
 */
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

        public virtual void loadReader()
        {
            closeReader();
            using (System.Data.Common.DbCommand tCommand = theDBAgent.createCommand(theSQLText))
            {
                // Zero means no row limit; the command is disposed once the table is filled, since
                // nothing depends on it afterwards.
                fill(theDBAgent.fillTable(tCommand, 0));
            }
            theDataReader.Read();
        }

        /// <summary>
        /// 以读入的结果作为DataReader，尚未读行
        /// </summary>
        protected void fill(DataTable nDataTable)
        {
            if (theDataReader != null)
            {
                theDataReader.Close();
            }
            // Emptiness is stored before any read; on an empty result the Read in loadReader
            // returns false and isReaderEmpty is true.
            theIsEmpty = nDataTable.Rows.Count == 0;
            theDataReader = nDataTable.CreateDataReader();
        }

        public bool isReaderEmpty()
        {
            return theIsEmpty;
        }

        public virtual void closeReader()
        {
            if (theDataReader != null)
            {
                theDataReader.Close();
                theDataReader = null;
            }
        }
    }
}
