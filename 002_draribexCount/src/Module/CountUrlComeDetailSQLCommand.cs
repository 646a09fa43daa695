/*
 * Records one hit in the per-referrer daily table, adding a row on the first hit for a date, site
 * and referrer and incrementing its counters after that. update first looks for the row, closes
 * that reader, and only then runs an INSERT or an UPDATE.
 */
using System;

using draribex.Public;
using draribex.Public.ClientDB;
using draribex.Public.PFW;

namespace draribex.Count.Module
{
	/// <summary>
	/// CountUrlComeDetail 的摘要说明。
	/// </summary>
	public class CountUrlComeDetailSQLCommand:ClassSQLCommand
	{
		public CountUrlComeDetailSQLCommand()
		{
			this.tableName="draribex_Count_UrlComeDetail";
		}

		
		#region  update
		/// <summary>
		/// update方法。
		/// </summary>
		public void update(DateTime nDealDate,string nwid,string nurlCome,bool resultUV,bool resultIP)
		{
			ReaderControlParameter tReaderControlParameter=new ReaderControlParameter();
			tReaderControlParameter.DBAgent=this.DBAgent;
			// A row is matched by date, wid and urlCome; the date goes into the text between the
			// #@D markers, and the other two are bound as parameters.
			tReaderControlParameter.SQLText="select wid from "+this.tableName+" where countDate=#@D"+nDealDate.ToString("d")+"#@D and wid=@wid and urlCome=@urlCome";
			tReaderControlParameter.initCommand();
			tReaderControlParameter.addParameter(nwid,"@wid");
			tReaderControlParameter.addParameter(nurlCome,"@urlCome");
			tReaderControlParameter.loadReader();
			if(tReaderControlParameter.isReaderEmpty())
			{
				// The reader is closed before the write command is built and run, in both
				// branches.
				tReaderControlParameter.closeReader();
				tReaderControlParameter=null;
				
				CommandParameterControl tCommandParameterControl=new CommandParameterControl();
				tCommandParameterControl.DBAgent=this.DBAgent;
				// A new row starts with PV, UV and IP all at 1, whatever resultUV and resultIP
				// are, plus the year, month and day taken from nDealDate.
				tCommandParameterControl.SQLText="INSERT INTO "+this.tableName+"  (countDate, wid,urlCome, PV,UV,IP,yearCount, monthCount, dayCount ) VALUES ( #@D"+nDealDate.ToString("d")+"#@D,@wid,@urlCome,1,1,1,"+nDealDate.Year+", "+nDealDate.Month+", "+nDealDate.Day+")";
				tCommandParameterControl.initCommand();
				tCommandParameterControl.addParameter(nwid,"@wid");
				tCommandParameterControl.addParameter(nurlCome,"@urlCome");
				tCommandParameterControl.ExecuteNonQuery();
				tCommandParameterControl.Close();
				tCommandParameterControl=null;
			}
			else
			{			
				tReaderControlParameter.closeReader();
				tReaderControlParameter=null;
				// PV always rises by 1, and UV and IP rise only when their flags are true. With
				// resultUV false and resultIP true, the text becomes set PV=PV+1 ,IP=IP+1.
				string sqlstr="update "+this.tableName+" set PV=PV+1 ";
				if(resultUV)
				{sqlstr=sqlstr+",UV=UV+1";}
				if(resultIP)
				{sqlstr=sqlstr+",IP=IP+1";}

				CommandParameterControl tCommandParameterControl=new CommandParameterControl();
				tCommandParameterControl.DBAgent=this.DBAgent;
				tCommandParameterControl.SQLText=sqlstr+" where countDate=#@D"+nDealDate.ToString("d")+"#@D and wid=@wid and urlCome=@urlCome";
				tCommandParameterControl.initCommand();
				tCommandParameterControl.addParameter(nwid,"@wid");
				tCommandParameterControl.addParameter(nurlCome,"@urlCome");
				tCommandParameterControl.ExecuteNonQuery();
				tCommandParameterControl.Close();
				tCommandParameterControl=null;				
			} 
			
		}
        #endregion

	}
}
