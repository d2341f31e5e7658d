// The stand-in for SQL Server over PostgreSQL: the command. Plain SQL is translated from T-SQL (see TSql);
// a stored procedure is a PostgreSQL function of the same name in lower case, in schema dbo.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using Npgsql;

namespace SqlServerStandIn
{
    public sealed class StandInCommand : DbCommand
    {
        // USP_X @A, @B OUTPUT (also EXEC USP_X, [USP_X], dbo.USP_X, [dbo].[USP_X], no arguments).
        private static readonly Regex TextCall = new Regex(
            @"^\s*(?:EXEC(?:UTE)?\s+)?(?:\[?dbo\]?\.)?\[?(?<name>\w+)\]?(?:\s+(?<arg>@\w+(?:\s+OUT(?:PUT)?)?)(?:\s*,\s*(?<arg>@\w+(?:\s+OUT(?:PUT)?)?))*)?\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private static readonly HashSet<string> NotProcedures = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "SELECT", "RETURN", "PRINT", "COMMIT", "ROLLBACK", "BEGIN", "END" };

        // Whether a function returns SETOF refcursor, by function name.
        private static readonly ConcurrentDictionary<string, bool> CursorFunctions = new ConcurrentDictionary<string, bool>();

        private readonly StandInParameterCollection _parameters = new StandInParameterCollection();

        public override string CommandText { get; set; } = string.Empty;
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbTransaction DbTransaction { get; set; }
        protected override DbParameterCollection DbParameterCollection => _parameters;

        protected override DbParameter CreateDbParameter() => new System.Data.SqlClient.SqlParameter();
        /// <summary>
        /// Prepare and Cancel do nothing here, unlike SqlCommand.Cancel, which tries to stop a
        /// running command. Here a command runs until it ends or times out.
        /// </summary>
        public override void Prepare() { }
        public override void Cancel() { }

        public override int ExecuteNonQuery()
        {
            var call = Build();
            if (call.Procedure == null) return call.Command.ExecuteNonQuery();
            if (call.ReturnsCursors) FetchCursors(call);
            else if (call.Outputs.Count > 0) LoadWithOutputs(call);
            else call.Command.ExecuteNonQuery();
            // A procedure call always reports -1 here, whatever rows it changed, whereas
            // SqlCommand gives the rows its statements affected unless NOCOUNT is on. Plain SQL
            // returns Npgsql's count.
            return -1;
        }

        public override object ExecuteScalar()
        {
            using (var reader = ExecuteDbDataReader(CommandBehavior.Default))
            {
                return reader.Read() && reader.FieldCount > 0 ? reader.GetValue(0) : null;
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            var call = Build();
            if (call.ReturnsCursors) return new DataTableReader(FetchCursors(call).ToArray());
            // With OUT parameters, this reader yields the output row itself as a result set, and
            // the parameters are filled before the reader is read. SqlClient gives output values
            // only after its reader is closed, and never as rows.
            if (call.Procedure != null && call.Outputs.Count > 0) return new DataTableReader(LoadWithOutputs(call));
            return new StandInDataReader(call.Command.ExecuteReader(behavior));
        }

        // SqlClient does not send a parameter whose Value is null, and SQL Server then names it as missing
        // (a table-valued one, whose default is an empty table, goes on as NULL).
        private static bool NotSent(DbParameter parameter) => parameter.Value == null && parameter.Direction == ParameterDirection.Input
            && !(parameter is System.Data.SqlClient.SqlParameter sql && sql.SqlDbType == SqlDbType.Structured);

        private static InvalidOperationException NotSupplied(string name) =>
            new InvalidOperationException("The parameterized query expects the parameter '@" + name + "', which was not supplied.");

        private sealed class Call
        {
            public NpgsqlCommand Command;
            public string Procedure; // null for plain SQL
            public bool ReturnsCursors;
            public readonly List<DbParameter> Outputs = new List<DbParameter>();
        }

        /// <summary>Makes the Npgsql command for this command's text, type and parameters.</summary>
        private Call Build()
        {
            var connection = (StandInConnection)Connection ?? throw new InvalidOperationException("The command has no connection.");
            // A command with no Transaction of its own joins the connection's open one here.
            // SqlCommand instead throws when its connection has a pending local transaction that
            // the command was not given.
            var transaction = (StandInTransaction)Transaction ?? connection.CurrentTransaction;
            var call = new Call { Command = new NpgsqlCommand(null, connection.Inner, transaction?.Inner) { CommandTimeout = CommandTimeout } };

            // Arguments of a procedure call: (argument name for named notation or null, parameter).
            var arguments = new List<KeyValuePair<string, DbParameter>>();
            Match textCall;
            if (CommandType == CommandType.StoredProcedure)
            {
                call.Procedure = ProcedureName(CommandText);
                foreach (DbParameter parameter in _parameters)
                {
                    // A ReturnValue parameter is neither passed nor filled here, so it keeps its
                    // Value. SqlClient would set it to the procedure's return code.
                    if (parameter.Direction == ParameterDirection.Output || parameter.Direction == ParameterDirection.InputOutput)
                        call.Outputs.Add(parameter);
                    // As SqlClient, an input whose Value is null (not DBNull) is not sent: the function's DEFAULT applies.
                    if ((parameter.Direction == ParameterDirection.Input && !NotSent(parameter)) || parameter.Direction == ParameterDirection.InputOutput)
                    {
                        string name = StandInParameterCollection.Name(parameter.ParameterName).ToLowerInvariant();
                        arguments.Add(new KeyValuePair<string, DbParameter>(name.Length == 0 ? null : name, parameter));
                    }
                }
            }
            else if ((textCall = TextCall.Match(CommandText)).Success && !NotProcedures.Contains(textCall.Groups["name"].Value))
            {
                call.Procedure = textCall.Groups["name"].Value.ToLowerInvariant();
                foreach (Capture argument in textCall.Groups["arg"].Captures)
                {
                    string name = Regex.Match(argument.Value, @"@(\w+)").Groups[1].Value;
                    bool output = Regex.IsMatch(argument.Value, @"\s+OUT", RegexOptions.IgnoreCase);
                    var parameter = _parameters.Find(name) ?? throw new InvalidOperationException("Must declare the scalar variable @" + name + ".");
                    if (NotSent(parameter)) throw NotSupplied(name);
                    if (output) call.Outputs.Add(parameter);
                    if (!output || parameter.Direction == ParameterDirection.InputOutput)
                        arguments.Add(new KeyValuePair<string, DbParameter>(null, parameter));
                }
            }
            else
            {
                var names = new Dictionary<DbParameter, string>();
                call.Command.CommandText = TSql.ToPostgres(CommandText, name =>
                {
                    var parameter = _parameters.Find(name);
                    if (parameter == null) return "@" + name;
                    if (NotSent(parameter)) throw NotSupplied(name);
                    if (!names.TryGetValue(parameter, out string npgsqlName))
                    {
                        var converted = ParameterConversion.ToNpgsql("p" + names.Count, parameter);
                        // A null of no known type (EF leaves null strings untyped) can't be a bare parameter here: it is NULL.
                        if (converted.Value is DBNull && converted.NpgsqlDbType == NpgsqlTypes.NpgsqlDbType.Unknown) return "NULL";
                        names.Add(parameter, npgsqlName = converted.ParameterName);
                        call.Command.Parameters.Add(converted);
                    }
                    return "@" + npgsqlName;
                });
                return call;
            }

            var list = new List<string>();
            foreach (var argument in arguments)
            {
                string npgsqlName = "p" + list.Count;
                call.Command.Parameters.Add(ParameterConversion.ToNpgsql(npgsqlName, argument.Value));
                list.Add((argument.Key == null ? string.Empty : "\"" + argument.Key + "\" => ") + "@" + npgsqlName);
            }
            call.Command.CommandText = "SELECT * FROM \"" + call.Procedure + "\"(" + string.Join(", ", list) + ")";
            call.ReturnsCursors = CursorFunctions.GetOrAdd(call.Procedure, name =>
            {
                using (var lookup = new NpgsqlCommand(
                    "SELECT EXISTS (SELECT 1 FROM pg_proc WHERE proname = @name AND proretset AND prorettype = 'refcursor'::regtype)",
                    connection.Inner, transaction?.Inner))
                {
                    lookup.Parameters.AddWithValue("name", name);
                    return (bool)lookup.ExecuteScalar();
                }
            });
            return call;
        }

        private static string ProcedureName(string text) =>
            text.Trim().Split('.').Last().Trim('[', ']', ' ').ToLowerInvariant();

        /// <summary>Runs a function that has OUT parameters and reads them back from its (single) result row.</summary>
        private static DataTable LoadWithOutputs(Call call)
        {
            DataTable table;
            using (var reader = call.Command.ExecuteReader())
            {
                table = Load(reader);
            }
            foreach (var parameter in call.Outputs)
            {
                string column = StandInParameterCollection.Name(parameter.ParameterName);
                parameter.Value = table.Rows.Count > 0 && table.Columns.Contains(column) ? table.Rows[0][column] : DBNull.Value;
            }
            return table;
        }

        /// <summary>Runs a function returning SETOF refcursor inside a transaction and fetches each cursor as one table.</summary>
        private static List<DataTable> FetchCursors(Call call)
        {
            var command = call.Command;
            NpgsqlTransaction own = command.Transaction == null ? command.Transaction = command.Connection.BeginTransaction() : null;
            try
            {
                var cursors = new List<string>();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read()) cursors.Add(reader.GetString(0));
                }
                var tables = new List<DataTable>();
                foreach (string cursor in cursors)
                {
                    using (var fetch = new NpgsqlCommand("FETCH ALL FROM \"" + cursor.Replace("\"", "\"\"") + "\"", command.Connection, command.Transaction))
                    using (var reader = fetch.ExecuteReader())
                    {
                        tables.Add(Load(reader));
                    }
                }
                own?.Commit();
                if (tables.Count == 0) tables.Add(new DataTable());
                return tables;
            }
            finally
            {
                own?.Dispose();
            }
        }

        private static DataTable Load(DbDataReader reader)
        {
            reader = new StandInDataReader(reader);
            var table = new DataTable();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                string name = reader.GetName(i), unique = name;
                // In tables built here from cursors or output rows, repeated names get a number:
                // two columns called ID read as ID and ID1. A SqlDataReader keeps both names as
                // they are.
                for (int n = 1; table.Columns.Contains(unique); n++) unique = name + n;
                table.Columns.Add(unique, reader.GetFieldType(i));
            }
            var values = new object[reader.FieldCount];
            while (reader.Read())
            {
                reader.GetValues(values);
                table.Rows.Add(values);
            }
            return table;
        }
    }
}
