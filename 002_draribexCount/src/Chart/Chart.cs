/*
 * Turns visit statistics into chart XML strings: line-chart data for date and hour trends, and pie
 * data for IP and area breakdowns. Each method opens a chart element with fixed display
 * attributes. It fills one builder for the categories and one per series in a single pass over the
 * rows, then closes them and concatenates them in a fixed order. The string overloads parse their
 * input with DataSet.ReadXml and chart only the first table, skipping row 0, which the pie methods
 * read as the grand total. No fields are kept, so the methods can be called in any order.
 */
using System;
using System.IO;
using System.Xml;
using System.Web;
using System.Web.UI;

using System.Text;
using System.Data;
using System.Resources;
using System.Web.SessionState;

using draribex.Public;
using draribex.Public.PFW;
using draribex.Public.ClientDB;

using draribex.Count.Module;

//生成访问统计图表代码代码
namespace draribex.Count.Chart
{
	/// <summary>
	/// Builds line-chart XML for date and hour series; each call returns a new string and the class
	/// holds no state.
	/// </summary>
	public class CountDateChart
	{
		

		/// <summary>
		/// Writes one category and one PV, UV and IP value per loaded record, walking from oldest
		/// to newest so the chart reads left to right in time. It moves the record cursor of
		/// nCountDate, so a caller reading Unit afterwards must reposition it first.
		/// </summary>
		public string Creat30DateChart(CountDate nCountDate)
		{
			StringBuilder tempStringBuilder = new StringBuilder();
			
			StringBuilder tempCategories = new StringBuilder();
			StringBuilder tempPV = new StringBuilder();
			StringBuilder tempUV = new StringBuilder();
			StringBuilder tempIP = new StringBuilder();
			
			string tStepNum;
			// The divider count is the record count minus 2, so 30 records give 28; an empty set
			// keeps 1.
			tStepNum="1";
			if(!nCountDate.isEmpty())
			{
				tStepNum=(nCountDate.count()-2).ToString();
			}

			tempStringBuilder.Append("<chart caption='最近30天访问趋势' labelStep='4' numVDivLines='"+tStepNum+"' showValues='0' formatNumberScale='0' >");
			tempCategories.Append("<categories>");
			tempPV.Append("<dataset seriesName='页面浏览量(PV)'>");
			tempUV.Append("<dataset seriesName='客户访问量(UV)'>");
			tempIP.Append("<dataset seriesName='IP访问量(IP)'>");
					
			if (!nCountDate.isEmpty()) 
			{
				// The records are loaded newest first, so walking starts at the last record, the
				// oldest date, and moves back to the newest.
				nCountDate.moveTo(nCountDate.count()-1);//最新的日期
				for(int ii=0; ii<=nCountDate.count()-1;ii++)
				{
					tempCategories.AppendFormat("<category name='{0}' />", nCountDate.Unit.countDate.ToString("d"));
					tempPV.AppendFormat("<set value='{0}' />", nCountDate.Unit.PV.ToString("d"));
					tempUV.AppendFormat("<set value='{0}' />", nCountDate.Unit.UV.ToString("d"));
					tempIP.AppendFormat("<set value='{0}' />", nCountDate.Unit.IP.ToString("d"));
					// With 3 records the order is 2, 1, 0; the move after the last one is past
					// the start and does nothing.
					nCountDate.moveTo(nCountDate.count()-2-ii);
				}

			}
			else
			{
				// With no records, one zero point goes into every series, so the chart still gets
				// a category and matching values instead of empty lists.
				tempCategories.Append("<category name='0' />");
				tempPV.Append("<set value='0' />");
				tempUV.Append("<set value='0' />");
				tempIP.Append("<set value='0' />");
			}
			

			
			tempCategories.Append("</categories>");
			tempPV.Append("</dataset>");
			tempUV.Append("</dataset>");
			tempIP.Append("</dataset>");

			// Categories must come before the datasets, and each dataset must hold as many values
			// as there are categories; both branches above keep them in step.
			tempStringBuilder.Append(tempCategories.ToString());
			tempStringBuilder.Append(tempPV.ToString());
			tempStringBuilder.Append(tempUV.ToString());
			tempStringBuilder.Append(tempIP.ToString());
			tempStringBuilder.Append("</chart>");
			
			return tempStringBuilder.ToString();
		}

