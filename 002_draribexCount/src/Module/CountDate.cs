/*
 * Reads daily visit statistics for one wid from the draribex_Count_Date table and turns them into
 * XML strings for reports. A load method builds SQL with the date written as short-date text
 * between "#@D" markers and the wid as a parameter, then refreshes. The XML methods then read the
 * loaded rows through Unit. getTimeXML uses only the current record and turns its hourly values
 * into 24 rows. get30DateXML walks every loaded record twice, first for totals and then for
 * per-day rows with each day's share of those totals.
 */
using System;
using System.Text;
using draribex.Public.PFW;
using draribex.Public.ClientDB;

namespace draribex.Count.Module
{
	/// <summary>
	/// 日期和时间的统计。
	/// </summary>
	public class CountDate : FullControl
	{
		#region 构造
		/// <summary>
		/// Creates the single CountDateUnit that Unit casts and the XML methods read without a null
		/// check, so singleData must be set here.
		/// </summary>
		public CountDate() : base( )
		{
			this.PKey = "wid+countDate+yearCount+monthCount+dayCount";
			this.TableName = "draribex_Count_Date";
			this.singleData = this.newObject( );
			this.haveCacheObject = false;
		}
		#endregion



		#region 加载数据

		/// <summary>
		/// 加载数据
		/// </summary>
		/// <param name="nDealDate">日期</param>
		/// <param name="nwid">企业id</param>
		public void loadCountDate(DateTime nDealDate  ,string nwid)
		{
			// Each loader calls close() before replacing SQLText; new loaders should keep that
			// order.
			this.close();

			// The date is formatted with "d", the current culture's short date, so the text
			// between the markers depends on the thread culture; only wid goes through a
			// parameter.
			this.SQLText = @"select PV,UV,IP,averageAccess,oldclient from " + this.TableName
				+@"  where countDate=#@D" + nDealDate.ToString("d") + @"#@D and wid=@wid";
			// Every query in these files runs in this order: set SQLText, then initCommand, then
			// addParameter, then refresh.
			this.initCommand();
			this.addParameter( nwid ,"@wid");
			this.refresh();
		}
		/// <summary>
		/// Uses the same filter as loadCountDate but selects every column. Among these loaders it
		/// is the only one whose result can hold the PVtime, UVtime and IPtime columns that
		/// getTimeXML reads by name.
		/// </summary>
		public void loadCountDateAll(DateTime nDealDate  ,string nwid)
		{
			this.close();

			this.SQLText = @"select * from " + this.TableName
				+@"  where countDate=#@D" + nDealDate.ToString("d") + @"#@D and wid=@wid";
			this.initCommand();
			this.addParameter( nwid ,"@wid");
			this.refresh();
		}

		/// <summary>
		/// 加载日期
		/// </summary>
		public void load30Date( string nwid )
		{
			this.close();

			// The rows are ordered newest date first, so with maxRecord set to 30 the rows kept
			// are the most recent dates; get30DateXML then aggregates whatever was loaded.
			this.maxRecord = 30;
			this.SQLText = @"select countDate,PV,UV,IP,averageAccess,oldclient,SE,directAccess,SEIP,directIP from " + this.TableName
				+@"  where wid=@wid order by countDate desc";
			this.initCommand();
			this.addParameter( nwid ,"@wid");
			this.refresh();
		}

		#endregion



		#region 数据单元

		/// <summary>
		/// 数据
		/// </summary>
		public CountDateUnit Unit
		{
			// The XML methods read the current record's values through this cast after firstRecord
			// or nextRecord.
			get{ return (CountDateUnit)this.singleData; }
		}

		/// <summary>
		/// 生产一个类
		/// </summary>
		protected override UnitClass newObject()
		{
			return new CountDateUnit();
		}
		#endregion


		#region xml

