/*
 * Row object for one group-to-server-line link: it copies MonitorGroupKey and ServerLineKey
 * between its fields and the DataRow, and lazily loads the ServerLine record for its key. load,
 * insert and update each return early when the base class says the row cannot be used. Each of
 * them touches a column only when isCanLoad or isCanEdit allows it.
 */
using System;
using draribex.Public.PFW;
using System.Data;

namespace draribex.InternetMonitor.Lines
{
    public class MonitorGroupServerLineUnit : UnitClass
    {
        private int theMonitorGroupKey = 0;

        public int MonitorGroupKey
        {
            get { return theMonitorGroupKey; }
            set { theMonitorGroupKey = value; }
        }
        private ServerLine theServerLine;

        /// <summary>
        /// Loaded on first read with this unit's DBAgent and cached; the cache is dropped whenever
        /// the key is set or reloaded from the row, so the next read fetches the line for the new
        /// key.
        /// </summary>
        public ServerLine ServerLine
        {
            get {
                if (theServerLine == null)
                {
                    theServerLine = new ServerLine();
                    theServerLine.DBAgent = this.DBAgent;
                    theServerLine.LoadServerLineKey(theServerLineKey);
                }
                return theServerLine; }
          
        }
        private string theServerLineKey = "";

        public string ServerLineKey
        {
            get { return theServerLineKey.Trim(); }
            set { theServerLineKey = value.Trim(); theServerLine = null; }
        }
        /// <summary>
        /// Generates nothing: both key columns come from the fields the caller sets before insert.
        /// </summary>
        public override void initPriKey()
        {
        }
        public sealed override void load()
        {
            if (this.isRowCanLoad() == false)
            {
                return;
            }
            if (this.isCanLoad("MonitorGroupKey"))
            {
                theMonitorGroupKey = Convert.ToInt32(DataRow["MonitorGroupKey"]);
            }
            if (this.isCanLoad("ServerLineKey"))
            {
                theServerLineKey = Convert.ToString(DataRow["ServerLineKey"]).Trim();
                theServerLine = null;
            }

        }

        public sealed override void insert()
        {
            if (this.isRowCanInsert() == false)
            {
                return;
            }
            this.initPriKey();
            if (this.isCanEdit("MonitorGroupKey", theMonitorGroupKey))
            {
                DataRow["MonitorGroupKey"] = theMonitorGroupKey;
            }
            if (this.isCanEdit("ServerLineKey", theServerLineKey))
            {
                DataRow["ServerLineKey"] = theServerLineKey;
            }
        }

        public sealed override void update()
        {
            if (this.isRowCanUpdate() == false)
            {
                return;
            }
            // BeginEdit and EndEdit group both column writes into a single edit of the row.
            DataRow.BeginEdit();
            if (this.isCanEdit("MonitorGroupKey", theMonitorGroupKey))
            {
                DataRow["MonitorGroupKey"] = theMonitorGroupKey;
            }
            if (this.isCanEdit("ServerLineKey", theServerLineKey))
            {
                DataRow["ServerLineKey"] = theServerLineKey;
            }
            DataRow.EndEdit();
        }
    }
}
