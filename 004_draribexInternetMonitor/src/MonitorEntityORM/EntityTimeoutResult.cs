/*
 * Adds timeout-specific loading and XML output to result readers whose rows hold timeout
 * statistics. LoadSuccessMonitorEntity refills the reader with one entity's successful rows for
 * one day and one line. getTimeoutXML then walks those rows to build an XML fragment of average
 * timeout and time of day.
 */
using System;
using System.Text;
using draribex.Public.ClientDB;
namespace draribex.InternetMonitor.MonitorEntityORM
{
    /// <summary>
    /// 用于处理带有超时的监视对象结果
    /// </summary>
    public abstract class EntityTimeoutResult : EntityResult
    {
        /// <summary>
        /// 载入指定时间指定目的地址的成功监视对象
        /// </summary>
        /// <param name="nMonitorEntityKey"></param>
        /// <param name="nCreatDate"></param>
        /// <param name="nServerLineKey"></param>
        public void LoadSuccessMonitorEntity(int nMonitorEntityKey, DateTime nCreatDate, string nServerLineKey)
        {
            // Closes any earlier result set before the SQL text is replaced.
            this.close();
            // The day bounds are spliced in as text using the culture's short date pattern "d"
            // rather than passed as parameters, so rows run from 00:00:00 to 23:59:59 of that
            // date. Only rows with ResultType 0 are kept, and they are sorted by time.
            this.SQLText = @"select * from  " + this.TableName + @"   where MonitorEntityKey=@MonitorEntityKey and (creatDate between #@D" + nCreatDate.ToString("d") + @" 00:00:00#@D and #@D" + nCreatDate.Date.ToString("d") + @" 23:59:59#@D) and ServerLineKey=@ServerLineKey and ResultType=0 and isSuccess=@isSuccess order by creatDate ";
            this.initCommand();
            this.addParameter(nMonitorEntityKey, "@MonitorEntityKey");
            this.addParameter(nServerLineKey, "@ServerLineKey");
            this.addParameter(true, "@isSuccess");
            this.refresh();

        }

        public string getTimeoutXML()
        {
            System.Text.StringBuilder xml = new System.Text.StringBuilder();
            // An empty reader yields an empty string, not an empty root element; otherwise each
            // pass of the do-while reads the current record through Unit before moving on.
            if (this.isEmpty() == false)
            {
                System.Text.StringBuilder dataxml = new System.Text.StringBuilder();
                xml.Append("<EntityResultTimeout>");
                this.firstRecord();
                do
                {
                    dataxml.Append("<data>");
                    dataxml.Append("<AverageTimeout>" + this.Unit.AverageTimeout + "</AverageTimeout>");
                    dataxml.Append("<CreatDate>" + this.Unit.creatDate.ToString("T") + "</CreatDate>");
                    dataxml.Append("</data>");
                }
                while (this.nextRecord() == true);
                xml.Append(dataxml.ToString());
                xml.Append("</EntityResultTimeout>");
            }
            return xml.ToString();
        }

        public new EntityTimeoutUnit Unit
        {
            get
            {
                return (EntityTimeoutUnit)this.singleData;
            }
        }
    }
}