		/// <summary>
		/// Writes one summary row from the current record's PV, UV and IP, then 24 hourly rows. It
		/// never moves to the first record, so it reports whichever record is current.
		/// </summary>
		public string getTimeXML()
		{
			StringBuilder xml = new StringBuilder();
			StringBuilder xmlTemp = new StringBuilder();
			xml.Append("<CountDate>");

			xml.Append("<data field='合计' PV='" + this.Unit.PV.ToString() + "' UV='" + Unit.UV.ToString() + "' IP='" + this.Unit.IP
				+ "'/>");
			
			string PVtime = "";
			string UVtime = "";
			string IPtime = "";
			// The label is the hour range ending at i: i=1 gives "0:00 - 1:00" and i=24 gives
			// "23:00 - 24:00".
			for ( int i=1 ; i <= 24 ; i ++ )
			{
				PVtime = "PVtime" + i.ToString();
				UVtime = "UVtime" + i.ToString();
				IPtime = "IPtime" + i.ToString();
				xmlTemp.Append("<data ");
				xmlTemp.Append("field='"+(i-1).ToString()+":00 - "+i+":00'");

				// Looks up PVtime{i}, UVtime{i} and IPtime{i} by name on the unit's runtime type.
				// A missing name makes GetProperty return null, and the GetValue call then throws.
				System.Type myType = this.Unit.GetType();
				object tempValue = myType.GetProperty( PVtime ).GetValue(	this.Unit, null );	//属性
				xmlTemp.Append(" PV='" + tempValue.ToString() + "'");
				myType = this.Unit.GetType();
				tempValue = myType.GetProperty( UVtime ).GetValue(			this.Unit, null );	//属性
				xmlTemp.Append(" UV='" + tempValue.ToString() + "'");
				myType = this.Unit.GetType();
				tempValue = myType.GetProperty( IPtime ).GetValue(			this.Unit, null );	//属性
				xmlTemp.Append(" IP='" + tempValue.ToString() + "'");

				xmlTemp.Append(" />");
			}
			xml.Append(xmlTemp.ToString());
			xml.Append("</CountDate>");

			return xml.ToString();
		}



