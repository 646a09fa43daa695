/*
 * Loads rows of the draribex_Count_Site table, keyed by wid. Each loader closes the previous
 * result, sets SQLText, and prepares a command with bound parameters where it needs them, then
 * calls refresh. The current row is read back through Unit as a CountSiteUnit.
 */
using System.Linq;
using System.Web;
using draribex.Count.Module;
namespace draribex.Count.Module
{
    using draribex.Public;
    using draribex.Public.PFW;

    public class CountSite : FullControl
    {
        public CountSite()
            : base()
        {
            PKey = "wid";
            TableName = "draribex_Count_Site";
            // singleData comes from the overridden newObject, so the cast in Unit always finds a
            // CountSiteUnit.
            singleData = newObject();
            haveCacheObject = false;
        }

        /// <summary>
        /// 加载指定wid的记录
        /// </summary>
        public void loadwid(string nwid)
        {
            this.close();
            // Only TableName is concatenated into the text, and wid is passed as the bound @wid
            // parameter.
            SQLText = "select * from " + TableName + " where wid=@wid";
            initCommand();
            addParameter(nwid, "@wid");
            refresh();
        }

        public void loadAllwid()
        {
            this.close();
            SQLText = "select wid from " + TableName;
            refresh();
        }

        /// <summary>
        /// 加载所有的符合条件的记录
        /// </summary>
        /// <param name="nUserID">那个管理员创建的对象</param>
        public void loadAllHavePower(int nUserID)
        {
            close();
            SQLText = "select * from " + TableName + " where UserID=@UserID";
            initCommand();
            addParameter(nUserID, "@UserID");
            refresh();
        }

        public void loadwidHavePower(string nwid, int nUserID)
        {
            close();
            // Both conditions must hold, so a wid owned by another UserID matches no row.
            SQLText = "select * from " + TableName
                + " where wid=@wid and UserID=@UserID";
            initCommand();
            addParameter(nwid, "@wid");
            addParameter(nUserID, "@UserID");
            refresh();
        }

        public void LoadAllCountSite()
        {
            close();
            // Sorted so the newest startData comes first.
            SQLText = "select * from " + TableName + " order by startData desc";
            initCommand();
            refresh();
        }

        public CountSiteUnit Unit
        {
            get { return (CountSiteUnit)singleData; }
        }

        protected override UnitClass newObject()
        {
            return new CountSiteUnit();
        }
    }

}
