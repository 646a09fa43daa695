/*
 * Starts and controls the monitoring service. run connects to the database and, only if the
 * connection succeeds, starts the system-log, SQL, mail and config-update workers. It then builds
 * one MonitorCommandInvoker per configured group type, with a command for each monitor group on
 * this server line, and starts that type's MonitorThreads sharing the invoker. Last, it starts the
 * monitor-group and alert-group update workers, all sharing the one DB agent. pause and rePlay
 * flip Pause flags, ExecuteAllBreak drains buffers, NotRun clears isrun flags, and stop drains,
 * halts and then releases every reference.
 */
using System;
using draribex.InternetMonitor.AlertContexts;
using System.Collections;
using System.Threading;
using draribex.Public.Config;
using draribex.InternetMonitor.Control;
using draribex.InternetMonitor.MonitorGroupObject;
using draribex.InternetMonitor.Monitors;

using draribex.InternetMonitor.Config;
using draribex.InternetMonitor.Emails;
using draribex.InternetMonitor.Threads;
using draribex.InternetMonitor.MonitorObjectUpdate;
using draribex.InternetMonitor.Lines;
using draribex.InternetMonitor.MonitorCommands;
using draribex.Public.Log;
namespace draribex.InternetMonitor.Control
{
	public class Main
	{
		private ConnectionDB theConnectionDB = new ConnectionDB();
		/// <summary>
		/// Its initial instance is replaced by getDBAgent(true) in run.
		/// </summary>
		private draribex.Public.ClientDB.DBAgent theDBAgent = new draribex.Public.ClientDB.DBAgent();
		
		private SystemConfig theSystemConfig;
		
		private Thread ThreadMonitorSQLUpdate;
		private Thread ThreadSendMail;
		private Thread ThreadSaveSysLog;
		private Thread ThreadAlertGropuUpdate;
		private Thread ThreadUpdateConfig;
		private Thread ThreadMonitorGroupUpdate;
		
		private draribex.InternetMonitor.Threads.MonitorSQLUpdateThread theMonitorSQLUpdateThread;
		private draribex.InternetMonitor.Threads.SendMailThread theSendMailThread;
		private draribex.InternetMonitor.Threads.SysLogSaveThread theSysLogSaveThread;
		private draribex.InternetMonitor.Threads.AlertGropuUpdateThread theAlertGropuUpdateThread;
		private draribex.InternetMonitor.Threads.UpdateConfigThread theUpdateConfigThread;
		private draribex.InternetMonitor.Threads.MonitorGroupUpdateThread theMonitorGroupUpdateThread;
		
		/// <summary>
		/// Holds the Thread objects of monitor threads only; the six service threads have their own
		/// fields.
		/// </summary>
		private ArrayList AllThreads=new ArrayList();
		/// <summary>
		/// MonitorThread workers, matching AllThreads entry for entry; used by pause, rePlay,
		/// ExecuteAllBreak and NotRun.
		/// </summary>
		private ArrayList AllMonitorThreads = new ArrayList();
		
		private MonitorCommandInvokerList theMonitorCommandInvokerList = new MonitorCommandInvokerList();

