/*
 * Loads and edits the e-mail accounts stored per user. Each load method resets the control, writes
 * SQLText with named placeholders, creates the command, adds a value for each placeholder and then
 * calls refresh, in that order. EmailAcountUnit copies the current row's columns into trimmed
 * fields, and on insert draws a new key from SequenceNO before writing the row.
 */
namespace draribex.Public.Emails
{
    using System;
    using draribex.Public.PFW;

    /// <summary>
    /// 用户的邮件帐号
    /// </summary>
    public class EmailAcount : FullControl
    {
        public EmailAcount()
        {
            PKey = "EmailAcountKey";
            TableName = "draribex_EmailAcount";
            singleData = newObject();
            haveCacheObject = false;
        }

        public void loadEmailAcountKey(int nEmailAcountKey)
        {
            close();
            SQLText = "select * from " + TableName + " where EmailAcountKey=@EmailAcountKey";
            initCommand();
            addParameter(nEmailAcountKey, "@EmailAcountKey");
            refresh();
        }

        /// <summary>
        /// 只取属于该用户的帐号
        /// </summary>
        public void loadEmailAcountKey(int nEmailAcountKey, int nUserID)
        {
            close();
            SQLText = "select * from " + TableName + " where EmailAcountKey=@EmailAcountKey and UserID=@UserID";
            initCommand();
            addParameter(nEmailAcountKey, "@EmailAcountKey");
            addParameter(nUserID, "@UserID");
            refresh();
        }

        public void LoadUserID(int nUserID)
        {
            close();
            SQLText = "select * from " + TableName + " where UserID=@UserID order by EmailAcountKey";
            initCommand();
            addParameter(nUserID, "@UserID");
            refresh();
        }

        public void LoadUserIDEmailAccount(int nUserID, string nEmailAccount)
        {
            close();
            SQLText = "select * from " + TableName + " where UserID=@UserID and EmailAccount=@EmailAccount";
            initCommand();
            addParameter(nUserID, "@UserID");
            addParameter(nEmailAccount, "@EmailAccount");
            refresh();
        }

        /// <summary>
        /// 该用户不在nKeys(以逗号分隔的帐号键)中的帐号
        /// </summary>
        public void LoadUserIDNotInEmailAcountKey(int nUserID, string nKeys)
        {
            close();
            // RemoveEmptyEntries drops gaps, so an input of "3, 5,,7" yields three keys and an
            // empty string yields none.
            string[] tKeys = nKeys.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            SQLText = "select * from " + TableName + " where UserID=@UserID";
            // With no keys the not-in clause is left out and all of the user's accounts are
            // returned.
            if (tKeys.Length > 0)
            {
                string tIn = "";
                for (int i = 0; i <= tKeys.Length - 1; i++)
                {
                    // For three keys the clause reads not in
                    // (@EmailAcountKey0,@EmailAcountKey1,@EmailAcountKey2).
                    tIn += (i == 0 ? "" : ",") + "@EmailAcountKey" + i;
                }
                SQLText += " and EmailAcountKey not in (" + tIn + ")";
            }
            SQLText += " order by EmailAcountKey";
            initCommand();
            addParameter(nUserID, "@UserID");
            for (int i = 0; i <= tKeys.Length - 1; i++)
            {
                // Names use the same index i as the placeholders above, so both loops must stay in
                // step; each key is trimmed and converted, and a non-numeric key throws a
                // FormatException.
                addParameter(Convert.ToInt32(tKeys[i].Trim()), "@EmailAcountKey" + i);
            }
            refresh();
        }

        public EmailAcountUnit Unit
        {
            get { return (EmailAcountUnit)singleData; }
        }

        protected override UnitClass newObject()
        {
            return new EmailAcountUnit();
        }
    }

    /// <summary>
    /// 邮件帐号记录
    /// </summary>
    public class EmailAcountUnit : UnitClass
    {
        private int theEmailAcountKey = 0;
        private int theUserID = 0;
        private string theEmailAccount = "";
        private string theEmailPassword = "";
        private string theEmailSMTP = "";
        private string theEmailCC = "";

