/*
 * Maps the province table: Province runs the list query ordered by ProvinceKey, and its
 * ProvinceUnit copies the Province column of the current row into a trimmed string. singleData is
 * created in the constructor through newObject, so the Unit cast always meets a ProvinceUnit.
 */
namespace draribex.Public.Areas
{
    using draribex.Public.PFW;

    /// <summary>
    /// 省份表(draribex_Area_Province)
    /// </summary>
    public class Province : FullControl
    {
        public Province()
        {
            PKey = "ProvinceKey";
            TableName = "draribex_Area_Province";
            singleData = newObject();
        }

        public void loadProvince()
        {
            close();
            SQLText = "select * from " + TableName + " order by ProvinceKey";
            refresh();
        }

        public ProvinceUnit Unit
        {
            get { return (ProvinceUnit)singleData; }
        }

        protected override UnitClass newObject()
        {
            return new ProvinceUnit();
        }
    }

    public class ProvinceUnit : UnitClass
    {
        private string theProvince = "";

        public string Province
        {
            get { return theProvince; }
            // Trimming here and in load keeps both assigned and loaded names free of outer spaces;
            // a null value throws.
            set { theProvince = value.Trim(); }
        }

        public override void initPriKey()
        {
        }

        public sealed override void load()
        {
            if (isCanLoad("Province"))
            {
                theProvince = ((string)DataRow["Province"]).Trim();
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
