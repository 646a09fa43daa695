/*
 * Loads one site's browser-version statistics for a single day and renders them as an XML
 * fragment. loadDate queries the table joined to the browser list so each row carries a readable
 * name, sorted by PV, then UV, then IP, all descending. getDateXML walks the loaded records twice:
 * first it sums PV, UV and IP, then it writes each row with its share of those sums.
 * CountBrVerUnit holds the current record's columns, filled by load from the data row.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using draribex.Public.PFW;
using draribex.Public;
namespace draribex.Count.Module
{
  public  class CountBrVer:FullControl
    {
        public CountBrVer()
        {
            PKey = "wid+countDate+yearCount+IP+monthCount+dayCount+brver";
            TableName = "draribex_Count_BrVer";
            // singleData is the unit object that the Unit property casts and returns, so it is
            // created here before any record is read.
            this.singleData = newObject();
            haveCacheObject = false;
        }
        //载入指定日期数据 
        public void loadDate(DateTime nDealDate,string nwid)
        {
            // Closing first clears any earlier result, so repeated calls hold only the new date's
            // rows.
            close();
            // Rows whose browser has no match in draribex_WebBrowser_Browser are dropped by the
            // join. The date goes into the text as in the other loaders.
            SQLText = "select a.*,b.comment from " + TableName + " a ,draribex_WebBrowser_Browser b  where a.browser=b.pk and  countDate=#@D" + nDealDate.ToString("d") + "#@D and wid=@wid ORDER BY PV DESC, UV DESC, IP DESC"; 
            // The date is formatted with the current culture's short date pattern ("d"), while wid
            // goes in as the @wid parameter bound next.
            this.initCommand();
            this.addParameter(nwid, "@wid");
            refresh();
        }
        public CountBrVerUnit Unit
        {
            get
            {
                return (CountBrVerUnit)this.singleData;
            }
        }
        protected override UnitClass newObject()
        {
            return new CountBrVerUnit();
        }
        public string getDateXML()
        {
            // Call after loadDate. With no rows it returns only the total row, with every sum at
            // 0.
            System.Text.StringBuilder rtn = new System.Text.StringBuilder();
            rtn.Append("<CountBrver>");
            int sumpv = 0;
            int sumuv = 0;
            int sumip = 0;
            // The first pass moves the cursor through every record to build the totals, so
            // firstRecord is called again before the second pass.
            this.firstRecord();
            if (!this.isEmpty())
            {
                // The loop runs count() times, reading Unit for the current record and then moving
                // on with nextRecord.
                for (int i = 0; i <= this.count() - 1; i++)
                {
                    sumpv = sumpv + this.Unit.PV;
                    sumuv = sumuv + this.Unit.UV;
                    sumip = sumip + this.Unit.IP;
                    this.nextRecord();
                }
            }
            // The total row always comes first and states 100% for all three shares, whatever the
            // sums are.
            rtn.Append("<data field='合计' PV='" + sumpv.ToString() + "' PVper='100%' UV='" + sumuv.ToString() + "' UVper='100%' IP='" + sumip.ToString() + "' IPper='100%'/>");

            this.firstRecord();
            if (!this.isEmpty())
            {
                for (int i = 0; i <= this.count() - 1; i++)
                {
                    // The label joins the browser name taken from the join with the version,
                    // separated by a space.
                    rtn.Append("<data field='"+this.Unit.comment+" "+this.Unit.brver+"' ");
                    rtn.Append(" PV='"+Unit.PV.ToString()+"' ");
                    if (sumpv != 0)
                    {
                        // The share is shown to two decimals: a PV of 30 out of a total of 120
                        // gives 30 * 100 / 120 = 25.00%. A zero total writes 0% instead of
                        // dividing by zero.
                        rtn.Append(" PVper='" + (((double)this.Unit.PV * 100) / (double)sumpv ).ToString("0.00") + "%'");
                    }
                    else
                    {
                        rtn.Append(" PVper='0%' ");
                    }
                    rtn.Append(" UV='" + Unit.UV.ToString() + "' "); 
                    if (sumuv != 0)
                    {
                        rtn.Append(" UVper='" + (((double)this.Unit.UV * 100) / (double)sumuv).ToString("0.00") + "%'");
                    }
                    else
                    {
                        rtn.Append(" UVper='0%' ");
                    }
                    rtn.Append(" IP='" + Unit.IP.ToString() + "' "); 
                    if (sumip != 0)
                    {
                        rtn.Append(" IPper='" + (((double)this.Unit.IP * 100) / (double)sumip).ToString("0.00") + "%'");
                    }
                    else
                    {
                        rtn.Append(" IPper='0%' ");
                    }
                    rtn.Append("/>");
                    this.nextRecord();
                }

            }
            rtn.Append("</CountBrver>");
            return rtn.ToString();
        }
   }
    /// <summary>
    /// One row of the browser-version table plus the comment column from the join; string
    /// properties trim on both get and set.
    /// </summary>
    public class CountBrVerUnit : UnitClass
    {
        private string thewid = "";
        private DateTime thecountDate;
        private int theyearCount = 0;
        private int themonthCount = 0;
        private int thedayCount = 0;
        private string thebrver = "";
        private string thebrowser = "";
        private string thecomment = "";
        private int thePV=0;
        private int theUV=0;
        private int theIP=0;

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
        public string brver
        {
            get { return thebrver.Trim(); }
            set { thebrver = value.Trim(); }
        }
        public string browser
        {
            get { return thebrowser.Trim(); }
            set { thebrowser = value.Trim(); }
        }
        public string comment
        {
            get { return thecomment.Trim(); }
            set { thecomment = value.Trim(); }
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
        public override void initPriKey()
        {
        }
        /// <summary>
        /// Each column is copied only when isCanLoad allows that name; otherwise the field keeps
        /// its previous value. The direct casts expect the exact stored types, so a null value in a
        /// column makes the cast throw.
        /// </summary>
        public sealed override void load()
        {
            if (isRowCanLoad())
            {

				if (isCanLoad("wid")) {thewid= ((string)DataRow["wid"]).Trim();}
				if (isCanLoad("countDate")) {thecountDate= (DateTime)DataRow["countDate"];}
				if (isCanLoad("yearCount")) {theyearCount= (int)DataRow["yearCount"];}
				if (isCanLoad("monthCount")) {themonthCount= (int)DataRow["monthCount"];}
				if (isCanLoad("dayCount")) {thedayCount= (int)DataRow["dayCount"];}
                if (isCanLoad("brver")) { thebrver = ((string)DataRow["brver"]).Trim(); }
                if (isCanLoad("browser")) { thebrowser = ((string)DataRow["browser"]).Trim(); }
				if (isCanLoad("PV")) {thePV= (int)DataRow["PV"];}
				if (isCanLoad("UV")) {theUV= (int)DataRow["UV"];}
				if (isCanLoad("IP")) {theIP= (int)DataRow["IP"];}                
                if (isCanLoad("comment")) {thecomment= ((string)DataRow["comment"]).Trim();}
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
