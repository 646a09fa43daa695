/*
 * Table gateway for web page monitor targets, keyed by MonitorEntityKey. loadMonitorEntityKey
 * reads the row, and Unit exposes it as a WebPageEntityUnit.
 */
using draribex.Public.ClientDB;
using draribex.Public.PFW;
namespace draribex.InternetMonitor.MonitorEntityORM {
    public class WebPageEntity: FullControl{

       //???构造对象
        public WebPageEntity()
        {
            PKey = "MonitorEntityKey";
            TableName = "draribex_InternetMonitor_WebPageEntity";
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


        //???返回行对象
        public WebPageEntityUnit Unit
        {
            get { return (WebPageEntityUnit)singleData; }
        }

        //???实现new方法
        protected override UnitClass newObject()
        {
            // Supplies the row type that the cast in Unit depends on.
            return new WebPageEntityUnit();
        }


    }

}
