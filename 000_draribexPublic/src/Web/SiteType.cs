/*
 * Gives read access to the site type table through the shared FullControl base. The constructor
 * names the key column and the table, and loadSiteTypeKey runs a parameterised select. The base
 * then fills a SiteTypeUnit from the row, which is reached through Unit. The unit's insert, update
 * and key setup hooks are empty here.
 */
namespace draribex.Public.Web
{
    using draribex.Public.PFW;

    /// <summary>
    /// 网址类别
    /// </summary>
    public class SiteType : FullControl
    {
        public SiteType()
        {
            PKey = "SiteTypeKey";
            TableName = "draribex_SiteType";
            // singleData must hold a SiteTypeUnit from the start, because Unit casts it without a
            // check.
            singleData = newObject();
            haveCacheObject = false;
        }

        /// <summary>
        /// 读取以网址类别标识为条件的记录
        /// </summary>
        public void loadSiteTypeKey(int nSiteTypeKey)
        {
            close();
            // The SQL text is set before initCommand, and addParameter is only called after
            // initCommand, the same order used by every query in these files.
            SQLText = "select * from " + TableName + " where SiteTypeKey=@SiteTypeKey";
            initCommand();
            addParameter(nSiteTypeKey, "@SiteTypeKey");
            refresh();
        }

        public SiteTypeUnit Unit
        {
            get { return (SiteTypeUnit)singleData; }
        }

        protected override UnitClass newObject()
        {
            return new SiteTypeUnit();
        }
    }

    /// <summary>
    /// 网址类别记录
    /// </summary>
    public class SiteTypeUnit : UnitClass
    {
        private int theSiteTypeKey = 0;
        private string theSiteTypeName = "";

        public int SiteTypeKey { get { return theSiteTypeKey; } set { theSiteTypeKey = value; } }
        public string SiteTypeName { get { return theSiteTypeName; } set { theSiteTypeName = value; } }

        public override void load()
        {
            if (isRowCanLoad())
            {
                // Each column is read only when isCanLoad passes for it; otherwise the field keeps
                // its default of 0 or an empty string.
                if (isCanLoad("SiteTypeKey")) { theSiteTypeKey = (int)DataRow["SiteTypeKey"]; }
                // The name is trimmed, which strips padding from fixed-width character columns. A
                // DBNull value would make the string cast throw, so this column is expected to
                // hold text.
                if (isCanLoad("SiteTypeName")) { theSiteTypeName = ((string)DataRow["SiteTypeName"]).Trim(); }
            }
        }

        public override void initPriKey()
        {
        }

        public override void insert()
        {
        }

        public override void update()
        {
        }
    }
}
