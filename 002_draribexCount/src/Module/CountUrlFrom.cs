/*
 * Reads one site's referrer statistics for a day and converts them to XML. loadDate selects every
 * column of the day's rows for the site, highest PV first, with no join, so no row is dropped.
 * getDateXML totals PV, UV and IP in one pass while averaging the per-row pages per visitor. It
 * then writes a total element followed by one data element per referring address. Unlike the
 * browser and OS summaries, values go into child elements rather than attributes. CountUrlFromUnit
 * holds the current row and computes averagePage from its PV and UV.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using draribex.Public.PFW;
using draribex.Public;
namespace draribex.Count.Module
{
    public class CountUrlFrom : FullControl
    {
        public CountUrlFrom()
        {
            PKey = "wid+countDate+yearCount+IP+monthCount+dayCount+UrlFrom";
            TableName = "draribex_Count_UrlFrom";
            this.singleData = newObject();
            haveCacheObject = false;
        }
        public void loadDate(DateTime nDealDate, string nwid)
        {
            // Clears any earlier result so only this date's rows are loaded.
            close();
            // Uses the same date-in-text form as the other loaders; only wid is bound as a
            // parameter.
            SQLText = "select * from " + TableName + "   where countDate=#@D" + nDealDate.ToString("d") + "#@D and wid=@wid ORDER BY PV DESC, UV DESC, IP DESC";
            this.initCommand();
            this.addParameter(nwid, "@wid");
            refresh();
        }
        public CountUrlFromUnit Unit
        {
            get
            {
                return (CountUrlFromUnit)this.singleData;
            }
        }

        protected override UnitClass newObject()
        {
            return new CountUrlFromUnit();
        }
        public string getDateXML()
        {
            StringBuilder rtnStr = new StringBuilder();
            // Row elements collect here and are appended after the total element.
            StringBuilder dataStr=new StringBuilder();
            rtnStr.Append("<UrlFrom>");
            int sumpv = 0;
            int sumuv = 0;
            int sumip = 0;
            float avgPage = 0;

            this.firstRecord();         
            if (!this.isEmpty())
            {
                for (int i = 0; i <= this.count() - 1; i++)
                {
                    sumpv = sumpv + this.Unit.PV;
                    sumuv = sumuv + this.Unit.UV;
                    sumip = sumip + this.Unit.IP;
                    // The total's averagePage is the plain mean of each row's PV / UV, not total
                    // PV / total UV. Rows of 10/5 and 3/3 give (2 + 1) / 2 = 1.5, while the totals
                    // would give 13 / 8 = 1.625.
                    avgPage = avgPage + this.Unit.averagePage;

                    this.nextRecord();
                }

                // Reached only when rows exist, so count() is never zero here.
                avgPage = avgPage / this.count();
            }



            //写入合计行
            //写入记录
            rtnStr.Append("<data><field>合计</field><PV>"+sumpv.ToString()+"</PV><PVper>100%</PVper><UV>"+sumuv.ToString()+"</UV><UVper>100%</UVper><IP>"+sumip.ToString()+"</IP><IPper>100%</IPper><averagePage>"+avgPage.ToString()+"</averagePage></data>");

            // The total element above prints avgPage with default float formatting, while the rows
            // below use two decimals.
            this.firstRecord();
            if (!this.isEmpty())
            {
                for (int i = 0; i <= this.count() - 1; i++)
                {
                    dataStr.Append("<data>");
                    StringBuilder field=new StringBuilder();
                    StringBuilder c_pv=new StringBuilder();
                    StringBuilder c_uv=new StringBuilder();
                    StringBuilder ipcount=new StringBuilder();
                    StringBuilder pvper=new StringBuilder();
                    StringBuilder uvper=new StringBuilder();
                    StringBuilder ipcountper=new StringBuilder();
                    StringBuilder avpage=new StringBuilder();
                    // An empty referrer, already trimmed by load and the getter, gets a fixed
                    // label instead of an empty field.
                    if (this.Unit.UrlFrom == "")
                    {
                        field.Append("<field>直接输入</field>");
                    }
                    else
                    {
                        // CDATA lets ampersands and angle brackets in the address pass through
                        // without escaping. Any "]]>" inside an address is split across two
                        // sections so it cannot end the section early.
                        field.Append("<field><![CDATA[" + this.Unit.UrlFrom.Replace("]]>", "]]]]><![CDATA[>") + "]]></field>");
                    }                    
                    c_pv.Append("<PV>"+Unit.PV.ToString()+"</PV>");
                    if (sumpv != 0)
                    {
                        // For example, a PV of 45 out of a total of 180 gives 25.00%. A zero total
                        // writes 0% rather than dividing.
                        pvper.Append("<PVper>"+((double)Unit.PV * 100 / (double)sumpv).ToString("0.00")+"%</PVper>");
                    }
                    else
                    {
                        pvper.Append("<PVper>0%</PVper>");   
                    }
                    c_uv.Append("<UV>" + Unit.UV.ToString() + "</UV>");
                    if (sumuv != 0)
                    {
                        uvper.Append("<UVper>" + ((double)Unit.UV * 100 / (double)sumuv).ToString("0.00") + "%</UVper>");
                    }
                    else
                    {
                        uvper.Append("<UVper>0%</UVper>");
                    }
                    ipcount.Append("<IP>" + Unit.IP.ToString() + "</IP>");
                    if (sumip!=0)
                    {
                        ipcountper.Append("<IPper>" + ((double)Unit.IP * 100/(double)sumip).ToString("0.00") + "%</IPper>");     
                    }
                    else
                    {
                        ipcountper.Append("<IPper>0%</IPper>"); 
                    }
                    avpage.Append("<averagePage>" + Unit.averagePage.ToString("0.00") + "</averagePage>");
                    // Elements are appended as field, PV, UV, IP, then the three shares and
                    // averagePage. This order differs from the total element, which pairs each
                    // count with its share, so readers should find values by element name.
                    dataStr.Append(field.ToString());
                    dataStr.Append(c_pv.ToString());
                    dataStr.Append(c_uv.ToString());
                    dataStr.Append(ipcount.ToString());
                    dataStr.Append(pvper.ToString());
                    dataStr.Append(uvper.ToString());
                    dataStr.Append(ipcountper.ToString());
                    dataStr.Append(avpage.ToString());
                    dataStr.Append("</data>");

                    this.nextRecord();
                }

            }
            rtnStr.Append(dataStr.ToString());
            rtnStr.Append("</UrlFrom>");
            return rtnStr.ToString();
        }
    }
    public class CountUrlFromUnit : UnitClass
    {
        private string thewid="";
        private DateTime thecountDate;
        private int theyearCount = 0;
        private int themonthCount = 0;
        private int thedayCount = 0;
        private string theUrlFrom = "";
        private int thePV = 0;
        private int theUV = 0;
        private int theIP = 0;

        public string wid
        {
            get { return thewid.Trim(); }
            set { thewid = value.Trim(); }
        }
        public DateTime countDate
        {
            get { return thecountDate; }
            set { thecountDate = value; }
        }
        public int yearCount
        {
            get { return theyearCount; }
            set { theyearCount = value; }
        }
        public int monthCount
        {
            get { return themonthCount; }
            set { themonthCount = value; }
        }
        public int dayCount
        {
            get { return thedayCount; }
            set { thedayCount = value; }
        }
        public string UrlFrom
        {
            get { return theUrlFrom.Trim(); }
            set { theUrlFrom = value.Trim(); }
        }
        public int PV
        {
            get { return thePV; }
            set { thePV = value; }
        }
        public int UV
        {
            get { return theUV; }
            set { theUV = value; }
        }
        public int IP
        {
            get { return theIP; }
            set { theIP = value; }
        }
        /// <summary>
        /// Pages per visitor for this row, computed on read rather than loaded from a column. PV 12
        /// with UV 4 gives 3.0, and a UV of 0 returns 0 instead of dividing.
        /// </summary>
        public float averagePage
        {
            get
            {
                if (this.theUV != 0)
                {
                    return (float)thePV / (float)theUV;
                }
                else
                {
                    return 0;
                }
            }
        }

        public override void initPriKey()
        {
        }
        /// <summary>
        /// Copies only the columns that isCanLoad allows. There is no comment column here, since
        /// the query has no join.
        /// </summary>
        public sealed override void load()
        {
            if (isRowCanLoad())
            {

                if (isCanLoad("wid")) { thewid = ((string)DataRow["wid"]).Trim(); }
            if (isCanLoad("countDate")) { thecountDate = (DateTime)DataRow["countDate"]; }
            if (isCanLoad("yearCount")) { theyearCount = (int)DataRow["yearCount"]; }
            if (isCanLoad("monthCount")) { themonthCount = (int)DataRow["monthCount"]; }
            if (isCanLoad("dayCount")) { thedayCount = (int)DataRow["dayCount"]; }
            if (isCanLoad("UrlFrom")) { theUrlFrom = ((string)DataRow["UrlFrom"]).Trim(); }
            if (isCanLoad("PV")) { thePV = (int)DataRow["PV"]; }
            if (isCanLoad("UV")) { theUV = (int)DataRow["UV"]; }
            if (isCanLoad("IP")) { theIP = (int)DataRow["IP"]; }
         }
        }
        public sealed override void insert()
        {
            if (isRowCanInsert())
            {

            }
        }
        public sealed override void update()
        {
            if (isRowCanUpdate())
            {

            }
        }
    }
}
