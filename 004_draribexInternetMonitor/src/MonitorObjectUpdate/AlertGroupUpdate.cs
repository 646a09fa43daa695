/*
 * Reads pending alert-group update rows from the draribex_InternetMonitor_AlertGroupUpdate table,
 * filtered by group type keys and server line. It builds the SQL text itself with quote helpers,
 * and refresh loads the rows. Each row is then exposed as an AlertGroupUpdateUnit through Unit.
 * The unit only loads columns; its insert and update do nothing.
 */
using System;
using draribex.Public.PFW;

namespace draribex.InternetMonitor.MonitorObjectUpdate
{
    /// <summary>
    /// 告警组 更新
    /// </summary>
    public class AlertGroupUpdate : draribex.Public.PFW.FullControl
    {
        public AlertGroupUpdate()
			:base()
		{
			base.PKey = "AlertGroupUpdateKey";
			base.TableName = "draribex_InternetMonitor_AlertGroupUpdate";
			base.singleData = newObject();
            // Caching is turned off, so every load reads the table afresh.
            base.haveCacheObject = false;
		}

		public void loadGroupTypeKey(string nGroupTypeKey,string nServerLineKey)
		{
			// Closes any earlier result before the query text is replaced.
			close();
			SQLText = "select * from  "+TableName;
            // The key "all" drops the whole WHERE clause, so rows for every group type and every
            // server line are returned.
            if(nGroupTypeKey != "all")
            {
                SQLText = SQLText + "   where GroupTypeKey in (" + quoteSQLList(nGroupTypeKey) + ") and ServerLineKey='" + quoteSQLText(nServerLineKey) + "'";
            }
            refresh();
		}

        private static string quoteSQLText(string nText)
        {
            // Doubles each single quote so the value stays inside its SQL string literal; null
            // becomes an empty string.
            return nText == null ? "" : nText.Replace("'", "''");
        }

        private static string quoteSQLList(string nList)
        {
            if(nList == null)
            {
                return "''";
            }
            // Comma list example: the input "a, 'b'" is split, each item is trimmed of spaces and
            // surrounding quotes, and each is quoted again, giving 'a','b'.
            string[] items = nList.Split(',');
            for(int i=0;i<=items.Length-1;i++)
            {
                items[i] = "'" + quoteSQLText(items[i].Trim().Trim('\'')) + "'";
            }
            return string.Join(",", items);
        }

		public AlertGroupUpdateUnit Unit{
			get {
				return (AlertGroupUpdateUnit)base.singleData;
			}
		}
		
		protected override draribex.Public.PFW.UnitClass newObject()
		{
			return new AlertGroupUpdateUnit();
		}
    }

	public class AlertGroupUpdateUnit : draribex.Public.PFW.UnitClass
	{
		private int theAlertGroupUpdateKey = 0;
		private int theMonitorObjectKey = 0;
		private string theGroupTypeKey = "";
		public AlertGroupUpdateUnit()
		{
		}
		public int AlertGroupUpdateKey{
			get {
				return theAlertGroupUpdateKey;
			}
			set {
				theAlertGroupUpdateKey = value;
			}
		}
		public int MonitorObjectKey{
			get {
				return theMonitorObjectKey;
			}
			set {
				theMonitorObjectKey = value;
			}
		}
		public string GroupTypeKey{
			get {
				return theGroupTypeKey.Trim();
			}
			set {
				theGroupTypeKey = value.Trim();
			}
		}
        public string GetRunLog()
        {
            return "AlertGroupUpdateKey="+theAlertGroupUpdateKey+" MonitorObjectKey="+theMonitorObjectKey+" GroupTypeKey="+theGroupTypeKey;
        }
		/// <summary>
		/// 强制初始化主键变量
		/// </summary>
		public override void initPriKey()
		{
		}
		/// <summary>
		/// 从数据库取数据
		/// </summary>
		public override sealed void load()
		{
			// Only columns present in the row are copied; missing columns keep their defaults of 0
			// or an empty string.
			if(isRowCanLoad())
			{
				if(isCanLoad("AlertGroupUpdateKey"))
				{
					theAlertGroupUpdateKey = (int)base.DataRow["AlertGroupUpdateKey"];
				}
				if(isCanLoad("MonitorObjectKey"))
				{
					theMonitorObjectKey = (int)base.DataRow["MonitorObjectKey"];
				}
				if(isCanLoad("GroupTypeKey"))
				{
					// The cast to string would throw on a database null in this column.
					theGroupTypeKey = ((string)base.DataRow["GroupTypeKey"]).Trim();
				}
			}
		}
		/// <summary>
		/// 向数据库插入
		/// </summary>
		public override sealed void insert()
		{
			if(isRowCanInsert())
			{
			}
		}
		/// <summary>
		/// 更新数据库
		/// </summary>
		public override sealed void update()
		{
			if(isRowCanUpdate())
			{
			}
		}
	}
}