		/// <summary>
		/// Charts seven series from rows carrying field, PV, UV, IP, oldclient, averageAccess and
		/// averagePage columns. Rows are read from the last back to row 1 and row 0 is never
		/// charted, so with 4 rows the order is 3, 2, 1.
		/// </summary>
		public string Creat30DateChart(string nXMLData)
		{
			StringBuilder tempStringBuilder = new StringBuilder();			
			StringBuilder tempCategories = new StringBuilder();
			StringBuilder tempPV = new StringBuilder();
			StringBuilder tempUV = new StringBuilder();
			StringBuilder tempIP = new StringBuilder();
			StringBuilder tempOCC = new StringBuilder();
			StringBuilder tempAC = new StringBuilder();
			StringBuilder tempAP = new StringBuilder();
			string tStepNum="1";
			DataSet tempDs=new DataSet();
			// Only the first table that ReadXml infers is used, and a column missing from it makes
			// the row lookups below throw.
			tempDs.ReadXml(XmlReader.Create(new StringReader(nXMLData)));
			DataTable tempTable=tempDs.Tables[0];
			// Charted points are the rows minus 1, so rows minus 3 matches the other overload's
			// points minus 2: 31 rows give 30 points and 28 dividers. Three rows or fewer keep 1.
			if(tempTable.Rows.Count>3)
			{tStepNum=(tempTable.Rows.Count-3).ToString();}

			tempStringBuilder.Append("<chart caption='最近30天访问趋势' labelStep='4' numVDivLines='"+tStepNum+"' showValues='0' formatNumberScale='0' >");
			tempCategories.Append("<categories>");
			tempPV.Append("<dataset seriesName='页面浏览量(PV)'>");
			tempUV.Append("<dataset seriesName='客户访问量(UV)'>");
			tempIP.Append("<dataset seriesName='IP访问量(IP)'>");
			tempOCC.Append("<dataset seriesName='旧客户'>");
			tempAC.Append("<dataset seriesName='平均访问时间'>");
			tempAP.Append("<dataset seriesName='平均访问页面'>");
					
			// A table with exactly one row passes this test, but the loop runs zero times and
			// leaves the categories and datasets empty; only an empty table gets the zero
			// placeholder.
			if (tempTable.Rows.Count>=1) 
			{
				for(int ii=1; ii<=tempTable.Rows.Count-1;ii++)
				{
					tempCategories.AppendFormat("<category name='{0}' />", tempTable.Rows[tempTable.Rows.Count-ii]["field"].ToString());
					tempPV.AppendFormat("<set value='{0}' />", tempTable.Rows[tempTable.Rows.Count-ii]["PV"].ToString());
					tempUV.AppendFormat("<set value='{0}' />", tempTable.Rows[tempTable.Rows.Count-ii]["UV"].ToString());
					tempIP.AppendFormat("<set value='{0}' />", tempTable.Rows[tempTable.Rows.Count-ii]["IP"].ToString());
					tempOCC.AppendFormat("<set value='{0}' />", tempTable.Rows[tempTable.Rows.Count-ii]["oldclient"].ToString());
					tempAC.AppendFormat("<set value='{0}' />", tempTable.Rows[tempTable.Rows.Count-ii]["averageAccess"].ToString());
					tempAP.AppendFormat("<set value='{0}' />", tempTable.Rows[tempTable.Rows.Count-ii]["averagePage"].ToString());
				}
			}
			else
			{
				tempCategories.Append("<category name='0' />");
				tempPV.Append("<set value='0' />");
				tempUV.Append("<set value='0' />");
				tempIP.Append("<set value='0' />");
				tempOCC.Append("<set value='0' />");
				tempAC.Append("<set value='0' />");
				tempAP.Append("<set value='0' />");
			}
			

			
			tempCategories.Append("</categories>");
			tempPV.Append("</dataset>");
			tempUV.Append("</dataset>");
			tempIP.Append("</dataset>");
			tempOCC.Append("</dataset>");
			tempAC.Append("</dataset>");
			tempAP.Append("</dataset>");


			tempStringBuilder.Append(tempCategories.ToString());
			tempStringBuilder.Append(tempPV.ToString());
			tempStringBuilder.Append(tempUV.ToString());
			tempStringBuilder.Append(tempIP.ToString());
			tempStringBuilder.Append(tempOCC.ToString());
			tempStringBuilder.Append(tempAC.ToString());
			tempStringBuilder.Append(tempAP.ToString());
			tempStringBuilder.Append("</chart>");
			
			return tempStringBuilder.ToString();
		}

