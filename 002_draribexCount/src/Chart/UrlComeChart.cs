/*
 * Builds the XML for a pie chart of visited domains from an XML table of rows with "field" and
 * "PV" columns. The data is read into a DataSet and only its first table is used. Row 0 carries
 * the total PV and is not drawn itself. Rows 1 to 9 become labelled slices, and the part of the
 * total they do not cover becomes one extra pulled-out slice. A single placeholder slice stands in
 * when there is nothing to draw.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using System.Data.SqlClient;
using System.Text;

namespace draribex.Count.Chart
{
 public class UrlComeChart
 {
  public string CreatSEChart(string nXMLData)
  {
   StringBuilder strChart = new StringBuilder();
   System.Text.StringBuilder strSet = new System.Text.StringBuilder();


   int iSum = 0;
   int iMinor = 0;



   DataSet MyDataSet = new DataSet();
   StringReader MyReader = new StringReader(nXMLData);

   MyDataSet.ReadXml(XmlReader.Create(MyReader));



   DataTable MyDataTable = MyDataSet.Tables[0];
   strChart.Append("<chart " +
    "caption='被访域名统计' showLabels='1' showToolTip='1' " +

     "palette='4' decimals='0' enableSmartLabels='1' enableRotation='0' " +
     "bgColor='99CCFF,FFFFFF' bgAlpha='40,100' bgRatio='0,100' bgAngle='360' " +
     "showBorder='1' startingAngle='70'>");

   // Row 0's PV is the total, so iMinor starts there and each listed row is subtracted from it.
   if (MyDataTable.Rows.Count >= 1)
   {
    if (MyDataTable.Rows[0]["PV"].ToString() != "0")
    {
     iSum = Convert.ToInt32(MyDataTable.Rows[0]["PV"]);
     iMinor = iSum;
    }

    // The loop starts at 1 because row 0 is the total, not a domain.
    for (int i = 1; i <= (MyDataTable.Rows.Count - 1); i++)
    {
     string title = MyDataTable.Rows[i]["field"].ToString();

     // These characters are removed so the label cannot break out of the single-quoted XML
     // attribute it is written into.
     title = title.Replace("<", "");
     title = title.Replace(">", "");
     title = title.Replace("&", "");
     title = title.Replace("'", "");
     title = title.Replace("'", "");
     title = title.Replace("%", "");
     title = title.Replace("=", "");
     title = title.Replace("?", "");




     strSet.AppendFormat("<set label='{0}' ", title);
     strSet.AppendFormat(" value='{0}' />  ", MyDataTable.Rows[i]["PV"].ToString());
     iMinor = iMinor - Convert.ToInt32(MyDataTable.Rows[i]["PV"]);
     // At the ninth data row the remainder slice is added and the loop stops. With a total of 100
     // and rows 1 to 9 summing to 80, it gets value 20. Tables with fewer than ten rows get no
     // remainder slice.
     if (i >= 9)
     {
      strSet.AppendFormat("<set label='其它' ");
      strSet.AppendFormat(" value='{0}' isSliced='1'/>  ", iMinor.ToString());
      break;
     }
    }

   }

   // This is empty when the table has no rows, or only the total row.
   if (strSet.ToString() == "")
   {
    strSet.Append("<set label='无数据' value='1'/>");
   }

   strChart.Append(strSet.ToString());
   strChart.Append("</chart>");

   return strChart.ToString();
  }




 }
}
