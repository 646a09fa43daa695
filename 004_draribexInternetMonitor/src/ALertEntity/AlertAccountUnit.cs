/*
 * Maps one alert-account row, which ties a MonitorAlertKey to a sender type and an AlertKey, onto
 * typed fields and back. The UnitClass load, insert and update hooks copy each column only when
 * isCanLoad or isCanEdit allows it. Besides the row data, the unit builds three related objects on
 * first access: the sender's account entity, the AlertSender for the sender type and the
 * AlertTemplate for this account key. Each one takes the unit's DBAgent at that moment and is then
 * cached, so DBAgent and the key fields must be set before any of these getters is first read.
 */
using System;
using draribex.Public.PFW;
using System.Data;


namespace draribex.InternetMonitor.ALertEntity
{
    public class AlertAccountUnit : UnitClass
    {
        private int theAlertAccountKey = 0;
        public int AlertAccountKey {
            get { return theAlertAccountKey; }
            set { theAlertAccountKey = value; }
        }
        private int theMonitorAlertKey = 0;
        public int MonitorAlertKey {
            get { return theMonitorAlertKey; }
            set { theMonitorAlertKey = value; }
        }
        private string theAlertSenderType = "";
        public string AlertSenderType {
            // Trimmed on both set and get, so the "email" case below never sees surrounding
            // spaces; load also trims the column value.
            get { return theAlertSenderType.Trim(); }
            set { theAlertSenderType = value.Trim(); }
        }
        private int theAlertKey = 0;
        public int AlertKey {
            get { return theAlertKey; }
            set { theAlertKey = value; }
        }
       private  bool theisActive = true;
        public bool isActive {
            get { return theisActive; }
            set { theisActive = value; }
        }
        /// <summary>
        /// Read-only Chinese display label worked out from isActive each time; it has no setter and
        /// stores nothing.
        /// </summary>
        public string isActiveMessage {
            get {
                if (theisActive)
                {
                    return "有效";
                }
                else {
                    return "暂停";
                }
            }
        }
        private bool theisSendEveryReSuccess = true;
        public bool isSendEveryReSuccess {
            get { return theisSendEveryReSuccess; }
            set { theisSendEveryReSuccess = value; }
        }
        /// <summary>
        /// Same pattern as isActiveMessage, giving a yes/no display label for isSendEveryReSuccess.
        /// </summary>
        public string isSendEveryReSuccessMessage {
            get {
                if (theisSendEveryReSuccess)
                {
                    return "是";
                }
                else {
                    return "否";
                }
            }
        }
        private bool theisSendReSuccess = true;
        public bool isSendReSuccess {
            get { return theisSendReSuccess; }
            set { theisSendReSuccess = value; }
        }
        public string isSendReSuccessMessage {
            get
            {
                if (theisSendReSuccess)
                {
                    return "是";
                }
                else
                {
                    return "否";
                }
            }
        }
        /// <summary>
        /// Backed by the database column spelled Continuerrrorcount in load, insert and update; the
        /// property and column names differ, so a rename must change both sides separately.
        /// </summary>
        private int thecontinueErrorCount=0;
        public int continueErrorCount {
            get { return thecontinueErrorCount; }
            set { thecontinueErrorCount = value; }
        }
        /// <summary>
        /// Defaults to the moment the object is constructed; load overwrites it when the row has
        /// the column, and insert writes this value for a new row.
        /// </summary>
        private DateTime theCreatDate = DateTime.Now;
        public DateTime CreatDate {
            get { return theCreatDate; }
            set { theCreatDate = value; }
        }
        private FullControl theAlertEntity;
        public FullControl AlertEntity {
            // Built once and then cached. Only the "email" sender type produces an object: an
            // EmailAcount loaded by AlertKey. For any other type the field stays null, the switch
            // runs again on each read, and null is returned.
            get {
                if (theAlertEntity == null)
                {
                    switch (AlertSenderType)
                    {

                        case "email":
                            theAlertEntity = new draribex.Public.Emails.EmailAcount();
                            // DBAgent is copied before loadEmailAcountKey runs so the load has a
                            // database agent; a DBAgent set on this unit later does not reach the
                            // cached entity.
                            theAlertEntity.DBAgent = DBAgent;
                            ((draribex.Public.Emails.EmailAcount)theAlertEntity).loadEmailAcountKey(AlertKey);
                            break;
                    }
                }
                return theAlertEntity;
            }
        }
        public string AlertEntityAcountString {
            get {
                string nstring = "";
                // Yields the email account for the "email" type and an empty string for every
                // other type; it reads through AlertEntity, so the first call triggers that lazy
                // load.
                switch (AlertSenderType)
                {

                    case "email":
                        nstring = ((draribex.Public.Emails.EmailAcount)AlertEntity).Unit.EmailAccount;
                        break;
                }
                return nstring;
            }
        }

        private AlertSender theAlertSender;
        public AlertSender AlertSender {
            get
            {
                // Created lazily and cached, loaded by the trimmed AlertSenderType at first
                // access; changing the sender type afterwards leaves the earlier sender in place.
                if (theAlertSender == null)
                {
                    theAlertSender = new AlertSender();
                    theAlertSender.DBAgent = DBAgent;
                    theAlertSender.LoadAlertSenderTypeKey(AlertSenderType);
                }
                return theAlertSender;
            }

        }


