/*
 * Ownership checks that span several tables. Each method answers whether a given user owns a
 * monitor object, alert, alert account, template or stored result. It does this by joining from
 * that record up to the monitor group, whose UserID is compared. Every check runs one
 * parameterised query through a fresh ReaderControlParameter on this command's DBAgent. It returns
 * true when at least one row comes back, and the reader is closed on both paths before returning.
 * The result check first loads the result row to learn its monitor entity key, then asks the
 * object question for that key.
 */
using draribex.Public.PFW;
using draribex.Public.ClientDB;
using draribex.Public.Log;

namespace draribex.InternetMonitor.MonitorEntityORM
{
    /// <summary>
    /// 跨表业务逻辑处理类
    /// </summary>
    public class TablesSQLCommand : ClassSQLCommand
    {
        /// <summary>
        /// 带用户权限的读取监视对象
        /// </summary>
        /// <param name="nUserID">用户</param>
        /// <param name="nMonitorObjectKey">监视对象</param>
        /// <returns></returns>
        public bool CheckMonitorObjectIsUser(int nUserID, int nMonitorObjectKey)
        {
            ReaderControlParameter nReader = new ReaderControlParameter();
            nReader.DBAgent = DBAgent;
            // A monitor object belongs to the user when the UserID of its group matches.
            nReader.SQLText = "SELECT MonitorObjectKey FROM draribex_InternetMonitor_MonitorObject a ,draribex_InternetMonitor_MonitorGroup b where a.MonitorGroupKey=b.MonitorGroupKey and b.UserID=@UserID and MonitorObjectKey=@MonitorObjectKey";
            nReader.initCommand();
            nReader.addParameter(nMonitorObjectKey, "@MonitorObjectKey");
            nReader.addParameter(nUserID, "@UserID");
            nReader.loadReader();
            // Only the presence of a row matters; the selected columns are never read.
            if (nReader.isReaderEmpty()) 
            {
                nReader.closeReader();
                nReader = null;
                return false;
            }
            else 
            {
                nReader.closeReader();
                nReader = null;
                return true;
            }


        }



