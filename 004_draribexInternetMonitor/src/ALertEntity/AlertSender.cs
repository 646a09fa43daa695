/*
 * AlertSender reads one row of the draribex_InternetMonitor_AlertSender table by its
 * AlertSenderTypeKey through the FullControl base and exposes that row as an AlertSenderUnit. The
 * base calls the unit's load, insert and update to move its two trimmed string fields to and from
 * a DataRow. The isRowCan and isCan checks in the base decide which rows and columns are actually
 * touched. Both classes share the table's column names.
 */
namespace draribex.InternetMonitor.ALertEntity
{
    using System;
    using System.Data;
    using draribex.Public;
    using draribex.Public.PFW;
    using draribex.Public.ClientDB;

    public class AlertSender:FullControl  
    {
        public AlertSender():base()
        {	
            this.PKey="AlertSenderTypeKey";
            this.TableName="draribex_InternetMonitor_AlertSender";
            // The unit comes from the overridden newObject, which is why the cast in Unit to
            // AlertSenderUnit holds.
            this.singleData=newObject();
	        this.haveCacheObject=false; //对象不进行缓存   
       }
       
       #region Method
       #region 加载对象
		public void LoadAlertSenderTypeKey(string nAlertSenderTypeKey) 
		{ 

			// The connection is closed, then the SQL text, command and parameter are set in this
			// order before refresh runs the query. Only the table name is concatenated into the
			// SQL, and the key is passed as a parameter.
			this.close(); //关闭连接   
			this.SQLText="select * from  "+this.TableName+"   where AlertSenderTypeKey=@AlertSenderTypeKey";
			this.initCommand();
            this.addParameter(nAlertSenderTypeKey,"@AlertSenderTypeKey");
			refresh();
			
            
		}
	   #endregion

       #region unit 

      /// <summary>
      /// Casts the shared singleData; after a load, this gives the fields read from the matching
      /// row.
      /// </summary>
      public AlertSenderUnit Unit
      {
         get
         {
            return (AlertSenderUnit)this.singleData;      
         }
      }
      #endregion
       

		protected override UnitClass newObject()
		{
			return new AlertSenderUnit();
		}
       

       #endregion
       
    }

    public class AlertSenderUnit:UnitClass
    {
		
	   #region Property
		#region AlertSenderTypeKey AlertSenderTypeKey	
		   private string  theAlertSenderTypeKey=""; //ID
           public string AlertSenderTypeKey
           {     
              get
              {     
                 // Values are trimmed both when stored and when read. Assigning null to the setter
                 // throws, because value.Trim() is called on it.
                 return theAlertSenderTypeKey.Trim();    
              }
              set
              {     
                 theAlertSenderTypeKey = value.Trim();		
              }
          } 
		#endregion
		#region AlertSenderTypeName AlertSenderTypeName	
		   private string  theAlertSenderTypeName=""; //名称
           public string AlertSenderTypeName
           {     
              get
              {     
                 return theAlertSenderTypeName.Trim();    
              }
              set
              {     
                 theAlertSenderTypeName = value.Trim();		
              }
          } 
		#endregion
		#endregion

       #region 初始化主键

       /// <summary>
       /// No key is generated here, so insert writes whatever AlertSenderTypeKey was set, which may
       /// be the empty default.
       /// </summary>
       public override void initPriKey()
       {
       
       }
		#endregion

        #region 加载

        public sealed override void load() 
        {
           
           if (base.isRowCanLoad()) 
           {     
                 //赋值
                 if (this.isCanLoad("AlertSenderTypeKey")) 
                 {
                   // The direct string cast throws InvalidCastException if the column holds
                   // DBNull.
                   theAlertSenderTypeKey = ((string)this.DataRow["AlertSenderTypeKey"]).Trim(); 
                 }
                 if (this.isCanLoad("AlertSenderTypeName")) 
                 {
                   theAlertSenderTypeName = ((string)this.DataRow["AlertSenderTypeName"]).Trim(); 
                 }
           }          
        }
        #endregion


        #region 插入
        public sealed override void insert() 
        {
           
           if (base.isRowCanInsert()) 
           {     
                initPriKey();  //初始化主键
                 //赋值
                 if (this.isCanEdit("AlertSenderTypeKey", theAlertSenderTypeKey)) 
                 {
                   this.DataRow["AlertSenderTypeKey"] = theAlertSenderTypeKey; 
                 }
                 if (this.isCanEdit("AlertSenderTypeName", theAlertSenderTypeName)) 
                 {
                   this.DataRow["AlertSenderTypeName"] = theAlertSenderTypeName; 
                 }
           }          
        }
		#endregion
		

		#region 修改对象


        public sealed override void update() 
        {
           
           if (base.isRowCanUpdate()) 
           {     
                // Only the name is written back; the key column, which is the PKey, is left
                // unchanged. BeginEdit and EndEdit wrap the change into one row edit.
                this.DataRow.BeginEdit();

                //赋值
                 if (this.isCanEdit("AlertSenderTypeName", theAlertSenderTypeName)) 
                 {
                   this.DataRow["AlertSenderTypeName"] = theAlertSenderTypeName; 
                 }
                this.DataRow.EndEdit();
           }
		   
        }

		#endregion
   }
}
