/*
 * Turns an XML table of view counts into the XML markup of a pie chart. Only the first table of
 * the parsed DataSet is used. Row 0 carries the overall total in PV, and each later row carries a
 * label in field with its own PV. Up to nine labelled slices are written, then a remainder slice,
 * all wrapped in a chart element with fixed styling.
 */
using System;
using System.Text;
using System.Xml;
using System.Data;
using System.IO;


namespace draribex.Count.Chart
{
    /// <summary>
    /// CountClientChart 的摘要说明。
    /// </summary>
    public class CountClientChart
    {


		public string CreatSEChart(string nXMLData ,string nType)
		{

			StringBuilder ochartCode=new StringBuilder();
			//图形数据
			StringBuilder odatasets=new StringBuilder();
		

			#region 生成图表代码
			int allCount=0;
			int showSEcount=0;

			string SEname;
			DataSet myDataSet = new DataSet();
			myDataSet.ReadXml(XmlReader.Create(new System.IO.StringReader(nXMLData)));
				
			DataTable theDataTable = myDataSet.Tables[0];

			ochartCode.Append("<chart caption='浏览器统计' showLabels='1' showToolTip='1' palette='4' decimals='0' enableSmartLabels='1' enableRotation='0' bgColor='99CCFF,FFFFFF' bgAlpha='40,100' bgRatio='0,100' bgAngle='360' showBorder='1' startingAngle='70'>");

			if (theDataTable.Rows.Count>=1)
			{
				// If the total is "0", the "其它" remainder starts at 0.
				if(theDataTable.Rows[0]["PV"].ToString()!="0")
				{
					allCount=Convert.ToInt32(theDataTable.Rows[0]["PV"]);
					showSEcount=allCount;
				}
				// Starts at 1 because row 0 is the total, not an item. Example: a total of 100
				// with item rows of 40, 25 and 10 gives three slices and no remainder. With nine
				// item rows summing to 80, a remainder slice of 20 follows the ninth. Rows past
				// the ninth are not read, so their share reaches the chart only through that
				// remainder.
				for (int i=1;i<=theDataTable.Rows.Count-1;i++)
				{
				

					// Characters that could break the single-quoted label attribute or the markup
					// are stripped rather than escaped, so a label like a<b> becomes ab.
					SEname=theDataTable.Rows[i]["field"].ToString();
					SEname=SEname.Replace("<","");
					SEname=SEname.Replace(">","");
					SEname=SEname.Replace("&","");
					SEname=SEname.Replace("'","");
					SEname=SEname.Replace("'","");
					SEname=SEname.Replace("%","");
					SEname=SEname.Replace("=","");
					SEname=SEname.Replace("?","");

					if(SEname.Length>40)
					{
						SEname=SEname.Substring(0,39);
					}

					odatasets.AppendFormat("<set label='{0}' "  
						,SEname);

					odatasets.AppendFormat(" value='{0}' />  "  
						,theDataTable.Rows[i]["PV"].ToString());
					showSEcount-=Convert.ToInt32(theDataTable.Rows[i]["PV"]);

					// At most 9 items are shown. The tenth slot becomes "其它", which carries what
					// the nine leave of the row 0 total.
					if(i>=9)
					{
						odatasets.AppendFormat("<set label='其它' "  
							);

						odatasets.AppendFormat(" value='{0}' isSliced='1'/>  "  
							,showSEcount.ToString());

						break;
					}
				
				}

			}
			// When there are no item rows, a single placeholder slice of value 1 keeps the chart
			// from being empty.
			if(odatasets.ToString()=="")
				odatasets.Append("<set label='无数据' value='1'/>");

			ochartCode.Append(odatasets.ToString());
			ochartCode.Append("</chart>");
			return ochartCode.ToString();

			#endregion 生成图表代码

		}
    }
}
