/*
 * Row object for one ping target, holding its entity key and server address. It maps both to the
 * data row on load and update. It also offers two checks run before a target is saved: whether the
 * address is free, and whether a live ping test is needed.
 */
using draribex.InternetMonitor.ServerCommand;
using draribex.Public.PFW;
using System;

namespace draribex.InternetMonitor.MonitorEntityORM {
    public class PingEntityUnit: UnitClass{
        private int theMonitorEntityKey = 0;
        public int MonitorEntityKey
        {
           get { return theMonitorEntityKey; }
           set { theMonitorEntityKey = value; }
        }
        private string theServer = "";
        public string Server
        {
           // Trimmed on both set and get, so stored and returned values never carry leading or
           // trailing spaces.
           get { return theServer.Trim(); }
           set { theServer = value.Trim(); }
        }

        /// <summary>
        /// 检查服地地址是否能修改
        /// </summary>
        /// <param name="nServer"></param>
        /// <param name="nType"></param>
        public Boolean CheckServerIsCanUpdate(string nServer, string nType)
        {
            // Starts false, so an insert ("i") whose address already exists is refused.
            bool isCanUpdate = false;
            PingEntity onlyGroup = new PingEntity();
            onlyGroup.DBAgent = DBAgent;
            onlyGroup.loadServer(nServer);
            if (onlyGroup.isEmpty())
            {
                isCanUpdate = true;
            }
            else if (nType == "u")
            {
                // On update, the address may be kept only by this same row. With this unit's key
                // 7, a found row with key 7 gives true; a found row with key 9 gives false.
                if (onlyGroup.Unit.MonitorEntityKey == theMonitorEntityKey) isCanUpdate = true;

            }
            onlyGroup.close();
            onlyGroup = null;
            return isCanUpdate;


        }

        public PingServer CheckTest(string nServer, string nType)
        {
            // A ping runs for every insert and for any update whose address changed. The trimmed
            // stored value is compared with nServer exactly as passed, so "host" against "host "
            // counts as changed.
            if (nType == "i" || (nType == "u" && (theServer != nServer)))
            {
                PingServer nPingServer = new PingServer();
                nPingServer.Ping(nServer);
                return nPingServer;


            }
            else
            {

                // Null means no test was run; callers check for it before reading a ping result.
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
                // Columns missing from the row are skipped, leaving the field at its default.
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
                // Only Server is written back. MonitorEntityKey is the primary key set in
                // PingEntity and stays untouched.
                if (isCanEdit("Server", theServer)) DataRow["Server"] = theServer;
                DataRow.EndEdit();
            }

        }



    }

}