		public void run()
		{
			AlertLog.setWarn(null, "开始运行");
			// Set before SystemConfig is created and queried.
			draribex.Public.Config.ServerMapPath.ConfigFilePath = @"\Config";
			//加载系统变量
			theSystemConfig = new SystemConfig();
			
			
			theDBAgent = theConnectionDB.getDBAgent(true);
			// The connection check happens only after the configured wait from
			// getDBAgentActiveSleep.
			System.Threading.Thread.Sleep(theSystemConfig.getDBAgentActiveSleep());
			Boolean isexit=!theDBAgent.IsConnect();
			
			// When the database is unreachable no thread is started, so every worker field stays
			// null and pause, rePlay, ExecuteAllBreak, NotRun and stop skip them.
			if (!isexit)
			{
				// The server line key is set before anything below reads getServerLineKey.
				MonitorServerLine.setServerLineKey(theSystemConfig.getline());
				
				//清理告警模块
				AlertGroupSubject.ClearAll();
				
				//清理监控组
				theMonitorCommandInvokerList.ClearAll();
				theMonitorCommandInvokerList.DBAgent = theDBAgent;

				//添加系统日志线程
				AlertLog.setWarn(null, "添加系统日志保存发送线程");

				theSysLogSaveThread = new draribex.InternetMonitor.Threads.SysLogSaveThread();
				theSysLogSaveThread.threadsleep= theSystemConfig.getSaveSysLog();
				theSysLogSaveThread.DBAgent = theDBAgent;
				
				// The retry count is set and the queue cleared before the saving thread starts.
				SysLogControl.TryTimes = theSystemConfig.getSysLogTryTimes();
				SysLogControl.Clear();
				
				ThreadSaveSysLog = new Thread(new ThreadStart(theSysLogSaveThread.run));
				ThreadSaveSysLog.Start();

				//启动MonitorSQLUpdate
				AlertLog.setWarn(null, "添加SQL执行线程");

				theMonitorSQLUpdateThread = new draribex.InternetMonitor.Threads.MonitorSQLUpdateThread();
				theMonitorSQLUpdateThread.DBAgent = theDBAgent;
				theMonitorSQLUpdateThread.threadsleep = theSystemConfig.getMonitorSQLUpdateThreadSleep();
				// Same order for the SQL queue: retry count and clear come before its thread
				// starts. Monitor classes queue their insert statements here through
				// MonitorSQLUpdate.add.
				MonitorSQLUpdate.TryTimes = theSystemConfig.getMonitorSQLUpdateTryTimes();
				MonitorSQLUpdate.Clear();
				
				ThreadMonitorSQLUpdate = new Thread(new ThreadStart(theMonitorSQLUpdateThread.run));
				ThreadMonitorSQLUpdate.Start();


				//启动发邮件线程
				AlertLog.setWarn(null, "添加告警邮件发送线程");

				theSendMailThread = new draribex.InternetMonitor.Threads.SendMailThread();
				theSendMailThread.threadsleep= theSystemConfig.getSendMailSleep();
				theSendMailThread.DBAgent = theDBAgent;
				ThreadSendMail = new Thread(new ThreadStart(theSendMailThread.run));
				ThreadSendMail.Start();
				
				
				//启动配置更新线程
				AlertLog.setWarn(null, "添加配置更新线程");

				theUpdateConfigThread = new draribex.InternetMonitor.Threads.UpdateConfigThread();
				theUpdateConfigThread.threadsleep = theSystemConfig.getUpdateConfigSleep();

				//清理发送邮件模块
				SendMailObserver.Clear();

				ThreadUpdateConfig = new Thread(new ThreadStart(theUpdateConfigThread.run));
				ThreadUpdateConfig.Start();

				
				string grouptype = theSystemConfig.getgrouptype();
				AlertLog.setWarn(null, "服务运行的组类型："+grouptype);
				
				// Builds the group type filter. "all" is passed on unchanged; otherwise the
				// comma-separated setting becomes a quoted list with single quotes doubled, e.g.
				// "a,b" gives 'a','b' and "o'k" gives 'o''k'. Items are not trimmed, so "a, b"
				// gives 'a',' b', and an empty setting gives ''.
				string grouptypekeys="";
				if (grouptype == "all")
				{
					grouptypekeys = "all";
				}
				else
				{
					string[] arrgrouptype = grouptype.Split(Convert.ToChar(","));
					if (arrgrouptype.Length >= 1)
					{

						for (int i = 0; i <= arrgrouptype.Length - 1; i++)
						{
							
							//多热备
							grouptypekeys = grouptypekeys + "'" + arrgrouptype[i].Replace("'", "''") + "'";
							// Adds a comma after every item except the last.
							if (arrgrouptype.Length-1 > i || i != arrgrouptype.Length-1)
								grouptypekeys += ",";

						}
					}
				}
				

				
				
				
				
				//还原管理组为激活状态
				MonitorGroupSQLCommand aMonitorGroupSQLCommand = new MonitorGroupSQLCommand();
				// These three resets for the chosen group types and server line run before the
				// group-update and alert-group-update workers start. Each command is closed right
				// after use.
				aMonitorGroupSQLCommand.DBAgent = theDBAgent;
				aMonitorGroupSQLCommand.RestoreGroupTypeActive(grouptypekeys);
				aMonitorGroupSQLCommand.close();
				aMonitorGroupSQLCommand = null;


				//清理监控更新列表
				MonitorGroupUpdateSQLCommand aMonitorGroupUpdateSQLCommand = new MonitorGroupUpdateSQLCommand();
				aMonitorGroupUpdateSQLCommand.DBAgent = theDBAgent;
				//更新组
				aMonitorGroupUpdateSQLCommand.delAllInGroupTypeKey(grouptypekeys, MonitorServerLine.getServerLineKey());
				aMonitorGroupUpdateSQLCommand.close();
				aMonitorGroupUpdateSQLCommand = null;

				//清理当前告警组虚拟表
				AlertGroupUpdateSQLCommand aAlertGroupUpdateSQLCommand = new AlertGroupUpdateSQLCommand();
				aAlertGroupUpdateSQLCommand.DBAgent = theDBAgent;
				aAlertGroupUpdateSQLCommand.delAllGroupTypeKey(grouptypekeys, MonitorServerLine.getServerLineKey());
				aAlertGroupUpdateSQLCommand.close();
				aAlertGroupUpdateSQLCommand = null;

				//初始化监控类型组
				MonitorGroup theMonitorGroup = new MonitorGroup();
				theMonitorGroup.DBAgent = theDBAgent;
				int  icount = 0;

				GroupType theGroupType = new GroupType();
				theGroupType.DBAgent = theDBAgent;
				
				
				// "all" loads every group type; otherwise only the keys in the quoted list are
				// loaded.
				if (grouptypekeys == "all")
				{
					theGroupType.loadAll();
				}
				else
				{
				theGroupType.loadInGrouyTypeKey(grouptypekeys);
				}

				if (!theGroupType.isEmpty())
				{
					for (int i = 0; i <= theGroupType.count()-1; i++)
					{
						// One invoker per group type, carrying that type's sleep interval and key.
						MonitorCommandInvoker theMonitorCommandInvoker = new MonitorCommandInvoker();
						theMonitorCommandInvoker.threadsleep = theGroupType.Unit.threadsleep;
						theMonitorCommandInvoker.grouyTypeKey = theGroupType.Unit.grouyTypeKey;


							icount = 0;

							
							AlertLog.setWarn(null, "添加运行组类型：" + theGroupType.Unit.grouyTypeKey);


							//初始化监控组
							theMonitorGroup = theGroupType.Unit.getMonitorGroupServerLine(MonitorServerLine.getServerLineKey());
							if (!theMonitorGroup.isEmpty())
							{
								for (int ii = 0; ii <= theMonitorGroup.count() - 1; ii++)
								{

									AlertLog.setWarn(null, "添加运行监控组：MonitorGroupKey=" + theMonitorGroup.Unit.GetRunLog());

									GroupMonitor theGroupMonitor = theMonitorGroup.Unit.GroupMonitor;
									// Each group monitor takes its type's sleep interval, and its
									// command is keyed by the monitor group key as a string.
									theGroupMonitor.threadSleep = theMonitorCommandInvoker.threadsleep;
									MonitorGroupCommand theMonitorGroupCommand = new MonitorGroupCommand(theGroupMonitor);
									theMonitorCommandInvoker.addMonitorCommand(theGroupMonitor.getMobitorGroupKey().ToString(), theMonitorGroupCommand);
									//列出总共需要执行的监控项数量
									icount = icount + theMonitorGroup.Unit.MonitorObject.count();

									

									theMonitorGroup.nextRecord();
								}
								theMonitorGroup.close();
								theMonitorGroup =null;
							}

						// Registered under grouyTypeKey. registerObserver ignores a key already
						// present, so a repeated key keeps the first invoker while threads still
						// start for this one.
						theMonitorCommandInvokerList.registerObserver(theMonitorCommandInvoker);

						
						// everyThreadMonitorCount threads share this one invoker and are named key
						// plus index, e.g. key "web" with count 3 gives web0, web1, web2. A count
						// of zero starts no threads for the type.
						int allthreadcount = theGroupType.Unit.everyThreadMonitorCount;

						MonitorThread[] theMonitorThread = new MonitorThread[allthreadcount];
						Thread[] allMonitorThread = new Thread[allthreadcount];
						for (int iii = 0; iii <= allthreadcount - 1; iii++)
						{
							AlertLog.setWarn(null, "添加线程：" + theGroupType.Unit.grouyTypeKey + iii.ToString());
							theMonitorThread[iii] = new MonitorThread(theMonitorCommandInvoker, theGroupType.Unit.grouyTypeKey + iii.ToString());
							theMonitorThread[iii].threadsleep = theGroupType.Unit.threadsleep;
							allMonitorThread[iii] = new Thread(new ThreadStart(theMonitorThread[iii].run));
							allMonitorThread[iii].Start();
							// The Thread and its worker are added at the same position in their
							// two lists.
							AllThreads.Add(allMonitorThread[iii]);

							AllMonitorThreads.Add(theMonitorThread[iii]);
						}

						theGroupType.nextRecord();
					}

				}
				else
				{
					AlertLog.setWarn(null, "监控组类型为空，没添加任何线程。");
				}
				theGroupType.close();
				theGroupType = null;

				//启动监控组更新线程
				AlertLog.setWarn(null, "添加监控组更新线程");

				theMonitorGroupUpdateThread = new draribex.InternetMonitor.Threads.MonitorGroupUpdateThread();
				theMonitorGroupUpdateThread.threadsleep = theSystemConfig.getMonitorGroupUpdateSleep();
				theMonitorGroupUpdateThread.DBAgent = theDBAgent;
				// The group-update worker gets the same list in which every invoker above was
				// registered.
				theMonitorGroupUpdateThread.MonitorCommandInvokerList = theMonitorCommandInvokerList;
				ThreadMonitorGroupUpdate = new Thread(new ThreadStart(theMonitorGroupUpdateThread.run));
				ThreadMonitorGroupUpdate.Start();

				//启动告警组更新线程
				AlertLog.setWarn(null, "添加告警组更新线程");

				theAlertGropuUpdateThread = new draribex.InternetMonitor.Threads.AlertGropuUpdateThread();
				theAlertGropuUpdateThread.threadsleep = theSystemConfig.getAlertGroupUpdateSleep();
				theAlertGropuUpdateThread.DBAgent = theDBAgent;
				// Receives the same quoted key list, or "all".
				theAlertGropuUpdateThread.GroupType = grouptypekeys;
				ThreadAlertGropuUpdate = new Thread(new ThreadStart(theAlertGropuUpdateThread.run));
				ThreadAlertGropuUpdate.Start();
			}
			else
			{
				AlertLog.setError(null, "连接不到数据库：" + theDBAgent.error);
			}
		}
		
		
		
		
		/// <summary>
		/// 暂停
		/// 暂停所有监控线程的缓存和更新进程，但Sql线程中还存在执行的命令，系统日志无关停止
		/// </summary>
		public void pause()
		{

			// Monitor threads are paused first, before the update, mail, log and SQL workers.
			if (AllMonitorThreads.Count >= 1)
			{
				AlertLog.setWarn(null, "暂停线程 总数："+AllMonitorThreads.Count);
				for (int i = 0; i <= AllMonitorThreads.Count - 1; i++)
				{
					MonitorThread theMonitorThread = (MonitorThread)AllMonitorThreads[i];
					if (!theMonitorThread.Pause)
					{
						theMonitorThread.Pause = true;
					}
				}
			}

			// theAlertGropuUpdateThread is the last worker assigned in run, so a non-null value
			// means all six service workers exist.
			if (theAlertGropuUpdateThread == null) return;
			theMonitorGroupUpdateThread.Pause = true;
			theAlertGropuUpdateThread.Pause = true;
			theUpdateConfigThread.Pause = true;
			theSendMailThread.Pause = true;
			theSysLogSaveThread.Pause = true;
			theMonitorSQLUpdateThread.Pause = true;
		
		}

		
		
