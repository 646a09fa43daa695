/*
 * Finds the address range that holds a numeric IP in the address table. It returns the trimmed
 * country and city as a two-item list, or as one joined display string that falls back to "未知".
 */
namespace draribex.Public.IPAddress
{
    using System.Collections;
    using draribex.Public.ClientDB;
    using draribex.Public.PFW;

    /// <summary>
    /// IP地址库(draribex_IPAddress)：IP整数所在地址段的国家(国内为省份)与城市
    /// </summary>
    public class IPAddressSQLCommand : ClassSQLCommand
    {
        public IPAddressSQLCommand()
        {
            tableName = "draribex_IPAddress";
        }

        /// <summary>
        /// [国家, 城市]；不在地址库中时为空
        /// </summary>
        public ArrayList getArea(ulong nIPNum)
        {
            ArrayList tArea = new ArrayList();
            ReaderControlParameter tReader = new ReaderControlParameter();
            tReader.DBAgent = DBAgent;
            // Among the ranges that contain the number, the one with the largest start wins, so a
            // narrower range nested in a wider one is chosen. For example, with ranges 100–200 and
            // 150–160, the number 155 returns 150–160.
            tReader.SQLText = "select top 1 Country,City from " + tableName + " where StartIP<=@IP and EndIP>=@IP order by StartIP desc";
            tReader.initCommand();
            tReader.addParameter((long)nIPNum, "@IP");
            tReader.loadReader();
            // An empty result leaves the list empty, and getCountryCity detects that through
            // Count.
            if (!tReader.isReaderEmpty())
            {
                tArea.Add(tReader.DataReader[0].ToString().Trim());
                tArea.Add(tReader.DataReader[1].ToString().Trim());
            }
            tReader.closeReader();
            return tArea;
        }

        /// <summary>
        /// 国家与城市连在一起；不在地址库中时为"未知"
        /// </summary>
        public string getCountryCity(ulong nIPNum)
        {
            ArrayList tArea = getArea(nIPNum);
            // Trim drops the joining space when one part is empty. A country with an empty city
            // gives just the country, and two empty parts give "" rather than "未知".
            return tArea.Count < 2 ? "未知" : (tArea[0] + " " + tArea[1]).Trim();
        }
    }
}
