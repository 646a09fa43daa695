/*
 * Reads and writes monitor object types, each a string key with a type name.
 * loadMonitorObjectTypeKey fills the record set with the rows for one key, and
 * MonitorObjectTypeUnit maps a row to trimmed fields. No key is generated, since initPriKey does
 * nothing, so insert writes whatever key was set on the unit beforehand. update rewrites only the
 * name.
 */
namespace draribex.InternetMonitor.MonitorGroupObject;

using System;
using draribex.Public.PFW;
using System.Data.SqlClient;
using System.Data;


//--监控类型
    public class MonitorObjectType : FullControl
    {

        public MonitorObjectType()
        {
            this.PKey = "MonitorObjectTypeKey";
            this.TableName = "draribex_InternetMonitor_MonitorObjectType";

            this.singleData = newObject();
            this.haveCacheObject = false;

        }

        public void loadMonitorObjectTypeKey(string nMonitorObjectTypeKey)
        {
            this.close();
            this.SQLText = "select * from  " + this.TableName + "   where MonitorObjectTypeKey=@MonitorObjectTypeKey ";
            this.initCommand();
            this.addParameter(nMonitorObjectTypeKey, "@MonitorObjectTypeKey");
            this.refresh();
        }


        public MonitorObjectTypeUnit Unit
        {
            get
            {
                return (MonitorObjectTypeUnit)(this.singleData);
            }

        }
        protected override UnitClass newObject()
        {
            return new MonitorObjectTypeUnit();
        }

    }

    public class MonitorObjectTypeUnit : UnitClass
    {

        private string theMonitorObjectTypeKey = "";
        private string theMonitorTypeName = "";
		//-----------监控类型主键
		public string MonitorObjectTypeKey
		{
			get
			{

                return theMonitorObjectTypeKey.Trim();
			}
			set
			{
				this.theMonitorObjectTypeKey = value.Trim();
			}
		}
		//-------类型名
		public string MonitorTypeName
		{
			get
			{

                return theMonitorTypeName.Trim();
			}
			set
			{
				this.theMonitorTypeName = value.Trim();
			}
		}





        /// <summary>
        /// Left empty: insert still calls it first, and the key set by the caller stays as the
        /// primary key.
        /// </summary>
        public override void initPriKey()
        {

        }



        /// <summary>
        /// Because of the direct string casts, a DBNull in either column throws
        /// InvalidCastException; values are trimmed on load.
        /// </summary>
        public sealed override void load()
        {
            if (this.isRowCanLoad())
            {


                if (this.isCanLoad("MonitorObjectTypeKey"))
                {
                    theMonitorObjectTypeKey = ((string)this.DataRow["MonitorObjectTypeKey"]).Trim();
                }


                if (this.isCanLoad("MonitorTypeName"))
                {
                    theMonitorTypeName = ((string)this.DataRow["MonitorTypeName"]).Trim();
                }





            }

        }




        /// <summary>
        /// Writes the key and name wherever isCanEdit allows.
        /// </summary>
        public sealed override void insert()
        {
            if (this.isRowCanInsert())
            {
                this.initPriKey();//--重新赋值


                if (this.isCanEdit("MonitorObjectTypeKey", theMonitorObjectTypeKey))
                {
                    this.DataRow["MonitorObjectTypeKey"] = theMonitorObjectTypeKey;
                }



                if (this.isCanEdit("MonitorTypeName", theMonitorTypeName))
                {
                    this.DataRow["MonitorTypeName"] = theMonitorTypeName;
                }





            }

        }
        /// <summary>
        /// Writes back only the name; the key column is not touched, so a changed
        /// MonitorObjectTypeKey on the unit isn't saved by update.
        /// </summary>
        public sealed override void update()
        {
            if (this.isRowCanUpdate())
            {
                this.DataRow.BeginEdit();

                if (this.isCanEdit("MonitorTypeName", theMonitorTypeName))
                {
                    this.DataRow["MonitorTypeName"] = theMonitorTypeName;
                }



                this.DataRow.EndEdit();

            }

        }

    }
