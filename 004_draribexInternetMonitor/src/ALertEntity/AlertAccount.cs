/*
 * Reads and deletes rows of the alert account table, where each row ties one monitor alert to one
 * alert receiver. Every Load method follows the same sequence of close, set SQLText, initCommand,
 * addParameter and refresh, so the previous result set is dropped before the new query runs.
 * Deleting an account first removes and saves the AlertTemplate rows reached from the current
 * unit, then deletes the account itself. The MonitorAlert property loads the parent alert on first
 * use and keeps it. InAlertKey walks the loaded rows to build a comma-separated key list.
 */
using System;
using System.Linq;

using draribex.Public.PFW;
using draribex.Public.ClientDB;

namespace draribex.InternetMonitor.ALertEntity
{
    public class AlertAccount : FullControl
    {
        private MonitorAlert theMonitorAlert;


        /// <summary>
        /// Sets the primary key column and table name that the base class uses, and creates the
        /// single unit that holds the current row's values.
        /// </summary>
        public AlertAccount()
        {


            PKey = "AlertAccountKey";
            TableName = "draribex_InternetMonitor_AlertAccount";
            singleData = newObject();
            this.haveCacheObject = false;

        }


        // 按MonitorAlertKey加载 
        public void LoadMonitorAlertKey(int nMonitorAlertKey)
        {
            close();

            SQLText = "select * from  " + TableName + "   where MonitorAlertKey=@MonitorAlertKey";
            initCommand();

            addParameter(nMonitorAlertKey, "@MonitorAlertKey");

            refresh();
        }

        // 按AlertKey加载 
        public void LoadAlertKey(int nAlertKey)
        {
            close();

            SQLText = "select * from  " + TableName + "   where AlertKey=@AlertKey";
            initCommand();

            addParameter(nAlertKey, "@AlertKey");

            refresh();
        }


        // 按AlertAccountKey加载 
        public void LoadAlertAccountKey(int nAlertAccountKey)
        {
            close();

            SQLText = "select * from  " + TableName + "   where AlertAccountKey=@AlertAccountKey";
            initCommand();

            addParameter(nAlertAccountKey, "@AlertAccountKey");

            refresh();
        }




        // 删除报警规则具体实现记录
        public override Boolean removeRecord()
        {
            // Child template rows are removed and saved before the account row is deleted, so they
            // are gone before their parent.
            Unit.AlertTemplate.removeAllRecord();
            Unit.AlertTemplate.save();

            return base.removeRecord();
        }

        // 删除所有报警规则具体实现
        public override void removeAllRecord()
        {
            // An empty set does nothing. Otherwise it deletes the current row and advances,
            // count() times in all, starting from the current position.
            if (!isEmpty())
            {
                for (int i = 0; i <= count() - 1; i++)
                {
                    removeRecord();
                    nextRecord();
                }
            }
        }




        // 取得AlertAccount对应的MonitorAlert,一对一
        public MonitorAlert MonitorAlert
        {
            get
            {
                // The alert is loaded once from the MonitorAlertKey of the row that is current at
                // first access. Later moves to other rows return the same object.
                if (theMonitorAlert == null)
                {
                    theMonitorAlert = new MonitorAlert();
                    theMonitorAlert.DBAgent = DBAgent;
                    theMonitorAlert.LoadMonitorAlertKey(Unit.MonitorAlertKey);

                }
                return theMonitorAlert;
            }
        }




        // 取当前AlertKey字段，逗号间隔
        public string InAlertKey()
        {
            string strInAlertKey = "";

            // The walk starts at the current position and advances the cursor. For rows with
            // AlertKey 5 and 8 it returns "5,8", and for an empty set it returns "".
            if (!isEmpty())
            {
                for (int i = 0; i <= count() - 1; i++)
                {
                    if (i != 0) strInAlertKey += ",";
                    strInAlertKey += Unit.AlertKey.ToString();

                    nextRecord();
                }
            }

            return strInAlertKey;
        }




        public AlertAccountUnit Unit
        {
            get
            {
                return (AlertAccountUnit)singleData;
            }
        }

        protected override UnitClass newObject()
        {
            return new AlertAccountUnit();
        }



    }

}
