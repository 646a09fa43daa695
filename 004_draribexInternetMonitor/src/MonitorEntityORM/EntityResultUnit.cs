/*
 * Abstract base for one monitoring result row: entity key, result text, success flag, server line,
 * an attached message and a ResultType code. The Is methods and ResultTypeMessage read that code
 * as 0 result, 1 pause, 2 resume. String properties trim on get and set, and FormatEveryResult
 * turns the stored marker-encoded result text into readable lines.
 */
namespace draribex.InternetMonitor.MonitorEntityORM;

using System;
using draribex.Public.PFW;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using draribex.InternetMonitor.Lines;

	public abstract class EntityResultUnit : UnitClass
	{
        private int theMonitorEntityResultKey = 0;
        private int theMonitorEntityKey = 0;
        private string theMonitorResult = "";
        private bool theisSuccess = false;
        private String theServerLineKey = "";
        /// <summary>
        /// Loaded on the first read of ServerLine and then cached; changing ServerLineKey
        /// afterwards doesn't reload it.
        /// </summary>
        private ServerLine theServerLine;
        private int theResultType = 0;
        private DateTime thecreatDate;
        private String theMessage = "";

		//---时间结果主键
		public int MonitorEntityResultKey 
		{
			get
			{
				return theMonitorEntityResultKey;
			}
			set
			{
				this.theMonitorEntityResultKey = value;
			}
		}
		//----实体主键
		public int MonitorEntityKey 
		{
			get
			{
				return theMonitorEntityKey;
			}
			set
			{
				this.theMonitorEntityKey = value;
			}
		}
		//----------监控结果
		public String MonitorResult 
		{
			get
			{
				return theMonitorResult.Trim();
			}
			set
			{
				this.theMonitorResult = value.Trim();
			}
		}
		//-----------监控是否成功
		public bool isSuccess 
		{
			get
			{
				return theisSuccess;
			}
			set
			{
				this.theisSuccess = value;
			}
		}
		 /// <summary>
		 /// Gives a success or failure label only when ResultType is 0; pause and resume rows get
		 /// an empty string, whatever isSuccess holds.
		 /// </summary>
		 public String isSuccessMessage			//------监控是否成功
        
        
        {
            get
            {
				if (this.ResultType == 0)
				{
					if (theisSuccess)
					{
						return "成功";

					}
					else
					{
						return "失败";

					}
					
				}
				else
				{
					return "";
				}
            }
        }


		public bool IsPause() 
		{
			return ResultType == 1;
		}
		public bool IsReRlay() 
		{
			return ResultType == 2;
		}
		public bool IsModifyData() 
		{
			return ResultType == 0;
		}
		//---服务器线路主键
		public String ServerLineKey
        {
            get
            {
                return theServerLineKey.Trim();
            }
            set
            {
                this.theServerLineKey = value.Trim();
            }
        }//---服务器线路
        public ServerLine ServerLine
        {
            get
            {
				if (theServerLine == null)
				{
					theServerLine = new ServerLine();
					theServerLine.DBAgent = this.DBAgent;
					theServerLine.LoadServerLineKey(this.theServerLineKey);
				}

				return theServerLine;
            }

        }


		//---类型（0:监控结果；1：停止监控；2：恢复监控）
		public int ResultType 
		{
			get
			{
				return theResultType;
			}
			set
			{
				this.theResultType = value;
			}
		}

		public String ResultTypeMessage 
		{
			get
			{
				switch (theResultType) 
				{
					case 0:
						return "监控结果";
					case 1:
						return "监控暂停";
					case 2:
						return "监控恢复";
					default:
						return "";
				}
			}
		}
		//---创建时间
		public DateTime creatDate 
		{
			get
			{
				return thecreatDate;
			}
			set
			{
				this.thecreatDate = value;
			}
		}
		//-----附加消息
		public String Message 
		{
			get
			{
				return theMessage.Trim();
			}
			set
			{
				this.theMessage = value.Trim();
			}
		}

		/// <summary>
		/// Splits the raw result on "#LEND#" case-insensitively, ends each piece with CRLF and
		/// replaces the markers with labels. For example, "Value#=#5##END##Message#=#ok#LEND#x"
		/// becomes the value label with 5, a space and the message label with ok on one line, then
		/// x on a second line. An empty result gives an empty string.
		/// </summary>
		public String FormatEveryResult() 
		{
			String nstr = "";
			if (theMonitorResult != "") 
			{
				String[] ntemp = Regex.Split(theMonitorResult,"#LEND#",RegexOptions.IgnoreCase);
				for (int i = 0; i <= ntemp.Length - 1; i++) 
				{
					nstr += ntemp[i] + "\r\n";
					// The replacements rerun over the whole accumulated text on each pass; since
					// no label contains a marker, the outcome is the same as replacing once at the
					// end.
					nstr = nstr.Replace("Value#=#", "返回值=");
					nstr = nstr.Replace("##END##", " ");
					nstr = nstr.Replace("Message#=#", "返回信息=");
				}
			}
			return nstr;
		}

	}