		/// <summary>
		/// Charts rows 1 to the last in table order, skipping row 0, with a fixed 22 vertical
		/// dividers rather than one derived from the row count. There is no zero placeholder, so an
		/// empty or one-row table yields empty categories and datasets.
		/// </summary>
		public string CreatTimeChart(string nXMLData)
		{
			StringBuilder tempStringBuilder = new StringBuilder();
			StringBuilder tempCategories = new StringBuilder();
			StringBuilder tempPV = new StringBuilder();
			StringBuilder tempUV = new StringBuilder();
			StringBuilder tempIP = new StringBuilder();
					
			DataSet tempDs=new DataSet();
			tempDs.ReadXml(XmlReader.Create(new StringReader(nXMLData)));
			DataTable tempTable=tempDs.Tables[0];

			tempStringBuilder.Append("<chart caption='24小时访问统计'  numVDivLines='22' labelStep='4' showValues='0' formatNumberScale='0' >");
			tempCategories.Append("<categories>");
			tempPV.Append("<dataset seriesName='页面浏览量(PV)'>");
			tempUV.Append("<dataset seriesName='客户访问量(UV)'>");
			tempIP.Append("<dataset seriesName='IP访问量(IP)'>");
					
			if (tempTable.Rows.Count>=1) 
			{

                for (int ii = 1; ii <= tempTable.Rows.Count - 1; ii++)
				{
					tempCategories.AppendFormat("<category name='{0}' />", tempTable.Rows[ii]["field"].ToString());
					tempPV.AppendFormat("<set value='{0}' />", tempTable.Rows[ii]["PV"].ToString());
					tempUV.AppendFormat("<set value='{0}' />", tempTable.Rows[ii]["UV"].ToString());
					tempIP.AppendFormat("<set value='{0}' />", tempTable.Rows[ii]["IP"].ToString());
				}
			}
			
			tempCategories.Append("</categories>");
			tempPV.Append("</dataset>");
			tempUV.Append("</dataset>");
			tempIP.Append("</dataset>");

			tempStringBuilder.Append(tempCategories.ToString());
			tempStringBuilder.Append(tempPV.ToString());
			tempStringBuilder.Append(tempUV.ToString());
			tempStringBuilder.Append(tempIP.ToString());
			tempStringBuilder.Append("</chart>");
			
			return tempStringBuilder.ToString();
		}
	}
}

