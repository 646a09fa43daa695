/*
 * Takes tracking calls for a site, writes them as detail records, and can start a counting pass
 * afterwards. PageInData reduces the ids to leading digits and sends "pagein" to pageIn and
 * "pageout" to pageOut. pageIn splits the info string on ^, | and $ and needs at least six fields.
 * It turns the browser, language, OS and screen fields into ids through lookup commands, each
 * returning 0 on error. From an optional seventh field, the referring URL, it pulls a search
 * engine name and keyword, then inserts one detail record. Nearly every failure is logged and
 * swallowed rather than passed to the caller.
 */
using System;
using System.Web;
using System.Text;
using draribex.Count.Config;
using draribex.Public.WebBrowser;
using draribex.Public.ClientDB;
using draribex.Public.Log;

namespace draribex.Count.Control
{
 public class PageInCount
 {
  DBAgent theDBAgent = new DBAgent();
  public DBAgent DBAgent
  {
   get
   {
    return theDBAgent;
   }
   set
   {
    theDBAgent = value;
   }

  }




  /// <summary>
  /// strSplit is the separator getEngineKeyword puts between engine and keyword, and pageIn tests
  /// for it. strSplitChar splits on each of its three characters separately, so "eng^|$word" splits
  /// into "eng" and "word".
  /// </summary>
  string strSplit = "^|$";

  string[] strSplitChar = new string[] { "^", "|", "$" };




  Config.CountConfig theCountConfig=new Config.CountConfig();


  Config.EngineConfig theEngineConfig = new Config.EngineConfig();

  public PageInCount()
  { }

  /// <summary>
  /// False for empty text, non-numeric text, or values beyond the Int64 range.
  /// </summary>
  bool isNumber(string nNO)
  {
   try
   {
    Convert.ToInt64(nNO);

    return true;

   }
   catch
   {
    return false;
   }
  }

  /// <summary>
  /// Keeps the whole trimmed text if it parses as Int64, otherwise only its leading digits. So "
  /// 12ab3" gives "12" and "abc" gives "". An over-long run of digits fails the parse but is kept
  /// whole by the loop.
  /// </summary>
  string returnInt(string nString)
  {
   nString = nString.Trim();

   string temps = "";

   if (!isNumber(nString))
   {
    char[] ab = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };

    for (int i = 0; i <= (nString.Length - 1); i++)
    {
     if (!(nString.IndexOfAny(ab, i, 1) == -1))
     {
      temps += nString.Substring(i, 1);

     }
     else
     {
      break;
     }
    }
   }
   else
   {
    temps = nString;
   }

   return temps;


  }