        public int EmailAcountKey { get { return theEmailAcountKey; } set { theEmailAcountKey = value; } }
        public int UserID { get { return theUserID; } set { theUserID = value; } }
        /// <summary>
        /// Trimming in both getter and setter keeps the text free of outer spaces however it was
        /// stored; a null passed to a setter throws.
        /// </summary>
        public string EmailAccount { get { return theEmailAccount.Trim(); } set { theEmailAccount = value.Trim(); } }
        public string EmailPassword { get { return theEmailPassword.Trim(); } set { theEmailPassword = value.Trim(); } }
        public string EmailSMTP { get { return theEmailSMTP.Trim(); } set { theEmailSMTP = value.Trim(); } }
        public string EmailCC { get { return theEmailCC.Trim(); } set { theEmailCC = value.Trim(); } }

        public override void load()
        {
            // Each column is copied only when isCanLoad allows it, so fields not loaded keep their
            // earlier values.
            if (isRowCanLoad())
            {
                // The casts expect int and string columns; a DBNull value makes them throw.
                if (isCanLoad("EmailAcountKey")) { theEmailAcountKey = (int)DataRow["EmailAcountKey"]; }
                if (isCanLoad("UserID")) { theUserID = (int)DataRow["UserID"]; }
                if (isCanLoad("EmailAccount")) { theEmailAccount = ((string)DataRow["EmailAccount"]).Trim(); }
                if (isCanLoad("EmailPassword")) { theEmailPassword = ((string)DataRow["EmailPassword"]).Trim(); }
                if (isCanLoad("EmailSMTP")) { theEmailSMTP = ((string)DataRow["EmailSMTP"]).Trim(); }
                if (isCanLoad("EmailCC")) { theEmailCC = ((string)DataRow["EmailCC"]).Trim(); }
            }
        }

        public override void initPriKey()
        {
            // The key comes from SequenceNO under the name EmailAcountKey and is converted to int,
            // which throws if the value is out of range.
            theEmailAcountKey = Convert.ToInt32(SequenceNO.getInstance(DBAgent).getSequenceNO("EmailAcountKey"));
        }

        public override void insert()
        {
            if (isRowCanInsert())
            {
                // A fresh key is drawn on every insert, replacing any EmailAcountKey set
                // beforehand.
                initPriKey();
                if (isCanEdit("EmailAcountKey", theEmailAcountKey)) { DataRow["EmailAcountKey"] = theEmailAcountKey; }
                if (isCanEdit("UserID", theUserID)) { DataRow["UserID"] = theUserID; }
                if (isCanEdit("EmailAccount", theEmailAccount)) { DataRow["EmailAccount"] = theEmailAccount; }
                if (isCanEdit("EmailPassword", theEmailPassword)) { DataRow["EmailPassword"] = theEmailPassword; }
                if (isCanEdit("EmailSMTP", theEmailSMTP)) { DataRow["EmailSMTP"] = theEmailSMTP; }
                if (isCanEdit("EmailCC", theEmailCC)) { DataRow["EmailCC"] = theEmailCC; }
            }
        }

        public override void update()
        {
            if (isRowCanUpdate())
            {
                // BeginEdit and EndEdit apply the column changes as one edit of the row.
                DataRow.BeginEdit();
                // Only the four text columns are written; EmailAcountKey and UserID stay as
                // loaded, so an update cannot change an account's key or owner.
                if (isCanEdit("EmailAccount", theEmailAccount)) { DataRow["EmailAccount"] = theEmailAccount; }
                if (isCanEdit("EmailPassword", theEmailPassword)) { DataRow["EmailPassword"] = theEmailPassword; }
                if (isCanEdit("EmailSMTP", theEmailSMTP)) { DataRow["EmailSMTP"] = theEmailSMTP; }
                if (isCanEdit("EmailCC", theEmailCC)) { DataRow["EmailCC"] = theEmailCC; }
                DataRow.EndEdit();
            }
        }
    }
}
