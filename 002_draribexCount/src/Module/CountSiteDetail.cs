namespace draribex.Count.Module
{
    #region
    using System;
    #endregion
    /// <summary>
    /// 站点访问记录表
    /// </summary>
    public class CountSiteDetail : draribex.Public.PFW.FullControl
    {
        /// <summary>
        /// 站点唯一码
        /// </summary>
        private string thec_widtableNameKey = "10000";
        /// <summary>
        /// 站点唯一码
        /// </summary>
        public string c_widtableNameKey
        {
            get
            {
                return this.thec_widtableNameKey;

            }
            set
            {
                this.thec_widtableNameKey = value;
                // The table name is the fixed prefix plus the key with every character other than
                // letters, digits and underscore removed. For example "12-ab" becomes
                // draribex_Count_Site_12ab. A null key becomes an empty suffix, giving just the
                // prefix. This name is concatenated straight into the SQL text below, so the
                // filtering is what keeps the key from altering the query.
                this.TableName = "draribex_Count_Site_" + System.Text.RegularExpressions.Regex.Replace(this.thec_widtableNameKey ?? "", "[^0-9A-Za-z_]", "");
            }
        }
        

        /// <summary>
        /// 初始化
        /// </summary>
        public CountSiteDetail()
        {
            // The primary key is the pair cid and pagein, joined by "+".
            this.PKey = "cid+pagein";
            this.c_widtableNameKey = this.thec_widtableNameKey;
            // The single-row unit is created through the newObject override, so Unit can always
            // cast it to CountSiteDetailUnit.
            this.singleData = this.newObject();
            this.haveCacheObject = false;

        }
        /// <summary>
        /// 根据数据库顺序读取数据
        /// </summary>
        /// <param name="nDateTime"></param>
        public void loadPagein(DateTime nDateTime)
        {
            this.close();
            // Selects only rows with isdeal false whose pagein falls from 00:00:00 to 23:59:59 on
            // the given day, ordered by pagein. The date text comes from ToString("d"), so it
            // follows the current culture's short date pattern. The #@D and #@false@# markers are
            // left in the text for the base class to turn into the database's own literals.
            this.SQLText = "select cid as cid,pagein as pagein,pageout as pageout,ip as ip,Browser as Browser,Brver\tas Brver,Lang as Lang,OS as OS\t,Screen\tas Screen,UrlCur as UrlCur,UrlFrom as UrlFrom,Search as Search,Keyword\tas Keyword ,ips as ips ,isdeal as isdeal,newFlg as newFlg from " + this.TableName + " where isdeal=#@false@# and pagein between #@D" + nDateTime.ToString("d") + " 00:00:00#@D and #@D" + nDateTime.Date.ToString("d") + " 23:59:59#@D order by pagein";
            this.refresh();
        }
        /// <summary>
        /// 限制数量读取
        /// </summary>
        /// <param name="nDateTime"></param>
        /// <param name="nMaxCount"></param>
        public void loadPagein(DateTime nDateTime,int nMaxCount)
        {
            this.close();
            this.SQLText = "select ";
            // A count below 1 leaves out the TOP clause, so 0 or a negative value returns every
            // matching row.
            if (nMaxCount >= 1)
            {
                // A value such as 500 yields "select  top 500 cid ...". The leading space in the
                // column list keeps the number from running into the first column name.
                this.SQLText += " top " + nMaxCount;
            }
            this.SQLText += " cid as cid,pagein as pagein,pageout as pageout,ip as ip,Browser as Browser,Brver\tas Brver,Lang as Lang,OS as OS\t,Screen\tas Screen,UrlCur as UrlCur,UrlFrom as UrlFrom,Search as Search,Keyword\tas Keyword ,ips as ips ,isdeal as isdeal,newFlg as newFlg ";

            this.SQLText += " from " + this.TableName + " where isdeal=#@false@# and pagein between #@D" + nDateTime.ToString("d") + " 00:00:00#@D and #@D" + nDateTime.Date.ToString("d") + " 23:59:59#@D order by pagein";
            this.refresh();
        }
        /// <summary>
        /// 载入现在前台页面所有访问人数信息
        /// </summary>
        /// <param name="nDateTime"></param>
        public void loadNowAll(DateTime nDateTime)
        {
            this.close();
            // This query has no isdeal filter, so it returns both processed and unprocessed visits
            // of that day. It orders newest first, which is the reverse of loadPagein.
            this.SQLText = "select a.pagein as pagein,a.ips as ips,a.UrlCur as UrlCur,a.UrlFrom as UrlFrom,a.ip as ip  from " + this.TableName + "  a where a.pagein between #@D" + nDateTime.ToString("d") + " 00:00:00#@D and #@D" + nDateTime.Date.ToString("d") + " 23:59:59#@D  order by a.pagein desc";
           
            this.refresh();
        }
       
        /// <summary>
        /// 默认单元
        /// </summary>
        public CountSiteDetailUnit Unit
        {
            get
            {
                // The cast holds because newObject always returns a CountSiteDetailUnit.
                return (CountSiteDetailUnit)this.singleData;

            }

        }
        /// <summary>
        /// 新建一个新的单元类
        /// </summary>
        /// <returns></returns>
        protected override draribex.Public.PFW.UnitClass newObject()
        {
            return new CountSiteDetailUnit();
        }
        
    }
}