        /// <summary>
        /// 检查指定用户是否允许读取报警对象
        /// </summary>
        /// <param name="nUserID"></param>
        /// <param name="nMonitorAlertKey"></param>
        /// <returns></returns>
        public bool CheckMonitorAlertIsUser(int nUserID, int nMonitorAlertKey)
        {

            ReaderControlParameter nReader = new ReaderControlParameter();
            nReader.DBAgent = DBAgent;
            // Joins alert to object to group, so owning an alert means owning the object it
            // watches.
            nReader.SQLText = "SELECT * FROM draribex_InternetMonitor_MonitorAlert a ,draribex_InternetMonitor_MonitorObject b ,draribex_InternetMonitor_MonitorGroup c where a.MonitorObjectKey=b.MonitorObjectKey and c.MonitorGroupKey=b.MonitorGroupKey and UserID=@UserID and MonitorAlertKey=@MonitorAlertKey";
            nReader.initCommand();
            nReader.addParameter(nMonitorAlertKey, "@MonitorAlertKey");
            nReader.addParameter(nUserID, "@UserID");
            nReader.loadReader();
            if (nReader.isReaderEmpty()) 
            {
                nReader.closeReader();
                nReader = null;
                return false;
            }
            else 
            {
                nReader.closeReader();
                nReader = null;
                return true;
            }
        }
        /// <summary>
        /// 检查指定用户是否允许读取报警帐户
        /// </summary>
        /// <param name="nUserID"></param>
        /// <param name="nAlertAccountKey"></param>
        /// <returns></returns>
        public bool CheckAlertAccountIsUser(int nUserID, int nAlertAccountKey)
        {

            ReaderControlParameter nReader = new ReaderControlParameter();
            nReader.DBAgent = DBAgent;
            // Adds the alert account table, linked through MonitorAlertKey, one join beyond the
            // alert check.
            nReader.SQLText = "SELECT a.MonitorAlertKey FROM draribex_InternetMonitor_MonitorAlert a ,draribex_InternetMonitor_MonitorObject b ,draribex_InternetMonitor_MonitorGroup c ,draribex_InternetMonitor_AlertAccount d where a.MonitorObjectKey=b.MonitorObjectKey and c.MonitorGroupKey=b.MonitorGroupKey and UserID=@UserID and a.MonitorAlertKey=d.MonitorAlertKey and d.AlertAccountKey=@AlertAccountKey";
            nReader.initCommand();
            nReader.addParameter(nAlertAccountKey, "@AlertAccountKey");
            nReader.addParameter(nUserID, "@UserID");
            nReader.loadReader();
            if (nReader.isReaderEmpty())
            {
                nReader.closeReader();
                nReader = null;
                return false;
            }
            else
            {
                nReader.closeReader();
                nReader = null;
                return true;
            }
        }
        /// <summary>
        /// 检查指定用户是否允许读取报警模板
        /// </summary>
        /// <param name="nUserID"></param>
        /// <param name="nTemplateKey"></param>
        /// <returns></returns>
        public bool CheckAlertTemplateIsUser(int nUserID, int nTemplateKey)
        {

            ReaderControlParameter nReader = new ReaderControlParameter();
            nReader.DBAgent = DBAgent;
            // Extends the account check by one more join: a template belongs to the user through
            // its AlertAccountKey.
            nReader.SQLText = "SELECT a.MonitorAlertKey FROM draribex_InternetMonitor_MonitorAlert a ,draribex_InternetMonitor_MonitorObject b ,draribex_InternetMonitor_MonitorGroup c ,draribex_InternetMonitor_AlertAccount d ,draribex_InternetMonitor_AlertTemplate e where a.MonitorObjectKey=b.MonitorObjectKey and c.MonitorGroupKey=b.MonitorGroupKey and UserID=@UserID and a.MonitorAlertKey=d.MonitorAlertKey and d.AlertAccountKey=e.AlertAccountKey and e.TemplateKey=@TemplateKey";
            nReader.initCommand();
            nReader.addParameter(nTemplateKey, "@TemplateKey");
            nReader.addParameter(nUserID, "@UserID");
            nReader.loadReader();
            if (nReader.isReaderEmpty())
            {
                nReader.closeReader();
                nReader = null;
                return false;
            }
            else
            {
                nReader.closeReader();
                nReader = null;
                return true;
            }
        }
        /// <summary>
        /// 带用户控制的"监视对象实体结果"
        /// </summary>
        /// <param name="nUserID"></param>
        /// <param name="nMonitorObjectTypeKey"></param>
        /// <param name="nMonitorEntityResultKey"></param>
        /// <returns></returns>
        public bool CheckMonitorObjectResultIsUser(int nUserID, string nMonitorObjectTypeKey, int nMonitorEntityResultKey)
        {
            bool nReturn = false;
            // nMonitorObjectTypeKey must be one that GetEntityResult recognises ("ping", "socket"
            // or "weburl") for a result object to be returned.
            EntityResult nEntityResult = EntityResult.GetEntityResult(nMonitorObjectTypeKey);
            nEntityResult.DBAgent = DBAgent;
            nEntityResult.LoadMonitorEntityResultKey(nMonitorEntityResultKey);
            // A missing result row leaves the answer false without running the ownership query.
            if (!nEntityResult.isEmpty()) 
            {
                
                
                
                ReaderControlParameter nReader = new ReaderControlParameter();
                nReader.DBAgent = DBAgent;
                // Matches any of the user's monitor objects that point at the result's
                // MonitorEntityKey.
                nReader.SQLText =  "SELECT MonitorObjectKey FROM draribex_InternetMonitor_MonitorObject a ,draribex_InternetMonitor_MonitorGroup b where a.MonitorGroupKey=b.MonitorGroupKey and b.UserID=@UserID and MonitorEntityKey=@MonitorEntityKey";
                nReader.initCommand();
                nReader.addParameter(nEntityResult.Unit.MonitorEntityKey, "@MonitorEntityKey");
                nReader.addParameter(nUserID, "@UserID");
                nReader.loadReader();
                if (!nReader.isReaderEmpty()) 
                {
                    nReturn = true;

                }
                nReader.closeReader();
                nReader = null;
                
                
            }
            // The result object is closed on both paths, after the reader.
            nEntityResult.close();
            return nReturn;
        }

    }
}