		/// <summary>
		/// XML
		/// </summary>
		public string get30DateXML()
		{
			// Makes two passes over the loaded records. The first sums each counter; the second
			// writes one row per record with its share of that sum.
			StringBuilder xml = new StringBuilder();
			xml.Append("<CountDate>");

			int PVsum = 0;
			int UVsum = 0;
			int IPsum = 0;
			int oldclientsum = 0;
			int SEsum = 0;
			int directAccesssum = 0;
			int SEIPsum = 0;
			int directIPsum = 0;
			int otherAccesssum = 0;
			int otherIPsum = 0;
			// The two average columns are summed and later divided by the record count, which
			// gives the plain mean of the daily averages.
			double averageAccesssum = 0;
			double averagePagesum = 0;
			this.firstRecord( );
			if ( !this.isEmpty( ) )
			{
				for ( int i=0;i <= this.count() -1 ;i++ )
				{
					PVsum = PVsum + this.Unit.PV;
					UVsum = UVsum + this.Unit.UV;
					IPsum = IPsum + this.Unit.IP;
					oldclientsum = oldclientsum + this.Unit.oldClient;
					SEsum = SEsum + this.Unit.SE;
					directAccesssum = directAccesssum + this.Unit.directAccess;
					SEIPsum = SEIPsum + this.Unit.SEIP;
					directIPsum = directIPsum + this.Unit.directIP;
					otherAccesssum = otherAccesssum + this.Unit.otherAccess;
					otherIPsum = otherIPsum + this.Unit.otherIP;
					averageAccesssum = averageAccesssum + this.Unit.averageAccess;
					averagePagesum = averagePagesum + this.Unit.averagePage;

					this.nextRecord();
				}
				// Example: daily averageAccess values 2.0, 3.0 and 4.0 sum to 9.0, and dividing by
				// 3 gives 3.00. With no records this step is skipped and both stay 0, printed as
				// 0.00.
				averageAccesssum = averageAccesssum / this.count();
				averagePagesum = averagePagesum / this.count();
			}
			// The summary row comes first and shows 100% for every share; on an empty result all
			// its sums are 0.
			xml.Append("<data field='合计' PV='" + PVsum.ToString() + "' PVper='100%' " 
				+ "UV='" + UVsum.ToString() + "' UVper='100%' " 
				+ "IP='" + IPsum.ToString() + "' IPper='100%' " 
				+ "averageAccess='" + averageAccesssum.ToString("0.00") + "' averagePage='" + averagePagesum.ToString("0.00") + "' " 
				+ "oldclient='" + oldclientsum.ToString() + "' oldclientper='100%' " 
				+ "SE='" + SEsum.ToString() + "' SEper='100%' " 
				+ "directAccess='" + directAccesssum.ToString() + "' directAccessper='100%' " 
				+ "SEIP='" + SEIPsum.ToString() + "' SEIPper='100%' " 
				+ "directIP='" + directIPsum.ToString() + "' directIPper='100%' " 
				+ "otherAccess='" + otherAccesssum.ToString() + "' otherAccessper='100%' " 
				+ "otherIP='" + otherIPsum.ToString() + "' otherIPper='100%'/>");			
			this.firstRecord( );
			if ( !this.isEmpty( ) )
			{
				for ( int i=0;i <= this.count() -1 ;i++ )
				{
					// Each row is labelled with the record's countDate in the current culture's
					// short-date format.
					xml.Append("<data field='" + Unit.countDate.ToString("d") +"' ");

					xml.Append(" PV='" + this.Unit.PV.ToString() + "' ");
					// Share = value * 100 / sum, so PV 25 of a PVsum of 200 gives "12.50%". When
					// either the sum or the value is 0, the share is written as "0%" and no
					// division happens. The same rule repeats for each counter below.
					if ( ( PVsum != 0 ) && (this.Unit.PV != 0 ))
					{
						xml.Append(" PVper='" + ((this.Unit.PV * 100.0) / PVsum).ToString("0.00") + "%'");
					}
					else
					{
						xml.Append(" PVper='0%' ");
					}

					xml.Append(" UV='" + this.Unit.UV.ToString() + "' ");
					if ( ( UVsum != 0 ) && (this.Unit.UV != 0 ))
					{
						xml.Append(" UVper='" + ((this.Unit.UV * 100.0) / UVsum).ToString("0.00") + "%'");
					}
					else
					{
						xml.Append(" UVper='0%' ");
					}

					xml.Append(" IP='" + this.Unit.IP.ToString() + "' ");
					if ( ( IPsum != 0 ) && (this.Unit.IP != 0 ))
					{
						xml.Append(" IPper='" + ((this.Unit.IP * 100.0) / IPsum).ToString("0.00") + "%'");
					}
					else
					{
						xml.Append(" IPper='0%' ");
					}

					xml.Append(" oldclient='" + this.Unit.oldClient.ToString() + "' ");
					if ( ( oldclientsum != 0 ) && (this.Unit.oldClient != 0 ))
					{
						xml.Append(" oldclientper='" + ((this.Unit.oldClient * 100.0) / oldclientsum).ToString("0.00") + "%'");
					}
					else
					{
						xml.Append(" oldclientper='0%' ");
					}

					xml.Append(" SE='" + this.Unit.SE.ToString() + "' ");
					if ( ( SEsum != 0 ) && (this.Unit.SE != 0 ))
					{
						xml.Append(" SEper='" + ((this.Unit.SE * 100.0) / SEsum).ToString("0.00") + "%'");
					}
					else
					{
						xml.Append(" SEper='0%' ");
					}

					xml.Append(" directAccess='" + this.Unit.directAccess.ToString() + "' ");
					if ( ( directAccesssum != 0 ) && (this.Unit.directAccess != 0 ))
					{
						xml.Append(" directAccessper='" + ((this.Unit.directAccess * 100.0) / directAccesssum).ToString("0.00") + "%'");
					}
					else
					{
						xml.Append(" directAccessper='0%' ");
					}

					xml.Append(" SEIP='" + this.Unit.SEIP.ToString() + "' ");
					if ( ( SEIPsum != 0 ) && (this.Unit.SEIP != 0 ))
					{
						xml.Append(" SEIPper='" + ((this.Unit.SEIP * 100.0) / SEIPsum).ToString("0.00") + "%'");
					}
					else
					{
						xml.Append(" SEIPper='0%' ");
					}

					xml.Append(" directIP='" + this.Unit.directIP.ToString() + "' ");
					if ( ( directIPsum != 0 ) && (this.Unit.directIP != 0 ))
					{
						xml.Append(" directIPper='" + ((this.Unit.directIP * 100.0) / directIPsum).ToString("0.00") + "%'");
					}
					else
					{
						xml.Append(" directIPper='0%' ");
					}

					xml.Append(" otherAccess='" + this.Unit.otherAccess.ToString() + "' ");
					if ( ( otherAccesssum != 0 ) && (this.Unit.otherAccess != 0 ))
					{
						xml.Append(" otherAccessper='" + ((this.Unit.otherAccess * 100.0) / otherAccesssum).ToString("0.00") + "%'");
					}
					else
					{
						xml.Append(" otherAccessper='0%' ");
					}

					xml.Append(" otherIP='" + this.Unit.otherIP.ToString() + "' ");
					if ( ( otherIPsum != 0 ) && (this.Unit.otherIP != 0 ))
					{
						xml.Append(" otherIPper='" + ((this.Unit.otherIP * 100.0) / otherIPsum).ToString("0.00") + "%'");
					}
					else
					{
						xml.Append(" otherIPper='0%' ");
					}

					xml.Append(" averageAccess='" + this.Unit.averageAccess.ToString("0.00")
						+ "' averagePage='" + this.Unit.averagePage.ToString("0.00") + "'");
					xml.Append("/>");
					this.nextRecord();
				}
			}
			xml.Append("</CountDate>");

			return xml.ToString();
		}

	

		#endregion	//xml-end

	}//Class_end
}
