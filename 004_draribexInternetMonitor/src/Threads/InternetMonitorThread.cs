/*
 * Base for the monitor's worker threads. Each worker gets a database agent, a sleep interval, and
 * run and pause flags that a subclass's run loop consults. ExecuteAllBreak blocks the calling
 * thread until another thread sets Pause or a time limit passes. It also marks the worker as
 * stopped for that reason until Pause is cleared.
 */
using System;
using System.Threading;
using System.Net.Sockets;
using System.Data.SqlClient;

namespace draribex.InternetMonitor.Threads
{
    public abstract class InternetMonitorThread
    {
        private draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
        /// <summary>
        /// 获取或更改操作数据库句柄
        /// </summary>
        public draribex.Public.ClientDB.DBAgent DBAgent
        {
            get { return theDBAgent; }
            set { theDBAgent = value; }
        }           
        private int thethreadsleep=0;
        /// <summary>
        /// 获取或更改线程睡眠时间
        /// </summary>
        public int threadsleep
        {
            get { return thethreadsleep; }
            set { thethreadsleep = value; }
        }           
        private bool theisrun=true;
        /// <summary>
        /// 获取或更改线程状态
        /// </summary>
        public bool isrun
        {
            get { return theisrun; }
            set { theisrun = value; }
        }


        private bool thePause = false;

        /// <summary>
        /// 获取或更改线程暂停状态
        /// </summary>
        public bool Pause
        {
            get { return thePause; }
            // Clearing Pause also clears IsExecuteAllBreak; setting it leaves that flag alone.
            set { thePause = value; if (!value) theIsExecuteAllBreak = false; }
        }
        private bool theIsExecuteAllBreak = false;
        /// <summary>
        /// 硬盘过低导致的软件暂停
        /// </summary>
        public bool IsExecuteAllBreak
        {
            get { return theIsExecuteAllBreak; }
        }
        /// <summary>
        /// 软件暂停
        /// </summary>
        public void ExecuteAllBreak(int nSleep, int nMaxMinuite)
        {
            theIsExecuteAllBreak = true;
            thePause = false;
            DateTime aDateTime = System.DateTime.Now;
            // Pause has just been cleared; the loop now polls every nSleep ms and exits when
            // another thread sets Pause to true, or sets it itself after nMaxMinuite minutes. With
            // 1000 and 30 it checks once a second for up to 30 minutes; a limit of 0 or less
            // returns on the first check.
            while (thePause == false)
            {
                TimeSpan aTimeSpan = DateTime.Now - aDateTime;
                if (aTimeSpan.TotalMinutes >= nMaxMinuite)
                {
                    thePause = true;
                    return;
                }

                System.Threading.Thread.Sleep(nSleep);
            }
            return;
        }

        public abstract void run();


    }
}
