/*
 * Manages monitor groups. MonitorGroupSQLCommand writes directly with parameterized commands: it
 * creates a group with its server-line links and, for a user without one, a default email account;
 * it also reactivates groups by group type. MonitorGroup is the record-set wrapper that loads
 * groups by type, server line, key or user, saves the update marker and deletes a group after its
 * dependent records. Both work through the DBAgent assigned to them before use.
 */
namespace draribex.InternetMonitor.MonitorGroupObject;

using System;
using draribex.Public.PFW;
using System.Data.SqlClient;
using draribex.Public.ClientDB;
using draribex.Public.Emails;
using draribex.UserActor;
using draribex.InternetMonitor.Lines;



    public class MonitorGroupSQLCommand : ClassSQLCommand
    {

        public MonitorGroupSQLCommand()
        {
            this.tableName = "draribex_InternetMonitor_MonitorGroup";
        }

        //---插入监控组
        public int insertMonitorGroup(string nGroupName, int nUserID, string nGroupTypeKey, bool nisrun, string nServer, string nDefaultServerLine)
        {


            // Draws the new key from the "MonitorGroupKey" sequence, then inserts the group with
            // activeType false, updateStat "add" and the current time. The key must exist before
            // the link rows below can reference it.
            CommandParameterControl ndbcommand = new CommandParameterControl();
            ndbcommand.DBAgent = this.DBAgent;

            SequenceNO ndbSequen = SequenceNO.getInstance(this.DBAgent);
            int nMonitorGroupKey = Convert.ToInt32(ndbSequen.getSequenceNO("MonitorGroupKey"));

            ndbcommand.SQLText = " insert into " + this.tableName + " (MonitorGroupKey,GroupName,UserID,GroupTypeKey,isrun,creatDate,activeType,updateStat,server) values (@MonitorGroupKey,@GroupName,@UserID,@GroupTypeKey,@isrun,@creatDate,@activeType,@updateStat,@server)";
            ndbcommand.initCommand();
            ndbcommand.addParameter(nMonitorGroupKey, "@MonitorGroupKey");
            ndbcommand.addParameter(nGroupName, "@GroupName");
            ndbcommand.addParameter(nUserID, "@UserID");
            ndbcommand.addParameter(nGroupTypeKey, "@GroupTypeKey");
            ndbcommand.addParameter(nisrun, "@isrun");
            ndbcommand.addParameter(nServer, "@server");
            ndbcommand.addParameter(DateTime.Now, "@creatDate");
            ndbcommand.addParameter(false, "@activeType");
            ndbcommand.addParameter("add", "@updateStat");

            ndbcommand.ExecuteNonQuery();
            ndbcommand.Close();
            ndbcommand = null;


            // Each comma-separated entry becomes one MonitorGroupServerLine row, saved on its own:
            // "a,b" gives two rows. The split keeps empty entries, so an empty string still yields
            // one row with an empty key, and "a,,b" yields three rows.
            string[] ntempServers = nDefaultServerLine.Split(Convert.ToChar(","));
            for (int i = 0; i <= ntempServers.Length - 1; i++)
            {
                MonitorGroupServerLine nMonitorGroupServerLine = new MonitorGroupServerLine();
                nMonitorGroupServerLine.DBAgent = this.DBAgent;
                nMonitorGroupServerLine.loadNull();
                nMonitorGroupServerLine.beginAdd();
                nMonitorGroupServerLine.Unit.MonitorGroupKey = nMonitorGroupKey;
                nMonitorGroupServerLine.Unit.ServerLineKey = ntempServers[i];
                nMonitorGroupServerLine.Unit.insert();
                nMonitorGroupServerLine.endAdd();
                nMonitorGroupServerLine.save();
            }


            // Runs last, after the group and its links are stored; it adds an account only when
            // the user has none.
            this.InsertDefaultEmailAcount(nUserID);
            return nMonitorGroupKey;
        }
        //---监控组类型恢复信息
        public void RestoreGroupTypeActive(string nGrouyTypeKey)
        {


            CommandParameterControl ndbcommand = new CommandParameterControl();
            ndbcommand.DBAgent = this.DBAgent;

            // A null key list is treated as empty text. Each comma-separated entry gets its own
            // parameter name, so "A,B" produces "@GroupTypeKey0,@GroupTypeKey1" in the IN list.
            string[] nKeys = (nGrouyTypeKey ?? "").Split(',');
            string nKeyParameters = "";
            for (int i = 0; i <= nKeys.Length - 1; i++)
            {
                if (i > 0)
                {
                    nKeyParameters += ",";
                }
                nKeyParameters += "@GroupTypeKey" + i;
            }

            // "all" stands for every group type, as Main and the update queues take it.
            ndbcommand.SQLText = " update " + this.tableName + " set activeType=@activeType ,updateStat=''" + (nGrouyTypeKey == "all" ? "" : " where GroupTypeKey in (" + nKeyParameters + ")");
            ndbcommand.initCommand();
            ndbcommand.addParameter(true, "@activeType");
            for (int i = 0; i <= nKeys.Length - 1; i++)
            {
                // Trims spaces first and single quotes second, so an entry like " 'B'" binds as B.
                ndbcommand.addParameter(nKeys[i].Trim().Trim('\''), "@GroupTypeKey" + i);
            }
            ndbcommand.ExecuteNonQuery();
            ndbcommand.Close();
            ndbcommand = null;


        }
        //---------------如果新用户则插入用户邮件账户
        public void InsertDefaultEmailAcount(int nUserID)
        {

            // Looks up the user's email account; only when none exists does it create one holding
            // the email address from the user's record. An existing account is left unchanged.
            EmailAcount nEmailAcount = new EmailAcount();
            nEmailAcount.DBAgent = this.DBAgent;
            nEmailAcount.LoadUserID(nUserID);
            if (nEmailAcount.isEmpty())
            {

                User nUser = new User();
                nUser.DBAgent = this.DBAgent;

                nUser.LoadUserID(nUserID);

                nEmailAcount.beginAdd();
                nEmailAcount.Unit.EmailAccount = nUser.Unit.UserEmail;
                nEmailAcount.Unit.UserID = nUserID;
                nEmailAcount.Unit.insert();
                nEmailAcount.endAdd();
                nEmailAcount.save();
                nUser.close();
            }
            nEmailAcount.close();


        }

    }

    public class MonitorGroup : FullControl
    {
        public MonitorGroup()
        {

            this.PKey = "MonitorGroupKey";
            this.TableName = "draribex_InternetMonitor_MonitorGroup";


            this.singleData = newObject();
            this.haveCacheObject = false;


        }
        public void loadGrouyTypeKey(string nGrouyTypeKey)
        {
            this.close();
            this.SQLText = "select * from  " + this.TableName + "   where GroupTypeKey=@GroupTypeKey";
            this.initCommand();
            this.addParameter(nGrouyTypeKey, "@GroupTypeKey");
            this.refresh();

        }
        public void loadGrouyTypeKeyServerLineKey(string nGrouyTypeKey, string nServerLineKey)
        {
            this.close();
            // Keeps groups of the given type that have at least one link row for the given server
            // line key.
            this.SQLText = "select * from  " + this.TableName + "   where GroupTypeKey=@GroupTypeKey  and MonitorGroupKey in  (SELECT MonitorGroupKey  FROM draribex_InternetMonitor_MonitorGroupServerLine  WHERE ServerLineKey =@ServerLineKey )";
            this.initCommand();
            this.addParameter(nGrouyTypeKey, "@GroupTypeKey");
            this.addParameter(nServerLineKey, "@ServerLineKey");

            this.refresh();

        }

        public void loadMonitorGroupKey(int nMonitorGroupKey)
        {
            this.close();
            this.SQLText = "select * from  " + this.TableName + "   where MonitorGroupKey=@MonitorGroupKey";
            this.initCommand();
            this.addParameter(nMonitorGroupKey, "@MonitorGroupKey");
            this.refresh();

        }
        /// <summary>
        /// Matches key and owner together, so a group owned by another user loads as an empty
        /// result.
        /// </summary>
        public void loadMonitorGroupKeyUserID(int nUserID, int nMonitorGroupKey)
        {
            this.close();
            this.SQLText = "select * from  " + this.TableName + "   where MonitorGroupKey=@MonitorGroupKey and UserID=@UserID ";
            this.initCommand();
            this.addParameter(nMonitorGroupKey, "@MonitorGroupKey");
            this.addParameter(nUserID, "@UserID");
            this.refresh();
        }
        public void loadUserID(int nUserID)
        {
            this.close();
            this.SQLText = "select * from  " + this.TableName + "   where UserID=@UserID order by GroupName";
            this.initCommand();
            this.addParameter(nUserID, "@UserID");
            this.refresh();

        }
        public void LoadAllMonitorGroup()
        {
            this.close();
            this.SQLText = "select * from  " + this.TableName + "  order by creatDate desc";
            this.initCommand();
            this.refresh();

        }
        /// <summary>
        /// Acts on the current record: Unit.UpdateUpdateStat, then Unit.update, then save, in that
        /// order.
        /// </summary>
        public void SetUpdateStat()
        {
            this.Unit.UpdateUpdateStat();
            this.Unit.update();

            this.save();

        }
        /// <summary>
        /// Deletes the current record in dependency order. First go the group's monitor objects,
        /// then UpdateDelStat and ActiveStat run on the unit. Next its server-line links are
        /// removed and saved, and the group row itself is removed and saved last, while Unit still
        /// points at it.
        /// </summary>
        public void DelMonitorGroup()
        {
            this.Unit.MonitorObject.DelAllMonitorObject();
            this.Unit.UpdateDelStat();
            this.Unit.ActiveStat();
            this.Unit.MonitorGroupServerLine.removeRecord();
            this.Unit.MonitorGroupServerLine.save();

            this.removeRecord();
            this.save();

        }
        public MonitorGroupUnit Unit
        {
            get
            {
                return (MonitorGroupUnit)(this.singleData);
            }

        }
        protected override UnitClass newObject()
        {
            return new MonitorGroupUnit();
        }

    }
