/*
 * Keeps per-day, per-site counts for each browser version in one table. update first checks, with
 * a parameterised select, whether a row exists for the date, site, version and browser. It then
 * either inserts a new row with every counter at 1 and the date split into year, month and day
 * columns, or increments the existing row. The check and the write are separate statements on the
 * same agent.
 */
using System;
using draribex.Public.ClientDB;
using draribex.Public.PFW;

namespace draribex.Count.Module
{
    /// <summary>
    /// 每日浏览器版本统计(draribex_Count_BrVer)
    /// </summary>
    public class CountBrVerSQLCommand : ClassSQLCommand
    {
        public CountBrVerSQLCommand()
        {
            tableName = "draribex_Count_BrVer";
        }

        /// <summary>
        /// 当天第一次出现的浏览器版本插入一行(PV、UV、IP为1)；已有的PV加1，UV、IP按标志加1。版本为空时不记
        /// </summary>
        public void update(DateTime nDealDate, string nwid, string nbrver, string nbrowser, bool resultUV, bool resultIP)
        {
            // Blank versions are skipped; a null version throws here.
            if (nbrver.Trim() == "")
            {
                return;
            }
            ReaderControlParameter myRead = new ReaderControlParameter();
            myRead.DBAgent = DBAgent;
            myRead.SQLText = "select wid from " + tableName + " where countDate=@countDate and wid=@wid and brver=@brver and browser=@browser";
            myRead.initCommand();
            // Date drops the time of day, so every visit on one day lands on the same row.
            myRead.addParameter(nDealDate.Date, "@countDate");
            myRead.addParameter(nwid, "@wid");
            myRead.addParameter(nbrver, "@brver");
            myRead.addParameter(nbrowser, "@browser");
            myRead.loadReader();
            // Only whether a row exists matters; the selected wid is never read.
            bool isNew = myRead.isReaderEmpty();
            myRead.closeReader();
            myRead = null;

            CommandParameterControl myCommand = new CommandParameterControl();
            myCommand.DBAgent = DBAgent;
            if (isNew)
            {
                // A new row starts with UV and IP at 1, whatever resultUV and resultIP say, so the
                // first sighting of a version on a day counts as one visitor and one IP.
                myCommand.SQLText = "insert into " + tableName + " (countDate,wid,brver,browser,PV,UV,IP,yearCount,monthCount,dayCount)"
                    + " values (@countDate,@wid,@brver,@browser,1,1,1,@yearCount,@monthCount,@dayCount)";
                myCommand.initCommand();
                myCommand.addParameter(nDealDate.Year, "@yearCount");
                myCommand.addParameter(nDealDate.Month, "@monthCount");
                myCommand.addParameter(nDealDate.Day, "@dayCount");
            }
            else
            {
                // Only the flagged counters are added to the SQL. With resultUV true and resultIP
                // false, the statement sets PV=PV+1,UV=UV+1.
                myCommand.SQLText = "update " + tableName + " set PV=PV+1" + (resultUV ? ",UV=UV+1" : "") + (resultIP ? ",IP=IP+1" : "")
                    + " where countDate=@countDate and wid=@wid and brver=@brver and browser=@browser";
                myCommand.initCommand();
            }
            // The four key parameters are added after initCommand in both branches, because the
            // insert and the update both use the same four values.
            myCommand.addParameter(nDealDate.Date, "@countDate");
            myCommand.addParameter(nwid, "@wid");
            myCommand.addParameter(nbrver, "@brver");
            myCommand.addParameter(nbrowser, "@browser");
            myCommand.ExecuteNonQuery();
            myCommand.Close();
            myCommand = null;
        }
    }
}
