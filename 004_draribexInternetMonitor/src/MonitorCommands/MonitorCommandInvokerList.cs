/*
 * Registry of MonitorCommandInvoker objects keyed by group type key. Main.run fills it and shares
 * it with the monitor-group update worker.
 */
using System.Collections.Generic;
using System.Collections;

using System.Net.Mail;
using draribex.Public.Config;

namespace draribex.InternetMonitor.MonitorCommands
{
    public class MonitorCommandInvokerList 
    {
        /// <summary>
        /// Replaced by Main through the DBAgent setter.
        /// </summary>
        private draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();

        /// <summary>
        /// 所使用数据库连接
        /// </summary>
        public draribex.Public.ClientDB.DBAgent DBAgent
        {
            get { return theDBAgent; }
            set { theDBAgent = value; }
        }


		private Hashtable MonitorCommandInvokers = new Hashtable();

		/// <summary>
		/// Returns the live table, not a copy; after ClearAll, a caller's earlier reference still
		/// holds the old entries.
		/// </summary>
		public Hashtable getMonitorCommandInvokers()
		{
			return MonitorCommandInvokers;
		}

        /// <summary>
        /// First registration wins: an invoker whose key is already present is ignored, not swapped
        /// in.
        /// </summary>
        public void registerObserver(MonitorCommandInvoker nMonitorCommandInvoker)
        {
            if (!MonitorCommandInvokers.ContainsKey(nMonitorCommandInvoker.grouyTypeKey))
            {
				MonitorCommandInvokers.Add(nMonitorCommandInvoker.grouyTypeKey, nMonitorCommandInvoker);
            }
        }

        /// <summary>
        /// Removes whatever is stored under the key, even if it is a different invoker instance.
        /// </summary>
        public void removeObserver(MonitorCommandInvoker nMonitorCommandInvoker)
        {
            if (MonitorCommandInvokers.ContainsKey(nMonitorCommandInvoker.grouyTypeKey))
            {
				MonitorCommandInvokers.Remove(nMonitorCommandInvoker.grouyTypeKey);
            }
        }



		/// <summary>
		/// Returns null for an unknown key.
		/// </summary>
		public MonitorCommandInvoker getObserver(string ngrouyTypeKey)
        {
            if (MonitorCommandInvokers.ContainsKey(ngrouyTypeKey))
            {
				return (MonitorCommandInvoker)MonitorCommandInvokers[ngrouyTypeKey];
            }
            else
            {
                return null;
            }
		}
		/// <summary>
        /// 清除所有监控组
        /// </summary>
		public void ClearAll()
        {
			MonitorCommandInvokers = new Hashtable();
        }


    }
}
