/*
 * Adds one visit to a domain's counter for a given date in the daily count table. It first looks
 * the row up, then inserts it with Counts set to 1 if it is missing, or raises Counts by one if it
 * exists. FreeDomain.RecordCount calls Insert with the current date as a short-date string.
 */
using draribex.Public.PFW;
using draribex.Public.ClientDB;

namespace draribex.FreeDomains
{
	public class DomainCountsSQLCommand : ClassSQLCommand
	{
		/// <summary>
		/// DomainCountsSQLCommand 的构造函数
		/// </summary>
		public DomainCountsSQLCommand()
		{
			tableName = "draribex_FreeDomain_DomainCount"; //域名日访问统计表
		}



		/// <summary>
		/// 记录总访问量
		/// </summary>
		/// <param name="nFreeDomainKey">域名标识</param>
		/// <param name="nCountDate">统计日期</param>
		public void Insert(int nFreeDomainKey, string nCountDate)
		{
			//查找记录
			ReaderControlParameter theReaderControlParameter = new ReaderControlParameter();
			theReaderControlParameter.DBAgent = DBAgent;
			theReaderControlParameter.SQLText = "select FreeDomainKey from " + tableName
				+ " where CountDate=@CountDate and FreeDomainKey=@FreeDomainKey";
			theReaderControlParameter.initCommand();
			theReaderControlParameter.addParameter(nCountDate, "@CountDate");
			theReaderControlParameter.addParameter(nFreeDomainKey, "@FreeDomainKey");
			// The lookup only tests whether a matching row exists, and FreeDomainKey is selected
			// just to have a column to read.
			theReaderControlParameter.loadReader();

			//如果查找不到记录
			if (theReaderControlParameter.isReaderEmpty())
			{
				//增加新记录
				theReaderControlParameter.closeReader();
				// In both branches the reader is closed before the write runs, so it is not left
				// open while the command runs on the same DBAgent.
				CommandParameterControl theCommandParameterControl = new CommandParameterControl(); //执行器
				theCommandParameterControl.DBAgent = DBAgent; //数据库代理
				theCommandParameterControl.SQLText = "insert into " + tableName
					+ " (FreeDomainKey,CountDate,Counts) values (@FreeDomainKey,@CountDate,@Counts)";
				theCommandParameterControl.initCommand();
				theCommandParameterControl.addParameter(nFreeDomainKey, "@FreeDomainKey");
				theCommandParameterControl.addParameter(nCountDate, "@CountDate");
				// A new day starts at 1 for this visit; for example, the third visit on one day
				// leaves Counts at 3 after two updates.
				theCommandParameterControl.addParameter(1, "@Counts");
				theCommandParameterControl.ExecuteNonQuery(); //执行
				theCommandParameterControl.Close(); //关闭
			}
			//如果查找到记录
			else
			{
				theReaderControlParameter.closeReader();
				//修改相应记录
				CommandParameterControl theCommandParameterControl = new CommandParameterControl(); //执行器
				theCommandParameterControl.DBAgent = DBAgent; //数据库代理
				// The increment happens in SQL, so the current count is never read back and
				// rewritten from here.
				theCommandParameterControl.SQLText = "update " + tableName
					+ " set Counts=Counts+1 where FreeDomainKey=@FreeDomainKey and CountDate=@CountDate";
				theCommandParameterControl.initCommand();
				theCommandParameterControl.addParameter(nFreeDomainKey, "@FreeDomainKey");
				theCommandParameterControl.addParameter(nCountDate, "@CountDate");
				theCommandParameterControl.ExecuteNonQuery(); //执行
				theCommandParameterControl.Close(); //关闭
			}
		}

	}
}
