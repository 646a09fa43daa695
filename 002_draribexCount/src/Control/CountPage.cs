/*
 * Runs one counting pass for a site key and a date. It makes sure a date record exists, then loads
 * the page-in detail records for that date, capped by a limit that is 0 through Count or
 * configured through CountMaxCount. For each record it updates the UV and IP counters first,
 * because their new_UV and new_IP results drive every later counter: search engine, keyword, area,
 * source and visited pages, client attributes and browser version. It then adds the row's totals
 * to the date record and calls updateisdeal for the record. All commands share one DBAgent. Each
 * per-row step logs and swallows its own error, so one failing counter never stops the others or
 * the loop. Errors outside those steps are logged and rethrown.
 */
using System;
using System.Data.SqlClient;

using draribex.Public.ClientDB;
using draribex.Public.PFW;
using draribex.Public.Log;

namespace draribex.Count.Control
{
 public class CountPage
 {

  /// <summary>
  /// Every command built in thisCount gets this agent, so a caller that replaces it through the
  /// property must do so before counting.
  /// </summary>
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
  /// Same pass as CountMaxCount, but passes 0 to loadPagein instead of the configured limit.
  /// </summary>
  public void Count(DateTime nDealDate,string nwid)
  {
   thisCount(nDealDate,nwid,0);
  }

  /// <summary>
  /// The limit is read from a new CountConfig on every call.
  /// </summary>
  public void CountMaxCount(DateTime nDealDate, string nwid)
  {
   int nMaxCount=0;
   Config.CountConfig theCountConfig = new Config.CountConfig();
   nMaxCount = theCountConfig.getMaxPageCount();


   thisCount(nDealDate, nwid, nMaxCount);
  }

