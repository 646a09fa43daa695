/*
 * Records page visits in a per-key site table and keeps those rows up to date. insertPageIn adds a
 * row with the current server time as pagein and isdeal false. updatePageOut stamps pageout on the
 * row found by cid and currentPageID, and updateisdeal marks rows as analysed. deleteDayBefault
 * purges old rows. tableName is rebuilt only in the c_widtableNameKey setter, so set the key
 * before issuing any command.
 */
using System;
using draribex.Public.ClientDB;
using draribex.Public.PFW;
using draribex.Public.Log;

namespace draribex.Count.Module
{
    public class CountSiteDetailSQLCommand : ClassSQLCommand
    {
        /// <summary>
        /// Assigning this default does not update tableName; only the property setter does.
        /// </summary>
        string thec_widtableNameKey = "10000";
        public CountSiteDetailSQLCommand()
        {

        }

        public string c_widtableNameKey
        {
            set
            {
                thec_widtableNameKey = value;
                // The key is joined into the SQL as raw text. For example, key "123" gives table
                // "draribex_Count_Site_123".
                tableName = "draribex_Count_Site_" + thec_widtableNameKey;
            }
            get
            {
                return thec_widtableNameKey;
            }
        }

        /// <summary>
        /// 地址分析完毕，修改状态
        /// </summary>
        public void updateisdeal(long ncid, DateTime npagein)
        {
            // Default DateTime text carries no milliseconds, so ".000" and ".999" are appended to
            // match any row whose pagein falls within that same second of npagein.
            execCommand("update "+tableName+" set isdeal=#@true@# where cid="+ncid+" and (pagein between #@D"+ npagein + ".000#@D and #@D" + npagein + ".999#@D)");
        }

        public void insertPageIn(string ncid,
                                 UInt64 nip, 
                                 string nips,
                                 int nbrowser,
                                 string nbrver,
                                 int nlang,
                                 int nos,
                                 int nscreen,
                                 string nurlCur,
                                 string nurlFrom,
                                 string nsearch,
                                 string nkeyword,
                                 string nnew,
                                 string ncurrentPageID)
        {
            try
            {
                CommandParameterControl thecpc = new CommandParameterControl();
                thecpc.DBAgent = DBAgent;
                // ip is written into the SQL as a number, while the other values go through
                // parameters; every new row starts with isdeal false.
                thecpc.SQLText = "insert into " + tableName + " (cid,pagein,ip,ips,browser,brver,lang,os,screen,urlCur,urlFrom,search,keyword,isdeal,newFlg,currentPageID) values (@cid,@pagein," + nip + ",@ips,@browser,@brver,@lang,@os,@screen,@urlCur,@urlFrom,@search,@keyword,#@false@#,@newFlg,@currentPageID)";

                thecpc.initCommand();

                thecpc.addParameter(ncid, "@cid");
                // pagein is the server clock at insert time, not a client-supplied time.
                thecpc.addParameter(DateTime.Now, "@pagein");
                thecpc.addParameter(nips, "@ips");
                thecpc.addParameter(nbrowser, "@browser");
                thecpc.addParameter(nbrver, "@brver");
                thecpc.addParameter(nlang, "@lang");
                thecpc.addParameter(nos, "@os");
                thecpc.addParameter(nscreen, "@screen");
                thecpc.addParameter(nurlCur, "@urlCur");
                thecpc.addParameter(nurlFrom, "@urlFrom");
                thecpc.addParameter(nsearch, "@search");
                thecpc.addParameter(nkeyword, "@keyword");
                thecpc.addParameter(ncurrentPageID, "@currentPageID");
                // Only "1" after trimming, such as " 1 ", sets newFlg true and any other text sets
                // it false; a null nnew throws here and lands in the catch below.
                if (nnew.Trim() == "1")
                {
                    thecpc.addParameter(true, "@newFlg");
                }
                else
                {
                    thecpc.addParameter(false, "@newFlg");
                }

                thecpc.ExecuteNonQuery();

                thecpc.Close();
                thecpc = null;
            }
            catch (System.Exception ex)
            {
                // Failures are logged with every input and the table key, then swallowed, so the
                // caller gets no signal that the insert failed.
                AlertLog.setError(ex, "wid=" + c_widtableNameKey + " cid=" + ncid + " currentPageID=" + ncurrentPageID + " ip=" + nip + " ips=" + nips + " browser=" + nbrowser + " brver=" + nbrver + " lang=" + nlang + " os=" + nos + " screen=" + nscreen + " urlCur=" + nurlCur + " urlFrom=" + nurlFrom + " seacch=" + nsearch + " keyword=" + nkeyword + " new=" + nnew);
            }
        }

        /// <summary>
        /// 离开页面时，更新结束停留时间
        /// </summary>
        public void updatePageOut(string ncid,
                                  string ncurrentPageID)
        {
            try
            {
                CommandParameterControl thecpc = new CommandParameterControl();
                thecpc.DBAgent = DBAgent;
                // Every row sharing this cid and currentPageID gets the same pageout; if none
                // match, nothing changes.
                thecpc.SQLText = "UPDATE " + tableName + " SET pageout=@pageout where cid=@cid and currentPageID=@currentPageID";
                
                thecpc.initCommand();
               
                thecpc.addParameter(ncid, "@cid");
                thecpc.addParameter(ncurrentPageID, "@currentPageID");
                
                // pageout uses the server clock, so dwell time is pageout minus pagein on the same
                // clock.
                thecpc.addParameter(DateTime.Now, "@pageout");
                
                thecpc.ExecuteNonQuery();
                
                thecpc.Close();
                thecpc = null;

            }
            catch (System.Exception ex)
            {
                // As with insertPageIn, the error is logged and not rethrown.
                AlertLog.setError(ex, "wid=" + c_widtableNameKey + " cid=" + ncid + " currentPageID=" + ncurrentPageID);
            }
            
        }

        /// <summary>
        /// 删除两天前的数据
        /// </summary>
        public void delete2DayBefault()
        {
            // Fixed two-day retention.
            deleteDayBefault(2);
        }

        /// <summary>
        /// 删除ndays天前的数据
        /// </summary>
        public void deleteDayBefault(int ndays)
        {
            // Retention never drops below two days, so 0, 1 or negative values become 2.
            if (ndays < 2)
            {
                ndays = 2;
            }

            // ToString("d") gives only the culture's short date with no time, so the cutoff is
            // that date itself; with ndays 3, rows entered on or before the date three days back
            // are deleted.
            execCommand("delete " + tableName + " where pagein<=#@D" + DateTime.Now.AddDays(-ndays).ToString("d") + "#@D");
        }
    }
}
