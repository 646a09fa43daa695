/*
 * Loads visit counts per region from the draribex_Count_Area table and renders them as an XML
 * report. CountArea extends FullControl, and each load method follows the same steps: close, set
 * SQLText, initCommand, bind parameters, then refresh. The province and city loaders group rows
 * with areaType 0, the country loaders read areaType 1 rows as stored, and loadAllCNDate returns a
 * single row of sums. getDateXML walks the loaded records twice: once to total PV, UV, IP and the
 * average, and once to write each row with its share of those totals. Another CountArea can be
 * passed in to add a 中国 row and fold its counts into the totals. CountAreaUnit holds one row, and
 * its load copies only the columns the query returned.
 */
using System;
using System.Text;
using System.Data;
using draribex.Public.ClientDB;
using draribex.Public.PFW;

namespace draribex.Count.Module {
    public class CountArea : FullControl {
        public CountArea () {
            // Composite key string made of the listed column names joined by '+'.
            PKey = "wid+countDate+yearCount+IP+monthCount+dayCount+country+city+areaType";
            TableName = "draribex_Count_Area" ;
            singleData = newObject();
            // Records are not kept in a cache object.
            haveCacheObject = false;
        }

        /// <summary>
        /// One row per province: sums over every areaType 0 row of that day and site, ordered by
        /// PV, then UV, then IP, all descending.
        /// </summary>
        public void loadProvinceDate(DateTime nDealDate,string nwid){
            close();
            // The date is formatted with ToString("d"), which follows the current culture's short
            // date pattern, and placed between #@D markers. Only wid is bound as a parameter.
            SQLText = "select country, SUM(PV) AS PV, SUM(UV) AS UV, SUM(IP) AS IP  from "+ TableName+
                "   where areaType = 0 AND countDate=#@D" + nDealDate.ToString("d") + "#@D and wid=@wid GROUP BY country ORDER BY PV DESC, UV DESC, IP DESC";
            initCommand();
            addParameter(nwid,"@wid");

            refresh();
        }
        /// <summary>
        /// One row per city within one province, filtered by the country column.
        /// </summary>
        public void loadCityDate(DateTime nDealDate,string nwid,string nprovince){
            close();
            // city is aliased as country, so getDateXML and Unit.country label these rows without
            // any change.
            SQLText = "select city as country,SUM(PV) AS PV, SUM(UV) AS UV, SUM(IP) AS IP  from "+ TableName+
                "   where areaType = 0 AND countDate=#@D" + nDealDate.ToString("d") + "#@D and wid=@wid and country=@country GROUP BY city  ORDER BY PV DESC, UV DESC, IP DESC";
            initCommand();
            addParameter(nwid,"@wid");
            addParameter(nprovince,"@country");
            refresh();			
        }
        /// <summary>
        /// Reads the stored areaType 1 rows for one country, without grouping.
        /// </summary>
        public void loadCountryDate(DateTime nDealDate, string nwid, string ncountry) {
            close();
            SQLText = "select country,PV , UV,IP  from " + TableName + "   where areaType = 1 AND countDate=#@D" +
                nDealDate.ToString("d") + "#@D and wid=@wid and country=@country  ORDER BY PV DESC, UV DESC, IP DESC";
            initCommand();
            addParameter(nwid, "@wid");
            addParameter(ncountry, "@country");
            refresh();
        }
        /// <summary>
        /// Returns one row of day totals over all areaType 0 rows. With no matching rows, SQL SUM
        /// yields null, and load turns that into 0.
        /// </summary>
        public void loadAllCNDate(DateTime nDealDate, string nwid) {
            close();
            // No country column is selected, so Unit.country keeps its default "" after load.
            SQLText = "select SUM(PV) AS PV, SUM(UV) AS UV, SUM(IP) AS IP   from " + TableName + "   where areaType =0 AND countDate=#@D" +
                nDealDate.ToString("d") + "#@D and wid=@wid" ;
            initCommand();
            addParameter(nwid, "@wid");
            refresh();
        }
        /// <summary>
        /// Lists every areaType 1 country for the day except 中国, so the result can be combined with
        /// a separate 中国 total in getDateXML.
        /// </summary>
        public void loadAllCountryDate(DateTime nDealDate, string nwid) {
            close();
            SQLText = "select country,PV , UV,IP  from " + TableName + "   where areaType = 1 AND countDate=#@D" +
                nDealDate.ToString("d") + "#@D and wid=@wid and country<>'中国'  ORDER BY PV DESC, UV DESC, IP DESC";
            initCommand();
            addParameter(nwid, "@wid");
            refresh();
        }

        /// <summary>
        /// Typed view of singleData. getDateXML reads it after each firstRecord or nextRecord step
        /// as the current row.
        /// </summary>
        public CountAreaUnit Unit{
            get {
                return (CountAreaUnit)singleData;
            }
        }
        protected override UnitClass newObject() {
            return new CountAreaUnit();
        }
    
