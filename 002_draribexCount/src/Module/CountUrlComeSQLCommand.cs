/*
 * Counts visits by referring site per date and wid in the draribex_Count_UrlCome table. update
 * reduces the referrer to a scheme and host, checks whether a row already exists for that date,
 * wid and site, and then either inserts a new row or raises the existing counters.
 */
using System;
using draribex.Public.PFW;
using draribex.Public.ClientDB;

namespace draribex.Count.Module
{
	/// <summary>
	/// 从那个网站进入到网站。
	/// </summary>
	public class CountUrlComeSQLCommand : ClassSQLCommand
	{
		public CountUrlComeSQLCommand()
		{
			this.tableName = "draribex_Count_UrlCome";
		}

		public void update( DateTime nDealDate ,string nwid,string nurlCome ,bool resultUV,bool resultIP)
		{
			nurlCome = nurlCome.Trim();
			if (nurlCome != "")	//如果网站过来的地址不为空时，取得网站地址。
			{
				nurlCome = nurlCome.ToLower().Replace("http://","").Replace("https://","");
				if ( nurlCome.IndexOf("/")>=0 )
				{
					nurlCome = nurlCome.Substring(0 ,nurlCome.IndexOf("/"));
				}
				nurlCome = "http://" + nurlCome;
			}


			//寻找这个PK是否存在。
			ReaderControlParameter com = new ReaderControlParameter( );
			com.DBAgent = this.DBAgent;

			com.SQLText = @"select wid from " 
				+ this.tableName + @" where countDate=#@D" + nDealDate.ToString("d") + @"#@D and wid=@wid and urlCome=@urlCome";
			com.initCommand( );
			com.addParameter( nwid , "@wid");
			com.addParameter( nurlCome , "@urlCome");
			com.loadReader( );

			// The reader is closed before any write command runs on the same DBAgent.
			if ( com.isReaderEmpty( ))
			{
				com.closeReader( );
				com = null;

				CommandParameterControl comInsert = new CommandParameterControl( );
				comInsert.DBAgent = this.DBAgent;

				// A new row starts PV, UV and IP at 1 whatever resultUV and resultIP say, with
				// year, month and day taken from the date.
				comInsert.SQLText = @"INSERT INTO " + 
					this.tableName + @"  (countDate, wid,urlCome, PV,UV,IP,yearCount, monthCount, dayCount ) VALUES ( #@D" +
					nDealDate.ToString("d") + @"#@D,@wid ,@urlCome,1,1,1,"
					+ nDealDate.Year.ToString( ) + @", " + nDealDate.Month.ToString( ) + @", " 
					+ nDealDate.Day.ToString() + @")";
				comInsert.initCommand( );
				comInsert.addParameter( nwid , "@wid");
				comInsert.addParameter( nurlCome , "@urlCome");

				comInsert.ExecuteNonQuery( );
				comInsert.Close( );
				comInsert = null;
			}
			else
			{
				com.closeReader( );
				com = null;

				// PV always rises by 1; UV and IP rise only when their flags are true.
				string strUpdate = "update " + this.tableName + @" set PV=PV+1 ";
				if (resultUV) { strUpdate =  strUpdate + ",UV=UV+1"; }
				if (resultIP) { strUpdate =  strUpdate + ",IP=IP+1"; }

				CommandParameterControl comUpdate = new CommandParameterControl( );
				comUpdate.DBAgent = this.DBAgent;

				comUpdate.SQLText = strUpdate + " where countDate=#@D" 
					+ nDealDate.ToString("d") + @"#@D and wid=@wid and urlCome=@urlCome";
				comUpdate.initCommand();
				comUpdate.addParameter( nwid , "@wid");
				comUpdate.addParameter( nurlCome , "@urlCome");

				comUpdate.ExecuteNonQuery( );
				comUpdate.Close( );
				comUpdate = null;
			}
		}
	}
}
