/*
 * Base for one-record data units. FullControl assigns the DataRow and DBAgent, and subclasses read
 * columns in load and write them in insert or update, guarding each field with the isCan checks.
 * The row's state decides what a unit may do. A detached new row may be inserted, and an attached,
 * undeleted row may be read or updated.
 */
namespace draribex.Public.PFW
{
    using System;
    using System.Data;
    using draribex.Public.ClientDB;

    /// <summary>
    /// 数据单元基类：一条记录(DataRow)的字段值
    /// </summary>
    public abstract class UnitClass : ICloneable
    {
        private DataRow theDataRow;
        private DBAgent theDBAgent;

        public DataRow DataRow
        {
            get { return theDataRow; }
            set { theDataRow = value; }
        }

        public DBAgent DBAgent
        {
            get { return theDBAgent; }
            set { theDBAgent = value; }
        }

        /// <summary>
        /// 取新主键
        /// </summary>
        public abstract void initPriKey();

        /// <summary>
        /// 从DataRow读入字段
        /// </summary>
        public abstract void load();

        /// <summary>
        /// 把字段写入beginAdd建立的新行
        /// </summary>
        public abstract void insert();

        /// <summary>
        /// 把字段写入当前行
        /// </summary>
        public abstract void update();

        /// <summary>
        /// 当前行可读：存在且未删除
        /// </summary>
        public bool isRowCanLoad()
        {
            // Detached excludes rows from beginAdd that endAdd hasn't added yet. Deleted excludes
            // rows whose current values can't be read.
            return theDataRow != null && theDataRow.RowState != DataRowState.Deleted && theDataRow.RowState != DataRowState.Detached;
        }

        /// <summary>
        /// 当前行是尚未加入记录集的新行
        /// </summary>
        public bool isRowCanInsert()
        {
            // A row from DataTable.NewRow stays Detached until it is added, and it becomes
            // Detached again after removal.
            return theDataRow != null && theDataRow.RowState == DataRowState.Detached;
        }

        /// <summary>
        /// 当前行在记录集中且未删除
        /// </summary>
        public bool isRowCanUpdate()
        {
            // Same test as reading: the row is attached and not deleted.
            return isRowCanLoad();
        }

        /// <summary>
        /// 结果中有此列且值不为空
        /// </summary>
        public bool isCanLoad(string nFieldName)
        {
            // Columns.Contains lets a unit load from a query that selects only some columns.
            // DBNull fields keep their defaults.
            return isRowCanLoad() && theDataRow.Table.Columns.Contains(nFieldName) && !(theDataRow[nFieldName] is DBNull);
        }

        /// <summary>
        /// 表中有此列且值已设(空值与未设的日期不写)
        /// </summary>
        public bool isCanEdit(string nFieldName, object nValue)
        {
            // Unlike isCanLoad, this doesn't check row state, so it also passes for a detached new
            // row.
            if (theDataRow == null || !theDataRow.Table.Columns.Contains(nFieldName) || nValue == null)
            {
                return false;
            }
            // DateTime.MinValue marks a date never set and returns false; any other DateTime
            // returns true.
            return !(nValue is DateTime && (DateTime)nValue == DateTime.MinValue);
        }

        public object Clone()
        {
            // A shallow copy: the clone shares the same DataRow and DBAgent, so edits through
            // either reach the same row.
            return MemberwiseClone();
        }
    }
}
