/*
 * Reads installation settings from CMSResource\Config\Install.config under the server path. One
 * NormalConfig is kept in a static field: the first InstallConfig constructed creates it, and all
 * later instances reuse it. The methods return an integer install line and two comma-separated
 * file lists.
 */
using System;
using System.Web;
using System.Collections;
using System.Data.OleDb;
using System.Data.SqlClient;


namespace _garvitia.CMSResource.SourceCode.Config
{
    public class InstallConfig
    {
        private static draribex.Public.Config.NormalConfig theNormalConfig; 

        public InstallConfig()
        {
            // Later instances skip this block, so the config path is fixed by the first
            // construction.
            if (theNormalConfig == null)
            {
                theNormalConfig = new draribex.Public.Config.NormalConfig();
                theNormalConfig.confile = draribex.Public.Config.ServerMapPath.getServerPath() + "CMSResource\\Config\\Install.config";
            }
           
        }


        public int getInstallLine()
        {
            // The "installline" text is turned into an int by the config object's StringToInt.
            return theNormalConfig.StringToInt(theNormalConfig.getValue("installline"));
        }
      

        public System.Collections.ArrayList getSQLFile()
        {
            System.Collections.ArrayList theSQLFileList = new System.Collections.ArrayList();
            string sqlfilelist =  theNormalConfig.getValue("sqlfile");
            string[] strs;
            int i;
            // Splits on commas, so "a.sql,b.sql" gives two entries. Split returns at least one
            // element, so the Length check holds for any string, and an empty value yields one
            // empty entry.
            strs = sqlfilelist.Split(System.Convert.ToChar(","));
            if (strs.Length >= 1)
            {
                for (i = 0; i <= strs.Length - 1; i++)
                {
                    theSQLFileList.Add(strs[i]);
                }
            }
            return theSQLFileList;
        }
        /// <summary>
        /// 取支持换行的语句来源与行
        /// </summary>
        /// <returns></returns>
        public System.Collections.ArrayList getSQLFileLine()
        {
            System.Collections.ArrayList theSQLFileList = new System.Collections.ArrayList();
            // Same parsing as getSQLFile, but from the "sqlfileline" key.
            string sqlfilelist = theNormalConfig.getValue("sqlfileline");
            string[] strs;
            int i;
            strs = sqlfilelist.Split(System.Convert.ToChar(","));
            if (strs.Length >= 1)
            {
                for (i = 0; i <= strs.Length - 1; i++)
                {
                    theSQLFileList.Add(strs[i]);
                }
            }
            return theSQLFileList;
        }
    }
}
