/*
 * Lookup-or-insert over small name tables that map a client attribute's text (browser, language,
 * OS or screen) to an integer key. Each subclass only sets tableName in its constructor and
 * exposes a named wrapper around getm_pk. The shared logic trims the name, selects pk by comment,
 * and, if nothing is found, inserts the name and selects again. All statements run on the
 * inherited DBAgent.
 */
namespace draribex.Public.WebBrowser
{
    using System;
    using draribex.Public.ClientDB;
    using draribex.Public.PFW;

    /// <summary>
    /// 客户端名称表(draribex_WebBrowser_*)：按名称(comment)取编号(pk)，没有的名称先加入
    /// </summary>
    public abstract class WebBrowserSQLCommand : ClassSQLCommand
    {
        protected int getm_pk(string nName)
        {
            // Trimming before both the lookup and the insert keeps " IE" and "IE" on one row; a
            // null name throws here.
            nName = nName.Trim();
            int tPk = loadPk(nName);
            // 0 stands for "not found", so stored keys are expected to be non-zero. The second
            // loadPk reads the key the database assigned to the new row.
            if (tPk == 0)
            {
                CommandParameterControl tCommand = new CommandParameterControl();
                tCommand.DBAgent = DBAgent;
                tCommand.SQLText = "insert into " + tableName + " (comment) values (@comment)";
                tCommand.initCommand();
                tCommand.addParameter(nName, "@comment");
                tCommand.ExecuteNonQuery();
                tCommand.Close();
                tPk = loadPk(nName);
            }
            return tPk;
        }

        private int loadPk(string nName)
        {
            ReaderControlParameter tReader = new ReaderControlParameter();
            tReader.DBAgent = DBAgent;
            tReader.SQLText = "select pk from " + tableName + " where comment=@comment";
            tReader.initCommand();
            tReader.addParameter(nName, "@comment");
            tReader.loadReader();
            // Only the first column of the first returned row is read. If several rows share a
            // comment, whichever the database returns first is used.
            int tPk = tReader.isReaderEmpty() ? 0 : Convert.ToInt32(tReader.DataReader[0]);
            tReader.closeReader();
            return tPk;
        }
    }

    /// <summary>
    /// 浏览器
    /// </summary>
    public class BrowserSQLCommand : WebBrowserSQLCommand
    {
        public BrowserSQLCommand()
        {
            tableName = "draribex_WebBrowser_Browser";
        }

        public int getm_browser(string nBrowser)
        {
            // The first call with a given browser name adds a row and returns its new pk; later
            // calls with the same name return that pk.
            return getm_pk(nBrowser);
        }
    }

    /// <summary>
    /// 语言
    /// </summary>
    public class LangSQLCommand : WebBrowserSQLCommand
    {
        public LangSQLCommand()
        {
            tableName = "draribex_WebBrowser_Lang";
        }

        public int getm_lang(string nLang)
        {
            return getm_pk(nLang);
        }
    }

    /// <summary>
    /// 操作系统
    /// </summary>
    public class OSSQLCommand : WebBrowserSQLCommand
    {
        public OSSQLCommand()
        {
            tableName = "draribex_WebBrowser_OS";
        }

        public int getm_OS(string nOS)
        {
            return getm_pk(nOS);
        }
    }

    /// <summary>
    /// 屏幕分辨率
    /// </summary>
    public class ScreenSQLCommand : WebBrowserSQLCommand
    {
        public ScreenSQLCommand()
        {
            tableName = "draribex_WebBrowser_Screen";
        }

        public int getm_screen(string nScreen)
        {
            return getm_pk(nScreen);
        }
    }
}