		/// <summary>
		/// 重新运行
		/// </summary>
		public void rePlay()
		{
			if (AllMonitorThreads.Count >= 1)
			{
				AlertLog.setWarn(null, "重新运行线程 总数："+AllMonitorThreads.Count);
				for (int i = 0; i <= AllMonitorThreads.Count - 1; i++)
				{
					MonitorThread theMonitorThread = (MonitorThread)AllMonitorThreads[i];
					if (theMonitorThread.Pause)
					{
						theMonitorThread.Pause = false;
					}
				}
			}
			// Same guard as in pause.
			if (theAlertGropuUpdateThread == null) return;
			theMonitorSQLUpdateThread.Pause = false;
			theSysLogSaveThread.Pause = false;
			theSendMailThread.Pause = false;

			theMonitorGroupUpdateThread.Pause = false;
			theAlertGropuUpdateThread.Pause = false;
			theUpdateConfigThread.Pause = false;
		}
		
		
		/// <summary>
		/// 完整执行完当前缓冲区的数据后暂停
		/// 监控缓冲-》 插入发送邮件
		///				插入监控实体结果
		///				插入监控日志
		///			监控相关组更新缓冲
		///			发送邮件缓冲
		///			SQL执行缓冲
		///			系统日志缓冲
		/// </summary>
		public void ExecuteAllBreak()
		{
			//监控执行线程缓冲
			if (AllMonitorThreads.Count >= 1)
			{
				AlertLog.setWarn(null, "执行完毕所有现有缓存后暂停 总数：" + AllMonitorThreads.Count);
				for (int i = 0; i <= AllMonitorThreads.Count - 1; i++)
				{
					MonitorThread theMonitorThread = (MonitorThread)AllMonitorThreads[i];
					// Each monitor thread drains with the configured sleep and maximum minutes;
					// the same pair is used for every stage below.
					theMonitorThread.ExecuteAllBreak(theSystemConfig.getExecuteAllBreakSleep(), theSystemConfig.getExecuteAllBreakMaxMinuite());
				}
			}

			// Same guard as in pause.
			if (theAlertGropuUpdateThread == null) return;
			//监控相关组更新缓冲
			AlertLog.setWarn(null, "暂停-监控组更新缓存");
			// Update and config workers are drained only after every monitor thread has been asked
			// to drain.
			theMonitorGroupUpdateThread.ExecuteAllBreak(theSystemConfig.getExecuteAllBreakSleep(), theSystemConfig.getExecuteAllBreakMaxMinuite());

			AlertLog.setWarn(null, "暂停-告警组更新缓存");
			theAlertGropuUpdateThread.ExecuteAllBreak(theSystemConfig.getExecuteAllBreakSleep(), theSystemConfig.getExecuteAllBreakMaxMinuite());

			AlertLog.setWarn(null, "暂停-配置更新缓存");
			theUpdateConfigThread.ExecuteAllBreak(theSystemConfig.getExecuteAllBreakSleep(), theSystemConfig.getExecuteAllBreakMaxMinuite());


			
			//发送邮件缓冲
			AlertLog.setWarn(null, "暂停-发邮件缓存");
			theSendMailThread.ExecuteAllBreak(theSystemConfig.getExecuteAllBreakSleep(), theSystemConfig.getExecuteAllBreakMaxMinuite());

			//系统日志缓冲
			AlertLog.setWarn(null, "暂停-系统日志保存缓存");
			theSysLogSaveThread.ExecuteAllBreak(theSystemConfig.getExecuteAllBreakSleep(), theSystemConfig.getExecuteAllBreakMaxMinuite());

			//SQL执行缓冲
			AlertLog.setWarn(null, "暂停-SQL执行缓存");
			// Drained last, after the stages that feed it, such as the monitor inserts queued
			// through MonitorSQLUpdate.add.
			theMonitorSQLUpdateThread.ExecuteAllBreak(theSystemConfig.getExecuteAllBreakSleep(), theSystemConfig.getExecuteAllBreakMaxMinuite());
		}

