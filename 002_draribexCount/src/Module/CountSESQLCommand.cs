/*
 * Keeps per-day search engine counters for a site in one table. isinsertNew first looks for the
 * row matching date, site key and engine key. If none exists, it inserts one with PV, UV and IP
 * all set to 1 and returns true. If one exists, it adds 1 to PV, and to UV and IP only when the
 * matching flags are set, then returns false. CountPage uses that return value to count an engine
 * only once per day.
 */
using System;
using System.Data.SqlClient;

using draribex.Public.ClientDB;
using draribex.Public.PFW;

namespace draribex.Count.Module
{
 public class CountSESQLCommand : ClassSQLCommand
 {

  public CountSESQLCommand()
  {
   tableName = "draribex_Count_SE";

  }

  public bool isinsertNew(DateTime nDealDate, string nwid, string nSEKey, bool resultUV, bool resultIP)
  {
   bool ret = false;

   ReaderControlParameter ReaderCommand = new ReaderControlParameter();
   ReaderCommand.DBAgent = DBAgent;

   // The date is written into the SQL text between #@D markers as short date text, while wid and
   // SEKey are passed as parameters.
   ReaderCommand.SQLText = "select wid from " + tableName + " where countDate=#@D" + nDealDate.ToString("d") + "#@D and wid=@wid and SEKey=@SEKey";
   ReaderCommand.initCommand();
   ReaderCommand.addParameter(nwid, "@wid");
   ReaderCommand.addParameter(nSEKey, "@SEKey");
   ReaderCommand.loadReader();





   if (ReaderCommand.isReaderEmpty())
   {
    ReaderCommand.closeReader();
    ReaderCommand = null;





    //插入新的记录
    ret = true;
    CommandParameterControl CommandCmd = new CommandParameterControl();
    CommandCmd.DBAgent = DBAgent;


    // A new row starts at 1 for PV, UV and IP whatever resultUV and resultIP say, with
    // averageAccess 0 and the date split into year, month and day columns.
    CommandCmd.SQLText = "INSERT INTO " + tableName + "  (countDate, wid,SEKey, PV,UV,IP,averageAccess, yearCount, monthCount, dayCount ) VALUES ( #@D"
     + nDealDate.ToString("d") + "#@D"
     + ",@wid,@SEKey,1,1,1,0,"
     + nDealDate.Year.ToString() + ", "
     + nDealDate.Month.ToString() + ", "
     + nDealDate.Day.ToString() + ")";


    CommandCmd.initCommand();
    CommandCmd.addParameter(nwid, "@wid");

    CommandCmd.addParameter(nSEKey, "@SEKey");


    CommandCmd.ExecuteNonQuery();
    CommandCmd.Close();
    CommandCmd = null;

   }
   else
   {
    ReaderCommand.closeReader();
    ReaderCommand = null;



    // With resultUV true and resultIP false the text becomes "set PV=PV+1 ,UV=UV+1".
    string strSql = "update " + tableName + " set PV=PV+1 ";

    if (resultUV)
    {
     strSql += ",UV=UV+1";
    }

    if (resultIP)
    {
     strSql += ",IP=IP+1";
    }
    CommandParameterControl CommandCmd = new CommandParameterControl();
    CommandCmd.DBAgent = DBAgent;

    CommandCmd.SQLText = strSql + " where countDate=#@D" + nDealDate.ToString("d") + "#@D and wid=@wid and SEKey=@SEKey";

    CommandCmd.initCommand();
    CommandCmd.addParameter(nwid, "@wid");

    CommandCmd.addParameter(nSEKey, "@SEKey");

    CommandCmd.ExecuteNonQuery();
    CommandCmd.Close();
    CommandCmd = null;
   }

   return ret;

  }
 }
}
