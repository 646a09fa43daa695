/*
 * Counts one page hit in one of four daily client summaries: browser, language, operating system
 * or screen. ntype picks the table and its key column. A select by date, wid and value then
 * chooses between two actions. It either inserts a row seeded at 1 or raises PV, plus UV and IP
 * when the caller's flags ask for it.
 */
using System;
using draribex.Public.PFW;
using draribex.Public.ClientDB;

namespace draribex.Count.Module
{
	/// <summary>
	/// 用户来访情况（组)
	/// </summary>
	public class CountClientSQLCommand:ClassSQLCommand
	{
		public void update(System.DateTime nDealDate,string nwid,string nvalue,string ntype,Boolean resultUV,Boolean resultIP)
		{
			// A blank or whitespace-only value records nothing at all.
			if(nvalue.Trim()!="")
			{
				string tablename="";
				string tablekey="";
				// The ntype string must be exactly one of the four lowercase keys. Each key names
				// both the table suffix and the column holding the value.
				switch(ntype)
				{
					case "browser":
						tablename="draribex_Count_Browser";
						tablekey="browser";
						break;
					case "lang":
						tablename="draribex_Count_Lang";
						tablekey="lang";
						break;
					case "os":
						tablename="draribex_Count_OS";
						tablekey="os";
						break;
					case "screen":
						tablename="draribex_Count_Screen";
                        tablekey = "screen";
						break;
				}

				ReaderControlParameter theRead=new ReaderControlParameter();
				theRead.DBAgent=base.DBAgent;
                // The table and column names are joined into the SQL text. The client value itself
                // is bound as @clientField.
                theRead.SQLText = "select wid from " + tablename + " where countDate=#@D"
					+ nDealDate.ToString("d") + "#@D and wid=@wid and " + tablekey + "=@clientField";
				theRead.initCommand();
				theRead.addParameter(nwid,"@wid");
				theRead.addParameter(nvalue,"@clientField");
				theRead.loadReader();
            
				if(theRead.isReaderEmpty())//添加
				{
					
					theRead.closeReader();
					theRead=null;

					CommandParameterControl theCommon=new CommandParameterControl();
					theCommon.DBAgent=base.DBAgent;
					// The first hit for a value on a date sets PV, UV and IP to 1 regardless of
					// resultUV and resultIP.
					theCommon.SQLText="INSERT INTO " + tablename +
						"  (countDate, wid," + tablekey + ", PV,UV,IP,yearCount, monthCount, dayCount ) VALUES ( #@D"
						+ nDealDate.ToString("d") + "#@D,@wid,@clientField,1,1,1," + nDealDate.Year + ", "
						+ nDealDate.Month + ", " + nDealDate.Day + ")";
					theCommon.initCommand();
					theCommon.addParameter(nwid,"@wid");
					theCommon.addParameter(nvalue,"@clientField");
					theCommon.ExecuteNonQuery();
					theCommon.Close();
					theCommon=null;
				}
				else//update
				{
					theRead.closeReader();
					theRead=null;

					// For example, if resultUV is true and resultIP is false, this builds
					// PV=PV+1,UV=UV+1.
					String theSql=  "update " + tablename + " set PV=PV+1 ";
					if(resultUV)
					{
						theSql+=",UV=UV+1";
					}
					if(resultIP)
					{
						theSql+=",IP=IP+1";
					}

					CommandParameterControl theCommon=new CommandParameterControl();
					theCommon.DBAgent=base.DBAgent;
					theCommon.SQLText=theSql + " where countDate=#@D"
						+ nDealDate.ToString("d") + "#@D and wid=@wid and " + tablekey + "=@clientField";
					theCommon.initCommand();
					theCommon.addParameter(nwid,"@wid");
					theCommon.addParameter(nvalue,"@clientField");
					theCommon.ExecuteNonQuery();
					theCommon.Close();
					theCommon=null;
				}
			}
		}
	}
}
