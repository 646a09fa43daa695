/*
 * Abstract base for the per-type monitoring result tables. GetEntityResult maps a type key to the
 * concrete result class, whose TableName the load methods splice into their SQL. Each load method
 * follows the same order: close any earlier result, set SQLText, initCommand, add parameters, then
 * refresh. After that, Unit exposes the current row as an EntityResultUnit.
 */
using System;
using draribex.Public.ClientDB;
using draribex.Public.PFW;

namespace draribex.InternetMonitor.MonitorEntityORM
{
    public abstract class EntityResult : FullControl
    {

        //通过"监视实体类型标记"取得相应的"监视结果实体"
        public static EntityResult GetEntityResult(string nMonitorObjectTypeKey)
        {
        
            // Only "ping", "socket" and "weburl" are recognised; any other key, including one with
            // different casing, returns null.
            switch (nMonitorObjectTypeKey)
            {
                case "ping":
                    return new PingResult();
                case "socket":
                    return new SocketResult();
                case "weburl":
                    return new WebPage200Result();
            }
            return null;
            
        }


        #region 装载


        /// <summary>
        /// 按"监视对象标识"、"日期"、集群标识装载
        /// </summary>
        /// <param name="nMonitorEntityKey"></param>
        /// <param name="nCreatDate"></param>
        public void LoadMonitorEntityKey(int nMonitorEntityKey, DateTime nCreatDate,string nServerLineKey)
        {
            close();
            // Both bounds are built as text from the current culture's short date pattern ("d").
            // The time part of nCreatDate is therefore ignored, and the range covers 00:00:00 to
            // 23:59:59 of that day.
            SQLText = "select * from  " + TableName + "   where MonitorEntityKey=@MonitorEntityKey and (creatDate between #@D" + nCreatDate.ToString("d") + " 00:00:00#@D and #@D" + nCreatDate.Date.ToString("d") + " 23:59:59#@D) and ServerLineKey=@ServerLineKey order by creatDate ";
            initCommand();
            addParameter(nMonitorEntityKey, "@MonitorEntityKey");
            addParameter(nServerLineKey,"@ServerLineKey");
            refresh();
        }
        /// <summary>
        /// 按"监视对象结果表"本身的标识装载
        /// </summary>
        /// <param name="nMonitorEntityResultKey"></param>
        public void LoadMonitorEntityResultKey(int nMonitorEntityResultKey)
        {
            close();
            SQLText = "select * from  " + TableName + "   where MonitorEntityResultKey=@MonitorEntityResultKey ";
            initCommand();
            addParameter(nMonitorEntityResultKey, "@MonitorEntityResultKey");
            refresh();
        }
        /// <summary>
        /// 装载最后几条数据
        /// </summary>
        /// <param name="nCount"></param>
        /// <param name="nMonitorEntityKey"></param>
        public void LoadLastRecord(int nCount, int nMonitorEntityKey,string nServerLineKey)
        {   
            close();
            //只取成功记录用于预测
            SQLText = "select ";
            // A count of zero or less leaves out TOP and loads every matching row; for example,
            // nCount 5 gives "select  top 5 * from ...".
            if (nCount > 0) { 
            SQLText += " top " + nCount; }
            SQLText+= " * from  " + TableName + "   where MonitorEntityKey=@MonitorEntityKey and ResultType=0 ";
            // An empty server line key drops the line filter. The matching parameter is then also
            // skipped, so the parameters added always match the placeholders in the text.
            if (nServerLineKey != "")
            SQLText += " and ServerLineKey=@ServerLineKey ";
            // Rows come newest first, so with TOP the rows kept are the latest successful ones.
            SQLText += " order by creatDate desc";
            initCommand();
            addParameter(nMonitorEntityKey, "@MonitorEntityKey");
            if(nServerLineKey!="") 
            addParameter(nServerLineKey,"@ServerLineKey");
            refresh();
        }

        /// <summary>
        /// 按"监视对象标识"、"日期"、结果类型装载
        /// </summary>
        /// <param name="nMonitorEntityKey"></param>
        /// <param name="nCreatDate"></param>
        /// <param name="nResultType">0 全部 1 正确 2 错误</param>
        public void LoadMonitorEntityKey(int nMonitorEntityKey, DateTime nCreatDate,string nServerLineKey,string nResultType)
        {
            close();
            SQLText = "select * from  " + TableName + "   where MonitorEntityKey=@MonitorEntityKey and (creatDate between #@D" + nCreatDate.ToString("d") + " 00:00:00#@D and #@D" + nCreatDate.Date.ToString("d") + " 23:59:59#@D) and ServerLineKey=@ServerLineKey ";
            // "1" keeps rows with ResultType 0, and "2" keeps ResultType 1 or 2. "0" and any other
            // value add no filter, so every result of that day and line is loaded.
            if (nResultType != "0")
            {
                if (nResultType == "1")
                {
                    SQLText += " and ResultType=0";
                }
                else if (nResultType == "2")
                {
                    SQLText += " and (ResultType=1 or ResultType=2)";
                }

            }
            SQLText += " order by creatDate";
            initCommand();
            addParameter(nMonitorEntityKey, "@MonitorEntityKey");
            addParameter(nServerLineKey,"@ServerLineKey");
            refresh();
        }
        #endregion 装载

        //返回行对象
        public EntityResultUnit Unit
        {
            // Casts the shared row object, so a concrete class must supply a row object derived
            // from EntityResultUnit or this getter throws InvalidCastException.
            get { return (EntityResultUnit)singleData; }
        }


    }
}
