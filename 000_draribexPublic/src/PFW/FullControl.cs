/*
 * A table-backed record set. A subclass sets TableName, PKey and newObject, while the caller sets
 * DBAgent and SQLText, calls initCommand, adds parameters and then calls refresh. Refresh fills a
 * DataTable and wraps row 0 in a fresh unit. Cursor moves rebuild the unit from the chosen row.
 * beginAdd/endAdd and removeRecord change rows only in memory. save then sends each added,
 * modified or deleted row to the table as its own insert, update or delete, keyed by PKey, and
 * accepts the changes. The command, the table and the cursor index are shared state, so parameters
 * always belong to the command made by the latest initCommand.
 */
namespace draribex.Public.PFW
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using draribex.Public.ClientDB;

    /// <summary>
    /// 表对象基类：按SQLText把记录读入DataTable，用游标逐行装入数据单元(Unit)，
    /// save把新增、修改、删除的行按主键写回表TableName
    /// </summary>
    public abstract class FullControl
    {
        private DBAgent theDBAgent;
        private string theSQLText = "";
        private DbCommand theCommand;
        private DataTable theDataTable;
        /// <summary>
        /// -1 means no current row. refresh resets the cursor to -1 before moving to the first row.
        /// </summary>
        private int theCurrent = -1;

        /// <summary>
        /// 主键字段，多个字段以+连接
        /// </summary>
        protected string PKey = "";
        protected string TableName = "";
        protected UnitClass singleData;
        protected bool haveCacheObject = false;
        /// <summary>
        /// 读入的最多记录数，0为不限
        /// </summary>
        protected int maxRecord = 0;

        public FullControl()
        {
        }

        protected abstract UnitClass newObject();

        public DBAgent DBAgent
        {
            get { return theDBAgent; }
            set { theDBAgent = value; }
        }

        public string SQLText
        {
            get { return theSQLText; }
            set { theSQLText = value; }
        }

        public DataTable DataTable
        {
            get { return theDataTable; }
        }

        public DataSet DataSet
        {
            get
            {
                if (theDataTable == null)
                {
                    return null;
                }
                if (theDataTable.DataSet == null)
                {
                    // The table is attached to a new DataSet only once. Later calls return that
                    // same set, because the table now reports it.
                    new DataSet().Tables.Add(theDataTable);
                }
                return theDataTable.DataSet;
            }
        }

        #region 命令

        /// <summary>
        /// 按当前SQLText建立命令；参数须在此后加入
        /// </summary>
        public void initCommand()
        {
            disposeCommand();
            // Needs DBAgent set. Parameters added to the previous command are lost when it is
            // disposed.
            theCommand = theDBAgent.createCommand(theSQLText);
        }

        public void addParameter(object nValue, string nName)
        {
            theDBAgent.addParameter(theCommand, nValue, nName);
        }

        /// <summary>
        /// 执行命令读入记录，游标停在第一条
        /// </summary>
        public void refresh()
        {
            if (theCommand == null)
            {
                initCommand();
            }
            // Replaces the previous table entirely, discarding any unsaved edits in it.
            theDataTable = theDBAgent.fillTable(theCommand, maxRecord);
            theCurrent = -1;
            if (count() > 0)
            {
                // An empty result leaves theCurrent at -1, and singleData keeps whatever unit it
                // held before.
                moveTo(0);
            }
        }

        /// <summary>
        /// 释放命令，可重复调用；已读入的记录保留到下次读取
        /// </summary>
        public void close()
        {
            disposeCommand();
        }

        private void disposeCommand()
        {
            if (theCommand != null)
            {
                theCommand.Dispose();
                theCommand = null;
            }
        }

        public void loadAll()
        {
            close();
            // Overwrites SQLText, so a query set earlier is lost.
            theSQLText = "select * from " + TableName;
            initCommand();
            refresh();
        }

        /// <summary>
        /// 只取表结构的空记录集，供beginAdd新增
        /// </summary>
        public void loadNull()
        {
            close();
            // 1=0 returns no rows but still returns the column schema, so beginAdd's NewRow gets
            // every column.
            theSQLText = "select * from " + TableName + " where 1=0";
            initCommand();
            refresh();
        }

        #endregion

        #region 游标

        public int count()
        {
            return theDataTable == null ? 0 : theDataTable.Rows.Count;
        }

        public bool isEmpty()
        {
            return count() == 0;
        }

        public void firstRecord()
        {
            if (count() > 0)
            {
                moveTo(0);
            }
        }

        /// <summary>
        /// 移到下一条，已在最后一条时返回false并停在原处
        /// </summary>
        public bool nextRecord()
        {
            // Example with 3 rows: at index 2 the test 2 < 2 fails and false is returned. At -1 on
            // a non-empty table, the cursor moves to 0.
            if (theCurrent < count() - 1)
            {
                moveTo(theCurrent + 1);
                return true;
            }
            return false;
        }

        public void moveTo(int nIndex)
        {
            // Out-of-range indexes are ignored without error, and the cursor stays where it was.
            if (nIndex < 0 || nIndex > count() - 1)
            {
                return;
            }
            theCurrent = nIndex;
            // Each move creates a new unit. A unit a caller still holds keeps pointing at its old
            // row.
            singleData = newObject();
            singleData.DBAgent = theDBAgent;
            singleData.DataRow = theDataTable.Rows[nIndex];
            // On a deleted row, load reads nothing because of isRowCanLoad, so the unit shows
            // default values.
            singleData.load();
        }

        /// <summary>
        /// 移到字段值等于nValue的第一条记录
        /// </summary>
        public void findFieldRecord(string nFieldName, string nValue, bool nIgnoreCase)
        {
            for (int i = 0; i <= count() - 1; i++)
            {
                DataRow tRow = theDataTable.Rows[i];
                // Deleted rows are skipped, since reading their current values would throw.
                // Convert.ToString turns DBNull into "", so a null field matches an empty nValue.
                // With no match, the cursor doesn't move.
                if (tRow.RowState != DataRowState.Deleted
                    && string.Compare(Convert.ToString(tRow[nFieldName]).Trim(), nValue, nIgnoreCase) == 0)
                {
                    moveTo(i);
                    return;
                }
            }
        }

        #endregion

        #region 编辑

        /// <summary>
        /// 开始新增一行：Unit换成挂在新行上的空单元
        /// </summary>
        public void beginAdd()
        {
            singleData = newObject();
            singleData.DBAgent = theDBAgent;
            // NewRow creates a detached row with the table's columns. It isn't in Rows until
            // endAdd, so isRowCanInsert is true for it. The table must already be loaded, for
            // example by loadNull, or this throws.
            singleData.DataRow = theDataTable.NewRow();
        }

        /// <summary>
        /// 把新行加入记录集，游标停在新行
        /// </summary>
        public void endAdd()
        {
            theDataTable.Rows.Add(singleData.DataRow);
            theCurrent = theDataTable.Rows.IndexOf(singleData.DataRow);
        }

        /// <summary>
        /// 标记删除当前记录，save时从表中删除
        /// </summary>
        public virtual bool removeRecord()
        {
            if (theCurrent < 0 || theCurrent > count() - 1)
            {
                return false;
            }
            DataRow tRow = theDataTable.Rows[theCurrent];
            // An already-deleted row returns false, so the same record isn't counted as removed
            // twice.
            if (tRow.RowState == DataRowState.Deleted)
            {
                return false;
            }
            bool tIsNew = tRow.RowState == DataRowState.Added;
            // Deleting a row in Added state removes it from Rows at once, while other rows stay,
            // marked Deleted, until save. That is why the cursor is clamped afterwards. With 3
            // rows and the cursor on the new row at index 2, one row less leaves the cursor at 1,
            // and an emptied table leaves it at -1.
            tRow.Delete();
            if (tIsNew && theCurrent > count() - 1)
            {
                theCurrent = count() - 1;
            }
            return true;
        }

        public virtual void removeAllRecord()
        {
            // The loop runs backwards, because deleting Added rows removes them from the
            // collection and would shift later indexes in a forward loop.
            for (int i = count() - 1; i >= 0; i--)
            {
                if (theDataTable.Rows[i].RowState != DataRowState.Deleted)
                {
                    theDataTable.Rows[i].Delete();
                }
            }
            // Only the original rows remain, now marked Deleted. The cursor points at the last of
            // them, or at -1 if there are none.
            theCurrent = count() - 1;
        }

        /// <summary>
        /// 把新增、修改、删除的行写回表
        /// </summary>
        public void save()
        {
            if (theDataTable == null)
            {
                return;
            }
            // A key such as "OrderID+LineNo" splits into two columns. keyWhere trims each one.
            string[] tKeys = PKey.Split('+');
            DataRow[] tRows = new DataRow[count()];
            theDataTable.Rows.CopyTo(tRows, 0);
            foreach (DataRow tRow in tRows)
            {
                // Unchanged and detached rows issue no statement. If a statement throws,
                // AcceptChanges is never reached, so every row keeps its pending state, even the
                // ones already written.
                switch (tRow.RowState)
                {
                    case DataRowState.Added:
                        saveInsert(tRow);
                        break;
                    case DataRowState.Modified:
                        saveUpdate(tRow, tKeys);
                        break;
                    case DataRowState.Deleted:
                        saveDelete(tRow, tKeys);
                        break;
                }
            }
            // Added and Modified rows become Unchanged, and Deleted rows leave Rows. The count can
            // shrink, so the cursor is clamped below.
            theDataTable.AcceptChanges();
            if (theCurrent > count() - 1)
            {
                theCurrent = count() - 1;
            }
        }

        private void saveInsert(DataRow nRow)
        {
            string tFields = "";
            string tValues = "";
            List<object> tParameters = new List<object>();
            foreach (DataColumn tColumn in theDataTable.Columns)
            {
                // Null columns are left out, so the database applies its own default or identity.
                // A row with Name "a" and a null Id becomes insert into [T] ([Name]) values (@p0).
                if (nRow[tColumn] is DBNull)
                {
                    continue;
                }
                tFields += (tFields == "" ? "" : ",") + "[" + tColumn.ColumnName + "]";
                tValues += (tValues == "" ? "" : ",") + "@p" + tParameters.Count;
                tParameters.Add(nRow[tColumn]);
            }
            execSave("insert into [" + TableName + "] (" + tFields + ") values (" + tValues + ")", tParameters);
        }

        private void saveUpdate(DataRow nRow, string[] nKeys)
        {
            string tSets = "";
            List<object> tParameters = new List<object>();
            foreach (DataColumn tColumn in theDataTable.Columns)
            {
                object tOld = nRow[tColumn, DataRowVersion.Original];
                object tNew = nRow[tColumn, DataRowVersion.Current];
                // Only columns whose current value differs from the original go into the set list;
                // boxed DBNull equals DBNull. If only Title changed, the statement becomes update
                // [T] set [Title]=@p0 where [Key]=@p1.
                if (Equals(tOld, tNew))
                {
                    continue;
                }
                tSets += (tSets == "" ? "" : ",") + "[" + tColumn.ColumnName + "]=@p" + tParameters.Count;
                tParameters.Add(tNew);
            }
            // A row marked Modified whose values all equal the originals issues no statement.
            if (tSets != "")
            {
                execSave("update [" + TableName + "] set " + tSets + keyWhere(nRow, nKeys, tParameters), tParameters);
            }
        }

        private void saveDelete(DataRow nRow, string[] nKeys)
        {
            List<object> tParameters = new List<object>();
            execSave("delete from [" + TableName + "]" + keyWhere(nRow, nKeys, tParameters), tParameters);
        }

        private string keyWhere(DataRow nRow, string[] nKeys, List<object> nParameters)
        {
            string tWhere = "";
            foreach (string tKey in nKeys)
            {
                tWhere += (tWhere == "" ? " where " : " and ") + "[" + tKey.Trim() + "]=@p" + nParameters.Count;
                // The Original version is used, so a row whose key was edited still targets its
                // stored record, and deleted rows only expose Original values. Numbering continues
                // from the set list, so the parameter names don't collide.
                nParameters.Add(nRow[tKey.Trim(), DataRowVersion.Original]);
            }
            return tWhere;
        }

        private void execSave(string nSQL, List<object> nParameters)
        {
            using (DbCommand tCommand = theDBAgent.createCommand(nSQL))
            {
                for (int i = 0; i <= nParameters.Count - 1; i++)
                {
                    // The names @p0, @p1 and so on match the positions in the list built by the
                    // caller.
                    theDBAgent.addParameter(tCommand, nParameters[i], "@p" + i);
                }
                theDBAgent.executeNonQuery(tCommand);
            }
        }

        #endregion
    }
}
