/*
 * Table gateway for ping monitor targets, keyed by MonitorEntityKey. It loads rows either by that
 * key or by server address, and exposes the current row through Unit as a PingEntityUnit.
 */
using draribex.Public.ClientDB;
using draribex.Public.PFW;
namespace draribex.InternetMonitor.MonitorEntityORM {
    public class PingEntity: FullControl{

       //???构造对象
        public PingEntity()
        {
            PKey = "MonitorEntityKey";
            TableName = "draribex_InternetMonitor_PingEntity";
            singleData = newObject();
            haveCacheObject = false;
        }

        //???按监视对象标识装载
        public void loadMonitorEntityKey(int nMonitorEntityKey)
        {
            close();
            SQLText = "select * from  " + TableName + "   where MonitorEntityKey=@MonitorEntityKey";
            initCommand();       
            addParameter(nMonitorEntityKey,"@MonitorEntityKey");
            refresh();
        }

        /// <summary>
        /// 根据服务器查找记录
        /// </summary>
        /// <param name="nServer"></param>
        public void loadServer(string nServer)
        {

            close();
            // Exact match on the server text. PingEntityUnit.CheckServerIsCanUpdate uses it to
            // find rows that already use an address.
            SQLText = "select * from  " + TableName + "   where Server=@Server";
            initCommand();
            addParameter(nServer, "@Server");
            refresh();
        }



        //???返回行对象
        public PingEntityUnit Unit
        {
            get { return (PingEntityUnit)singleData; }
        }

        //???实现new方法
        protected override UnitClass newObject()
        {
            // Supplies the row type, which is what makes the cast in Unit valid.
            return new PingEntityUnit();
        }


    }

}
