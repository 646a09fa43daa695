/*
 * Runs maintenance and rollup statements that cover several count tables for one site, all through
 * the DBAgent inherited from the base class. Some methods roll daily rows up into site totals or
 * month rows. Others count or time visits in the site's own detail table, named
 * draribex_Count_Site_ plus a filtered wid. The rest prune old summary rows, or wipe a site's data
 * entirely or just reset it. Each method builds its SQL as text, with dates written in as
 * culture-formatted #@D literals and wid bound as @wid. Each then runs one command and closes it.
 */
using System;
using System.Text;
using draribex.Public.PFW;
using draribex.Public.ClientDB;


namespace draribex.Count.Module
{
	public class MuiltTableSQLCommand:ClassSQLCommand
	{
        


        /// <summary>
        /// Adds daily PV, UV and IP sums onto the site's running totals. The totals are
        /// incremented, not recomputed, so the same date range must not be applied twice.
        /// </summary>
        public void UpdateCountSiteTotalCount(int ndealDatadiff,string nwid)
        {
            string beginDateTime = "#@D";
            // The range runs from 00:00:00 on the day ndealDatadiff days ago to 23:59:59
            // yesterday. For example, ndealDatadiff 3 covers the three full days before today.
            // With 0, the start falls after the end, so no rows match and nothing changes.
            System.DateTime theDealDate = System.DateTime.Now;
            theDealDate = theDealDate.AddDays(-1 * ndealDatadiff);
            beginDateTime += theDealDate.ToString("d") + " 00:00:00#@D";

            
            string endDateTime = "#@D";
            theDealDate = System.DateTime.Now;
            theDealDate = theDealDate.AddDays(-1);
            endDateTime += theDealDate.ToString("d") + " 23:59:59#@D";

            string sql;
            sql = "update draribex_Count_Site " ;
            // If no daily rows match, SUM yields NULL, so the update only runs when the range has
            // daily rows for the site.
            sql += " set totalPV=totalPV+(select sum(PV) from draribex_Count_Date where  wid=@wid and countDate between " + beginDateTime + " and " + endDateTime + ") ,";
            sql += " totalUV=totalUV+(select sum(UV) from draribex_Count_Date where wid=@wid and countDate between " + beginDateTime + " and " + endDateTime + ") ,";
            sql += " totalIP=totalIP+(select sum(IP) from draribex_Count_Date where wid=@wid and countDate between " + beginDateTime + " and " + endDateTime + ")  ";
            
            sql += "where wid=@wid";
            sql += " and exists (select wid from draribex_Count_Date where wid=@wid and countDate between " + beginDateTime + " and " + endDateTime + ")";
            CommandParameterControl theCommon = new CommandParameterControl();
            theCommon.DBAgent = base.DBAgent;
            theCommon.SQLText = sql;
            theCommon.initCommand();
            theCommon.addParameter(nwid, "@wid");
            theCommon.ExecuteNonQuery();
            theCommon.Close();
            theCommon = null;
        }

        /// <summary>
        /// Overwrites the month row's PV, IP and UV with the sums of that month's daily rows, so
        /// repeating the call gives the same result. If no month row exists yet, nothing is
        /// updated.
        /// </summary>
        public void UpdateCountMonthTotalCount(System.DateTime nDealDate,string nwid)
        {
            CommandParameterControl theCommon = new CommandParameterControl();
            theCommon.DBAgent = base.DBAgent;
            theCommon.SQLText = "UPDATE draribex_Count_Month SET PV =(SELECT SUM(PV) FROM draribex_Count_Date "
                        + " WHERE wid = @wid "
                        + " and yearcount = " + nDealDate.Year.ToString() + " AND monthCount = " + nDealDate.Month + "),"
                        + "IP =(SELECT SUM(IP) FROM draribex_Count_Date "
                        + " WHERE wid = @wid "
                        + " and yearcount = " + nDealDate.Year.ToString() + " AND monthCount = " + nDealDate.Month + "),"
                        + "UV =(SELECT SUM(UV) FROM draribex_Count_Date "
                        + " WHERE wid = @wid "
                        + " and yearcount = " + nDealDate.Year.ToString() + " AND monthCount = " + nDealDate.Month + ")"
                        + " WHERE (wid = @wid"
                        + " ) AND (yearCount = " + nDealDate.Year.ToString()
                        + ") AND (monthCount = " + nDealDate.Month + ")";
            theCommon.initCommand();
            theCommon.addParameter(nwid, "@wid");
            theCommon.ExecuteNonQuery();
            theCommon.Close();
            theCommon = null;
        }

