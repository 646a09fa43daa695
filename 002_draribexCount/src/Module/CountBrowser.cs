/*
 * Loads per-browser visit counts for one site and day from draribex_Count_Browser, joined to a
 * browser name table, and renders them as an XML report. CountBrowser extends FullControl:
 * loadDate sets the SQL, binds wid and refreshes. getDateXML then walks the records twice, first
 * to total PV, UV and IP, then to write each browser's counts and percentage shares.
 * CountBrowserUnit holds one joined row, and its load copies each column that isCanLoad allows.
 */
using System;
using System.Data;
using System.Text;
using draribex.Public.ClientDB;
using draribex.Public.PFW;


namespace draribex.Count.Module {
    public class CountBrowser : FullControl {
        public CountBrowser () {
            // Composite key string made of the listed column names joined by '+'.
            PKey = "wid+countDate+yearCount+IP+monthCount+dayCount+browser";
            TableName = "draribex_Count_Browser" ;
            singleData = newObject();
            haveCacheObject = false;
        }

        /// <summary>
        /// The inner join against draribex_WebBrowser_Browser takes the display name from b.comment.
        /// Browser keys with no match in that table are dropped from the result.
        /// </summary>
        public void loadDate(DateTime nDealDate, string nwid) {
            close();
            SQLText = "select a.wid,a.countDate,a.yearCount,a.monthCount,a.dayCount,a.browser,a.PV,a.UV,a.IP,b.comment from "+ TableName+ 
                " a ,draribex_WebBrowser_Browser b  where a.browser=b.pk and countDate=#@D" + nDealDate.ToString("d") + 
                "#@D and wid=@wid ORDER BY PV DESC, UV DESC, IP DESC";
            initCommand();
            addParameter(nwid, "@wid");
            refresh();
        }

        public CountBrowserUnit Unit{
            get {
                return (CountBrowserUnit)singleData;
            }
        }
        protected override UnitClass newObject() {
            return new CountBrowserUnit();
        }
        /// <summary>
        /// Output order: a 合计 row with 100% shares, then one data element per loaded record in
        /// query order (PV, UV, IP descending).
        /// </summary>
        public string getDateXML() {
            StringBuilder xmlSB = new StringBuilder();
            xmlSB.Append("<CountBrowser>");
            //统计当前的量
            int IpTotal = 0;
            int UvTotal = 0;
            // IpTotal sums PV and PVTotal sums IP. The share code below pairs them the same way.
            int PVTotal = 0;

            // The cursor is rewound before each of the two passes, since the first pass moves it
            // past the last record.
            firstRecord();
            if (!isEmpty()) {
                for (int i = 0; i <= count() - 1; i++) {
                    IpTotal += this.Unit.PV;
                    UvTotal += this.Unit.UV;
                    PVTotal += this.Unit.IP;
                    nextRecord();
                }
            }
            xmlSB.Append("<data field='合计' PV='" + IpTotal + "' PVper='100%' UV='" + UvTotal + "' UVper='100%' IP='" + PVTotal + "' IPper='100%'/>");

            firstRecord();
            if (!isEmpty()) {
                for (int i = 0; i <= count() - 1; i++) {
                    // The label is the joined b.comment, written into the attribute unescaped.
                    xmlSB.Append( "<data field='"+ Unit.comment +"' ");
                    xmlSB.Append(" PV='" + Unit.PV.ToString() + "' ");
                    if (IpTotal != 0) {
                    	// Two-decimal percentage of the total. Example: PV 40 out of 160 gives
                    	// "25.00%". A zero total writes 0%.
                    	xmlSB.Append(" PVper='" +(Unit.PV*100d / IpTotal).ToString("0.00") + "%'");
                    } else {
                    	xmlSB.Append(" PVper='0%' ");
                    }
                    xmlSB.Append(" UV='" + Unit.UV.ToString() + "' ");
                    if (UvTotal != 0) {
                    	xmlSB.Append(" UVper='" +(Unit.UV*100d / UvTotal).ToString("0.00") + "%'");
                    } else {
                    	xmlSB.Append(" UVper='0%' ");
                    }
                    xmlSB.Append(" IP='" + Unit.IP.ToString() + "' ");
                    if (PVTotal != 0) {
                    	xmlSB.Append(" IPper='" + (Unit.IP*100d / PVTotal).ToString("0.00") + "%'");
                    } else {
                    	xmlSB.Append(" IPper='0%' ");
                    }
                    xmlSB.Append("/>");
                    nextRecord();
                }
            }

            xmlSB.Append("</CountBrowser>");
            return xmlSB.ToString();
        }
    
    }

    /// <summary>
    /// One joined row. browser holds the key matched against b.pk, and comment holds the display
    /// name from the join.
    /// </summary>
    public class CountBrowserUnit : UnitClass {
        private string thewid = "";
        public String wid {
            get {
                return thewid.Trim();
            }
            set {
                thewid  = value.Trim();
            }
        }

        private DateTime thecountDate;
        public DateTime countDate {
            get {
                return thecountDate;
            }
            set {
                thecountDate = value;
            }
        }

        private int theyearCount = 0;
        public int yearCount {
            get {
                return theyearCount;
            }
            set {
                theyearCount = value;
            }
        }

        private int themonthCount =0;
        public int monthCount {
            get {
                return themonthCount;
            }
            set {
                themonthCount = value;
            }
        }

        private int thedayCount = 0;
        public int dayCount {
            get {
                return thedayCount;
            }
            set {
                thedayCount = value;
            }
        }

        private string thebrowser = "";
        public String browser {
            get {
                return thebrowser.Trim();
            }
            set {
                thebrowser  = value.Trim();
            }
        }


        private int thePV = 0;
        public int PV {
            get {
                return thePV;
            }
            set {
                thePV = value;
            }
        }
        private int theUV = 0;
        public int UV {
            get {
                return theUV;
            }
            set {
                theUV = value;
            }
        }
        private int theIP = 0;
        public int IP {
            get {
                return theIP;
            }
            set {
                theIP = value;
            }
        }

        private string thecomment = "";
        public String comment {
            get {
                return thecomment.Trim();
            }
            set {
                thecomment   = value.Trim();
            }
        }

        public override void initPriKey() {
        }
        /// <summary>
        /// Each column is read only if isCanLoad allows it. PV, UV and IP are cast directly with no
        /// DBNull check, so a null count in a loaded column fails the cast.
        /// </summary>
        public sealed override void load() {
            if (isRowCanLoad()) {
                if (isCanLoad("wid")){
                    thewid = ((string)DataRow["wid"]).Trim();}
                if (isCanLoad("countDate")){
                    thecountDate = (DateTime)DataRow["countDate"];}
                if (isCanLoad("yearCount")){
                    theyearCount = (int)DataRow["yearCount"];}
                if (isCanLoad("monthCount")){
                    themonthCount = (int)DataRow["monthCount"];}
                if (isCanLoad("dayCount")){
                    thedayCount = (int)DataRow["dayCount"];}
                if (isCanLoad("browser")){
                    thebrowser = ((string)DataRow["browser"]).Trim();}
                if (isCanLoad("PV")){
                    thePV = (int)DataRow["PV"];}
                if (isCanLoad("UV")){
                    theUV = (int)DataRow["UV"];}
                if (isCanLoad("IP")){
                    theIP = (int)DataRow["IP"];}
                if (isCanLoad("comment")){
                    thecomment = ((string)DataRow["comment"]).Trim();}
            }
        }
        public sealed override void insert() {
            if (isRowCanInsert()) {
			}
        }
        public sealed override void update() {
            if (isRowCanUpdate()) {
		   }
        }  
    }
 }
