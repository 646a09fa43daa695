/*
 * Wraps a group monitor as a schedulable monitor command. runCommand runs the group's monitor and
 * keeps IsRuning true only while it runs. updateCommand passes a state text to the group. Both log
 * any exception instead of passing it to the caller.
 */
using System;



using draribex.InternetMonitor.Control;
using draribex.InternetMonitor.MonitorGroupObject;


using draribex.Public.PFW;
using draribex.Public.ClientDB;
using draribex.Public.Log;
using draribex.InternetMonitor.ServerCommand;

using draribex.InternetMonitor.MonitorEntityORM;
using draribex.InternetMonitor.MonitorEntityResults;

using draribex.InternetMonitor.Monitors;
using draribex.Public;



using draribex.InternetMonitor.ALertEntity;
using System.Net.Mail;
using draribex.Public.Emails;

using draribex.InternetMonitor.MonitorCommands;

namespace draribex.InternetMonitor.MonitorCommands 
{
    public class MonitorGroupCommand :MonitorCommand
    {

        //一个群组可对应多个监视对象
        private GroupMonitor theGroupMonitor;
        public GroupMonitor GroupMonitor
        {
            get
            {
                return this.theGroupMonitor;
            }
        }

        /// <summary>
        /// The group is fixed at construction and only exposed for reading afterward.
        /// </summary>
        public MonitorGroupCommand(GroupMonitor nGroupMonitor)
        {
            theGroupMonitor = nGroupMonitor;
        }


        public override void updateCommand(string ntype)
        {
            try
            {
                // Any exception is logged and swallowed, so a failed update leaves the caller
                // unaware.
                theGroupMonitor.updateState = ntype;
            }
            catch (Exception ex)
            {
                AlertLog.setError(ex, "");   //记录错误日志
            }
        }
       


        public override void runCommand()
        {
            // IsRuning is set before the run and cleared in finally, so it returns to false even
            // when runMonitor throws.
            IsRuning = true;

            try
            {
                theGroupMonitor.runMonitor();
            }
            catch (Exception ex)
            {
                AlertLog.setError(ex, "");   //记录错误日志
            }
            finally
            {
                IsRuning = false;
            }
        }

    }





}
