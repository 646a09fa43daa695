/*
 * Table access for server lines, identified by a string key, with ServerLineUnit holding one row's
 * key and line name. Rows are loaded by key through the close, SQL, parameter and refresh
 * sequence. ServerLineUnit copies allowed columns into its fields on load and writes them back on
 * insert and update. No key is generated on insert, so the caller must set ServerLineKey first.
 */
using System;
using System.Linq;
using draribex.Public.PFW;
using draribex.InternetMonitor.Control;
using System.Data;
using draribex.InternetMonitor.MonitorObjectUpdate;

namespace draribex.InternetMonitor.Lines
{
    // ORM类
    public class ServerLine : FullControl
    {

        public ServerLine()
            : base()
        {

            PKey = "ServerLineKey";
            TableName = "draribex_InternetMonitor_ServerLine";
            singleData = newObject();
            this.haveCacheObject = false;

        }


        // 按关键字加载 
        public void LoadServerLineKey(string nServerLineKey)
        {
            // Closing first drops any rows from an earlier load before the new query runs.
            close();

            SQLText = "select * from  " + TableName + "   where ServerLineKey=@ServerLineKey";
            initCommand();

            addParameter(nServerLineKey, "@ServerLineKey");

            refresh();

        }



        // 取得 ORM实体unit
        public ServerLineUnit Unit
        {
            get
            {
                return (ServerLineUnit)singleData;
            }
        }

        protected override UnitClass newObject()
        {
            return new ServerLineUnit();
        }
    }


    // 定义ORM实体
    public class ServerLineUnit :  UnitClass
    {
        #region 字段
        private string theServerLineKey = "";

        private string thelineName = "";
        #endregion
        public ServerLineUnit()
        {
        }



        /// <summary>
        /// The key is trimmed on set and get, so padded values from a fixed-width column compare
        /// equal to unpadded ones.
        /// </summary>
        public string ServerLineKey
        {
            set
            {
                theServerLineKey = value.Trim();
            }
            get
            {
                return theServerLineKey.Trim();
            }
        }

        public string lineName
        {
            set
            {
                thelineName = value.Trim();
            }
            get
            {
                return thelineName.Trim();
            }
        }


        /// <summary>
        /// Left empty because the key is a caller-supplied string, not a sequence number.
        /// </summary>
        public  override void initPriKey()
        { 
        }





        /// <summary>
        /// Copies only the columns that isCanLoad allows. A DBNull value in either column throws an
        /// InvalidCastException.
        /// </summary>
        public sealed override void load()
        {
            if (isRowCanLoad())
            {
                if (isCanLoad("ServerLineKey"))
                {
                    theServerLineKey = ((string)DataRow["ServerLineKey"]).Trim();
                }
                if (isCanLoad("lineName"))
                {
                    thelineName = ((string)DataRow["lineName"]).Trim();
                }


            }
        }




        public sealed override void insert()
        {
            if (isRowCanInsert())
            {
                // initPriKey does nothing here, so the row is written with whatever ServerLineKey
                // the unit holds.
                initPriKey();   //禁止加载外部先初始化主键

                if (isCanEdit("ServerLineKey", theServerLineKey))
                {
                    DataRow["ServerLineKey"] = theServerLineKey;
                }
                if (isCanEdit("lineName", thelineName))
                {
                    DataRow["lineName"] = thelineName;
                }

            }
        }




        /// <summary>
        /// Only lineName is written, so the key of an existing row never changes through update.
        /// </summary>
        public sealed override void update()
        {
            if (isRowCanUpdate())
            {
                DataRow.BeginEdit();


                if (isCanEdit("lineName", thelineName))
                {
                    DataRow["lineName"] = thelineName;
                }



                DataRow.EndEdit();
            }
        }
    }







}
