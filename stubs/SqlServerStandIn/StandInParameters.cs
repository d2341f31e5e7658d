// The stand-in for SQL Server over PostgreSQL: the command's parameters (SqlParameters, or plain values
// wrapped in SqlParameters) and how each goes to Npgsql.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn
{
    public sealed class StandInParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> _items = new List<DbParameter>();

        /// <summary>A parameter's name without '@'; names match ignoring case.</summary>
        internal static string Name(string parameterName) => (parameterName ?? string.Empty).TrimStart('@');

        internal DbParameter Find(string name)
        {
            int index = IndexOf(name);
            return index < 0 ? null : _items[index];
        }

        public override int Count => _items.Count;
        public override object SyncRoot => ((ICollection)_items).SyncRoot;

        /// <summary>
        /// Any value that is not a DbParameter, null included, is wrapped in a new SqlParameter,
        /// with null becoming DBNull. SqlParameterCollection.Add instead throws unless it is given
        /// a non-null SqlParameter.
        /// </summary>
        public override int Add(object value)
        {
            _items.Add(AsParameter(value));
            return _items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
            {
                Add(value);
            }
        }

        public override void Clear() => _items.Clear();
        public override bool Contains(object value) => value is DbParameter p && _items.Contains(p);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)_items).CopyTo(array, index);
        public override IEnumerator GetEnumerator() => _items.GetEnumerator();
        public override int IndexOf(object value) => value is DbParameter p ? _items.IndexOf(p) : -1;

        public override int IndexOf(string parameterName) =>
            _items.FindIndex(p => string.Equals(Name(p.ParameterName), Name(parameterName), StringComparison.OrdinalIgnoreCase));

        public override void Insert(int index, object value) => _items.Insert(index, AsParameter(value));
        /// <summary>
        /// A parameter that is not in the list is ignored here, whereas
        /// SqlParameterCollection.Remove throws ArgumentException.
        /// </summary>
        public override void Remove(object value) => _items.Remove((DbParameter)value);
        public override void RemoveAt(int index) => _items.RemoveAt(index);
        public override void RemoveAt(string parameterName) => _items.RemoveAt(Checked(parameterName));
        protected override DbParameter GetParameter(int index) => _items[index];
        protected override DbParameter GetParameter(string parameterName) => _items[Checked(parameterName)];
        protected override void SetParameter(int index, DbParameter value) => _items[index] = value;
        protected override void SetParameter(string parameterName, DbParameter value) => _items[Checked(parameterName)] = value;

        private int Checked(string parameterName)
        {
            int index = IndexOf(parameterName);
            if (index < 0) throw new IndexOutOfRangeException("No parameter named " + parameterName);
            return index;
        }

        private static DbParameter AsParameter(object value) => value as DbParameter ?? new SqlParameter { Value = value ?? DBNull.Value };
    }

    /// <summary>How a SqlParameter goes to Npgsql: typed by its SqlDbType.</summary>
    internal static class ParameterConversion
    {
        // SqlParameter keeps the type it was given in _metaType; it stays null while the type is only inferred.
        private static readonly FieldInfo MetaType = typeof(SqlParameter).GetField("_metaType", BindingFlags.Instance | BindingFlags.NonPublic);

        public static NpgsqlParameter ToNpgsql(string name, DbParameter parameter)
        {
            var result = new NpgsqlParameter { ParameterName = name };
            object value = parameter.Value ?? DBNull.Value;
            var sqlParameter = parameter as SqlParameter;
            if (sqlParameter == null || (value is DBNull && MetaType?.GetValue(sqlParameter) == null))
            {
                result.Value = value; // Npgsql infers the type; an untyped null lets PostgreSQL infer it
                return result;
            }

            // A table-valued parameter goes to PostgreSQL as one jsonb value that holds a JSON
            // array of row objects built by ToJson, whereas SQL Server receives such a parameter
            // as a table.
            if (sqlParameter.SqlDbType == SqlDbType.Structured)
            {
                result.NpgsqlDbType = NpgsqlDbType.Jsonb;
                result.Value = value is DataTable table ? ToJson(table) : value;
                return result;
            }

            Type clrType;
            switch (sqlParameter.SqlDbType)
            {
                case SqlDbType.Int: result.NpgsqlDbType = NpgsqlDbType.Integer; clrType = typeof(int); break;
                case SqlDbType.BigInt: result.NpgsqlDbType = NpgsqlDbType.Bigint; clrType = typeof(long); break;
                case SqlDbType.SmallInt:
                case SqlDbType.TinyInt: result.NpgsqlDbType = NpgsqlDbType.Smallint; clrType = typeof(short); break;
                case SqlDbType.Bit: result.NpgsqlDbType = NpgsqlDbType.Boolean; clrType = typeof(bool); break;
                case SqlDbType.Decimal:
                case SqlDbType.Money:
                case SqlDbType.SmallMoney: result.NpgsqlDbType = NpgsqlDbType.Numeric; clrType = typeof(decimal); break;
                case SqlDbType.Float: result.NpgsqlDbType = NpgsqlDbType.Double; clrType = typeof(double); break;
                case SqlDbType.Real: result.NpgsqlDbType = NpgsqlDbType.Real; clrType = typeof(float); break;
                case SqlDbType.NVarChar:
                case SqlDbType.VarChar:
                case SqlDbType.Char:
                case SqlDbType.NChar:
                case SqlDbType.Text:
                case SqlDbType.NText: result.NpgsqlDbType = NpgsqlDbType.Text; clrType = typeof(string); break;
                case SqlDbType.DateTime:
                case SqlDbType.DateTime2:
                case SqlDbType.Date:
                case SqlDbType.SmallDateTime: result.NpgsqlDbType = NpgsqlDbType.Timestamp; clrType = typeof(DateTime); break;
                case SqlDbType.Time: result.NpgsqlDbType = NpgsqlDbType.Time; clrType = typeof(TimeSpan); break;
                case SqlDbType.VarBinary:
                case SqlDbType.Binary:
                case SqlDbType.Image: result.NpgsqlDbType = NpgsqlDbType.Bytea; clrType = typeof(byte[]); break;
                case SqlDbType.UniqueIdentifier: result.NpgsqlDbType = NpgsqlDbType.Uuid; clrType = typeof(Guid); break;
                default: clrType = null; break;
            }

            if (clrType == typeof(Guid) && value is string text) value = Guid.Parse(text);
            else if (clrType != null && !(value is DBNull) && value.GetType() != clrType && value is IConvertible)
                value = Convert.ChangeType(value, clrType, CultureInfo.InvariantCulture);
            // A UTC DateTime is relabelled Unspecified so that its clock time goes out unchanged
            // as a timestamp, matching SqlClient, which sends a DateTime without regard to its
            // Kind.
            if (value is DateTime dateTime && dateTime.Kind == DateTimeKind.Utc)
                value = DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified);
            result.Value = value;
            return result;
        }

        /// <summary>A table-valued parameter as a JSON array of row objects keyed by the column names as written.</summary>
        private static string ToJson(DataTable table)
        {
            var stream = new MemoryStream();
            using (var writer = new Utf8JsonWriter(stream))
            {
                writer.WriteStartArray();
                foreach (DataRow row in table.Rows)
                {
                    if (row.RowState == DataRowState.Deleted) continue;
                    writer.WriteStartObject();
                    foreach (DataColumn column in table.Columns)
                    {
                        writer.WritePropertyName(column.ColumnName);
                        switch (row[column])
                        {
                            case DBNull _: writer.WriteNullValue(); break;
                            case bool b: writer.WriteBooleanValue(b); break;
                            case DateTime d: writer.WriteStringValue(d.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture)); break;
                            case float f: writer.WriteNumberValue(f); break;
                            case double f: writer.WriteNumberValue(f); break;
                            case byte _: case sbyte _: case short _: case ushort _: case int _: case uint _:
                            case long _: case ulong _: case decimal _:
                                writer.WriteNumberValue(Convert.ToDecimal(row[column], CultureInfo.InvariantCulture)); break;
                            default: writer.WriteStringValue(Convert.ToString(row[column], CultureInfo.InvariantCulture)); break;
                        }
                    }
                    writer.WriteEndObject();
                }
                writer.WriteEndArray();
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }
}
