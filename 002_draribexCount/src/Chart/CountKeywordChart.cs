/*
 * Builds chart XML for keyword pie charts from XML that a DataSet can read. The first data row
 * holds the total, and each later row is one keyword. Up to nine keywords get their own slice, and
 * once the ninth is reached, the rest of the total becomes one sliced "other" entry. Both public
 * methods share creatChart and differ only in the caption and the column that supplies values.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;

namespace draribex.Count.Chart
{
	/// <summary>
	/// 关键字图表：读CountKeyword的XML，第一行是合计，后面每个关键字一块，前9个之外并入"其它"
	/// </summary>
	public class CountKeywordChart
	{
		/// <summary>
		/// 全部搜索引擎的关键字(getAllDateXML)，值取total
		/// </summary>
		public string CreatAllChart(string nXMLData)
		{
			return creatChart(nXMLData, "关键字统计", "total");
		}

		/// <summary>
		/// 一个搜索引擎的关键字(getOneDateXML)，值取PV
		/// </summary>
		public string CreatOneChart(string nXMLData)
		{
			return creatChart(nXMLData, "搜索引擎关键字", "PV");
		}

		private string creatChart(string nXMLData, string nCaption, string nValueField)
		{
			StringBuilder chartSB = new StringBuilder();
			StringBuilder setSB = new StringBuilder();
			DataSet theDataSet = new DataSet();
			theDataSet.ReadXml(XmlReader.Create(new StringReader(nXMLData)));
			// Tables[0] throws if the XML yields no table at all.
			DataTable theTable = theDataSet.Tables[0];

			chartSB.Append("<chart caption='" + nCaption + "' showLabels='1' showToolTip='1' palette='4' decimals='0' enableSmartLabels='1' enableRotation='0' bgColor='99CCFF,FFFFFF' bgAlpha='40,100' bgRatio='0,100' bgAngle='360' showBorder='1' startingAngle='70'>");
			if (theTable.Rows.Count >= 1)
			{
				// otherValue starts as the total and loses each listed keyword's value. With a
				// total of 100 and nine keywords summing to 85, the "other" slice gets 15. With
				// fewer than nine keywords, no "other" slice is added at all.
				int otherValue = Convert.ToInt32(theTable.Rows[0][nValueField]);
				for (int i = 1; i <= theTable.Rows.Count - 1; i++)
				{
					string label = theTable.Rows[i]["field"].ToString();
					// Characters that would break the single-quoted attribute or the chart's
					// parsing are removed, so a label like "a<b>&'c" becomes "abc".
					label = label.Replace("<", "").Replace(">", "").Replace("&", "").Replace("'", "").Replace("%", "").Replace("=", "").Replace("?", "");
					setSB.AppendFormat("<set label='{0}'  value='{1}' />  ", label, theTable.Rows[i][nValueField]);
					otherValue -= Convert.ToInt32(theTable.Rows[i][nValueField]);
					if (i >= 9)
					{
						setSB.AppendFormat("<set label='其它'  value='{0}' isSliced='1'/>  ", otherValue);
						break;
					}
				}
			}
			// If the table has only the total row, or none, a single placeholder slice of value 1
			// keeps the chart drawable.
			if (setSB.ToString() == "")
			{
				setSB.Append("<set label='无数据' value='1'/>");
			}
			chartSB.Append(setSB.ToString());
			chartSB.Append("</chart>");
			return chartSB.ToString();
		}
	}
}