  public void thisCount(DateTime nDealDate,string nwid,int nMaxCount)
  {

   try
   {
    Module.MuiltTableSQLCommand Command = new Module.MuiltTableSQLCommand();
    Command.DBAgent = theDBAgent;

    Module.CountDateSQLCommand CountDateCommand = new Module.CountDateSQLCommand();
    CountDateCommand.DBAgent = theDBAgent;

    // Runs before any row is processed, since updateTime later adds to the record for this date
    // and site.
    CountDateCommand.insertNewDate(nDealDate,nwid);//插入新日期统计

    Module.CountSiteDetail theCountDetail = new Module.CountSiteDetail();
    // The site key must be set before loadPagein so the records are read for this site.
    theCountDetail.c_widtableNameKey = nwid;
    theCountDetail.DBAgent = theDBAgent;

    theCountDetail.loadPagein(nDealDate,nMaxCount);


    if (!theCountDetail.isEmpty())
    {
      int nUV = 0;
      int nIP = 0;

      int nSEPV = 0;
      int nSEUV = 0;
      int nSEIP = 0;
      int nDirectIP = 0;

      int nNewUV = 0;

      bool new_UV = false;
      bool new_IP = false;
      bool new_SE = false;

      Module.CountUVSQLCommand UVCommand = new Module.CountUVSQLCommand();
      UVCommand.DBAgent = theDBAgent;

      Module.CountIPSQLCommand IPCommand = new Module.CountIPSQLCommand();
      IPCommand.DBAgent = theDBAgent;

      Module.CountSESQLCommand SECommand = new Module.CountSESQLCommand();
      SECommand.DBAgent = theDBAgent;

      Module.CountKeywordSQLCommand KeywordCommand = new Module.CountKeywordSQLCommand();
      KeywordCommand.DBAgent = theDBAgent;

      Module.CountAreaSQLCommand AreaCommand = new Module.CountAreaSQLCommand();
      AreaCommand.DBAgent = theDBAgent;

      Module.CountUrlFromSQLCommand UrlFromCommand = new Module.CountUrlFromSQLCommand();
      UrlFromCommand.DBAgent = theDBAgent;

      Module.CountUrlFromDetailSQLCommand UrlFromDetailCommand = new Module.CountUrlFromDetailSQLCommand();
      UrlFromDetailCommand.DBAgent = theDBAgent;

      Module.CountUrlComeSQLCommand UrlComeCommand = new Module.CountUrlComeSQLCommand();
      UrlComeCommand.DBAgent = theDBAgent;

      Module.CountUrlComeDetailSQLCommand UrlComeDetailCommand = new Module.CountUrlComeDetailSQLCommand();
      UrlComeDetailCommand.DBAgent = theDBAgent;

      Module.CountClientSQLCommand ClientCommand = new Module.CountClientSQLCommand();
      ClientCommand.DBAgent = theDBAgent;

      Module.CountBrVerSQLCommand BrVerCommand = new Module.CountBrVerSQLCommand();
      BrVerCommand.DBAgent = theDBAgent;

      Module.CountSiteDetailSQLCommand SQLDeal = new Module.CountSiteDetailSQLCommand();
      SQLDeal.DBAgent = theDBAgent;
      SQLDeal.c_widtableNameKey = nwid;

      // theCountDetail.Unit is the current record, and nextRecord at the end of the body advances
      // it. Every step before it catches its own exceptions, so the cursor moves on even when
      // updates fail.
      for (int i = 0; i <= (theCountDetail.count() - 1); i++)
      {

       // All counters are per-row deltas handed to updateTime, so each row adds at most 1 to each
       // total.
       nUV = 0;
       nIP = 0;
       nSEPV = 0;
       nSEUV = 0;
       nSEIP = 0;
       nDirectIP = 0;
       nNewUV = 0;
       new_UV = false;
       new_IP = false;
       new_SE = false;

       //更新UV统计
       try
       {
        // UV is decided first because IP, search engine, area, page and client updates all take
        // new_UV. If this throws, new_UV stays false and the row counts as not new.
        new_UV = UVCommand.isinsertNew(theCountDetail.Unit.pagein, nwid, theCountDetail.Unit.cid);
        UVCommand.close();
       }
       catch (Exception e)
       {
        AlertLog.setError(e, "更新UV出错 wid=" + nwid + " cid=" + theCountDetail.Unit.cid.ToString());
       }

       if (new_UV)//如果UV是true,nUV加1
       {
        nUV++;
       }

       //更新IP统计
       try
       {
        // new_UV is passed along so the IP command can take the visitor result into account.
        new_IP = IPCommand.isinsertNew(theCountDetail.Unit.pagein, nwid, theCountDetail.Unit.ips, new_UV);
        IPCommand.close();
       }
       catch (Exception e)
       {
        AlertLog.setError(e, "更新IP出错 wid=" + nwid + " cid=" + theCountDetail.Unit.cid.ToString());
       }

       if (new_IP)//如果IP是true,nIP加1
       {
        nIP++;
       }

       //新访问者处理
       if ((!(theCountDetail.Unit.newFlg)) && (new_UV))
       {
        nNewUV = 1;
       }

       //搜索引擎统计
       if (theCountDetail.Unit.search != "")
       {
        //更新UV搜索引擎统计
        try
        {
         new_SE = SECommand.isinsertNew(theCountDetail.Unit.pagein, nwid, theCountDetail.Unit.search, new_UV, new_IP);
         SECommand.close();
        }
        catch (Exception e)
        {
         AlertLog.setError(e, "更新搜索引擎出错 wid=" + nwid + " cid=" + theCountDetail.Unit.cid.ToString());
        }

        // CountSESQLCommand returns true only when it inserted a fresh engine row for the date, so
        // these counters grow only on the first hit per engine and day. Even then, each needs its
        // own UV or IP flag.
        if (new_SE)
        {
         if (new_UV)//如果new_UV是true,nSEPV加1
         {
          nSEPV++;
         }

         if (new_IP)//如果new_IP是true,nSEIP加1
         {
          nSEIP++;
         }
        }

        //更新关键字
        if (theCountDetail.Unit.keyword != "")
        {
         try
         {
          KeywordCommand.update(theCountDetail.Unit.pagein, nwid, theCountDetail.Unit.keyword, theCountDetail.Unit.search, theCountDetail.Unit.urlFrom, theCountDetail.Unit.urlCur);
          KeywordCommand.close();
         }
         catch (Exception e)
         {
          AlertLog.setError(e, "更新关键字出错 wid=" + nwid + " cid=" + theCountDetail.Unit.cid.ToString());
         }
        }
       }




       //更新IP地区统计
       if (theCountDetail.Unit.ip != 0)
       {
        try
        {
         AreaCommand.update(theCountDetail.Unit.pagein, nwid, theCountDetail.Unit.ip, new_UV, new_IP);
         AreaCommand.close();
        }
        catch (Exception e)
        {
         AlertLog.setError(e, "更新IP地区出错 wid=" + nwid + " cid=" + theCountDetail.Unit.cid.ToString());
        }
       }

       //更新urlFrom
       try
       {
        UrlFromCommand.update(theCountDetail.Unit.pagein, nwid, theCountDetail.Unit.urlFrom, new_UV, new_IP);
        UrlFromCommand.close();
       }
       catch (Exception e)
       {
        AlertLog.setError(e, "更新来源网页出错 wid=" + nwid + " cid=" + theCountDetail.Unit.cid.ToString());
       }

       //更新urlFrom详细
       try
       {
        UrlFromDetailCommand.update(theCountDetail.Unit.pagein, nwid, theCountDetail.Unit.urlFrom, new_UV, new_IP);
        UrlFromDetailCommand.close();
       }
       catch (Exception e)
       {

        AlertLog.setError(e, "更新详细来源网页出错 wid=" + nwid + " cid=" + theCountDetail.Unit.cid.ToString());

       }

       //更新urlCome
       try
       {
        UrlComeCommand.update(theCountDetail.Unit.pagein, nwid, theCountDetail.Unit.urlCur, new_UV, new_IP);
        UrlComeCommand.close();
       }
       catch (Exception e)
       {
        AlertLog.setError(e, "更新被访网页出错 wid=" + nwid + " cid=" + theCountDetail.Unit.cid.ToString());
       }

       //更新urlCome详细
       try
       {
        UrlComeDetailCommand.update(theCountDetail.Unit.pagein, nwid, theCountDetail.Unit.urlCur, new_UV, new_IP);
        UrlComeDetailCommand.close();
       }
       catch (Exception e)
       {
        AlertLog.setError(e, "更新被访详细网页出错 wid=" + nwid + " cid=" + theCountDetail.Unit.cid.ToString());
       }

       //更新浏览器统计

       try
       {
        // ClientCommand is reused for browser, lang, os and screen, with the type string selecting
        // the dimension. It is closed after each call.
        ClientCommand.update(theCountDetail.Unit.pagein, nwid, theCountDetail.Unit.browser.ToString().ToUpper(), "browser", new_UV, new_IP);
        ClientCommand.close();
       }
       catch (Exception e)
       {
        AlertLog.setError(e, "更新客户端browser出错 wid=" + nwid + " cid=" + theCountDetail.Unit.cid.ToString());
       }

       //更新语言统计
       try
       {
        ClientCommand.update(theCountDetail.Unit.pagein, nwid, theCountDetail.Unit.lang.ToString().ToUpper(), "lang", new_UV, new_IP);
        ClientCommand.close();
       }
       catch (Exception e)
       {
        AlertLog.setError(e, "更新客户端lang出错 wid=" + nwid + " cid=" + theCountDetail.Unit.cid.ToString());
       }


       //更新操作系统统计
       try
       {
        ClientCommand.update(theCountDetail.Unit.pagein, nwid, theCountDetail.Unit.os.ToString().ToUpper(), "os", new_UV, new_IP);
        ClientCommand.close();
       }
       catch (Exception e)
       {
        AlertLog.setError(e, "更新客户端os出错 wid=" + nwid + " cid=" + theCountDetail.Unit.cid.ToString());
       }

       //更新分辨率统计
       try
       {
        ClientCommand.update(theCountDetail.Unit.pagein, nwid, theCountDetail.Unit.screen.ToString(), "screen", new_UV, new_IP);
        ClientCommand.close();
       }
       catch (Exception e)
       {
        AlertLog.setError(e, "更新客户端screen出错 wid=" + nwid + " cid=" + theCountDetail.Unit.cid.ToString());
       }

       //更新浏览器类型版本
       try
       {
        BrVerCommand.update(theCountDetail.Unit.pagein, nwid, theCountDetail.Unit.brver, theCountDetail.Unit.browser.ToString(), new_UV, new_IP);
        BrVerCommand.close();
       }
       catch (Exception e)
       {
        AlertLog.setError(e, "更新客户端浏览器版本出错 wid=" + nwid + " cid=" + theCountDetail.Unit.cid.ToString());
       }

       //搜索不统计直接输入域名
       if (theCountDetail.Unit.urlFrom == "")
       {
        if (new_UV)
        {
         nSEUV++;
        }

        if (new_IP)
        {
         nDirectIP++;
        }
       }

       //更新站点统计的时间统计
       try
       {
        // Adds this row's deltas to the date record. Rows where nothing was new add zeros.
        CountDateCommand.updateTime(theCountDetail.Unit.pagein, nwid, nUV, nIP, nSEPV, nSEUV, nSEIP, nDirectIP, nNewUV);
        CountDateCommand.close();
       }
       catch (Exception e)
       {
        AlertLog.setError(e, "更新CountDate出错 wid=" + nwid + " cid=" + theCountDetail.Unit.cid.ToString());
       }

       try
       {
        //更新详细日志
        SQLDeal.updateisdeal(theCountDetail.Unit.cid, theCountDetail.Unit.pagein);
        SQLDeal.close();
       }
       catch (Exception e)
       {
        AlertLog.setError(e, "更新c_wid出错 wid=" + nwid + " cid=" + theCountDetail.Unit.cid.ToString());

       }


       theCountDetail.nextRecord();


      }
      UVCommand = null;
      IPCommand = null;
      SECommand = null;
      KeywordCommand = null;
      AreaCommand = null;
      UrlFromCommand = null;
      UrlFromDetailCommand = null;
      UrlComeCommand = null;
      UrlComeDetailCommand = null;
      ClientCommand = null;
      BrVerCommand = null;
      SQLDeal = null;
    }


    // Closed whether or not any records were loaded.
    theCountDetail.close();

    // Access times are updated once per pass, after the loop.
    Command.UpdateDateAccessTime(nDealDate,nwid);
    Command.UpdateSEAccessTime(nDealDate,nwid);

    Command.close();
    Command = null;


    CountDateCommand.close();
    CountDateCommand = null;
   }
   catch (Exception e)
   {
    AlertLog.setError(e, "当日统计-" + nDealDate.ToString("d") + "//wid=" + nwid);
    // The caller sees the failure after it has been logged here.
    throw e;
   }

  }

 }
}
