/*
 * Turns a DataSet serialised as XML into chart XML. The output is a chart element with one
 * category per row, labelled by CreatDate, and one dataset whose values are the rows'
 * AverageTimeout. When there is no input or there are no rows, a single placeholder category with
 * value 1 is emitted, so the output always has one categories block and one dataset.
 */
using System.Text;
using System.Data;
using System.Xml;
using System.IO;

namespace draribex.InternetMonitor.Chars
{
    public class MonitorObjectChar
    {
        /// <summary>
        /// 创建返回延时的图表
        /// </summary>
        /// <param name="nXMLData">dataSet的Xml格式</param>
        /// <returns>Xml</returns>
        public string CreatTimeoutChart(string nXMLData)
        {
            StringBuilder ResultStr=new StringBuilder();
            StringBuilder CategoryStr = new StringBuilder();
           StringBuilder DatasetStr = new StringBuilder();
            ResultStr.Append("<chart caption='返回延时报表'  xAxisName='时间' yAxisName='返回延时(ms)'  numberPrefix='ms' numdivlines='9' lineThickness='2' showValues='0' anchorRadius='3' anchorBgAlpha='50' showAlternateVGridColor='1' numVisiblePlot='12' animation='0' >");
             CategoryStr.Append("<categories>");
             DatasetStr.Append("<dataset  color='800080' anchorBorderColor='800080'>");

            // An empty string skips parsing; when parsing does run, only the first table of the
            // parsed DataSet is used.
            if (nXMLData != "")
            {
                DataSet MonitorObjectReTimeOut = new DataSet();
                MonitorObjectReTimeOut.ReadXml(System.Xml.XmlReader.Create(new StringReader(nXMLData)));

                DataTable TheDataSet = MonitorObjectReTimeOut.Tables[0];
                if (TheDataSet.Rows.Count >= 1)
                {


                    // Categories and values are appended in the same loop, so label i always lines
                    // up with value i. Example: two rows give two category elements and two set
                    // elements in row order.
                    for (int i = 0; i <= TheDataSet.Rows.Count - 1; i++)
                    {
                        CategoryStr.AppendFormat("<category label='{0}'/>",
                            TheDataSet.Rows[i]["CreatDate"].ToString());
                        DatasetStr.AppendFormat("<set value='{0}'/> ",
                            TheDataSet.Rows[i]["AverageTimeout"].ToString());
                    }

                    CategoryStr.Append("</categories>");
                    DatasetStr.Append("</dataset>");

                }
            }
            // The categories builder still holds only its opening tag exactly when no row was
            // appended, whether from empty input or zero rows; both closing tags are then added
            // here instead of above.
            if(CategoryStr.ToString()=="<categories>")
            {
                CategoryStr.Append("<category label='无数据'/>");
                CategoryStr.Append("</categories>");
                DatasetStr.Append("<set value='1'/>");
                DatasetStr.Append("</dataset>");
            }
            ResultStr.Append(CategoryStr.ToString());
            ResultStr.Append(DatasetStr.ToString());
            ResultStr.Append("</chart>");
            return ResultStr.ToString();
        }
    }
}