        public int getCurrentPV(System.DateTime nDealDate, string nwid)
        {
            ReaderControlParameter theRead = new ReaderControlParameter();
            theRead.DBAgent=base.DBAgent;
            theRead.SQLText = "select COUNT(*) from draribex_Count_Site_" + safeTableSuffix(nwid) + " where (pagein  between #@D"
            + nDealDate.ToString("d") + " 00:00:00#@D and #@D" + nDealDate.ToString("d") + " "
            + System.DateTime.Now.ToLongTimeString() + "#@D) ";
            theRead.initCommand();
            theRead.loadReader();
            int count=(int) theRead.DataReader[0];
            theRead.closeReader();
            theRead=null;
            return count;
        }

        /// <summary>
        /// Stores the total time in seconds between pagein and pageout for one day's visits,
        /// despite the averageAccess column name. Only rows that have a pageout later than their
        /// pagein count.
        /// </summary>
        public void UpdateDateAccessTime(System.DateTime nDealDate, string nwid)
        {
            string sql = "UPDATE draribex_Count_Date SET averageAccess =(select ";
            // The time difference is written per database type by matching the full type name of
            // DBAgent.DBType.
            switch(DBAgent.DBType.ToString())
            {
                case "draribex.Public.ClientDB.MSSQLDBType":
                    sql +=" SUM(DATEDIFF(ss, pagein, pageout)) ";
                    break;
                case "draribex.Public.ClientDB.AccessDBType":
                    // Subtracting two Access dates gives days, so the result is scaled by 86400.
                    // For example, a visit from 10:00:00 to 10:02:30 is 150 seconds on either
                    // engine.
                    sql +=" sum(pageout - pagein)*60*60*24 ";
                    break;
            }
            sql +="FROM draribex_Count_Site_"+ safeTableSuffix(nwid)
            +" WHERE (NOT (pageout IS NULL)) and pageout>pagein and pagein  between #@D"
            + nDealDate.ToString("d") + " 00:00:00#@D and #@D" + nDealDate.ToString("d") +" 23:59:59#@D) where countDate=#@D"+ nDealDate.ToString("d") +"#@D"
            +"  and wid=@wid";
            CommandParameterControl theCommon = new CommandParameterControl();
            theCommon.DBAgent = base.DBAgent;
            theCommon.SQLText = sql;
            theCommon.initCommand();
            theCommon.addParameter(nwid, "@wid");
            theCommon.ExecuteNonQuery();
            theCommon.Close();
            theCommon = null;
        }

        /// <summary>
        /// Works like UpdateDateAccessTime, but per search-engine row. The subquery is tied to each
        /// row being updated by search=draribex_Count_SE.SEKey.
        /// </summary>
        public void UpdateSEAccessTime(System.DateTime nDealDate, string nwid)
        {
            string sql = "UPDATE draribex_Count_SE SET averageAccess =(select ";
            switch(DBAgent.DBType.ToString())
            {
                case "draribex.Public.ClientDB.MSSQLDBType":
                    sql +=" SUM(DATEDIFF(ss, pagein, pageout)) ";
                    break;
                case "draribex.Public.ClientDB.AccessDBType":
                    sql +=" sum(pageout - pagein)*60*60*24 ";
                    break;
            }
            sql += "FROM draribex_Count_Site_" + safeTableSuffix(nwid)
            + " WHERE (NOT (pageout IS NULL)) and pageout>pagein and pagein  between #@D"
            + nDealDate.ToString("d") + " 00:00:00#@D and #@D" + nDealDate.ToString("d") + " 23:59:59#@D and search=draribex_Count_SE.SEKey) where countDate=#@D" + nDealDate.ToString("d") + "#@D" 
            +"  and wid=@wid";
            CommandParameterControl theCommon = new CommandParameterControl();
            theCommon.DBAgent = base.DBAgent;
            theCommon.SQLText = sql;
            theCommon.initCommand();
            theCommon.addParameter(nwid, "@wid");
            theCommon.ExecuteNonQuery();
            theCommon.Close();
            theCommon = null;
        }

