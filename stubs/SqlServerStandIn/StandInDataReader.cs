// The stand-in for SQL Server over PostgreSQL: a reader over Npgsql's that gives PostgreSQL's date and time
// as DateTime and TimeSpan, as SqlClient does (Npgsql 10 gives DateOnly and TimeOnly).
using System;
using System.Collections;
using System.Data;
using System.Data.Common;

namespace SqlServerStandIn
{
    internal sealed class StandInDataReader : DbDataReader
    {
        private readonly DbDataReader _inner;

        public StandInDataReader(DbDataReader inner) { _inner = inner; }

        internal static object Convert(object value) =>
            value is TimeOnly time ? time.ToTimeSpan() : value is DateOnly date ? date.ToDateTime(TimeOnly.MinValue) : value;

        internal static Type Convert(Type type) =>
            type == typeof(TimeOnly) ? typeof(TimeSpan) : type == typeof(DateOnly) ? typeof(DateTime) : type;

        public override object GetValue(int ordinal) => Convert(_inner.GetValue(ordinal));
        public override int GetValues(object[] values)
        {
            int count = _inner.GetValues(values);
            for (int i = 0; i < count; i++) values[i] = Convert(values[i]);
            return count;
        }
        public override Type GetFieldType(int ordinal) => Convert(_inner.GetFieldType(ordinal));
        public override T GetFieldValue<T>(int ordinal) =>
            typeof(T) == typeof(TimeSpan) || typeof(T) == typeof(DateTime) ? (T)GetValue(ordinal) : _inner.GetFieldValue<T>(ordinal);
        public override DateTime GetDateTime(int ordinal) => (DateTime)GetValue(ordinal);
        /// <summary>
        /// Only DataType is mapped here; every other schema column stays as Npgsql reports it for
        /// PostgreSQL, not as SqlDataReader would describe a SQL Server column.
        /// </summary>
        public override DataTable GetSchemaTable()
        {
            DataTable schema = _inner.GetSchemaTable();
            if (schema != null) foreach (DataRow row in schema.Rows) row["DataType"] = Convert((Type)row["DataType"]);
            return schema;
        }
        public override object this[int ordinal] => GetValue(ordinal);
        public override object this[string name] => GetValue(GetOrdinal(name));

        public override int Depth => _inner.Depth;
        public override int FieldCount => _inner.FieldCount;
        public override bool HasRows => _inner.HasRows;
        public override bool IsClosed => _inner.IsClosed;
        public override int RecordsAffected => _inner.RecordsAffected;
        public override bool GetBoolean(int ordinal) => _inner.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => _inner.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => _inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => _inner.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => _inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        /// <summary>
        /// This gives Npgsql's PostgreSQL type name, such as integer, rather than the SQL Server
        /// name, such as int, that SqlDataReader gives.
        /// </summary>
        public override string GetDataTypeName(int ordinal) => _inner.GetDataTypeName(ordinal);
        public override decimal GetDecimal(int ordinal) => _inner.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => _inner.GetDouble(ordinal);
        public override IEnumerator GetEnumerator() => new DbEnumerator(this);
        public override float GetFloat(int ordinal) => _inner.GetFloat(ordinal);
        public override Guid GetGuid(int ordinal) => _inner.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => _inner.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => _inner.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => _inner.GetInt64(ordinal);
        public override string GetName(int ordinal) => _inner.GetName(ordinal);
        public override int GetOrdinal(string name) => _inner.GetOrdinal(name);
        public override string GetString(int ordinal) => _inner.GetString(ordinal);
        public override bool IsDBNull(int ordinal) => _inner.IsDBNull(ordinal);
        public override bool NextResult() => _inner.NextResult();
        public override bool Read() => _inner.Read();
        public override void Close() => _inner.Close();
        protected override void Dispose(bool disposing)
        {
            if (disposing) _inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