namespace draribex.Count.Chart
{
	public class CountIPChart
	{
		/// <summary>
		/// Reads the shape that CountIP.getDateXML writes: row 0 holds the total in V, and each
		/// later row holds one label and value. totle starts at the total and drops by each drawn
		/// value. After the ninth row (ii is 9), the remainder is added as a pulled-out 其它 slice
		/// and the loop stops. For example, a total of 100 with nine rows summing to 80 gives a
		/// remainder of 20. With fewer than nine rows after the total there is no remainder slice;
		/// with exactly nine it is written even when it is 0.
		/// </summary>
		public string CreatIPChart(string nXMLData)
		{
			StringBuilder tempStringBuilder = new StringBuilder();		
			StringBuilder tempData = new StringBuilder();			
			DataSet tempDs=new DataSet();
			tempDs.ReadXml(XmlReader.Create(new StringReader(nXMLData)));
			DataTable tempDt = tempDs.Tables[0];
			
			tempStringBuilder.Append("<chart caption='IP统计'  showLabels='1' showToolTip='1' palette='4' decimals='0' enableSmartLabels='1' enableRotation='0' bgColor='99CCFF,FFFFFF' bgAlpha='40,100' bgRatio='0,100' bgAngle='360' showBorder='1' startingAngle='70'>");

			int tt=0;
			int totle=0;
			if (tempDt.Rows.Count>=1) 
			{
				if (tempDt.Rows[0]["V"].ToString()!="0")
				{
					// Convert.ToInt32 throws on a V that is not numeric, here and in the loop
					// below.
					tt=Convert.ToInt32(tempDt.Rows[0]["V"]);
					totle=tt;
				}
				for(int ii=1; ii<=tempDt.Rows.Count-1;ii++)
				{
					tempData.AppendFormat("<set label='{0}' ", tempDt.Rows[ii]["field"].ToString());
				    tempData.AppendFormat(" value='{0}' />  ", tempDt.Rows[ii]["V"].ToString());

					totle-=Convert.ToInt32(tempDt.Rows[ii]["V"]);
					if(ii>8)
					{
						tempData.AppendFormat("<set label='{0}' ", "其它");
						tempData.AppendFormat(" value='{0}' isSliced='1'/>  ", totle.ToString());
						break;
					}
				}
			}
			// An empty table, or one holding only the total row, gives no slices, so one
			// placeholder slice of value 1 is written to give the pie something to draw.
			if (tempData.ToString()=="")
			{
				tempData.Append("<set label='无数据' value='1'/>");
			}
			
			tempStringBuilder.Append(tempData.ToString());
			tempStringBuilder.Append("</chart>");
			
			return tempStringBuilder.ToString();
		}

	}
}

namespace draribex.Count.Chart
{
	public class CountAreaChart
	{
		/// <summary>
		/// Uses the same slice scheme as CreatIPChart, keyed on PV: row 0's PV is the total, rows 1
		/// to 9 become slices, and whatever they leave of the total becomes the 其它 remainder.
		/// </summary>
		public string CreatSEChart(string nXMLData)
		{
			StringBuilder tempStringBuilder = new StringBuilder();
			StringBuilder tempData = new StringBuilder();
			
			int tt=0;
			int totle=0;
			DataSet tempDs=new DataSet();
			tempDs.ReadXml(XmlReader.Create(new StringReader(nXMLData)));
			DataTable tempDt=tempDs.Tables[0];

			tempStringBuilder.Append("<chart caption='访问地区统计'  showLabels='1' showToolTip='1' palette='4' decimals='0' enableSmartLabels='1' enableRotation='0' bgColor='99CCFF,FFFFFF' bgAlpha='40,100' bgRatio='0,100' bgAngle='360' showBorder='1' startingAngle='70'>");

			if (tempDt.Rows.Count>=1) 
			{
				if (tempDt.Rows[0]["PV"].ToString()!="0")
				{
					tt=Convert.ToInt32(tempDt.Rows[0]["PV"]);
					totle=tt;
				}
				for(int ii=1; ii<=tempDt.Rows.Count-1;ii++)
				{
					tempData.AppendFormat("<set label='{0}' ", tempDt.Rows[ii]["field"].ToString());
				    tempData.AppendFormat(" value='{0}' />  ", tempDt.Rows[ii]["PV"].ToString());

					totle-=Convert.ToInt32(tempDt.Rows[ii]["PV"]);
					if(ii>8)
					{
						tempData.AppendFormat("<set label='{0}' ", "其它");
						tempData.AppendFormat(" value='{0}' isSliced='1'/>  ", totle.ToString());
						break;
					}
				}
			}
			if (tempData.ToString()=="")
			{
				tempData.Append("<set label='无数据' value='1'/>");
			}
			
			tempStringBuilder.Append(tempData.ToString());
			tempStringBuilder.Append("</chart>");
			
			return tempStringBuilder.ToString();
		}
	}
}
