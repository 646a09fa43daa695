/*
 * Builds chart XML for a page statistics chart from an XML table of visited pages. The input is
 * read into a DataSet and only its first table is used. Row 0 carries the total PV, and each later
 * row becomes a labelled <set> with its own PV value. At the ninth listed row, one extra sliced
 * set holds the PV that the listed rows do not cover. If there are no data rows after row 0, a
 * single placeholder set is written instead.
 */
using System;
using System.Data;
using System.Xml;
using System.Text;
using System.Xml.XPath;
using System.IO;


namespace draribex.Count.Chart {
    public class UrlComeDetailChart {
        public string CreatSEChart(string nXMLData) {

            StringBuilder xmlSB = new StringBuilder();
            StringBuilder cashSB = new StringBuilder();
            int totalValue = 0;
            // Remainder for the 其它 set. It starts at the total from row 0 and loses each listed
            // row's PV as the loop goes.
            int otherValue=0;

            string name;
            DataSet otherDs = new DataSet(); //创建一个DataSet实例，用于保存XML数据
            //从XML数据中读取数据
            otherDs.ReadXml(XmlReader.Create(new StringReader(nXMLData)));
            DataTable CashDT = otherDs.Tables[0]; //然后信息传送到DataTable实例
            xmlSB.Append("<chart caption='被访页面统计' showLabels='1' showToolTip='1' palette='4' decimals='0' enableSmartLabels='1' enableRotation='0' bgColor='99CCFF,FFFFFF' bgAlpha='40,100' bgRatio='0,100' bgAngle='360' showBorder='1' startingAngle='70'>");

            if (CashDT.Rows.Count >= 1) {
                // The total is taken only when row 0's PV text is not "0". Otherwise otherValue
                // stays 0 and the remainder is counted down from 0.
                if (CashDT.Rows[0]["PV"].ToString() != "0") {
                    totalValue = Convert.ToInt32(CashDT.Rows[0]["PV"]);
                    otherValue = totalValue;
                }

                // Starts at 1 because row 0 holds the total, not a page.
                for (int currRow = 1; currRow <= CashDT.Rows.Count - 1; currRow++) {
                    name = CashDT.Rows[currRow]["field"].ToString();
                    // These characters are removed from the label rather than escaped, so none of
                    // < > & ' can end the single-quoted attribute or the element.
                    name = name.Replace("<", "");
                    name = name.Replace(">", "");
                    name = name.Replace("&", "");
                    name = name.Replace("'", "");
                    name = name.Replace("'", "");
                    name = name.Replace("%", "");
                    name = name.Replace("=", "");
                    name = name.Replace("?", "");
                    // A label over 40 characters keeps only its first 39. For example, a
                    // 45-character path keeps characters 0 to 38.
                    if (name.Length > 40) {
                        name = name.Substring(0, 39);
                    }
                    cashSB.AppendFormat("<set label='{0}' ", name);
                    cashSB.AppendFormat(" value='{0}' />  ", CashDT.Rows[currRow]["PV"].ToString());

                    otherValue -= Convert.ToInt32(CashDT.Rows[currRow]["PV"]);
                    // currRow 9 is the ninth listed row, so the remainder set is added and the
                    // loop stops. Example: a total of 1000 and nine rows summing 800 give 其它 =
                    // 200. With fewer than nine data rows, no 其它 set is written.
                    if (currRow >= 9) {
                        cashSB.AppendFormat("<set label='其它' ");
                        cashSB.AppendFormat(" value='{0}' isSliced='1'/>  ", otherValue.ToString());
                        break;
                    }
                }
            }
            // This is empty only when no data rows followed row 0. A placeholder with value 1
            // gives the chart one set to draw.
            if (cashSB.ToString() == "") {
                cashSB.Append("<set label='无数据' value='1'/>");
            }
            xmlSB.Append(cashSB.ToString());
            xmlSB.Append("</chart>");
            return xmlSB.ToString();
        }
    }
}
