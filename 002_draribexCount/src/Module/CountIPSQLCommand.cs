/*
 * Keeps one row per site, day and IP in draribex_Count_IP. isinsertNew checks whether that row
 * exists and then writes once: it inserts the row with PV and UV at 1, or raises the counters of
 * the existing row. getCurrentIP counts a day's rows up to the current clock time, and
 * gettotalPVUV sums one counter over a day. All three run their SQL through the DBAgent inherited
 * from ClassSQLCommand.
 */
using System;
using draribex.Public.ClientDB;
using draribex.Public.PFW;

namespace draribex.Count.Module
{
    /// <summary>
    /// 每日IP统计(draribex_Count_IP)：每个站点每天每个IP一行
    /// </summary>
    public class CountIPSQLCommand : ClassSQLCommand
    {
        public CountIPSQLCommand()
        {
            // Every SQL text below is built from this name, while the values from callers go in as
            // parameters.
            tableName = "draribex_Count_IP";
        }

        /// <summary>
        /// 当天第一次出现的IP插入一行(PV、UV为1)并返回true；已有的IP PV加1，新访客时UV加1，返回false
        /// </summary>
        public bool isinsertNew(DateTime nDealDate, string nwid, string nIPs, bool nNewUV)
        {
            bool result = false;
            ReaderControlParameter myRead = new ReaderControlParameter();
            myRead.DBAgent = DBAgent;
            myRead.SQLText = "select wid from " + tableName + " where countDate=@countDate and wid=@wid and IP=@IP";
            myRead.initCommand();
            myRead.addParameter(nDealDate.Date, "@countDate");
            myRead.addParameter(nwid, "@wid");
            myRead.addParameter(nIPs, "@IP");
            myRead.loadReader();
            // An empty reader means this IP has no row yet for that site and day. This flag picks
            // insert or update below and is also the method's return value.
            result = myRead.isReaderEmpty();
            myRead.closeReader();
            myRead = null;

            CommandParameterControl myCommand = new CommandParameterControl();
            myCommand.DBAgent = DBAgent;
            if (result)
            {
                // countDate gets only the day (nDealDate.Date, added after the branch), while
                // countDateTime keeps the full time of this first visit. getCurrentIP filters on
                // countDateTime.
                myCommand.SQLText = "insert into " + tableName + " (wid,countDate,countDateTime,IP,PV,UV,yearCount,monthCount,dayCount)"
                    + " values (@wid,@countDate,@countDateTime,@IP,1,1,@yearCount,@monthCount,@dayCount)";
                myCommand.initCommand();
                myCommand.addParameter(nDealDate, "@countDateTime");
                myCommand.addParameter(nDealDate.Year, "@yearCount");
                myCommand.addParameter(nDealDate.Month, "@monthCount");
                myCommand.addParameter(nDealDate.Day, "@dayCount");
            }
            else
            {
                // nNewUV is read only here. A first-time IP is inserted with UV 1 whatever the
                // flag says, but a repeat IP gains a UV only when the caller marks the visitor as
                // new.
                myCommand.SQLText = "update " + tableName + " set PV=PV+1" + (nNewUV ? ",UV=UV+1" : "")
                    + " where countDate=@countDate and wid=@wid and IP=@IP";
                myCommand.initCommand();
            }
            // Both SQL texts use these three parameters, so they are added after the branch: as
            // values in the insert, and in the where clause of the update.
            myCommand.addParameter(nwid, "@wid");
            myCommand.addParameter(nDealDate.Date, "@countDate");
            myCommand.addParameter(nIPs, "@IP");
            myCommand.ExecuteNonQuery();
            myCommand.Close();
            myCommand = null;
            return result;
        }

        /// <summary>
        /// 某天0点到现在这一时刻之间出现的IP数
        /// </summary>
        public int getCurrentIP(DateTime nDate, string nwid)
        {
            ReaderControlParameter myRead = new ReaderControlParameter();
            myRead.DBAgent = DBAgent;
            myRead.SQLText = "select count(*) from " + tableName + " where countDateTime between @begin and @end and wid=@wid";
            myRead.initCommand();
            myRead.addParameter(nDate.Date, "@begin");
            // The end is the given day plus today's time of day, so a past day is cut at the same
            // hour. At 10:30 it counts IPs first seen between 00:00 and 10:30 of that day, because
            // countDateTime is written only on insert.
            myRead.addParameter(nDate.Date + DateTime.Now.TimeOfDay, "@end");
            myRead.addParameter(nwid, "@wid");
            myRead.loadReader();
            int result = Convert.ToInt32(myRead.DataReader[0]);
            myRead.closeReader();
            myRead = null;
            return result;
        }

        /// <summary>
        /// 某天全部IP的PV合计(nType为"PV")或UV合计(其它)
        /// </summary>
        public int gettotalPVUV(DateTime nDate, string nwid, string nType)
        {
            ReaderControlParameter myRead = new ReaderControlParameter();
            myRead.DBAgent = DBAgent;
            myRead.SQLText = "select sum(" + (nType == "PV" ? "PV" : "UV") + ") from " + tableName + " where countDate=@countDate and wid=@wid";
            myRead.initCommand();
            myRead.addParameter(nDate.Date, "@countDate");
            myRead.addParameter(nwid, "@wid");
            myRead.loadReader();
            object total = myRead.DataReader[0];
            myRead.closeReader();
            myRead = null;
            // SUM over no rows gives NULL, which is returned as 0.
            return total is DBNull ? 0 : Convert.ToInt32(total);
        }
    }
}
