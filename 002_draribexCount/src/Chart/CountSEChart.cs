/*
 * Turns an XML document of per-item counts into a chart XML string. The input is read into a
 * DataSet, and its first table supplies one label/value pair per row from the field and PV
 * columns, wrapped in fixed chart attributes. When no item rows are produced, a single placeholder
 * set with value 1 is written, so the chart holds at least one set.
 */
using System.Text;
using System.IO;
using System.Data;
using System.Web;
using System.Xml;
using draribex.Public;

namespace draribex.Count.Chart
{
	/// <summary>
	/// 搜索引擎图表
	/// </summary>
	public class CountSEChart
	{

		/// <summary>
		/// 创建XML数据
		/// </summary>
		public string CreatSEChart(string nXMLData)
		{
			StringBuilder KXmlData = new StringBuilder();
			StringBuilder MXmlData = new StringBuilder();

			DataSet aXMLData = new DataSet();
			aXMLData.ReadXml(XmlReader.Create(new StringReader(nXMLData)));
			DataTable aXMLDV = aXMLData.Tables[0];

			//生成前置数据
			KXmlData.Append("<chart  caption='搜索引擎' " );
			KXmlData.Append("showLabels='1' showToolTip='1' palette='4' " );
			KXmlData.Append("decimals='0' enableSmartLabels='1' enableRotation='0' "  );
			KXmlData.Append("bgColor='99CCFF,FFFFFF' bgAlpha='40,100' "  );
			KXmlData.Append("bgRatio='0,100' bgAngle='360' showBorder='1' "  );
			KXmlData.Append("startingAngle='70'>"  );


			if(aXMLDV.Rows.Count >=1)
			{
				// The loop starts at index 1, so the first row is left out of the chart. With one
				// row or none it does not run, and MXmlData stays empty for the check below.
				for(int i=1;i<=aXMLDV.Rows.Count-1;i++)
				{
					MXmlData.AppendFormat("<set label='{0}' ",aXMLDV.Rows[i]["field"].ToString());
					MXmlData.AppendFormat(" value='{0}' />  ",aXMLDV.Rows[i]["PV"].ToString());
				}
			}
			if(MXmlData.ToString()=="")
			{
				MXmlData.Append("<set label='无数据' value='1'/>");
			}
			KXmlData.Append(MXmlData.ToString());
			KXmlData.Append("</chart>");
			return KXmlData.ToString();
		}
	}
}
