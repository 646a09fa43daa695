/*
 * Records each distinct UV value seen for a site and day in draribex_Count_UV, and counts those
 * records. isinsertNew looks up the (date, wid, UV) row: if none exists it inserts one with
 * totalUV 1 and returns true, and if one exists it adds 1 to totalUV and returns false.
 * getCurrentUV counts the rows for a site whose timestamp lies between midnight of the given day
 * and the current wall-clock time on that day. Both methods run their SQL through helper objects
 * that share this command's DBAgent.
 */
using System;
using draribex.Public.ClientDB;
using draribex.Public.PFW;

namespace draribex.Count.Module {
    public class CountUVSQLCommand : ClassSQLCommand {
        public CountUVSQLCommand() {
            tableName = "draribex_Count_UV";
        }
        /// <summary>
        /// Returns true only when no row existed and a new one was inserted. The lookup and the
        /// write run as two separate commands.
        /// </summary>
        public bool isinsertNew(DateTime nDealDate,string nwid,long nUV) {
            bool result = false;
            ReaderControlParameter nct1 = new ReaderControlParameter();
            nct1.DBAgent = DBAgent;
            // Dates are text formatted by the current culture and wrapped in #@D markers. wid and
            // UV are bound as parameters.
            nct1.SQLText = "select wid from "+ tableName+ " where countDate=#@D" +
                nDealDate.ToString("d") + "#@D and wid=@wid and UV=@UV";
            nct1.initCommand();
            nct1.addParameter(nwid, "@wid");
            nct1.addParameter(nUV,"@UV");
            nct1.loadReader();
            // The reader is closed before the write command is created, in both branches.
            if ( nct1.isReaderEmpty()) {
                //新的未登记的访客，则需要直接插入
                nct1.closeReader();
                nct1 = null;
                result =true;
                CommandParameterControl nct2 = new CommandParameterControl();
                nct2.DBAgent = DBAgent;
                // countDate stores the day, and countDateTime stores nDealDate in full with its
                // time of day. getCurrentUV filters on countDateTime.
                nct2.SQLText = "INSERT INTO "+tableName+ "  (countDate, countDateTime,wid,UV, totalUV ) VALUES ( #@D" + 
                    nDealDate.ToString("d") + "#@D," + "#@D" + nDealDate.ToString() + "#@D,@wid,@UV,1)";
                nct2.initCommand();
                nct2.addParameter(nwid,"@wid");
                nct2.addParameter(nUV,"@UV");
                nct2.ExecuteNonQuery();
                nct2.Close();
                nct2 = null;
            } else {
                nct1.closeReader();
                nct1 = null;
                CommandParameterControl nct2 = new CommandParameterControl();
                nct2.DBAgent = DBAgent;
                // A repeat of the same UV value only raises totalUV, so the row count stays one
                // per distinct value.
                nct2.SQLText = "update "+tableName+ " set totalUV=totalUV+1 where countDate=#@D" + nDealDate.ToString("d") 
                    +  "#@D and wid=@wid and UV=@UV";
                nct2.initCommand();
                nct2.addParameter(nwid,"@wid");
                nct2.addParameter(nUV,"@UV");
                nct2.ExecuteNonQuery();
                nct2.Close();
                nct2 = null;
            }		
            return result;
        }      
        /// <summary>
        /// The upper bound uses today's clock time on nDealDate's day. Example: nDealDate is some
        /// day and it is now 14:30:00, so rows from that day's 00:00:00 to 14:30:00 are counted.
        /// </summary>
        public int getCurrentUV(DateTime nDealDate,string nwid) {
            ReaderControlParameter nct1 = new ReaderControlParameter();
            nct1.DBAgent = DBAgent;
            // ToLongTimeString follows the current culture's long time pattern.
            nct1.SQLText = "SELECT COUNT(*) FROM  "+tableName+ "  where (countDateTime   between #@D" + 
                nDealDate.ToString("d") + " 00:00:00#@D and #@D" +  
                nDealDate.ToString("d") + " " + System.DateTime.Now.ToLongTimeString() + "#@D) and wid=@wid" ;
            nct1.initCommand();
            nct1.addParameter(nwid,"@wid");
            nct1.loadReader();
            int result;
            // Reads the single COUNT(*) column as an int.
            result = (int)nct1.DataReader[0];
            nct1.closeReader();
            nct1 = null;
            return result;
        }
    }
}
