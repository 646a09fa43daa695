/*
 * Reads one site's daily referring-URL summary rows and turns them into an XML report. loadDate
 * queries the rows for a date and sorts them by PV, then UV, then IP, all descending. getDateXML
 * then walks the loaded rows twice with firstRecord and nextRecord. The first pass builds a total
 * row and the second pass builds one data element per URL, with its share of each total.
 * CountUrlComeUnit holds one row. Its load method copies only the columns that are present, and
 * its averagePage value is derived from PV and UV.
 */
using System;
using System.Data;
using System.Text;
using draribex.Public.PFW;
using draribex.Public.ClientDB;

namespace draribex.Count.Module
{
	public class CountUrlCome : FullControl
	{
		public CountUrlCome()
          {
              // This is the key of columns joined with '+', as the base class expects it.
              PKey = "wid+countDate+yearCount+IP+monthCount+dayCount+UrlCome";
              TableName = "draribex_Count_UrlCome";
              base.singleData=newObject();
              // singleData is the one unit object the base class fills as the cursor moves. Unit
              // below casts it back to CountUrlComeUnit.
              base.haveCacheObject=false;
          }

		public void loadDate(System.DateTime nDealDate,string nwid)
		{
			// The previous result is closed first, so one instance can be reloaded for another
			// date or site.
			close();
            SQLText="select * from " + TableName + "   where countDate=#@D"
            + nDealDate.ToString("d") + "#@D and wid=@wid ORDER BY PV DESC, UV DESC, IP DESC ";
            initCommand();
            addParameter(nwid,"@wid");
            refresh();
        }

		/// <summary>
		/// This gives the row at the current cursor position. getDateXML depends on it changing
		/// after each nextRecord call.
		/// </summary>
		public CountUrlComeUnit Unit
		{
			get 
			{ 
				return (CountUrlComeUnit)base.singleData;
			}
		}
		
		protected override UnitClass newObject()
		{
            return new CountUrlComeUnit();
        }

		/// <summary>
		/// loadDate must be called first. An empty result still gives a well-formed document, with
		/// a total row of zeros and no data rows.
		/// </summary>
		public string getDateXML()
        {
            StringBuilder theStr = new StringBuilder();
            StringBuilder theDataXML = new StringBuilder();
            theStr.Append("<UrlCome>");

            int PV_sum = 0;
            int UV_sum = 0;
            int IP_sum = 0;
            float averagePage_sum = 0;

            firstRecord();
            if (!isEmpty())
            {
                for (int i = 0; i <= count() - 1; i++)
                {

                    PV_sum += Unit.PV;
                    UV_sum += Unit.UV;
                    IP_sum += Unit.IP;
                    // averagePage is summed per row here. It is not recomputed from the PV and UV
                    // totals.
                    averagePage_sum += Unit.averagePage;
                    nextRecord();
                }
                // The total row's averagePage is the plain mean of the row values. For example,
                // rows with PV 30 and UV 10 and with PV 10 and UV 10 give 3 and 1, so the mean is
                // 2. Pooling the totals would give 40 over 20, which is also 2, but that only
                // agrees here because the UV values are equal.
                averagePage_sum = averagePage_sum / count();
            }

            // The total row always shows 100% for each share. Its averagePage uses the float's
            // default text form, not the 0.00 format used on each data row.
            theStr.Append("<data><field>合计</field><PV>" + PV_sum.ToString()+ "</PV><PVper>100%</PVper><UV>" + UV_sum.ToString()+ "</UV><UVper>100%</UVper><IP>" + IP_sum.ToString()+ "</IP><IPper>100%</IPper><averagePage>" + averagePage_sum +"</averagePage></data>");

            
            firstRecord();
            if (!isEmpty())
            {
                for (int i = 0; i <= count() - 1; i++)
                {
                    theDataXML.Append("<data>");
                    StringBuilder field = new StringBuilder();
                    StringBuilder PV = new StringBuilder();
                    StringBuilder UV = new StringBuilder();
                    StringBuilder IP = new StringBuilder();
                    StringBuilder PVper = new StringBuilder();
                    StringBuilder UVper = new StringBuilder();
                    StringBuilder IPper = new StringBuilder();
                    StringBuilder averagePage = new StringBuilder();

                    // An empty referrer is labelled as direct entry. Any "]]>" inside a URL is
                    // split across two CDATA sections so that the section is not ended early.
                    if (Unit.UrlCome == "") field.Append("<field>直接输入</field>");
                    else field.Append("<field><![CDATA[" + Unit.UrlCome.Replace("]]>", "]]]]><![CDATA[>") + "]]></field>");
                    PV.Append("<PV>" + Unit.PV.ToString() + "</PV>");
                    // Shares are rounded to two decimals. For example, PV 30 out of a PV total of
                    // 40 gives 75.00%. A zero total prints 0% instead of dividing.
                    if(PV_sum!=0) PVper.Append("<PVper>" + ((double)Unit.PV * 100 / PV_sum).ToString("0.00") + "%</PVper>");
                    else  PVper.Append("<PVper>0%</PVper>");
                    UV.Append("<UV>" + Unit.UV.ToString() + "</UV>");
                    if (UV_sum != 0) UVper.Append("<UVper>" + ((double)Unit.UV * 100 / UV_sum).ToString("0.00") + "%</UVper>");
                    else UVper.Append("<UVper>0%</UVper>");
                    IP.Append("<IP>" + Unit.IP.ToString() + "</IP>");
                    if (IP_sum != 0) IPper.Append("<IPper>" + ((double)Unit.IP * 100 / IP_sum).ToString("0.00") + "%</IPper>");
                    else IPper.Append("<IPper>0%</IPper>");
                    averagePage.Append("<averagePage>" + Unit.averagePage.ToString("0.00") + "</averagePage>");

                    theDataXML.Append(field.ToString());
                    theDataXML.Append(PV.ToString());
                    theDataXML.Append(UV.ToString());
                    theDataXML.Append(IP.ToString());
                    theDataXML.Append(PVper.ToString());
                    theDataXML.Append(UVper.ToString());
                    theDataXML.Append(IPper.ToString());
                    theDataXML.Append(averagePage.ToString());

                    theDataXML.Append("</data>");
                    nextRecord();
                }
            }

            theStr.Append(theDataXML.ToString());

            theStr.Append("</UrlCome>");
            return theStr.ToString();
        }
	}