		/// <summary>
		/// 彻底停止
		/// </summary>
		public void NotRun()
		{
			if (AllMonitorThreads.Count >= 1)
			{
				AlertLog.setWarn(null, "终止运行 总数：" + AllMonitorThreads.Count);
				for (int i = 0; i <= AllMonitorThreads.Count - 1; i++)
				{
					MonitorThread theMonitorThread = (MonitorThread)AllMonitorThreads[i];
					// Clearing isrun is the stop signal; unlike Pause, rePlay does not reset it.
					if (theMonitorThread.isrun)
					{
						theMonitorThread.isrun = false;
					}
				}
			}
			// Same guard as in pause.
			if (theAlertGropuUpdateThread == null) return;
			theMonitorSQLUpdateThread.isrun = false;
			theSysLogSaveThread.isrun = false;
			theSendMailThread.isrun = false;
			theMonitorGroupUpdateThread.isrun = false;
			theAlertGropuUpdateThread.isrun = false;
			theUpdateConfigThread.isrun = false;
		}
		/// <summary>
		/// 停止
		/// </summary>
		public void stop()
		{
			// Drain comes before NotRun, so workers are asked to empty their buffers before their
			// run flags are cleared.
			ExecuteAllBreak();
			NotRun();

			if (AllThreads.Count >= 1)
			{
				AlertLog.setWarn(null, "停止线程 总数：" + AllThreads.Count);
				for (int i = 0; i <= AllThreads.Count - 1; i++)
				{
					Thread theThread = (Thread)AllThreads[i];
					if (theThread.IsAlive)
					{
						theThread = null;
					}
				}
			}

			// The SQL update thread is not aborted and only its reference is cleared, while the
			// five threads below are aborted if still alive.
			if (ThreadMonitorSQLUpdate != null && ThreadMonitorSQLUpdate.IsAlive)
			{
				ThreadMonitorSQLUpdate = null;
			}
			if (ThreadSendMail != null && ThreadSendMail.IsAlive)
			{
				ThreadSendMail.Abort();
				ThreadSendMail = null;
			}
			if (ThreadAlertGropuUpdate != null && ThreadAlertGropuUpdate.IsAlive)
			{
				ThreadAlertGropuUpdate.Abort();
				ThreadAlertGropuUpdate = null;
			}
			if (ThreadUpdateConfig != null && ThreadUpdateConfig.IsAlive)
			{
				ThreadUpdateConfig.Abort();
				ThreadUpdateConfig = null;
			}
			if (ThreadMonitorGroupUpdate != null && ThreadMonitorGroupUpdate.IsAlive)
			{
				ThreadMonitorGroupUpdate.Abort();
				ThreadMonitorGroupUpdate = null;
			}

			if (ThreadSaveSysLog != null && ThreadSaveSysLog.IsAlive)
			{
				ThreadSaveSysLog.Abort();
				ThreadSaveSysLog = null;
			}



			theSystemConfig = null;

			theMonitorSQLUpdateThread = null;
			theSendMailThread = null;
			theAlertGropuUpdateThread = null;
			theUpdateConfigThread = null;
			theMonitorGroupUpdateThread = null;
			theSysLogSaveThread = null;

			
			AllThreads.Clear();
			AllThreads=null;

			AllMonitorThreads.Clear();
			AllMonitorThreads=null;

			// Registered invokers are cleared before the list itself is released.
			theMonitorCommandInvokerList.ClearAll();

			theMonitorCommandInvokerList = null;

			// Closed last, after every worker has been signalled to stop.
			theDBAgent.close();
			theDBAgent = null;
		}
	}
}
