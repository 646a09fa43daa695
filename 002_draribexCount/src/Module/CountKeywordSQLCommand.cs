/*
 * Keeps per-day search keyword counts for each site in the draribex_Count_Keyword table. update
 * counts one hit: it looks for the row for that day, site, search key and keyword, then either
 * inserts it with PV 1 or adds 1 to its PV. loadKeywords reads a day's keywords back with their PV
 * summed. Each method opens its own reader or command through the inherited DBAgent and closes it
 * before returning.
 */
using System;
using System.Collections;

using draribex.Public.ClientDB;
using draribex.Public.PFW;
namespace draribex.Count.Module
{
	/// <summary>
	/// CountKeywordSQLCommand 概述。
	/// </summary>
	public class  CountKeywordSQLCommand : ClassSQLCommand
	{
		//注意不能有static声明 而且构造函数无参数 传值实用方法setDBAgent
		
		public CountKeywordSQLCommand():
			base()
		{
			tableName="draribex_Count_Keyword";
		}

        /// <summary>
        /// The match uses countDate, wid, SEKey and keywords only. A later hit with the same key
        /// but different urls lands on the same row.
        /// </summary>
        public void update(DateTime nDealDate, string nwid,
            string nKeyword, string nSEKey, string nSEUrl, string nurlFrom)
        {
            ReaderControlParameter myReaderControlParameter = new ReaderControlParameter();
            myReaderControlParameter.DBAgent = DBAgent;
            // The date is written into the SQL text between #@D markers as its short date string,
            // while the other values are bound as parameters.
            myReaderControlParameter.SQLText = "select wid from " + tableName + " where countDate=#@D" + nDealDate.ToString("d")
                + "#@D and wid=@wid and SEKey=@SEKey and keywords=@keywords";
            myReaderControlParameter.initCommand();
            myReaderControlParameter.addParameter(nwid, "@wid");
            myReaderControlParameter.addParameter(nSEKey, "@SEKey");
            myReaderControlParameter.addParameter(nKeyword, "@keywords");
            myReaderControlParameter.loadReader();
            if (myReaderControlParameter.isReaderEmpty())
            {
                myReaderControlParameter.closeReader();
                myReaderControlParameter = null;
                CommandParameterControl myCommandParameterControl = new CommandParameterControl();
                myCommandParameterControl.DBAgent = DBAgent;
                // A new row starts at PV 1 and stores the year, month and day as separate numbers.
                // For example, day 7 of month 3 gives monthCount 3 and dayCount 7.
                myCommandParameterControl.SQLText = "INSERT INTO " + tableName + "  (countDate,"
                    + "wid,yearCount,monthCount,dayCount,keywords,SEKey,SEUrl,PV,urlFrom) VALUES ( #@D" + nDealDate.ToString("d") + "#@D,"
                    + "@wid," + nDealDate.Year + ", " + nDealDate.Month + ", " + nDealDate.Day + ",@keywords,@SEKey,@SEUrl,1,@urlFrom)";
                myCommandParameterControl.initCommand();
                myCommandParameterControl.addParameter(nwid, "@wid");
                myCommandParameterControl.addParameter(nKeyword, "@keywords");
                myCommandParameterControl.addParameter(nSEKey, "@SEKey");
                myCommandParameterControl.addParameter(nSEUrl, "@SEUrl");
                myCommandParameterControl.addParameter(nurlFrom, "@urlFrom");
                myCommandParameterControl.ExecuteNonQuery();
                myCommandParameterControl.Close();
                myCommandParameterControl = null;
            }
            else
            {
                myReaderControlParameter.closeReader();
                myReaderControlParameter = null;
                // An existing row gets PV plus one, and SEUrl and urlFrom are overwritten with the
                // values of the latest hit.
                string updatePart = "update " + tableName + " set PV=PV+1 ,SEUrl=@SEUrl,urlFrom=@urlFrom";
                CommandParameterControl myCommandParameterControl = new CommandParameterControl();
                myCommandParameterControl.DBAgent = DBAgent;
                myCommandParameterControl.SQLText = updatePart + " where countDate=#@D" + nDealDate.ToString("d")
                    + "#@D and wid=@wid and SEKey=@SEKey and keywords=@keywords";
                myCommandParameterControl.initCommand();
                myCommandParameterControl.addParameter(nSEUrl, "@SEUrl");
                myCommandParameterControl.addParameter(nurlFrom, "@urlFrom");
                myCommandParameterControl.addParameter(nwid, "@wid");
                myCommandParameterControl.addParameter(nSEKey, "@SEKey");
                myCommandParameterControl.addParameter(nKeyword, "@keywords");
                myCommandParameterControl.ExecuteNonQuery();
                myCommandParameterControl.Close();
                myCommandParameterControl = null;

            }
        }



		#region 继承来的 public 函数
		
		// 查询某站点当天的搜索词语
		//["关键词","搜索量"]
		public  ArrayList  loadKeywords(DateTime nDealDate,string nwid)  
		{

			ArrayList myArrayList = new ArrayList();
			ReaderControlParameter myReaderControlParameter = new ReaderControlParameter();
			myReaderControlParameter.DBAgent = DBAgent;
			// GROUP BY merges a keyword's rows across search keys, so each keyword appears once
			// with its total PV, largest first.
			myReaderControlParameter.SQLText = "SELECT keywords, SUM(PV) FROM  "
				+tableName+" where countDate=#@D"+nDealDate.ToString("d")+"#@D and wid=@wid GROUP BY keywords ORDER BY SUM(PV) DESC";

			myReaderControlParameter.initCommand();
			myReaderControlParameter.addParameter(nwid,"@wid");
			myReaderControlParameter.loadReader();
			string[] onekeyWord;
			if(myReaderControlParameter.isReaderEmpty()==false)
			{
				// The first row is read before Read is called, so this relies on isReaderEmpty
				// having left the reader on the first row. An empty result returns an empty list.
				do
				{

					// Each element is a two-item string array: the keyword, then its summed PV as
					// text.
					onekeyWord = new string[2]{System.Convert.ToString(myReaderControlParameter.DataReader[0]),System.Convert.ToString(myReaderControlParameter.DataReader[1])};
					myArrayList.Add(onekeyWord);
				}while(myReaderControlParameter.DataReader.Read());
			}
			myReaderControlParameter.closeReader();
			myReaderControlParameter=null;

			return myArrayList;

		}


		#endregion 继承来的 public 函数
		
	}
}