        /// <summary>
        /// nCountArea may be null. When it is given and its current record has PV &gt; 0, that
        /// record is written as a 中国 row and added into the totals. Rows are written in this order:
        /// 合计, then the optional 中国 row, then every loaded record.
        /// </summary>
        public string getDateXML(CountArea nCountArea) {
            StringBuilder xmlSB = new StringBuilder();
            xmlSB.Append("<CountArea>");
            //统计当前的量
            int IpTotal = 0;
            int UvTotal = 0;
            int PVTotal = 0;
            float averagePageTotal = 0;

            // The cursor is rewound before each pass because the previous pass leaves it after the
            // last record.
            firstRecord();
            if (!isEmpty()) {
                for (int i = 0; i <= count() - 1; i++) {
                    IpTotal += this.Unit.PV;
                    UvTotal += this.Unit.UV;
                    PVTotal += this.Unit.IP;
                    averagePageTotal += this.Unit.averagePage;
                    nextRecord();
                }
                // Mean of the per-row averages, not total PV divided by total UV. Example: rows
                // with averages 2.0, 3.0 and 1.0 give 2.0.
                averagePageTotal /= count();
            }
            if(nCountArea!=null && nCountArea.Unit.PV>0){
                IpTotal += nCountArea.Unit.PV;
                UvTotal += nCountArea.Unit.UV;
                PVTotal += nCountArea.Unit.IP;
                // Re-weights the mean with the extra row counted as one more entry. Example: 3
                // rows averaging 2.0 plus an extra 4.0 gives (6.0 + 4.0) / 4 = 2.5. With no loaded
                // rows, this gives the extra row's own average.
                averagePageTotal = (averagePageTotal * count() + nCountArea.Unit.averagePage) / (count() + 1);
    	    } 
            // The summary row always reports 100% for each measure, even when all totals are 0.
            xmlSB.Append("<data field='合计' PV='" + IpTotal + "' PVper='100%' UV='" + UvTotal + "' UVper='100%' IP='" + PVTotal + "' IPper='100%' averagePage='" + averagePageTotal.ToString("0.00") + "'/>");

            if(nCountArea!=null && nCountArea.Unit.PV>0){
                xmlSB.Append("<data field='中国' PV='"+ nCountArea.Unit.PV.ToString() + "' PVper='");
                // Share is written with two decimals. Example: PV 25 out of 200 gives "12.50",
                // then "%" is appended. A zero total writes "0" to avoid dividing by zero.
                if(IpTotal!=0){
                    xmlSB.Append((nCountArea.Unit.PV * 100d / IpTotal).ToString("0.00"));
                }else{
                    xmlSB.Append("0");
                }                
                xmlSB.Append("%' UV='"+ nCountArea.Unit.UV.ToString() + "' UVper='");
                if(UvTotal!=0){
                    xmlSB.Append((nCountArea.Unit.UV * 100d / UvTotal).ToString("0.00"));
                }else{
                    xmlSB.Append("0");
                }                
                xmlSB.Append("%' IP='"+  nCountArea.Unit.IP.ToString() + "' IPper='");
                if(PVTotal!=0){
                    xmlSB.Append((nCountArea.Unit.IP * 100d / PVTotal).ToString("0.00"));
                }else{
                    xmlSB.Append("0");
                }   
                xmlSB.Append("%' averagePage='"+  nCountArea.Unit.averagePage.ToString("0.00") + "'/>");
            }

            firstRecord();
            if (!isEmpty()) {
                for (int i = 0; i <= count() - 1; i++) {
                    // The country value goes into the attribute unescaped.
                    xmlSB.Append( "<data field='"+ Unit.country +"' ");
                    xmlSB.Append(" PV='" + Unit.PV.ToString() + "' ");
                    // Each row's share uses the same pairing as the totals, for example PV against
                    // IpTotal.
                    if (IpTotal != 0) {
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
                    xmlSB.Append(" averagePage='" + Unit.averagePage.ToString("0.00") + "'");
                    xmlSB.Append("/>");
                    nextRecord();
                }
            }

            xmlSB.Append("</CountArea>");
            return xmlSB.ToString();
        }

    }

    /// <summary>
    /// One row of draribex_Count_Area. wid, country and city are trimmed both on set and on get.
    /// </summary>
    public class CountAreaUnit : UnitClass {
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

        private string thecountry = "";
        public String country {
            get {
                return thecountry.Trim();
            }
            set {
                thecountry  = value.Trim();
            }
        }

        private string thecity = "";
        public String city {
            get {
                return thecity.Trim();
            }
            set {
                thecity  = value.Trim();
            }
        }
        //省和市和全国 1表示全国，0表示省或，市
        private int theareaType = 0;
        public int areaType {
            get {
                return theareaType;
            }
            set {
                theareaType = value;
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
        /// <summary>
        /// Computed page views per visitor, with 0 when UV is 0. Example: PV 30 and UV 12 give 2.5.
        /// </summary>
        public float averagePage {
            get {
                if(theUV !=0){
                    return (float)thePV/theUV;
                }else{
                    return 0;
                }
            }
        }
        public override void initPriKey() {
                    }
        /// <summary>
        /// Each column is read only if isCanLoad allows it. The grouped queries select just
        /// country, PV, UV and IP, so the other fields keep their defaults. A database null in PV,
        /// UV or IP loads as 0; in any other loaded column it fails on the direct cast.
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
                if (isCanLoad("country")){
                    thecountry = ((string)DataRow["country"]).Trim();}
                if (isCanLoad("city")){
                    thecity = ((string)DataRow["city"]).Trim();}
                if (isCanLoad("areaType")){
                    theareaType = (int)DataRow["areaType"];}
                if (isCanLoad("PV")){
                    thePV = DataRow["PV"] == DBNull.Value ? 0 : (int)DataRow["PV"];}
                if (isCanLoad("UV")){
                    theUV = DataRow["UV"] == DBNull.Value ? 0 : (int)DataRow["UV"];}
                if (isCanLoad("IP")){
                    theIP = DataRow["IP"] == DBNull.Value ? 0 : (int)DataRow["IP"];}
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