        /// <summary>
        /// Prunes summary rows dated on or before the day ndays back, across fourteen tables, in
        /// one batch. The Month and Date tables and the per-site detail table are not touched.
        /// </summary>
        public void deleTotalData(int ndays, string nwid)
        {
            string sql = "";
            // ndays is raised to at least 2. So 0 or 1 also cuts at two days ago, which always
            // keeps today's and yesterday's rows.
            if (ndays < 2)
            {
                ndays = 2;
            }
            string dealDate;
            System.DateTime theDealDate = System.DateTime.Now;
            theDealDate = theDealDate.AddDays(-ndays);
            dealDate = theDealDate.ToString("d");
            sql += "DELETE FROM draribex_Count_UV where countDate<=#@D" + dealDate + "#@D and wid=@wid;";
            sql += "delete FROM draribex_Count_SE where countDate<=#@D" + dealDate + "#@D and wid=@wid;";
            sql += "delete FROM draribex_Count_IP where countDate<=#@D" + dealDate + "#@D and wid=@wid;";
            sql += "delete FROM draribex_Count_Keyword where countDate<=#@D" + dealDate + "#@D and wid=@wid;";
            sql += "delete FROM draribex_Count_UrlFrom where countDate<=#@D" + dealDate + "#@D and wid=@wid;";
            sql += "delete FROM draribex_Count_UrlFromDetail where countDate<=#@D" + dealDate + "#@D and wid=@wid;";
            sql += "delete FROM draribex_Count_UrlCome where countDate<=#@D" + dealDate + "#@D and wid=@wid;";
            sql += "delete FROM draribex_Count_UrlComeDetail where countDate<=#@D" + dealDate + "#@D and wid=@wid;";
            sql += "delete FROM draribex_Count_Browser where countDate<=#@D" + dealDate + "#@D and wid=@wid;";
            sql += "delete FROM draribex_Count_BrVer where countDate<=#@D" + dealDate + "#@D and wid=@wid;";
            sql += "delete FROM draribex_Count_Lang where countDate<=#@D" + dealDate + "#@D and wid=@wid;";
            sql += "delete FROM draribex_Count_OS where countDate<=#@D" + dealDate + "#@D and wid=@wid;";
            sql += "delete FROM draribex_Count_Screen where countDate<=#@D" + dealDate + "#@D and wid=@wid;";
            sql += "delete FROM draribex_Count_Area where countDate<=#@D" + dealDate + "#@D and wid=@wid;";
            CommandParameterControl theCommon = new CommandParameterControl();
            theCommon.DBAgent = base.DBAgent;
            theCommon.SQLText = sql;
            theCommon.initCommand();
            theCommon.addParameter(nwid, "@wid");
            theCommon.ExecuteNonQuery();
            theCommon.Close();
            theCommon = null;
        }

