/*
 * Maps the country table: Country runs the list query and its CountryUnit copies the Country
 * column of the current row into a trimmed string. The constructor sets the key, the table name
 * and the single unit before any load, so Unit can be read right after construction.
 */
namespace draribex.Public.Areas
{
    using draribex.Public.PFW;

    /// <summary>
    /// 国家表(draribex_Area_Country)
    /// </summary>
    public class Country : FullControl
    {
        public Country()
        {
            PKey = "CountryKey";
            TableName = "draribex_Area_Country";
            singleData = newObject();
        }

        public void loadCountry()
        {
            close();
            // Rows come back ordered by the key column set in the constructor.
            SQLText = "select * from " + TableName + " order by CountryKey";
            refresh();
        }

        public CountryUnit Unit
        {
            get { return (CountryUnit)singleData; }
        }

        protected override UnitClass newObject()
        {
            return new CountryUnit();
        }
    }

    public class CountryUnit : UnitClass
    {
        private string theCountry = "";

        public string Country
        {
            get { return theCountry; }
            set { theCountry = value.Trim(); }
        }

        public override void initPriKey()
        {
        }

        public sealed override void load()
        {
            if (isCanLoad("Country"))
            {
                // A DBNull in this column makes the string cast throw; only the trimmed text is
                // kept.
                theCountry = ((string)DataRow["Country"]).Trim();
            }
        }

        public sealed override void insert()
        {
        }

        public sealed override void update()
        {
        }
    }
}
