/*
 * Maintains one row per site per day of visit totals, with hourly columns. insertNewDate must run
 * for a date and site before updateTime, because updateTime only changes an existing row and
 * affects nothing if none matches. getMaxPV, getMaxUV and getMaxIP all go through getMax, which
 * returns the best day for one column as a two-item list.
 */
using System;
using System.Collections;
using draribex.Public.ClientDB;
using draribex.Public.PFW;

namespace draribex.Count.Module
{
    /// <summary>
    /// 站点每日统计(draribex_Count_Date)：每个站点每天一行，含24小时分段
    /// </summary>
    public class CountDateSQLCommand : ClassSQLCommand
    {
        public CountDateSQLCommand()
        {
            tableName = "draribex_Count_Date";
        }

        /// <summary>
        /// 当天还没有统计行时插入一行，计数都为0
        /// </summary>
        public void insertNewDate(DateTime nDate, string nwid)
        {
            ReaderControlParameter myRead = new ReaderControlParameter();
            myRead.DBAgent = DBAgent;
            // Checking before inserting means repeated calls for the same day and site leave a
            // single row.
            myRead.SQLText = "select wid from " + tableName + " where countDate=@countDate and wid=@wid";
            myRead.initCommand();
            myRead.addParameter(nDate.Date, "@countDate");
            myRead.addParameter(nwid, "@wid");
            myRead.loadReader();
            bool isNew = myRead.isReaderEmpty();
            myRead.closeReader();
            myRead = null;
            if (isNew)
            {
                CommandParameterControl myCommand = new CommandParameterControl();
                myCommand.DBAgent = DBAgent;
                // The counter columns are not listed, so their starting values come from the table
                // definition.
                myCommand.SQLText = "insert into " + tableName + " (wid,countDate,yearCount,monthCount,dayCount)"
                    + " values (@wid,@countDate,@yearCount,@monthCount,@dayCount)";
                myCommand.initCommand();
                myCommand.addParameter(nwid, "@wid");
                myCommand.addParameter(nDate.Date, "@countDate");
                myCommand.addParameter(nDate.Year, "@yearCount");
                myCommand.addParameter(nDate.Month, "@monthCount");
                myCommand.addParameter(nDate.Day, "@dayCount");
                myCommand.ExecuteNonQuery();
                myCommand.Close();
                myCommand = null;
            }
        }

        /// <summary>
        /// 把一条访问记录计入当天：PV加1，其余各数加上传入的增量，访问时刻所在小时的分段同样增加。
        /// nSEPV 搜索引擎来访，nSEUV 直接输入地址来访，nSEIP 搜索引擎IP，nDirectIP 直接输入地址IP，nNewUV 老访客
        /// </summary>
        public void updateTime(DateTime npagein, string nwid, int nUV, int nIP, int nSEPV, int nSEUV, int nSEIP, int nDirectIP, int nNewUV)
        {
            // Hour columns are numbered 1 to 24, so a visit at 00:30 goes to PVtime1 and one at
            // 23:10 goes to PVtime24. The column name is built only from these digits.
            string hour = (npagein.Hour + 1).ToString();
            CommandParameterControl myCommand = new CommandParameterControl();
            myCommand.DBAgent = DBAgent;
            myCommand.SQLText = "update " + tableName + " set PV=PV+1,UV=UV+@UV,IP=IP+@IP,SE=SE+@SE,SEIP=SEIP+@SEIP,"
                + "directAccess=directAccess+@directAccess,directIP=directIP+@directIP,oldclient=oldclient+@oldclient,"
                + "PVtime" + hour + "=PVtime" + hour + "+1,UVtime" + hour + "=UVtime" + hour + "+@UV,IPtime" + hour + "=IPtime" + hour + "+@IP"
                + " where countDate=@countDate and wid=@wid";
            myCommand.initCommand();
            // @UV and @IP each appear twice in the SQL, for the day total and for the hour column,
            // but each is bound once and both uses take the same value.
            myCommand.addParameter(nUV, "@UV");
            myCommand.addParameter(nIP, "@IP");
            myCommand.addParameter(nSEPV, "@SE");
            myCommand.addParameter(nSEIP, "@SEIP");
            myCommand.addParameter(nSEUV, "@directAccess");
            myCommand.addParameter(nDirectIP, "@directIP");
            myCommand.addParameter(nNewUV, "@oldclient");
            // Date selects the row that insertNewDate created for the day of the visit.
            myCommand.addParameter(npagein.Date, "@countDate");
            myCommand.addParameter(nwid, "@wid");
            myCommand.ExecuteNonQuery();
            myCommand.Close();
            myCommand = null;
        }

        /// <summary>
        /// 最高PV：[PV, 日期]
        /// </summary>
        public ArrayList getMaxPV(string nwid)
        {
            return getMax("PV", nwid);
        }

        public ArrayList getMaxUV(string nwid)
        {
            return getMax("UV", nwid);
        }

        public ArrayList getMaxIP(string nwid)
        {
            return getMax("IP", nwid);
        }

        /// <summary>
        /// 某项最高的一天：[数, 日期]；没有统计时为[0, 现在]
        /// </summary>
        private ArrayList getMax(string nField, string nwid)
        {
            ArrayList result = new ArrayList();
            ReaderControlParameter myRead = new ReaderControlParameter();
            myRead.DBAgent = DBAgent;
            // nField goes straight into the SQL text; the three callers only pass PV, UV or IP.
            // "top 1" with a descending sort picks one row, and ties are settled by whatever order
            // the database returns.
            myRead.SQLText = "select top 1 " + nField + ",countDate from " + tableName + " where wid=@wid order by " + nField + " desc";
            myRead.initCommand();
            myRead.addParameter(nwid, "@wid");
            myRead.loadReader();
            if (myRead.isReaderEmpty())
            {
                // An empty result still gives two items, 0 and the current local time, so callers
                // can always read both positions.
                result.Add(0);
                result.Add(DateTime.Now);
            }
            else
            {
                // For a best day of 530 PV, the list is [530, that day's countDate].
                result.Add(Convert.ToInt32(myRead.DataReader[0]));
                result.Add(Convert.ToDateTime(myRead.DataReader[1]));
            }
            myRead.closeReader();
            myRead = null;
            return result;
        }
    }
}
