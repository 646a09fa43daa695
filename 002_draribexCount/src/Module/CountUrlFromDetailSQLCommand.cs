/*
 * Records one referral hit for a site, day and source URL in a daily detail table. update first
 * queries for a row with the same date, wid and urlFrom. If none exists, it inserts one.
 * Otherwise, it adds 1 to PV, and adds 1 to UV or IP only when the matching flag is true.
 */
using System;
using draribex.Public.PFW;
using draribex.Public.ClientDB;

namespace draribex.Count.Module
{
	/// <summary>
	/// CountUrlFromDetailSQLCommand
	/// </summary>
	public class CountUrlFromDetailSQLCommand : ClassSQLCommand
	{

		public CountUrlFromDetailSQLCommand():base()
		{
			base.tableName = "draribex_Count_UrlFromDetail";
		}


		public void update(DateTime nDealDate,string nwid,
			string nurlFrom,bool resultUV,bool resultIP)
		{
			ReaderControlParameter nR = new ReaderControlParameter();
			nR.DBAgent =  this.DBAgent;
			nR.SQLText = "select wid from "+base.tableName+" where countDate=#@D"+nDealDate.ToString("d")+"#@D and wid=@wid and urlFrom=@urlFrom";
			nR.initCommand();
			nR.addParameter(nwid,"@wid");
			nR.addParameter(nurlFrom,"@urlFrom");
			nR.loadReader();
			if(nR.isReaderEmpty())
			{
				nR.closeReader();
				nR = null;

				CommandParameterControl cm = new CommandParameterControl();
				cm.DBAgent = this.DBAgent;
				// A new row starts all three counters at 1 regardless of resultUV and resultIP,
				// and stores the year, month and day numbers beside the date.
				cm.SQLText = "INSERT INTO "+base.tableName+"  (countDate, wid,urlFrom, PV,UV,IP,"+
					"yearCount, monthCount, dayCount ) VALUES ( #@D"+nDealDate.ToString("d")+"#@D"+
					",@wid,@urlFrom,1,1,1,"+nDealDate.Year+", "+nDealDate.Month+", "+
					nDealDate.Day+")";
				cm.initCommand();
				cm.addParameter(nwid,"@wid");
				cm.addParameter(nurlFrom,"@urlFrom");
				cm.ExecuteNonQuery();
				cm.Close();
				cm = null;
			}
			else
			{
				nR.closeReader();nR = null;
				// Example: with resultUV true and resultIP false, this builds "set PV=PV+1
				// ,UV=UV+1" before the where clause is appended.
				String updateSQL = "update "+base.tableName+" set PV=PV+1 ";
				if(resultUV)
				{
					updateSQL = updateSQL + ",UV=UV+1";
				}
				if(resultIP)
				{
					updateSQL = updateSQL + ",IP=IP+1";
				}
				CommandParameterControl cm = new CommandParameterControl();
				cm.DBAgent = this.DBAgent;
				cm.SQLText = updateSQL+" where countDate=#@D"+nDealDate.ToString("d")+"#@D and wid=@wid and urlFrom=@urlFrom";
				cm.initCommand();
				cm.addParameter(nwid,"@wid");
				cm.addParameter(nurlFrom,"@urlFrom");
				cm.ExecuteNonQuery();
				cm.Close();
				cm = null;
			}
		}

	}
}