	/// <summary>
	/// Holds one summary row. The string properties trim on both get and set, so callers never see
	/// padding from fixed-width columns.
	/// </summary>
	public class CountUrlComeUnit : UnitClass 
	{
		public CountUrlComeUnit()
        {
        }

        private string thewid="";
        private System.DateTime thecountDate;
        private int theyearCount=0;
        private int themonthCount=0;
        private int thedayCount=0;
        private string theUrlCome="";
        private int thePV=0;
        private int theUV=0;
        private int theIP=0;
        public string wid 
        {
            get 
            { 
                return thewid.Trim();
            }
            set 
            {
                thewid=value.Trim();
            }
        }
        public System.DateTime countDate 
        {
            get 
            { 
                return thecountDate;
            }
            set 
            {
                thecountDate=value;
            }
        }
        public int yearCount 
        {
            get 
            { 
                return theyearCount;
            }
            set 
            {
                theyearCount=value;
            }
        }
        public int monthCount 
        {
            get 
            { 
                return themonthCount;
            }
            set 
            {
                themonthCount=value;
            }
        }
        public int dayCount 
        {
            get 
            { 
                return thedayCount;
            }
            set 
            {
                thedayCount=value;
            }
        }
        public string UrlCome
        {
            get 
            { 
                return theUrlCome.Trim();
            }
            set 
            {
                theUrlCome=value.Trim();
            }
        }
        public int PV 
        {
            get 
            { 
                return thePV;
            }
            set 
            {
                thePV=value;
            }
        }
        public int UV 
        {
            get 
            { 
                return theUV;
            }
            set 
            {
                theUV=value;
            }
        }
        public int IP 
        {
            get 
            { 
                return theIP;
            }
            set 
            {
                theIP=value;
            }
        }

        /// <summary>
        /// Derived as PV/UV, computed on each read and not stored. For example, PV 7 and UV 2 gives
        /// 3.5. When UV is 0 the result is 0.
        /// </summary>
        public float averagePage
		{
			get
			{
			    if(theUV!=0)
                  return (float)thePV/theUV;
			    else
                    return 0;
			}
		}


        public override void initPriKey()
        {

        }
        
        /// <summary>
        /// Each column is copied only if the row can be loaded and that column is present. The
        /// casts require int columns for the counters and a string column for the URL.
        /// </summary>
        public sealed override void load()
        {
            if(isRowCanLoad())
			{
                if(isCanLoad("wid"))
                  thewid=((string)DataRow["wid"]).Trim();
			    if(isCanLoad("countDate"))
                  thecountDate=(System.DateTime)DataRow["countDate"];
			    if(isCanLoad("yearCount"))
                  theyearCount=(int)DataRow["yearCount"];
			    if(isCanLoad("monthCount"))
                  themonthCount=(int)DataRow["monthCount"];
			    if(isCanLoad("dayCount"))
                  thedayCount=(int)DataRow["dayCount"];
			    if(isCanLoad("UrlCome"))
                  theUrlCome=((string)DataRow["UrlCome"]).Trim();
			    if(isCanLoad("PV"))
                  thePV=(int)DataRow["PV"];
			    if(isCanLoad("UV"))
                  theUV=(int)DataRow["UV"];
			    if(isCanLoad("IP"))
                  theIP=(int)DataRow["IP"];
            }
        }
        public sealed override void insert()
        {
            if(isRowCanInsert())
            {
            }

        }
        public sealed override void update()
        {
            if(isRowCanUpdate())
            {
            }
        }
	}
}
