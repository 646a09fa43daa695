/*
 * Table gateway for TCP socket monitor targets, keyed by MonitorEntityKey. Rows are loaded by that
 * key or by a server and port pair, and Unit exposes the current row as a SocketEntityUnit.
 */
using draribex.Public.ClientDB;
using draribex.Public.PFW;
namespace draribex.InternetMonitor.MonitorEntityORM {
    public class SocketEntity: FullControl{

       //???构造对象
        public SocketEntity()
        {
            PKey = "MonitorEntityKey";
            TableName = "draribex_InternetMonitor_SocketEntity";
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
        /// 根据服务器和端口号查找记录
        /// </summary>
        /// <param name="nServer"></param>
        /// <param name="nPort"></param>
        public void loadServer(string nServer, int nPort)
        {

            close();
            // Server and port must both match, so the same host on a different port counts as a
            // different target.
            SQLText = "select * from  " + TableName + "   where Server=@Server and port=@port";
            initCommand();
            addParameter(nServer, "@Server");
            addParameter(nPort,"@port");
            refresh();
        }



        //???返回行对象
        public SocketEntityUnit Unit
        {
            get { return (SocketEntityUnit)singleData; }
        }

        //???实现new方法
        protected override UnitClass newObject()
        {
            // Supplies the row type that the cast in Unit relies on.
            return new SocketEntityUnit();
        }


    }

}
