/*
 * Builds chart XML for a referring-domain chart from an XML table read into a DataSet. Row 0 of
 * the first table is the total PV, and the following rows become labelled <set> elements. Up to
 * nine domains are listed, and a sliced 其它 set is added at the ninth with the PV they leave
 * uncovered. An input with no rows after the total yields one placeholder set.
 */
using System;
using System.Data;
using System.Xml;
using System.Xml.XPath;
using System.Text;
using System.IO;

namespace draribex.Count.Chart {
    public class UrlFromChart {
        public string CreatSEChart(string nXMLData) {
            StringBuilder xmlSB = new StringBuilder();
            StringBuilder cashSB = new StringBuilder();
            int totalValue = 0;
            int otherValue=0;
            DataSet otherDs = new DataSet(); //创建一个DataSet实例，用于保存XML数据
            //从XML数据中读取数据
            otherDs.ReadXml(XmlReader.Create(new StringReader(nXMLData)));
            DataTable CashDT = otherDs.Tables[0]; //然后信息传送到DataTable实例
            xmlSB.Append("<chart caption='来路域名分析' showLabels='1' showToolTip='1' palette='4' decimals='0' enableSmartLabels='1' enableRotation='0' bgColor='99CCFF,FFFFFF' bgAlpha='40,100' bgRatio='0,100' bgAngle='360' showBorder='1' startingAngle='70'>");

            if (CashDT.Rows.Count >= 1) {
                // The total comes from row 0 only when its PV text is not "0". Otherwise the
                // remainder starts from 0.
                if (CashDT.Rows[0]["PV"].ToString() != "0") {
                    totalValue = Convert.ToInt32(CashDT.Rows[0]["PV"]);
                    otherValue = totalValue;
                }

                string name;
                // Row 0 is the total, so domains start at row 1.
                for (int currRow = 1; currRow <= CashDT.Rows.Count - 1; currRow++) {
                    name = CashDT.Rows[currRow]["field"].ToString();
                    // Markup characters are stripped rather than escaped before the label goes
                    // into a single-quoted attribute. Unlike the page chart, the label is not
                    // shortened.
                    name = name.Replace("<", "");
                    name = name.Replace(">", "");
                    name = name.Replace("&", "");
                    name = name.Replace("'", "");
                    name = name.Replace("'", "");
                    name = name.Replace("%", "");
                    name = name.Replace("=", "");
                    name = name.Replace("?", "");
                    cashSB.AppendFormat("<set label='{0}' ", name);
                    cashSB.AppendFormat(" value='{0}' />  ", CashDT.Rows[currRow]["PV"].ToString());

                    otherValue -= Convert.ToInt32(CashDT.Rows[currRow]["PV"]);
                    // After the ninth listed domain, the remainder is written and the loop ends.
                    // Example: total 500 with nine domains summing 470 gives 其它 = 30.
                    if (currRow >= 9) {
                        cashSB.AppendFormat("<set label='其它' ");
                        cashSB.AppendFormat(" value='{0}' isSliced='1'/>  ", otherValue.ToString());
                        break;
                    }
                }
            }
            // Placeholder value 1 so the chart still has one set when no domain rows were present.
            if (cashSB.ToString() == "") {
                cashSB.Append("<set label='无数据' value='1'/>");
            }
            xmlSB.Append(cashSB.ToString());
            xmlSB.Append("</chart>");
            return xmlSB.ToString();
        }
    }
}
