/*
 * Row object for one web page target. It holds the server address, the text expected in the reply,
 * a monitor type, an encoding name and a maximum reply length, all filled from the data row by
 * load.
 */
using draribex.Public.PFW;
using System;

namespace draribex.InternetMonitor.MonitorEntityORM {
    public class WebPageEntityUnit: UnitClass{
        private int theMonitorEntityKey = 0;
        public int MonitorEntityKey
        {
           get { return theMonitorEntityKey; }
           set { theMonitorEntityKey = value; }
        }
        private string theServer = "";
        public string Server
        {
           // Like every string property in this class, trimmed on both set and get.
           get { return theServer.Trim(); }
           set { theServer = value.Trim(); }
        }
        private string theCorrectContext = "";
        public string CorrectContext
        {
           get { return theCorrectContext.Trim(); }
           set { theCorrectContext = value.Trim(); }
        }
        private string theMonitorType = "";
        /// <summary>
        /// Held as text rather than as a number.
        /// </summary>
        public string MonitorType
        {
           get { return theMonitorType.Trim(); }
           set { theMonitorType = value.Trim(); }
        }
        private string theEncoding = "";
        public string Encoding
        {
           get { return theEncoding.Trim(); }
           set { theEncoding = value.Trim(); }
        }
        private int theMaxReturnCount = 0;
        public int MaxReturnCount
        {
           get { return theMaxReturnCount; }
           set { theMaxReturnCount = value; }
        }


        //???初始化主键
        public override void initPriKey()
        {
        }
        //???载入行对象
        public sealed override void load()
        {
            if (isRowCanLoad())
            {
                // Each column is read only when present. Text columns are trimmed on load, while
                // MonitorEntityKey and MaxReturnCount are cast straight to int.
                if (isCanLoad("MonitorEntityKey")) theMonitorEntityKey = (int)DataRow["MonitorEntityKey"];
                if (isCanLoad("Server")) theServer = ((string)DataRow["Server"]).Trim();
                if (isCanLoad("CorrectContext")) theCorrectContext = ((string)DataRow["CorrectContext"]).Trim();
                if (isCanLoad("MonitorType")) theMonitorType = ((string)DataRow["MonitorType"]).Trim();
                if (isCanLoad("Encoding")) theEncoding = ((string)DataRow["Encoding"]).Trim();
                if (isCanLoad("MaxReturnCount")) theMaxReturnCount = (int)DataRow["MaxReturnCount"];
            }
        }
        //???保存行对象
        public sealed override void insert()
        {
            if (isRowCanInsert())
            {
            }

        }
        //???更新行对象
        public sealed override void update()
        {
            if (isRowCanUpdate())
            {
            }

        }



    }

}
