/*
 * Manages the draribex_Count_Site table, which has one row per counted site, along with each
 * site's files. Insert takes a new wid from a sequence, writes the site row, runs a per-site SQL
 * script and writes a per-site copy of a JavaScript template. Delete removes the row, calls
 * MuiltTableSQLCommand.DeleALLData and removes the site's script folder. isCanDeal,
 * isCurrentAleardyDeal and successDeal use the isdeal and currentdealDateTime columns as a claim
 * on a site, so a run is not started twice within an hour. updateMax raises the stored peak PV, UV
 * and IP.
 */
using System;
using System.Collections;
using System.Text;
using System.Data.SqlClient;
using System.IO;

using draribex.Public.PFW;
using draribex.Public.ClientDB;
using draribex.Public.Function;
using draribex.Public.Log;
using draribex.Public.Config;


using draribex.Count.Config;


namespace draribex.Count.Module
{
	/// <summary>
	/// CountSiteSQLCommand 概述。
	/// </summary>
	public class  CountSiteSQLCommand : ClassSQLCommand

	{
		/// <summary>
		/// Created by Insert, or lazily by Delete when Insert has not run on this instance. Read
		/// for the script directory and the post file name.
		/// </summary>
		CountConfig theCountConfig;
		//注意不能有static声明 而且构造函数无参数 传值实用方法setDBAgent

		public CountSiteSQLCommand():
			base()
		{
		
			tableName="draribex_Count_Site";
		}
		
		WebFormFunction theWebFormFunction = new WebFormFunction();
		