        /// <summary>
        /// Removes every summary row for the site, including its Month and Date rows, in one batch.
        /// It then drops the site's detail table in a second command that takes no parameter. The
        /// site's own draribex_Count_Site row is left in place.
        /// </summary>
        public void DeleALLData(string nwid)
        {
            string sql = "";
            sql += "DELETE FROM draribex_Count_UV where wid=@wid;";
            sql += "delete FROM draribex_Count_SE where wid=@wid;";
            sql += "delete FROM draribex_Count_IP where wid=@wid;";
            sql += "delete FROM draribex_Count_Keyword where  wid=@wid;";
            sql += "delete FROM draribex_Count_UrlFrom where  wid=@wid;";
            sql += "delete FROM draribex_Count_UrlFromDetail where wid=@wid;";
            sql += "delete FROM draribex_Count_UrlCome where wid=@wid;";
            sql += "delete FROM draribex_Count_UrlComeDetail where  wid=@wid;";
            sql += "delete FROM draribex_Count_Browser where  wid=@wid;";
            sql += "delete FROM draribex_Count_BrVer where  wid=@wid;";
            sql += "delete FROM draribex_Count_Lang where wid=@wid;";
            sql += "delete FROM draribex_Count_OS where wid=@wid;";
            sql += "delete FROM draribex_Count_Screen where wid=@wid;";
            sql += "delete FROM draribex_Count_Area where wid=@wid;";
            sql += "delete FROM draribex_Count_Month where wid=@wid;";
            sql += "delete FROM draribex_Count_Date where wid=@wid;";

            CommandParameterControl theCommon = new CommandParameterControl();
            theCommon.DBAgent = base.DBAgent;
            theCommon.SQLText = sql;
            theCommon.initCommand();
            theCommon.addParameter(nwid, "@wid");
            theCommon.ExecuteNonQuery();
            theCommon.Close();
            theCommon = null;
            theCommon = new CommandParameterControl();
            theCommon.DBAgent = base.DBAgent;
            theCommon.SQLText = "drop table draribex_Count_Site_" + safeTableSuffix(nwid);
            theCommon.initCommand();
            theCommon.ExecuteNonQuery();
            theCommon.Close();
            theCommon = null;
        }

        /// <summary>
        /// Deletes the same tables as DeleALLData, but keeps the detail table and only empties it.
        /// It then sets the site's max and total counters back to zero, all in a single batch.
        /// </summary>
        public void ClearALLData(string nwid)
        {
            string sql = "";
            sql += "DELETE FROM draribex_Count_UV where wid=@wid;";
            sql += "delete FROM draribex_Count_SE where wid=@wid;";
            sql += "delete FROM draribex_Count_IP where wid=@wid;";
            sql += "delete FROM draribex_Count_Keyword where  wid=@wid;";
            sql += "delete FROM draribex_Count_UrlFrom where  wid=@wid;";
            sql += "delete FROM draribex_Count_UrlFromDetail where wid=@wid;";
            sql += "delete FROM draribex_Count_UrlCome where wid=@wid;";
            sql += "delete FROM draribex_Count_UrlComeDetail where  wid=@wid;";
            sql += "delete FROM draribex_Count_Browser where  wid=@wid;";
            sql += "delete FROM draribex_Count_BrVer where  wid=@wid;";
            sql += "delete FROM draribex_Count_Lang where wid=@wid;";
            sql += "delete FROM draribex_Count_OS where wid=@wid;";
            sql += "delete FROM draribex_Count_Screen where wid=@wid;";
            sql += "delete FROM draribex_Count_Area where wid=@wid;";
            sql += "delete FROM draribex_Count_Month where wid=@wid;";
            sql += "delete FROM draribex_Count_Date where wid=@wid;";
            sql += "delete draribex_Count_Site_"+ safeTableSuffix(nwid) +";";
            sql += "update draribex_Count_Site set maxPV=0,maxUV=0,maxIP=0,totalPV=0,totalUV=0,totalIP=0 where wid=@wid;";
            CommandParameterControl theCommon = new CommandParameterControl();
            theCommon.DBAgent = base.DBAgent;
            theCommon.SQLText = sql;
            theCommon.initCommand();
            theCommon.addParameter(nwid, "@wid");
            theCommon.ExecuteNonQuery();
            theCommon.Close();
            theCommon = null;
        }

        /// <summary>
        /// Keeps only letters, digits and underscores of wid for use in a table name. For example,
        /// "ab-12" becomes "ab12", so wid values that differ only in dropped characters share one
        /// table. A null wid gives an empty suffix.
        /// </summary>
        private static string safeTableSuffix(string nwid)
        {
            if (nwid == null) return "";
            StringBuilder theSuffix = new StringBuilder();
            foreach (char c in nwid)
            {
                if (char.IsLetterOrDigit(c) || c == '_') theSuffix.Append(c);
            }
            return theSuffix.ToString();
        }
    }
}
