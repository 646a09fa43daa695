/*
 * Loads an account's alert-template rows and picks the title and body for an alert. A loaded row
 * whose context type and result type both match is used first; otherwise TemplateConfig supplies a
 * default for the alert type. Two fixed key-to-label maps, one for default alerts and one for
 * custom comparison alerts, serve both the label lookup and the list of context types the account
 * has no row for yet. The load methods close and re-query the record set, and gotoTemplate moves
 * its shared cursor. So Unit shows the matched row only right after gotoTemplate returns true.
 */
namespace draribex.InternetMonitor.ALertEntity;

using System;
using draribex.Public.PFW;
using System.Data.SqlClient;
using System.Data;
using System.Collections;
using draribex.InternetMonitor.Config;

    public class AlertTemplate : FullControl
    {
        /// <summary>
        /// Created on the first read of the AlertAccount property and then cached. It stays tied to
        /// the AlertAccountKey of whichever row was current at that moment, even after the cursor
        /// moves or another load runs.
        /// </summary>
        private AlertAccount theAlertAccount;
        /// <summary>
        /// Source of default titles and bodies when getTemplateResult finds no matching loaded row.
        /// </summary>
        private TemplateConfig theTemplateConfig = new TemplateConfig();

        /// <summary>
        /// Context-type keys for default alerts (isDefault true), each mapped to its display label;
        /// filled in the constructor and only read afterwards.
        /// </summary>
        private Hashtable ContextTypes = new Hashtable();
        /// <summary>
        /// Keys for custom comparison alerts (isDefault false); none of them appear in the default
        /// map, so a key is found in only one of the two maps.
        /// </summary>
        private Hashtable ContextCompareTypes = new Hashtable();
        public AlertTemplate()
        {

            this.PKey = "TemplateKey";
            this.TableName = "draribex_InternetMonitor_AlertTemplate";

            // The Unit property casts singleData back, so it has to be the AlertTemplateUnit that
            // newObject returns.
            this.singleData = newObject();
            this.haveCacheObject = false;
            ContextTypes.Clear();
            ContextTypes.Add("error", "失败状态");
            ContextTypes.Add("everyresuccess", "单次恢复正常状态");
            ContextTypes.Add("resuccess", "恢复正常状态");
            ContextTypes.Add("offline", "离线状态");

            ContextCompareTypes.Clear();
            ContextCompareTypes.Add("comparesuccess", "符合自定义告警");
            ContextCompareTypes.Add("compareeveryrenosuccess", "上次恢复未符合自定义告警");
            ContextCompareTypes.Add("comparerenosuccess", "暂停后恢复未符合自定义告警");
            ContextCompareTypes.Add("compareoffline", "符合自定义最大告警次数暂停告警");
        }
        /// <summary>
        /// Replaces the current result with every template row of one account, which may be zero,
        /// one or several rows.
        /// </summary>
        public void LoadAlertAccountKey(int nAlertAccountKey)
        {
            // Every loader here follows the same sequence: close, set SQLText, initCommand,
            // addParameter, then refresh to run the query.
            this.close();
            this.SQLText = "select * from  " + this.TableName + "   where AlertAccountKey=@AlertAccountKey";
            this.initCommand();
            this.addParameter(nAlertAccountKey, "@AlertAccountKey");
            this.refresh();
        }
        /// <summary>
        /// Looks up by primary key, so the result holds at most one row.
        /// </summary>
        public void LoadTemplateKey(int nTemplateKey)
        {
            this.close();
            this.SQLText = "select * from  " + this.TableName + "   where TemplateKey=@TemplateKey";
            this.initCommand();
            this.addParameter(nTemplateKey, "@TemplateKey");
            this.refresh();
        }

        /// <summary>
        /// Same as LoadAlertAccountKey; getTemplateResult and getNotHaveContextType work on
        /// whatever this load leaves in the record set.
        /// </summary>
        public void initTemplate(int nAlertAccountKey)
        {
            this.LoadAlertAccountKey(nAlertAccountKey);
        }
        /// <summary>
        /// Picks the map by nIsdefault and returns the key's label, or an empty string when that
        /// map lacks the key. For example, (true, "offline") gives the offline label, while (false,
        /// "error") gives "" because "error" is only in the default map. A null key makes the
        /// Hashtable indexer throw ArgumentNullException.
        /// </summary>
        public string getContextTypeMessage(bool nIsdefault, string nContextType)
        {
            if (nIsdefault == true)
            {
                if (ContextTypes[nContextType] != null)
                {
                    return ContextTypes[nContextType].ToString();
                }
                else
                {
                    return "";
                }
            }
            else
            {
                if (ContextCompareTypes[nContextType] != null)
                {
                    return ContextCompareTypes[nContextType].ToString();
                }
                else
                {
                    return "";
                }
            }
        }
        /// <summary>
        /// Returns the label for the current row's context type, read through the trimming Unit
        /// getter.
        /// </summary>
        public string getContextTypeMessage(bool nIsdefault)
        {
            return this.getContextTypeMessage(nIsdefault, this.Unit.ContextType);
        }


        /// <summary>
        /// Scans linearly from the first record, comparing the trimmed ContextType and ResultType
        /// with case-sensitive string equality. It breaks on the first match and leaves the cursor
        /// on that row, so later rows with the same pair are never reached. An empty record set
        /// returns false without moving the cursor.
        /// </summary>
        public bool gotoTemplate(string ncontextType, string nresultType)
        {
            bool ngoto = false;

            if (!this.isEmpty())
            {
                this.firstRecord();
                // Runs count() times, e.g. i = 0, 1, 2 for three rows, calling nextRecord after
                // each row that doesn't match.
                for (int i = 0; i <= this.count() - 1; i++)
                {

                    if (this.Unit.ContextType == ncontextType && this.Unit.ResultType == nresultType)
                    {
                        ngoto = true;
                        break;
                    }
                    this.nextRecord();
                }
            }
            return ngoto;
        }
        /// <summary>
        /// Returns a two-item list: index 0 is the title and index 1 the body. nalertType only
        /// matters on the fallback path; a stored row is matched on context type and result type
        /// alone.
        /// </summary>
        public ArrayList getTemplateResult(string nalertType, string ncontextType, string nresultType)
        {
            ArrayList nresult = new ArrayList();
            if (this.gotoTemplate(ncontextType, nresultType) == true)
            {
                nresult.Add(this.Unit.TemplateTitle);
                nresult.Add(this.Unit.TemplateContext);
                draribex.Public.Log.AlertLog.setDebug(null, "用自定义模板：" + nresult[0].ToString());
            }
            else
            {
                // The last argument picks the part TemplateConfig returns: "title" first, then
                // "context", keeping the same index order as the stored branch.
                nresult.Add(this.theTemplateConfig.getTemplateResult(nalertType, ncontextType, nresultType, "title"));
                nresult.Add(this.theTemplateConfig.getTemplateResult(nalertType, ncontextType, nresultType, "context"));
            }



            return nresult;
        }
        /// <summary>
        /// Lists the keys of the chosen map that no loaded row uses as its ContextType. For
        /// example, with isDefault true and loaded rows of context "error" and "offline", the
        /// result is everyresuccess then resuccess. With no rows loaded, every key of the map is
        /// returned.
        /// </summary>
        public ArrayList getNotHaveContextType(bool nIsdefault)
        {
            ArrayList nresult = new ArrayList();
            Hashtable nhashTable = default(Hashtable);
            ArrayList nContextTypes = default(ArrayList);
            if (nIsdefault == true)
            {
                nhashTable = this.ContextTypes;
            }
            else
            {
                nhashTable = this.ContextCompareTypes;
            }


            if (!this.isEmpty())
            {
                this.firstRecord();
                nContextTypes = new ArrayList();
                for (int i = 0; i <= this.count() - 1; i++)
                {

                    // Collects context types from every row, including rows whose type belongs to
                    // the other map; those simply never match a key here.
                    nContextTypes.Add(this.Unit.ContextType);
                    this.nextRecord();
                }
                if (nContextTypes.Count >= 1)
                {
                    foreach (DictionaryEntry nEntry in nhashTable)
                    {
                        // hasIt stays true while no collected context type equals this key; any
                        // match clears it, and only keys left true are returned. Several rows with
                        // the same context type have the same effect as one.
                        bool hasIt = true;
                        for (int j = 0; j <= nContextTypes.Count - 1; j++)
                        {

                            if (nContextTypes[j].ToString() == nEntry.Key.ToString())
                            {
                                hasIt = false;
                            }
                        }

                        if (hasIt == true)
                        {
                            nresult.Add(nEntry.Key.ToString());
                        }
                    }
                }
                else
                {
                    foreach (DictionaryEntry nEntry in nhashTable)
                    {
                        nresult.Add(nEntry.Key.ToString());

                    }
                }
            }
            else
            {
                foreach (DictionaryEntry nEntry in nhashTable)
                {
                    nresult.Add(nEntry.Key.ToString());

                }
            }
            // Hashtable enumeration order is unspecified, so sorting gives the caller a
            // predictable alphabetical order.
            if (nIsdefault == true)
            {
                nresult.Sort();
            }
            else
            {
                nresult.Sort();
            }
            return nresult;
        }




        /// <summary>
        /// On first use, builds the account through the shared DBAgent, keyed by the current row's
        /// AlertAccountKey.
        /// </summary>
        public AlertAccount AlertAccount
        {
            get
            {

                if (theAlertAccount == null)
                {
                    theAlertAccount = new AlertAccount();
                    theAlertAccount.DBAgent = this.DBAgent;
                    theAlertAccount.LoadAlertAccountKey(this.Unit.AlertAccountKey);

                }

                return theAlertAccount;
            }
        }
        public AlertTemplateUnit Unit
        {
            get
            {
                return (AlertTemplateUnit)(this.singleData);
            }

        }
        protected override UnitClass newObject()
        {
            return new AlertTemplateUnit();
        }
    }

    /// <summary>
    /// One row of draribex_InternetMonitor_AlertTemplate. All string fields are trimmed on load, on
    /// set and on get.
    /// </summary>
    public class AlertTemplateUnit : UnitClass
    {
        private int theTemplateKey = 0;
        //--------
        private int theAlertAccountKey = 0;
        private string theResultType = "";

        private string theContextType = "";

        private string theTemplateContext = "";		//---模板缺省
        private string theTemplateTitle = "";
        private string theAlertType = "";	//---告警类型：1.邮件 2.短信

        /// <summary>
        /// Defaults to the time the unit object was created, so an inserted row gets that time
        /// unless CreatDate is set first.
        /// </summary>
        private DateTime theCreatDate = DateTime.Now;

        //---模板主键
        public int TemplateKey
        {
            get
            {
                return theTemplateKey;
            }
            set
            {
                this.theTemplateKey = value;
            }
        }
        //---用户主键--
        public int AlertAccountKey
        {
            get
            {
                return theAlertAccountKey;
            }
            set
            {
                this.theAlertAccountKey = value;
            }
        }
        //-----结果类型
        public string ResultType
        {
            get
            {
                return theResultType.Trim();
            }
            set
            {
                this.theResultType = value.Trim();
            }
        }

        public string ContextType
        {
            get
            {
                return theContextType.Trim();
            }
            set
            {
                this.theContextType = value.Trim();
            }
        }

        //---模板缺省	
        public string TemplateContext
        {
            get
            {
                return theTemplateContext.Trim();
            }
            set
            {
                this.theTemplateContext = value.Trim();
            }
        }
        public string TemplateTitle
        {
            get
            {
                return theTemplateTitle.Trim();
            }
            set
            {
                this.theTemplateTitle = value.Trim();
            }
        }
        //---告警类型：1.邮件 2.短信

        public string AlertType
        {
            get
            {
                return theAlertType.Trim();
            }
            set
            {
                this.theAlertType = value.Trim();
            }
        }

        //---告警模板创立时间
        public DateTime CreatDate
        {
            get
            {
                return theCreatDate;
            }
            set
            {
                this.theCreatDate = value;
            }
        }

        /// <summary>
        /// Takes the next value of the "TemplateKey" sequence from SequenceNO as this row's key.
        /// </summary>
        public override void initPriKey()
        {
            SequenceNO ndbSequen = SequenceNO.getInstance(this.DBAgent);
            theTemplateKey = Convert.ToInt32(ndbSequen.getSequenceNO("TemplateKey"));
        }
        /// <summary>
        /// Copies each column that isCanLoad allows into its field. Because of the direct casts, a
        /// column holding DBNull throws InvalidCastException instead of keeping the default. Column
        /// names here differ in case from insert; DataRow lookup by name falls back to
        /// case-insensitive matching when the name is unique.
        /// </summary>
        public sealed override void load()
        {
            if (this.isRowCanLoad())
            {
                if (this.isCanLoad("TemplateKey"))
                {
                    theTemplateKey = (int)this.DataRow["TemplateKey"];
                }
                if (this.isCanLoad("resultType"))
                {
                    theResultType = ((string)this.DataRow["resultType"]).Trim();
                }
                if (this.isCanLoad("contextType"))
                {
                    theContextType = ((string)this.DataRow["contextType"]).Trim();
                }
                if (this.isCanLoad("templateContext"))
                {
                    theTemplateContext = ((string)this.DataRow["templateContext"]).Trim();
                }

                if (this.isCanLoad("templateTitle"))
                {
                    theTemplateTitle = ((string)this.DataRow["templateTitle"]).Trim();
                }

                if (this.isCanLoad("alertType"))
                {
                    theAlertType = ((string)this.DataRow["alertType"]).Trim();
                }
                if (this.isCanLoad("AlertAccountKey"))
                {
                    theAlertAccountKey = (int)this.DataRow["AlertAccountKey"];
                }
                if (this.isCanLoad("CreatDate"))
                {
                    theCreatDate = (DateTime)this.DataRow["CreatDate"];
                }


            }

        }
        /// <summary>
        /// initPriKey runs first, so the TemplateKey written is a fresh sequence value and any key
        /// set earlier is replaced. Each column is then written only where isCanEdit allows.
        /// </summary>
        public sealed override void insert()
        {
            if (this.isRowCanInsert())
            {
                this.initPriKey();//--重新赋值
                if (this.isCanEdit("TemplateKey", theTemplateKey))
                {
                    this.DataRow["TemplateKey"] = theTemplateKey;
                }
                if (this.isCanEdit("AlertAccountKey", theAlertAccountKey))
                {
                    this.DataRow["AlertAccountKey"] = theAlertAccountKey;
                }

                if (this.isCanEdit("ResultType", theResultType))
                {
                    this.DataRow["ResultType"] = theResultType;
                }
                if (this.isCanEdit("ContextType", theContextType))
                {
                    this.DataRow["ContextType"] = theContextType;
                }

                if (this.isCanEdit("TemplateContext", theTemplateContext))
                {
                    this.DataRow["TemplateContext"] = theTemplateContext;
                }

                if (this.isCanEdit("TemplateTitle", theTemplateTitle))
                {
                    this.DataRow["TemplateTitle"] = theTemplateTitle;
                }

                if (this.isCanEdit("AlertType", theAlertType))
                {
                    this.DataRow["AlertType"] = theAlertType;
                }
                if (this.isCanEdit("CreatDate", theCreatDate))
                {
                    this.DataRow["CreatDate"] = theCreatDate;
                }
            }
        }
        /// <summary>
        /// Writes back only the title and body; the account, context type, result type, alert type
        /// and creation date stay as stored. BeginEdit and EndEdit wrap the changes so the row
        /// applies them as one edit.
        /// </summary>
        public sealed override void update()
        {
            if (this.isRowCanUpdate())
            {

                this.DataRow.BeginEdit();

                if (this.isCanEdit("TemplateContext", theTemplateContext))
                {
                    this.DataRow["TemplateContext"] = theTemplateContext;
                }

                if (this.isCanEdit("TemplateTitle", theTemplateTitle))
                {
                    this.DataRow["TemplateTitle"] = theTemplateTitle;
                }

                this.DataRow.EndEdit();
            }
        }
    }