  /// <summary>
  /// Null, empty or unparsable input gives the current time. A time from today is returned
  /// unchanged. A time from another day keeps its hour, minute and second but takes today's date.
  /// </summary>
  string dealPageDate(string npageDate)
  {


   if (npageDate == null || npageDate == "")
   {
    return DateTime.Now.ToString();
   }

   try
   {
    DateTime dt = Convert.ToDateTime(npageDate);
    TimeSpan ts = DateTime.Now - dt;

    if (DateTime.Now.Year == dt.Year && DateTime.Now.Month == dt.Month && DateTime.Now.Day == dt.Day)
    {
     return npageDate;
    }
    else
    {
     DateTime newTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, dt.Hour, dt.Minute, dt.Second);
     return newTime.ToString();
    }
   }
   catch
   {
    return DateTime.Now.ToString();
   }

  }




  public string PageInData(string ntype,string nwid, string ncid, string ninfo, string nnew, string ncurrentPageID, string nip)
  {

   string ret = "";

   try
   {
    if (ntype == "pagein")
    {
     // Other ntype values store nothing, but still reach the auto-count check below.
     pageIn(nwid, returnInt(ncid), ninfo, nnew, returnInt(ncurrentPageID), nip);
    }
    else
    {
     if (ntype == "pageout")
     {
      pageOut(nwid, returnInt(ncid), returnInt(ncurrentPageID));
     }
    }


    // A pass starts here only when configured, and only if none is already marked as running for
    // this site.
    if (theCountConfig.IsAutoEveryPageInCount())
    {
     if (!AutoRun.getwidPageIsRuning(nwid))
     {
      AutoRun theAutoRun = new AutoRun();
      theAutoRun.DBAgent = theDBAgent;
      theAutoRun.CountPageWid(DateTime.Now, nwid);
     }
    }

   }
   catch (Exception e)
   {
    // Errors are only logged; ret is always returned empty.
    AlertLog.setError(e, "");
   }


   return ret;


  }


  public void pageIn(string nwid, string ncid, string ninfo, string nnew, string ncurrentPageID, string nip)
  {
   Module.CountSiteDetailSQLCommand DetailSQLCommand = new Module.CountSiteDetailSQLCommand();
   DetailSQLCommand.DBAgent = theDBAgent;
   DetailSQLCommand.c_widtableNameKey = nwid;

   string[] temps = ninfo.Split(strSplitChar, StringSplitOptions.RemoveEmptyEntries);


   // Empty entries are removed by the split, so a blank field shifts every later field left. A
   // short info string can also end up here.
   if ((temps.Length < 6))//排除js错误
   {
    AlertLog.setInfo(null, "js客户端参数不全 info=" + ninfo);
    return;
   }


   try
   {


    if (nnew == null)
    {
     nnew = "";
    }

    string urlFrom = "";
    string sekey = "";
    string keyword = "";



    if (temps.Length >= 7)
    {

     // Returns "" for a non-engine referrer, the engine name alone, or engine, strSplit and
     // keyword joined.
     string searchKeyWord = getEngineKeyword(temps[6]);

     if (searchKeyWord != "")//搜索
     {
      if (searchKeyWord.IndexOf(strSplit) >= 0)
      {
       string[] temps1 = searchKeyWord.Split(strSplitChar, StringSplitOptions.RemoveEmptyEntries);
       // If the keyword itself holds ^, | or $, only its first piece is kept.
       sekey = temps1[0];
       keyword = temps1[1];
      }
      else
      {
       sekey = searchKeyWord;
      }
     }


     // The raw referrer is stored whether or not it came from a search engine.
     urlFrom = temps[6];

    }



    DetailSQLCommand.insertPageIn(ncid,
     getIpValue(nip),
     nip,
     getBrowser(temps[0]),
     temps[1],
     getLang(temps[2]),
     getOS(temps[3]),
     getScreen(temps[4]),
     temps[5],
     urlFrom,
     sekey,
     keyword,
     nnew,
     ncurrentPageID);

    DetailSQLCommand.close();
    DetailSQLCommand = null;
   }
   catch (Exception e)
   {
    AlertLog.setError(e, "插入pagein错误 info=" + ninfo + " wid=" + nwid + " cid=" + ncid + " currentPageID=" + ncurrentPageID+" ip="+nip);
   }
  }




  public void pageOut(string nwid, string ncid, string ncurrentPageID)
  {
   try
   {
    Module.CountSiteDetailSQLCommand DetailSQLCommand = new Module.CountSiteDetailSQLCommand();
    DetailSQLCommand.DBAgent = theDBAgent;
    DetailSQLCommand.c_widtableNameKey = nwid;
    DetailSQLCommand.updatePageOut(ncid, ncurrentPageID);
    DetailSQLCommand.close();
    DetailSQLCommand = null;
   }
   catch (Exception e)
   {
    AlertLog.setError(e, "插入PageOut错误 wid=" + nwid + " cid=" + ncid + " currentPageID=" + ncurrentPageID);
   }

  }




  /// <summary>
  /// Returns "" when the url is empty, not an absolute URI, or not accepted by GotoHost; a Uri
  /// error is logged. searchEng, decode and searchKey are read from theEngineConfig after GotoHost
  /// accepts the url. With no query string only the engine name is returned.
  /// </summary>
  string  getEngineKeyword(string nurl)
  {
   string ret = "";
   string keyWord = "";


   if (nurl != "")
   {
    try
    {
     Uri url = new Uri(nurl);
     string uricur = url.AbsoluteUri;

     if (theEngineConfig.GotoHost(uricur))
     {
      if (nurl.IndexOf("?") >= 0)
      {
       string decode = theEngineConfig.decode;


       string[] forKeys = theEngineConfig.searchKey.Split(',');

       int m = 0;
       int n = 0;

       // The query is lowercased, and a leading "&" is added so the first parameter matches
       // "&key=" like the rest. For key "q", "a=1&q=ab%20c&x=2" yields "ab%20c", which decodes to
       // "ab c".
       string curData = "&" + nurl.ToLower().Split('?')[1];

       // A charset-like value in the query overrides the configured decoding. Anything but "1"
       // decodes as GB2312.
       if (curData.IndexOf("=utf-8") >= 0 || curData.IndexOf("=zh-cn") >= 0)
       {
        decode = "1";
       }
       else if (curData.IndexOf("=gb2312") >= 0)
       {
        decode = "2";
       }





       // If several configured keys match, the last one in the list wins.
       for (int i = 0; i <= (forKeys.Length - 1); i++)
       {
        if (curData.IndexOf("&" + forKeys[i] + "=") >= 0)
        {
         m = curData.IndexOf("&" + forKeys[i] + "=");

         n = forKeys[i].ToString().Length + 2;


         keyWord = curData.Substring(m + n);

         m = keyWord.IndexOf('&');
         if (m > 0)
         {
          keyWord = keyWord.Substring(0, m);
         }



         if (decode == "1")
         {
          keyWord = HttpUtility.UrlDecode(keyWord, System.Text.Encoding.UTF8);
         }
         else
         {
          keyWord = HttpUtility.UrlDecode(keyWord, System.Text.Encoding.GetEncoding("GB2312"));
         }
        }
       }

       if (keyWord.Trim() != "")
       {
        ret = theEngineConfig.searchEng + strSplit + keyWord.Trim();
       }
       else
       {
        ret = theEngineConfig.searchEng;
       }

      }
      else
      {
       ret = theEngineConfig.searchEng;
      }
     }
    }
    catch (Exception e)
    {

     AlertLog.setError(e, "取搜索引擎关键字错误 url=" + nurl);

    }
   }



   return ret;

  }




  /// <summary>
  /// Packs the dotted parts a.b.c.d as a*2^24 + b*2^16 + c*2^8 + d, ignoring any parts after the
  /// fourth. A missing or non-numeric part is logged, and the value accumulated up to that point is
  /// returned.
  /// </summary>
  ulong getIpValue(string nip)
  {
   ulong ret = 0;

   try
   {
    if (nip != "")
    {
     string[] temps = nip.Split(Convert.ToChar("."));

     for (int i = 0; i <= 3; i++)
     {
      ret = ret * 256 + Convert.ToUInt32(temps[i]);
     }
    }
   }
   catch (Exception e)
   {
    AlertLog.setError(e, "IP地址转换成整数错误 ip=" + nip);
   }

   return ret;
  }

  /// <summary>
  /// Looks up the browser id with a fresh command. Any error gives 0, as do getLang, getOS and
  /// getScreen.
  /// </summary>
  int getBrowser(string nBrowser)
  {
   try
   {
    int ret = 0;

    BrowserSQLCommand BrowserCommand = new BrowserSQLCommand();
    BrowserCommand.DBAgent = theDBAgent;
    ret = BrowserCommand.getm_browser(nBrowser);

    BrowserCommand.close();
    BrowserCommand = null;

    return ret;
   }
   catch (Exception e)
   {
    AlertLog.setError(e, "取浏览器出错 Browser=" + nBrowser);

    return 0;
   }


  }

  int getLang(string nLang)
  {
   try
   {
    int ret = 0;
    LangSQLCommand LangCommand = new LangSQLCommand();
    LangCommand.DBAgent = theDBAgent;
    ret = LangCommand.getm_lang(nLang);
    LangCommand.close();
    LangCommand = null;

    return ret;
   }
   catch (Exception e)
   {
    AlertLog.setError(e, "取语言错误 Lang=" + nLang);

    return 0;
   }

  }

  int getOS(string nOS)
  {
   try
   {
    int ret = 0;
    OSSQLCommand OSCommand = new OSSQLCommand();
    OSCommand.DBAgent = theDBAgent;
    ret = OSCommand.getm_OS(nOS);
    OSCommand.close();
    OSCommand = null;

    return ret;
   }
   catch (Exception e)
   {
    AlertLog.setError(e, "取操作系统错误 OS=" + nOS);

    return 0;
   }


  }

  int getScreen(string nscreen)
  {
   try
   {
    int ret = 0;
    ScreenSQLCommand ScreenCommand = new ScreenSQLCommand();
    ScreenCommand.DBAgent = theDBAgent;
    ret = ScreenCommand.getm_screen(nscreen);
    ScreenCommand.close();
    ScreenCommand = null;

    return ret;
   }
   catch (Exception e)
   {
    AlertLog.setError(e, "取屏幕分辨率错误 screen=" + nscreen);

    return 0;
   }


  }



 }
}
