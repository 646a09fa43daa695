/*
 * Loads one site's operating-system statistics for a given day and builds an XML summary of them.
 * loadDate fills the record set, joining each row to the OS list for its display name, ordered by
 * PV, then UV, then IP, highest first. getDateXML makes one pass to total PV, UV and IP. It makes
 * a second pass to emit a row per system with its percentage of each total, after a leading total
 * row. CountOSUnit exposes the current record's values.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using draribex.Public.PFW;
using draribex.Public;
namespace draribex.Count.Module
{
   public class CountOS:FullControl
    {
        public CountOS()
        {
            PKey = "wid+countDate+yearCount+IP+monthCount+dayCount+os";
            TableName = "draribex_Count_OS";
            // Creates the single unit object that the Unit property casts and returns.
            this.singleData = newObject();
            haveCacheObject = false;
        }
        //载入指定日期数据 
        public void loadDate(DateTime nDealDate,string nwid)
        {
            // Clears the previous result before the new query, so a second call does not mix
            // dates.
            close();
            // The inner join on a.os=b.pk drops any row whose os has no entry in
            // draribex_WebBrowser_OS, so its counts are missing from both the rows and the total.
            SQLText = "select a.*,b.comment from "+TableName+" a ,draribex_WebBrowser_OS b  where a.os=b.pk and countDate=#@D" + nDealDate.ToString("d") + "#@D and wid=@wid ORDER BY PV DESC, UV DESC, IP DESC"; 
            // Binds wid as the @wid parameter; the date is already in the text as a
            // culture-dependent short date.
            this.initCommand();
            this.addParameter(nwid, "@wid");
            refresh();
        }
        public CountOSUnit Unit
        {
            get
            {
                return (CountOSUnit)this.singleData;
            }
        }

        protected override UnitClass newObject()
        {
            return new CountOSUnit();
        }
        /// <summary>
        /// Expects loadDate to have run. An empty result still produces the total row, with all
        /// sums at 0.
        /// </summary>
        public string getDateXML()
        {
            System.Text.StringBuilder rtn = new System.Text.StringBuilder();
            rtn.Append("<CountOS>");
            int sumpv = 0;
            int sumuv = 0;
            int sumip = 0;
            // Both passes begin at the first record, because the summing pass leaves the cursor
            // past the last row.
            this.firstRecord();
            if (!this.isEmpty())
            {
                for (int i = 0; i <= this.count() - 1; i++)
                {
                    sumpv = sumpv + this.Unit.PV;
                    sumuv = sumuv + this.Unit.UV;
                    sumip = sumip + this.Unit.IP;
                    this.nextRecord();
                }
            }
            // Written before any system row, so a reader finds the totals first; its shares are
            // fixed at 100%.
            rtn.Append("<data field='合计' PV='" + sumpv.ToString() + "' PVper='100%' UV='" + sumuv.ToString() + "' UVper='100%' IP='" + sumip.ToString() + "' IPper='100%'/>");

            this.firstRecord();
            if (!this.isEmpty())
            {
                for (int i = 0; i <= this.count() - 1; i++)
                {
                    // Only the OS display name from the join is used as the label; the os code
                    // itself is not written.
                    rtn.Append("<data field='" + this.Unit.comment + "' ");
                    rtn.Append(" PV='" + Unit.PV.ToString() + "' ");
                    if (sumpv != 0)
                    {
                        // Example: a PV of 7 with a total of 28 gives 7 * 100 / 28 = 25.00%. The
                        // double casts keep the two decimals, and a zero total writes 0% to avoid
                        // dividing by zero.
                        rtn.Append(" PVper='" + (((double)this.Unit.PV * 100) / (double)sumpv).ToString("0.00") + "%'");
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
            rtn.Append("</CountOS>");
            return rtn.ToString();
        }
    }
    /// <summary>
    /// Holds one row of the OS table plus the joined comment; string values are trimmed both when
    /// stored and when read.
    /// </summary>
    public class CountOSUnit : UnitClass
    {
        private string thewid = "";
        private DateTime thecountDate;
        private int theyearCount = 0;
        private int themonthCount = 0;
        private int thedayCount = 0;
        private string theos = "";
        private int thePV = 0;
        private int theUV = 0;
        private int theIP = 0;
        private string thecomment = "";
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
        public string os
        {
            get { return theos.Trim(); }
            set { theos = value.Trim(); }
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

        public string comment
        {
            get { return thecomment.Trim(); }
            set { thecomment = value.Trim(); }
        }
        public override void initPriKey()
        {
        }
        /// <summary>
        /// Fills fields from DataRow, each only when isCanLoad permits that column, so skipped
        /// columns keep their former values. The casts assume stored values of the exact type, so a
        /// null value throws.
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
                if (isCanLoad("os")) { theos = ((string)DataRow["os"]).Trim(); }
                if (isCanLoad("PV")) { thePV = (int)DataRow["PV"]; }
                if (isCanLoad("UV")) { theUV = (int)DataRow["UV"]; }
                if (isCanLoad("IP")) { theIP = (int)DataRow["IP"]; }                
                if (isCanLoad("comment")) { thecomment = ((string)DataRow["comment"]).Trim(); }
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
