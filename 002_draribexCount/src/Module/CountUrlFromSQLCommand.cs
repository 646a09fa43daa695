/*
 * Counts visits per referring domain per day for each site in the draribex_Count_UrlFrom table.
 * update reduces the referrer url to its domain, then either inserts a row for that day, site and
 * domain or adds to that row's counts.
 */
using System;

using draribex.Public.PFW;
using draribex.Public.ClientDB;
using draribex.Public.Function;


namespace draribex.Count.Module
{
	/// <summary>
	/// CountUrlFromSQLCommand 概述。
	/// </summary>
	public class  CountUrlFromSQLCommand : ClassSQLCommand
	{
		//注意不能有static声明 而且构造函数无参数 传值实用方法setDBAgent
		#region 继承来的 public 函数

		
		

		public CountUrlFromSQLCommand():
			base()
		{
			tableName="draribex_Count_UrlFrom";
		}


		/// <summary>
		/// resultUV and resultIP decide whether UV and IP grow on an existing row; PV always grows
		/// by one there.
		/// </summary>
		public void update(DateTime nDealDate, string nwid,
			string nurlFrom, bool resultUV, bool resultIP)
		{
			nurlFrom=nurlFrom.Trim();
			// An empty or blank referrer stays empty and is counted under an empty urlFrom.
			if(nurlFrom !="")
			{
				//先去掉http://或https://然后取域名，后去掉后边的路径部分，也就是说只要到域名层  再加上http://  
				nurlFrom=nurlFrom.ToLower().Replace("http://","").Replace("https://","");
				if(nurlFrom.IndexOf("/")>=0)
				{
					nurlFrom = nurlFrom.Substring(0,nurlFrom.IndexOf("/"));
				}
				nurlFrom="http://"+nurlFrom;
			}

			
			ReaderControlParameter myReaderControlParameter = new ReaderControlParameter();
			myReaderControlParameter.DBAgent = DBAgent;
			myReaderControlParameter.SQLText = "select wid from "+tableName+" where countDate=#@D"+nDealDate.ToString("d")
				+"#@D and wid=@wid and urlFrom=@urlFrom";
			myReaderControlParameter.initCommand();
			myReaderControlParameter.addParameter(nwid,"@wid");
			myReaderControlParameter.addParameter(nurlFrom,"@urlFrom");
			myReaderControlParameter.loadReader();
			if(myReaderControlParameter.isReaderEmpty())
			{
				myReaderControlParameter.closeReader();
				myReaderControlParameter=null;
				CommandParameterControl myCommandParameterControl = new CommandParameterControl();
				myCommandParameterControl.DBAgent = DBAgent;
				// A new row starts PV, UV and IP at 1 and stores the year, month and day as
				// separate numbers.
				myCommandParameterControl.SQLText = "INSERT INTO "+tableName+"  (countDate, "
					+"wid,urlFrom, PV,UV,IP,"+
					"yearCount, monthCount, dayCount ) VALUES ( #@D"+nDealDate.ToString("d")+"#@D,"+
					"@wid,@urlFrom,1,1,1,"+
					nDealDate.Year+", "+nDealDate.Month+", "+nDealDate.Day+")";
				myCommandParameterControl.initCommand();
				myCommandParameterControl.addParameter(nwid,"@wid");
                myCommandParameterControl.addParameter(nurlFrom, "@urlFrom");
				myCommandParameterControl.ExecuteNonQuery();
				myCommandParameterControl.Close();
				myCommandParameterControl=null;
			}
			else
			{
				myReaderControlParameter.closeReader();
				myReaderControlParameter=null;
				string updatePart="update "+tableName+" set PV=PV+1 ";
				if(resultUV==true)
				{
					updatePart+=",UV=UV+1";
				}
				if(resultIP==true)
				{
					updatePart+=",IP=IP+1";
				}
				CommandParameterControl myCommandParameterControl = new CommandParameterControl();
				myCommandParameterControl.DBAgent = DBAgent;
				myCommandParameterControl.SQLText = updatePart+" where countDate=#@D"+nDealDate.ToString("d")
					+"#@D and wid=@wid and urlFrom=@urlFrom";
				myCommandParameterControl.initCommand();
				myCommandParameterControl.addParameter(nwid,"@wid");
                myCommandParameterControl.addParameter(nurlFrom, "@urlFrom");
				myCommandParameterControl.ExecuteNonQuery();
				myCommandParameterControl.Close();
				myCommandParameterControl=null;
			}
		}



		#endregion 继承来的 public 函数
		
	}
}