		/// <summary>
		/// Returns the new wid. The site row is written first, so if reading or running the script,
		/// or writing the files, then throws, that row stays in place.
		/// </summary>
		public int  Insert(int nUserID,string nsiteName,string nsiteUrl,int nsiteTypeKey,string nCountSiteCreatFilePath,string nServerMapPath)  
		{
			theCountConfig = new CountConfig();

			SequenceNO mySequenceNO = SequenceNO.getInstance(DBAgent);
			// The sequence named CountWid supplies the id, converted to int; it is bound as a
			// string below.
			int	nwid = System.Convert.ToInt32(mySequenceNO.getSequenceNO("CountWid"));  
			
            CommandParameterControl myCommandParameterControl = new CommandParameterControl();
            myCommandParameterControl.DBAgent = DBAgent;
            // All six max and total counters start at 0, every date column gets the current time,
            // and isdeal starts false.
            myCommandParameterControl.SQLText = "insert into " + tableName + " (wid,UserID,siteName,siteUrl,siteTypeKey,startData,isdeal,"
                + "maxPVData,maxUVData,maxIPData,DealDate,currentdealDateTime,"
                + "maxPV,maxUV,maxIP,totalPV,totalUV,totalIP) values (@wid,@UserID,"
                + "@siteName,@siteUrl,@siteTypeKey,@startData,@isdeal,"
                + "@maxPVData,@maxUVData,@maxIPData,@DealDate,@currentdealDateTime,0,0,0,0,0,0)";

			myCommandParameterControl.initCommand();
			myCommandParameterControl.addParameter(nwid.ToString(),"@wid");
			myCommandParameterControl.addParameter(nUserID,"@UserID");
			myCommandParameterControl.addParameter(nsiteName,"@siteName");
			myCommandParameterControl.addParameter(nsiteUrl,"@siteUrl");
			myCommandParameterControl.addParameter(nsiteTypeKey,"@siteTypeKey");
			myCommandParameterControl.addParameter(DateTime.Now,"@startData");
			myCommandParameterControl.addParameter(DateTime.Now,"@maxPVData");
			myCommandParameterControl.addParameter(DateTime.Now,"@maxUVData");
			myCommandParameterControl.addParameter(DateTime.Now,"@maxIPData");
			myCommandParameterControl.addParameter(DateTime.Now,"@DealDate");
			myCommandParameterControl.addParameter(DateTime.Now,"@currentdealDateTime");
			myCommandParameterControl.addParameter(false,"@isdeal");
			myCommandParameterControl.ExecuteNonQuery();
			myCommandParameterControl.Close();
			myCommandParameterControl=null;

		

			#region 创建统计站点的数据库数据
			string sqlText ="";
			StreamReader myStreamReader=null;
			try
			{
				// Paths are built with backslashes and then switched to
				// Path.DirectorySeparatorChar, so the same code works where the separator is a
				// slash. The template is read with Encoding.Default.
				myStreamReader=new StreamReader((nCountSiteCreatFilePath+@"\CountSiteCreat.sql").Replace('\\',Path.DirectorySeparatorChar),Encoding.Default);
				sqlText+= myStreamReader.ReadToEnd();
			}
			finally
			{
				myStreamReader.Close();
			}
			// Every $#Wid#$ token in the script becomes the new id, and the whole script then runs
			// as a single command.
			sqlText=sqlText.Replace("$#Wid#$",nwid.ToString());
			myCommandParameterControl = new CommandParameterControl();
			myCommandParameterControl.DBAgent = DBAgent;
			myCommandParameterControl.SQLText = sqlText;
			myCommandParameterControl.initCommand();
			myCommandParameterControl.ExecuteNonQuery();
			myCommandParameterControl.Close();
			myCommandParameterControl=null;
			#endregion 创建统计站点的数据库数据

			#region 创建统计站点的JS程序

			// The folder is the server path plus the configured script directory plus the wid. For
			// example, wid 15 gives a folder named 15 under that directory. It is created only if
			// it does not exist yet.
			string nWidJSPath = (nServerMapPath+theCountConfig.getJSDirectory()+@"\"+nwid.ToString()).Replace('\\',Path.DirectorySeparatorChar);
			if(!Directory.Exists(nWidJSPath)) Directory.CreateDirectory(nWidJSPath);

			sqlText="";
			myStreamReader=null;
			try
			{
				myStreamReader=new StreamReader((nCountSiteCreatFilePath+@"\comgarvitia.js").Replace('\\',Path.DirectorySeparatorChar),Encoding.Default);
				sqlText+= myStreamReader.ReadToEnd();
			}
			finally
			{
				myStreamReader.Close();
			}
			// Both tokens are replaced before writing. File.CreateText writes the result as UTF-8
			// and replaces any file already at that path.
			sqlText=sqlText.Replace("$#Wid#$",nwid.ToString());
			sqlText=sqlText.Replace("$#Postfile#$",theCountConfig.getPostFile());
			StreamWriter myStreamWriter=null;
			try
			{
				myStreamWriter=System.IO.File.CreateText((nWidJSPath+@"\comgarvitia.js").Replace('\\',Path.DirectorySeparatorChar));
				myStreamWriter.Write(sqlText);
			}
			finally
			{
				myStreamWriter.Close();
				myStreamWriter=null;
			}
			#endregion 创建统计站点的JS程序

			return nwid;
		}

		/// <summary>
		/// The WHERE clause needs both UserID and wid to match, so a call for a wid owned by
		/// another user changes no row.
		/// </summary>
		public void Update(int nUserID,string nWid,string nsiteName,string nsiteUrl,int nsiteTypeKey)  
		{
            CommandParameterControl myCommandParameterControl = new CommandParameterControl();
            myCommandParameterControl.DBAgent = DBAgent;
            myCommandParameterControl.SQLText = "update " + tableName + " set siteName=@siteName,"
                + "siteUrl=@siteUrl,siteTypeKey=@siteTypeKey where UserID=@UserID and wid=@wid";
			myCommandParameterControl.initCommand();
			myCommandParameterControl.addParameter(nWid,"@wid");
			myCommandParameterControl.addParameter(nUserID,"@UserID");  
			myCommandParameterControl.addParameter(nsiteName,"@siteName");
			myCommandParameterControl.addParameter(nsiteUrl,"@siteUrl");
			myCommandParameterControl.addParameter(nsiteTypeKey,"@siteTypeKey");
			myCommandParameterControl.ExecuteNonQuery();
			myCommandParameterControl.Close();
			myCommandParameterControl=null;
		}	
		public void Delete(string nWid,string nServerMapPath)  
		{
            CommandParameterControl myCommandParameterControl = new CommandParameterControl();
            myCommandParameterControl.DBAgent = DBAgent;
            myCommandParameterControl.SQLText = "delete " + tableName + "  where wid=@wid";
			myCommandParameterControl.initCommand();
			myCommandParameterControl.addParameter(nWid,"@wid");
			myCommandParameterControl.ExecuteNonQuery();
			myCommandParameterControl.Close();
			myCommandParameterControl=null;

			MuiltTableSQLCommand myMuiltTableSQLCommand = new MuiltTableSQLCommand();
			myMuiltTableSQLCommand.DBAgent = DBAgent;
			myMuiltTableSQLCommand.DeleALLData(nWid);
			myMuiltTableSQLCommand.close();
			myMuiltTableSQLCommand=null;
			if(theCountConfig==null) theCountConfig = new CountConfig();
			string nWidJSPath=nServerMapPath+theCountConfig.getJSDirectory()+@"\"+nWid;
			theWebFormFunction.DeleteFolder(nWidJSPath);
		}	
		

		/// <summary>
		/// Reads the first column straight after loadReader, so it expects a row for the wid to be
		/// present.
		/// </summary>
		public DateTime getdealDate(string nwid)
		{
			ReaderControlParameter myReaderControlParameter= new ReaderControlParameter();
			myReaderControlParameter.DBAgent = DBAgent;
			myReaderControlParameter.SQLText = "select DealDate from "+tableName+" where wid=@wid";
			myReaderControlParameter.initCommand();
			myReaderControlParameter.addParameter(nwid,"@wid");
			myReaderControlParameter.loadReader();
			DateTime mydealDate=System.Convert.ToDateTime(myReaderControlParameter.DataReader[0]);
			myReaderControlParameter.closeReader();
			myReaderControlParameter=null;

			return mydealDate;

		}

		/// <summary>
		/// Claims the site: when isCurrentAleardyDeal allows it, isdeal is set to 0 and
		/// currentdealDateTime to now. Example: with isdeal 1, a call at time T returns true and
		/// writes 0. A second call thirty minutes later sees 0 and under an hour, so it returns
		/// false. If no successDeal follows, a call an hour or more after T returns true again.
		/// </summary>
		public bool isCanDeal(string nwid)
		{
			bool mycanDeal=false;


			mycanDeal=isCurrentAleardyDeal(nwid);
			if(mycanDeal==true)
			{
				CommandParameterControl myCommandParameterControl= new CommandParameterControl();
				myCommandParameterControl.DBAgent=DBAgent;
				myCommandParameterControl.SQLText="update "+tableName+" set isdeal=0 ,currentdealDateTime=#@D"
					+DateTime.Now+"#@D where wid=@wid";
				myCommandParameterControl.initCommand();
				myCommandParameterControl.addParameter(nwid,"@wid");
				myCommandParameterControl.ExecuteNonQuery();
				myCommandParameterControl.Close();
				myCommandParameterControl=null;
			}
			return mycanDeal;
		
		}
		public bool isCurrentAleardyDeal(string nwid)
		{
			bool mycanDeal=false;

			ReaderControlParameter myReaderControlParameter= new ReaderControlParameter();
			myReaderControlParameter.DBAgent = DBAgent;
			myReaderControlParameter.SQLText = "select isdeal,currentdealDateTime from "+tableName+" where wid=@wid";
			myReaderControlParameter.initCommand();
			myReaderControlParameter.addParameter(nwid,"@wid");
			myReaderControlParameter.loadReader();
			string iscurrentday=myReaderControlParameter.DataReader[0].ToString();
			DateTime currentdealDateTime=System.Convert.ToDateTime(myReaderControlParameter.DataReader[1]);
			// isdeal is compared as text, so only the values 1 and 0 are recognised; any other
			// value yields false.
			if(iscurrentday=="1"||(iscurrentday=="0" && (DateTime.Now-currentdealDateTime).TotalHours>=1))
			{
				mycanDeal=true;
			}
			myReaderControlParameter.closeReader();
			myReaderControlParameter=null;
			return mycanDeal;
			
		}
		/// <summary>
		/// Releases a claim: isdeal goes back to 1, so the next isCanDeal succeeds at once.
		/// </summary>
		public void successDeal(string nwid)
		{


			CommandParameterControl myCommandParameterControl= new CommandParameterControl();
			myCommandParameterControl.DBAgent=DBAgent;
			myCommandParameterControl.SQLText="update "+tableName+" set isdeal=1 ,currentdealDateTime=#@D"+DateTime.Now+"#@D where wid=@wid" ;
			myCommandParameterControl.initCommand();
			myCommandParameterControl.addParameter(nwid,"@wid");
			myCommandParameterControl.ExecuteNonQuery();
			myCommandParameterControl.Close();
			myCommandParameterControl=null;
		}


		/// <summary>
		/// Records the last processed date as its short date string and leaves isdeal untouched.
		/// </summary>
		public void successDeal(DateTime ndealDate,string nwid)
		{
			CommandParameterControl myCommandParameterControl= new CommandParameterControl();
			myCommandParameterControl.DBAgent=DBAgent;
			myCommandParameterControl.SQLText="update "+tableName+" set dealDate=#@D"+ndealDate.ToString("d")+"#@D where wid=@wid" ;
			myCommandParameterControl.initCommand();
			myCommandParameterControl.addParameter(nwid,"@wid");
			myCommandParameterControl.ExecuteNonQuery();
			myCommandParameterControl.Close();
			myCommandParameterControl=null;
		}

		/// <summary>
		/// Each list holds the new count at index 0 and its date at index 1. The count must be a
		/// boxed int, since it is cast directly.
		/// </summary>
		public void updateMax(string nwid,ArrayList maxPV,ArrayList maxUV,ArrayList maxIP)
		{
			string updateString="";
			ReaderControlParameter myReaderControlParameter= new ReaderControlParameter();
			myReaderControlParameter.DBAgent = DBAgent;
			myReaderControlParameter.SQLText = "select maxPV,maxUV,maxIP from "+tableName+" where wid=@wid";
			myReaderControlParameter.initCommand();
			myReaderControlParameter.addParameter(nwid,"@wid");
			myReaderControlParameter.loadReader();
			// Only counts above the stored peak are written, each with its date, joined by commas.
			// Example: stored peaks of 500, 300 and 200 against new values of 620, 250 and 210 set
			// maxPV and maxIP with their dates and leave maxUV alone. Equal values are not
			// written.
			if((int)myReaderControlParameter.DataReader[0] <(int)maxPV[0])
			{
				//设置最大pv值
				updateString="maxPV="+maxPV[0].ToString()+",maxPVData=#@D"+maxPV[1].ToString()+"#@D";
			}if((int)myReaderControlParameter.DataReader[1] <(int)maxUV[0])
			{
				//设置最大uv值
				if(updateString!="")
				{
					updateString+=",";
				}
				updateString=updateString+"maxUV="+maxUV[0].ToString()+",maxUVData=#@D"+maxUV[1].ToString()+"#@D";
			}if((int)myReaderControlParameter.DataReader[2] <(int)maxIP[0])
			{
				//设置最大ip值
				if(updateString!="")
				{
					updateString+=",";
				}
				updateString=updateString+"maxIP="+maxIP[0].ToString()+",maxIPData=#@D"+maxIP[1].ToString()+"#@D";
			}
			myReaderControlParameter.closeReader();
			myReaderControlParameter=null;

			// When no peak is exceeded, the SET list stays empty and no update runs.
			if(updateString!="")
			{
				updateString="update "+tableName+" set "+updateString+"  where wid=@wid";
				
				CommandParameterControl myCommandParameterControl = new CommandParameterControl();
				myCommandParameterControl.DBAgent = DBAgent;
				myCommandParameterControl.SQLText = updateString;
				myCommandParameterControl.initCommand();
				myCommandParameterControl.addParameter(nwid,"@wid");
				myCommandParameterControl.ExecuteNonQuery();
				myCommandParameterControl.Close();
				myCommandParameterControl=null;
			}

			
		}
		
	}
}
