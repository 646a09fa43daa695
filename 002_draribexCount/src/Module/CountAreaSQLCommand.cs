/*
 * Counts one page hit in a daily geographic summary kept per site. The visitor's numeric IP is
 * looked up to get a country and city, and these are reduced to a domestic or foreign area type. A
 * select then decides the next step. If no row exists for that date, wid, country, city and area
 * type, one is inserted with its counters seeded at 1; otherwise PV is raised, and UV and IP are
 * raised only when their flags are set.
 */
using System;
using System.Collections;
using draribex.Public.PFW;
using draribex.Public.ClientDB;

namespace draribex.Count.Module
{
	/// <summary>
	/// this 不能在此实现太多的功能，仅仅实现增、删、改功能即可。
	/// 不能在此追踪该组件。
	/// </summary>
	public class CountAreaSQLCommand:ClassSQLCommand
	{
		/// <summary>
		/// update copies this command's DBAgent onto the lookup before each call, so the IP lookup
		/// and the writes use the same agent.
		/// </summary>
		private draribex.Public.IPAddress.IPAddressSQLCommand theIPAddressSQLCommand=new draribex.Public.IPAddress.IPAddressSQLCommand();
		public CountAreaSQLCommand()
		{
			base.tableName = "draribex_Count_Area";
		}

		public void update(System.DateTime nDealDate,string nwid,ulong nipnum,Boolean resultUV,Boolean resultIP)
		{
            theIPAddressSQLCommand.DBAgent = base.DBAgent;
            System.Collections.ArrayList tempAreaValues=theIPAddressSQLCommand.getArea(nipnum) ;
			String country="";
			String city="";
			// -1 is only a starting value: every branch below sets it to 0 (domestic) or 1
			// (foreign).
			int areaType=-1;
			if(tempAreaValues.Count>=2)
			{
				country=tempAreaValues[0].ToString().Trim(); //国家
				city=tempAreaValues[1].ToString().Trim(); //城市
				// A bare country result of China, with no province, is stored as an unknown
				// country of the domestic type.
				if(country=="中国") 
				{
					country="未知";
					areaType=0;
				}
				else
				{
					string chinaCitys="北京市*上海市*天津市*重庆市*河北省*山西省*内蒙古*" +
                        "辽宁省*吉林省*黑龙江省*江苏省*浙江省*安徽省*福建省*江西省*山东省*" + 
                        "河南省*湖北省*湖南省*广东省*广西省*海南省*四川省*贵州省*云南省*" + 
                        "西藏*陕西省*甘肃省*青海省*新疆*宁夏*陝西省*台湾省*香港*澳门";
					// This is a substring match against the star-separated list, so a first field
					// holding a province or region name, or part of one, counts as domestic.
					if(chinaCitys.IndexOf(country)>=0) 
					{
						areaType=0; //国内
						if(city=="")
						{
							city="未知";
						}
					}
					else
					{
						areaType=1; //国外
					}
				}
			}
			else
			{
				// A lookup with fewer than two fields is stored as foreign, with an unknown
				// country and an empty city.
				country="未知";
				areaType=1;
			}

			ReaderControlParameter theRead=new ReaderControlParameter();
			theRead.DBAgent=base.DBAgent;
            // The date is written into the SQL as short-date text for the current culture, between
            // #@D markers. The other four key columns are bound as parameters.
            theRead.SQLText = "select country from " + tableName + " where countDate=#@D"
				+ nDealDate.ToString("d") + "#@D" +
				"  and wid=@wid" +
				" and  country=@country" +
				" and city=@city" +
				" and areaType=@areaType";
			theRead.initCommand();
			theRead.addParameter(nwid,"@wid");
			theRead.addParameter(country,"@country");
			theRead.addParameter(city,"@city");
			theRead.addParameter(areaType,"@areaType");
			theRead.loadReader();
            
			if(theRead.isReaderEmpty())//添加
			{
					
				theRead.closeReader();
				theRead=null;

				// A new row starts PV, UV and IP at 1 whatever resultUV and resultIP say. Its
				// year, month and day columns are split out of nDealDate.
				CommandParameterControl theCommon=new CommandParameterControl();
				theCommon.DBAgent=base.DBAgent;
				theCommon.SQLText="INSERT INTO " + tableName +
					"  (countDate,wid,PV,UV,IP,yearCount,monthCount,dayCount,country,city,areaType) VALUES ( #@D"
					+ nDealDate.ToString("d") + "#@D,@wid,1,1,1," + nDealDate.Year + ", "
					+ nDealDate.Month + ", " + nDealDate.Day + ",@country,@city"
					+"," + areaType.ToString() + ")";

				theCommon.initCommand();
				theCommon.addParameter(nwid,"@wid");
				theCommon.addParameter(country,"@country");
				theCommon.addParameter(city,"@city");
				theCommon.ExecuteNonQuery();
				theCommon.Close();
				theCommon=null;
			}
			else//update
			{
				theRead.closeReader();
				theRead=null;

				// PV always goes up by one. For example, if both flags are false, the update is
				// just PV=PV+1.
				String theSql=  "update " + tableName + " set PV=PV+1 ";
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
                // areaType is written into this text directly, while in the select above it is
                // bound as a parameter. Both forms match the same value.
                theCommon.SQLText = theSql + " where countDate=#@D"
					+ nDealDate.ToString("d") + "#@D" +
					" and wid=@wid" +
					" and country=@country" +
					" and city=@city" + 
					" and areaType=" + areaType.ToString();
				theCommon.initCommand();
				theCommon.addParameter(nwid,"@wid");
				theCommon.addParameter(country,"@country");
				theCommon.addParameter(city,"@city");
				theCommon.ExecuteNonQuery();
				theCommon.Close();
				theCommon=null;
			}
		}
	}
}
