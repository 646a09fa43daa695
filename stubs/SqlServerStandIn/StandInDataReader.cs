// Stand-in for SQL Server: hands MariaDB's results back with the types SQL Server gives.
// COUNT, SUM and AVG over int columns come from MariaDB as Int64/Decimal, from SQL Server as
// Int32: computed columns (no base table) of those types are given back as Int32.
namespace SqlServerStandIn
{
    using System;
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Data.Common;
    using MySqlConnector;

    public sealed class StandInDataReader : DbDataReader
    {
        private readonly MySqlDataReader theInner;
        private bool[] theToInt32;

        internal StandInDataReader(MySqlDataReader nInner)
        {
            theInner = nInner;
            mapColumns();
        }

        private void mapColumns()
        {
            theToInt32 = new bool[theInner.FieldCount];
            if (theInner.FieldCount == 0)
            {
                return;
            }
            ReadOnlyCollection<DbColumn> tColumns = theInner.GetColumnSchema();
            for (int i = 0; i < tColumns.Count; i++)
            {
                Type tType = theInner.GetFieldType(i);
                // Unlike SqlDataReader, this turns any computed Int64 or Decimal column into
                // Int32, not only COUNT, SUM and AVG over ints. A computed decimal such as 7 / 2.0
                // comes back as 3 here, where SQL Server gives 3.5.
                theToInt32[i] = string.IsNullOrEmpty(tColumns[i].BaseTableName) && (tType == typeof(long) || tType == typeof(decimal));
            }
        }

        public override object GetValue(int i)
        {
            object tValue = theInner.GetValue(i);
            if (theToInt32[i] && !(tValue is DBNull))
            {
                return Convert.ToInt32(Math.Truncate(Convert.ToDecimal(tValue)));
            }
            return tValue;
        }

        public override Type GetFieldType(int i)
        {
            return theToInt32[i] ? typeof(int) : theInner.GetFieldType(i);
        }

        public override int GetValues(object[] nValues)
        {
            int tCount = Math.Min(nValues.Length, FieldCount);
            for (int i = 0; i < tCount; i++)
            {
                nValues[i] = GetValue(i);
            }
            return tCount;
        }

        public override object this[int i] { get { return GetValue(i); } }
        public override object this[string nName] { get { return GetValue(GetOrdinal(nName)); } }
        public override int Depth { get { return theInner.Depth; } }
        public override int FieldCount { get { return theInner.FieldCount; } }
        public override bool HasRows { get { return theInner.HasRows; } }
        public override bool IsClosed { get { return theInner.IsClosed; } }
        public override int RecordsAffected { get { return theInner.RecordsAffected; } }

        public override bool GetBoolean(int i) { return Convert.ToBoolean(GetValue(i)); }
        public override byte GetByte(int i) { return Convert.ToByte(GetValue(i)); }
        public override long GetBytes(int i, long nOffset, byte[] nBuffer, int nBufferOffset, int nLength) { return theInner.GetBytes(i, nOffset, nBuffer, nBufferOffset, nLength); }
        public override char GetChar(int i) { return Convert.ToChar(GetValue(i)); }
        public override long GetChars(int i, long nOffset, char[] nBuffer, int nBufferOffset, int nLength) { return theInner.GetChars(i, nOffset, nBuffer, nBufferOffset, nLength); }
        public override string GetDataTypeName(int i) { return theInner.GetDataTypeName(i); }
        public override DateTime GetDateTime(int i) { return Convert.ToDateTime(GetValue(i)); }
        public override decimal GetDecimal(int i) { return Convert.ToDecimal(GetValue(i)); }
        public override double GetDouble(int i) { return Convert.ToDouble(GetValue(i)); }
        public override float GetFloat(int i) { return Convert.ToSingle(GetValue(i)); }
        public override Guid GetGuid(int i) { return theInner.GetGuid(i); }
        public override short GetInt16(int i) { return Convert.ToInt16(GetValue(i)); }
        public override int GetInt32(int i) { return Convert.ToInt32(GetValue(i)); }
        public override long GetInt64(int i) { return Convert.ToInt64(GetValue(i)); }
        public override string GetName(int i) { return theInner.GetName(i); }
        public override int GetOrdinal(string nName) { return theInner.GetOrdinal(nName); }
        public override string GetString(int i) { return Convert.ToString(GetValue(i)); }
        public override bool IsDBNull(int i) { return theInner.IsDBNull(i); }
        /// <summary>
        /// Returns MariaDB's schema unchanged, so the types listed there stay Int64 or Decimal even
        /// where GetFieldType reports int.
        /// </summary>
        public override DataTable GetSchemaTable() { return theInner.GetSchemaTable(); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override bool Read() { return theInner.Read(); }

        public override bool NextResult()
        {
            bool tNext = theInner.NextResult();
            mapColumns();
            return tNext;
        }

        public override void Close()
        {
            theInner.Close();
        }

        protected override void Dispose(bool nDisposing)
        {
            if (nDisposing)
            {
                theInner.Dispose();
            }
            base.Dispose(nDisposing);
        }
    }
}
