/*
 * Loads one day's search-engine rows for a site and turns them into chart XML. loadDate closes any
 * earlier result and runs a parameterized select ordered by PV, UV and IP, each descending.
 * getDateXML walks the loaded rows twice: first to sum the totals, then to write each row with its
 * share of those totals. CountSEUnit maps each row and derives its averages from the stored
 * counts. Its insert and update are empty, so nothing here writes back.
 */
using System;
using System.Text;
using draribex.Public.ClientDB;
using draribex.Public.PFW;

namespace draribex.Count.Module {
    /// <summary>
    /// Daily visit counts per site by search engine.
    /// </summary>
    public class CountSE : FullControl {
        public CountSE () {
            PKey = "wid+countDate+SEKey";
            TableName = "draribex_Count_SE" ;
            singleData = newObject();
            haveCacheObject = false;
        }

        public void loadDate(DateTime nDealDate, string nwid) {
            close();
            // This order fixes the order of getDateXML's rows: most page views first, with ties
            // broken by UV, then by IP.
            SQLText = "select * from " + TableName + " where countDate=@countDate and wid=@wid ORDER BY PV DESC, UV DESC, IP DESC";
            initCommand();
            addParameter(nDealDate.Date, "@countDate");
            addParameter(nwid, "@wid");
            refresh();
        }

        public CountSEUnit Unit{
            get {
                return (CountSEUnit)singleData;
            }
        }
        protected override UnitClass newObject() {
            return new CountSEUnit();
        }

        /// <summary>
        /// Same layout as CountBrowser.getDateXML with averagePage and averageAccess added: a total
        /// row first, whose averages are the means of the engines' averages, then one row per engine.
        /// </summary>
        public string getDateXML() {
            StringBuilder xmlSB = new StringBuilder();
            xmlSB.Append("<CountSE>");
            int PVTotal = 0;
            int UvTotal = 0;
            int IpTotal = 0;
            double averagePageTotal = 0;
            double averageAccessTotal = 0;

            // Each pass starts with firstRecord because both loops step with nextRecord, so the
            // second pass would otherwise begin past the end.
            firstRecord();
            if (!isEmpty()) {
                for (int i = 0; i <= count() - 1; i++) {
                    PVTotal += Unit.PV;
                    UvTotal += Unit.UV;
                    IpTotal += Unit.IP;
                    averagePageTotal += Unit.averagePage;
                    averageAccessTotal += Unit.averageAccess;
                    nextRecord();
                }
                // The isEmpty check means count() is never 0 here. The total row's averages are
                // plain means of the per-engine averages, not ratios of the totals. Engines at PV
                // 9, UV 3 and PV 1, UV 1 give averagePage (3 + 1) / 2 = 2, whereas 10 / 4 would be
                // 2.5.
                averagePageTotal /= count();
                averageAccessTotal /= count();
            }
            // The total row is written even when no rows were loaded; it then holds zeros with
            // 100% shares.
            xmlSB.Append("<data field='合计' PV='" + PVTotal + "' PVper='100%' UV='" + UvTotal + "' UVper='100%' IP='" + IpTotal
                + "' IPper='100%' averagePage='" + averagePageTotal.ToString("0.00") + "' averageAccess='" + averageAccessTotal.ToString("0.00") + "'/>");

            firstRecord();
            if (!isEmpty()) {
                for (int i = 0; i <= count() - 1; i++) {
                    xmlSB.Append("<data field='" + Unit.SEKey + "'");
                    // Shares are taken against the totals from the first pass. PV 30 of a PVTotal
                    // of 120 gives PVper 25.00%.
                    xmlSB.Append(" PV='" + Unit.PV + "' PVper='" + per(Unit.PV, PVTotal) + "'");
                    xmlSB.Append(" UV='" + Unit.UV + "' UVper='" + per(Unit.UV, UvTotal) + "'");
                    xmlSB.Append(" IP='" + Unit.IP + "' IPper='" + per(Unit.IP, IpTotal) + "'");
                    xmlSB.Append(" averagePage='" + Unit.averagePage.ToString("0.00") + "' averageAccess='" + Unit.averageAccess.ToString("0.00") + "'/>");
                    nextRecord();
                }
            }

            xmlSB.Append("</CountSE>");
            return xmlSB.ToString();
        }

        private static string per(int nValue, int nTotal) {
            // A zero total gives 0% instead of dividing by zero. Otherwise the share has two
            // decimals, so 1 of 3 gives 33.33%.
            return nTotal == 0 ? "0%" : (nValue * 100d / nTotal).ToString("0.00") + "%";
        }
    }

    /// <summary>
    /// One search-engine row.
    /// </summary>
    public class CountSEUnit : UnitClass {
        private string thewid = "";
        public String wid {
            get { return thewid; }
            // Setting the value trims it, the same as load does.
            set { thewid = value.Trim(); }
        }

        private DateTime thecountDate;
        public DateTime countDate {
            get { return thecountDate; }
            set { thecountDate = value; }
        }

        private string theSEKey = "";
        public String SEKey {
            get { return theSEKey; }
            set { theSEKey = value.Trim(); }
        }

        private int thePV = 0;
        public int PV {
            get { return thePV; }
            set { thePV = value; }
        }

        private int theUV = 0;
        public int UV {
            get { return theUV; }
            set { theUV = value; }
        }

        private int theIP = 0;
        public int IP {
            get { return theIP; }
            set { theIP = value; }
        }

        /// <summary>
        /// Holds the averageAccess column as loaded; the property below divides it by PV. A stored
        /// 300 over 60 page views reads as 5.00.
        /// </summary>
        private int theaverageAccess = 0;
        /// <summary>
        /// The stored total of seconds spent, per page view; 0 when PV is 0.
        /// </summary>
        public double averageAccess {
            get { return thePV == 0 ? 0 : theaverageAccess * 1.0 / thePV; }
        }

        /// <summary>
        /// Pages per visitor, PV/UV; 0 when UV is 0.
        /// </summary>
        public double averagePage {
            get { return theUV == 0 ? 0 : thePV * 1.0 / theUV; }
        }

        /// <summary>
        /// initPriKey, insert and update are empty, so units are filled only by load and never
        /// written back.
        /// </summary>
        public override void initPriKey() {
        }
        public sealed override void load() {
            // A field whose isCanLoad check fails keeps its default ("" or 0). The int casts need
            // the counters to arrive as Int32.
            if (isRowCanLoad()) {
                if (isCanLoad("wid")){
                    thewid = ((string)DataRow["wid"]).Trim();}
                if (isCanLoad("countDate")){
                    thecountDate = (DateTime)DataRow["countDate"];}
                if (isCanLoad("SEKey")){
                    theSEKey = ((string)DataRow["SEKey"]).Trim();}
                if (isCanLoad("PV")){
                    thePV = (int)DataRow["PV"];}
                if (isCanLoad("UV")){
                    theUV = (int)DataRow["UV"];}
                if (isCanLoad("IP")){
                    theIP = (int)DataRow["IP"];}
                if (isCanLoad("averageAccess")){
                    theaverageAccess = (int)DataRow["averageAccess"];}
            }
        }
        public sealed override void insert() {
        }
        public sealed override void update() {
        }
    }
}
