/*
 * Row object for one socket target, holding its entity key, port and server, with load and update
 * mapping to the data row. It also offers two checks before saving: whether a server and port pair
 * is still free, and whether a live connection test should run.
 */
using draribex.InternetMonitor.ServerCommand;
using draribex.Public.PFW;
using System;

namespace draribex.InternetMonitor.MonitorEntityORM {
    public class SocketEntityUnit: UnitClass{
        private int theMonitorEntityKey = 0;
        public int MonitorEntityKey
        {
           get { return theMonitorEntityKey; }
           set { theMonitorEntityKey = value; }
        }
        private int theport = 0;
        public int port
        {
           get { return theport; }
           set { theport = value; }
        }
        private string theServer = "";
        public string Server
        {
           get { return theServer.Trim(); }
           // Trimmed on both set and get, like the Server property of the ping row.
           set { theServer = value.Trim(); }
        }

        /// <summary>
        /// 检查服地地址和端口是否能修改
        /// </summary>
        /// <param name="nServer"></param>
        /// <param name="nPort"></param>
        /// <param name="nType"></param>
        public Boolean CheckServerIsCanUpdate(string nServer, int nPort, string nType)
        {
            // Starts false, so an insert onto an existing server and port pair is refused.
            bool isCanUpdate = false;
            SocketEntity onlyGroup = new SocketEntity();
            onlyGroup.DBAgent = DBAgent;
            onlyGroup.loadServer(nServer, nPort);
            if (onlyGroup.isEmpty())
            {
                isCanUpdate = true;
            }
            else if (nType=="u") 
            {
                // On update, the pair may stay only if the found row is this one. With unit key 3,
                // a found key of 3 gives true; a found key of 5 gives false.
                if (onlyGroup.Unit.MonitorEntityKey == theMonitorEntityKey)  isCanUpdate = true;
                
            }
            onlyGroup.close();
            onlyGroup = null;
            return isCanUpdate;


        }

        public SocketServer CheckTest(string nServer, int nPort, string nType)
        {
            // Only the server text is compared, so an update that changes just the port returns
            // null and runs no connection test.
            if (nType == "i" || (nType == "u" && (theServer != nServer)))
            {
                SocketServer nSocketServer = new SocketServer();
                nSocketServer.Socket(nServer, nPort);
                return nSocketServer;
                

            }
            else {

                // Null tells the caller that no test was run.
                return null;
                
            }
            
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
                if (isCanLoad("MonitorEntityKey")) theMonitorEntityKey = (int)DataRow["MonitorEntityKey"];
                // The port column is cast straight to int, so when present it must hold an integer
                // value.
                if (isCanLoad("port")) theport = (int)DataRow["port"];
                if (isCanLoad("Server")) theServer = ((string)DataRow["Server"]).Trim();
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
                DataRow.BeginEdit();
                if (isCanEdit("port", theport)) DataRow["port"] = theport;
                // Port and server are the only columns written back; the key column is left as it
                // is.
                if (isCanEdit("Server", theServer)) DataRow["Server"] = theServer;
                DataRow.EndEdit();
            }

        }



    }

}