        private AlertTemplate theAlertTemplate;
        public AlertTemplate AlertTemplate {
            get {
                if (theAlertTemplate == null)
                {
                    theAlertTemplate = new AlertTemplate();
                    theAlertTemplate.DBAgent = DBAgent;
                    // Initialised from theAlertAccountKey, so the key must already be loaded or
                    // assigned before the first read of this property.
                    theAlertTemplate.initTemplate(theAlertAccountKey);
                }
                return theAlertTemplate;
            }
        }


        /// <summary>
        /// Builds a one-line key=value summary for log messages from the raw fields; the error
        /// count appears under the label ContinuErrrorCount.
        /// </summary>
        public string GetRunLog()
        {
            return "AlertAccountKey=" + theAlertAccountKey + " AlertSenderType=" + theAlertSenderType + " AlertKey=" + theAlertKey + " isSendEveryReSuccess="
                + theisSendEveryReSuccess + " isSendReSuccess=" + theisSendReSuccess + " ContinuErrrorCount=" + thecontinueErrorCount.ToString();
        }
        /// <summary>
        /// Draws the next number from the "AlertAccountKey" sequence and converts it to int,
        /// replacing whatever key the unit held.
        /// </summary>
        public override void initPriKey()
        {
            SequenceNO no = SequenceNO.getInstance(DBAgent);
            theAlertAccountKey = Convert.ToInt32(no.getSequenceNO("AlertAccountKey"));
        }
        public sealed override void load()
        {
            // Nothing is read unless the base class allows loading the row. Each column is then
            // copied only if isCanLoad allows it, so a column that is skipped keeps the field's
            // default. The direct casts need non-null values of exactly int, bool, string or
            // DateTime.
            if (isRowCanLoad())
            {
                if (isCanLoad("AlertAccountKey"))
                {
                    this.theAlertAccountKey = (int)DataRow["AlertAccountKey"];
                }
                if (isCanLoad("MonitorAlertKey"))
                {
                    this.theMonitorAlertKey = (int)DataRow["MonitorAlertKey"];
                }
                if (isCanLoad("AlertSenderType"))
                {
                    this.theAlertSenderType = ((string)DataRow["AlertSenderType"]).Trim();
                }
                if (isCanLoad("AlertKey"))
                {
                    this.theAlertKey = (int)DataRow["AlertKey"];
                }
                if (isCanLoad("isActive"))
                {
                    this.theisActive = (bool)DataRow["isActive"];
                }
                if (isCanLoad("isSendEveryReSuccess"))
                {
                    this.theisSendEveryReSuccess = (bool)DataRow["isSendEveryReSuccess"];
                }
                if (isCanLoad("isSendReSuccess"))
                {
                    this.theisSendReSuccess = (bool)DataRow["isSendReSuccess"];
                }
                if (isCanLoad("Continuerrrorcount"))
                {
                    this.thecontinueErrorCount = (int)DataRow["Continuerrrorcount"];
                }
                if (isCanLoad("CreatDate"))
                {
                    this.theCreatDate = (DateTime)DataRow["CreatDate"];
                }
                
            }
        }
        public sealed override void insert()
        {
            if (isRowCanInsert())
            {
                // A fresh key is always drawn first, so any AlertAccountKey set by the caller is
                // overwritten before the columns are written.
                initPriKey();
                if (isCanEdit("AlertAccountKey", theAlertAccountKey))
                {
                    DataRow["AlertAccountKey"] = theAlertAccountKey;
                }
                if (isCanEdit("MonitorAlertKey", theMonitorAlertKey))
                {
                    DataRow["MonitorAlertKey"] = theMonitorAlertKey;
                }
                if (isCanEdit("AlertSenderType", theAlertSenderType))
                {
                    DataRow["AlertSenderType"] = theAlertSenderType;
                }
                if (isCanEdit("AlertKey", theAlertKey))
                {
                    DataRow["AlertKey"] = theAlertKey;
                }
                if (isCanEdit("isActive", theisActive))
                {
                    DataRow["isActive"] = theisActive;
                }
                if (isCanEdit("isSendEveryReSuccess", theisSendEveryReSuccess))
                {
                    DataRow["isSendEveryReSuccess"] = theisSendEveryReSuccess;
                }
                if (isCanEdit("isSendReSuccess", theisSendReSuccess))
                {
                    DataRow["isSendReSuccess"] = theisSendReSuccess;
                }
                if (isCanEdit("Continuerrrorcount", thecontinueErrorCount))
                {
                    DataRow["Continuerrrorcount"] = thecontinueErrorCount;
                }
                if (isCanEdit("CreatDate", theCreatDate))
                {
                    DataRow["CreatDate"] = theCreatDate;
                }

            }
        }
        public sealed override void update()
        {
            if (isRowCanUpdate())
            {
                // Only the three flags and the error counter are written between BeginEdit and
                // EndEdit; keys, sender type, AlertKey and CreatDate keep their stored values.
                DataRow.BeginEdit();
               
                if (isCanEdit("isActive", theisActive))
                {
                    DataRow["isActive"] = theisActive;
                }
                if (isCanEdit("isSendEveryReSuccess", theisSendEveryReSuccess))
                {
                    DataRow["isSendEveryReSuccess"] = theisSendEveryReSuccess;
                }
                if (isCanEdit("isSendReSuccess", theisSendReSuccess))
                {
                    DataRow["isSendReSuccess"] = theisSendReSuccess;
                }
                if (isCanEdit("Continuerrrorcount", thecontinueErrorCount))
                {
                    DataRow["Continuerrrorcount"] = thecontinueErrorCount;
                }
                
                DataRow.EndEdit();
            }
        }
    }
}
