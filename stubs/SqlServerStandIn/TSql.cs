// The stand-in for SQL Server over PostgreSQL: turns the T-SQL that EF6's SQL Server provider and the
// library's own SQL text write into PostgreSQL. Each rule covers what that SQL contains, no more.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    internal static class TSql
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;

        /// <summary>
        /// Translates <paramref name="sql"/>; each parameter marker @name is replaced by what
        /// <paramref name="parameter"/> returns for its name (without @).
        /// </summary>
        public static string ToPostgres(string sql, Func<string, string> parameter)
        {
            // String literals are set aside so that no rule touches them; N'..' becomes '..'.
            var literals = new List<string>();
            sql = Regex.Replace(sql, @"(?:\bN)?'(?:[^']|'')*'", m =>
            {
                literals.Add(m.Value.StartsWith("'") ? m.Value : m.Value.Substring(1));
                return "\u0001" + (literals.Count - 1) + "\u0002";
            });

            // EF reads back generated values with a SELECT guarded by @@ROWCOUNT: that is RETURNING here,
            // each column under its name as EF wrote it (EF finds them by name, matching case).
            if (sql.Contains("@@ROWCOUNT")) sql = Regex.Replace(sql,
                @"\s*\bSELECT\s+(?<columns>.+?)\s+FROM\s+\S+(?:\s+AS\s+(?<alias>\S+))?\s+WHERE\s+@@ROWCOUNT\s*>\s*0\s+AND\s+[^;]*",
                m => "\nRETURNING " + string.Join(", ", m.Groups["columns"].Value.Split(',').Select(column =>
                {
                    column = column.Trim();
                    if (m.Groups["alias"].Success) column = column.Replace(m.Groups["alias"].Value + ".", string.Empty);
                    return column + " AS \"" + column.Trim('[', ']') + "\"";
                })),
                Options | RegexOptions.Singleline);

            sql = Regex.Replace(sql, @"\[([^\]]*)\]", m => "\"" + m.Groups[1].Value.ToLowerInvariant() + "\"");
            sql = Regex.Replace(sql, @"\bINSERT\s+(?!INTO\b)", "INSERT INTO ", Options);
            sql = Regex.Replace(sql, @"\bDELETE\s+(?!FROM\b)", "DELETE FROM ", Options);

            sql = TopToLimit(sql);
            sql = Regex.Replace(sql, @"\bCROSS\s+APPLY\b", "CROSS JOIN LATERAL", Options);
            sql = OuterApply(sql);
            sql = Regex.Replace(sql, TypePattern, m => PostgresType(m.Groups["type"].Value.ToLowerInvariant(), m.Groups["size"].Value), Options);
            sql = Regex.Replace(sql, @"\b(?:SysDateTime|GETDATE)\s*\(\s*\)", "LOCALTIMESTAMP", Options);
            sql = Regex.Replace(sql, @"\bLEN\s*\(", "LENGTH(", Options);
            sql = Regex.Replace(sql, @"\bLIKE\b", "ILIKE", Options); // SQL Server's default collation ignores case
            // SQL Server sorts nulls first going up and last going down; PostgreSQL the other way round.
            sql = Regex.Replace(sql, @"(?<![""\w.])(ASC|DESC)(?![""\w])(?!\s+NULLS\b)", m => m.Value + (m.Value.ToUpperInvariant() == "ASC" ? " NULLS FIRST" : " NULLS LAST"), Options);
            sql = ReplaceCall(sql, "CHARINDEX", a => "STRPOS(" + a[1] + ", " + a[0] + ")");
            sql = ReplaceCall(sql, "DATEPART", a => "CAST(FLOOR(DATE_PART('" + DatePart(a[0].Trim()) + "', " + a[1] + "))" +
                (a[0].Trim().Equals("weekday", StringComparison.OrdinalIgnoreCase) ? " + 1" : string.Empty) + " AS integer)");

            sql = Regex.Replace(sql, @"(?<![@\w])@(\w+)", m => parameter(m.Groups[1].Value));
            return Regex.Replace(sql, "\u0001(\\d+)\u0002", m => literals[int.Parse(m.Groups[1].Value)]);
        }

        /// <summary><c>SELECT [DISTINCT] TOP (n) ...</c> becomes <c>SELECT [DISTINCT] ... LIMIT n</c> at the end of that SELECT.</summary>
        private static string TopToLimit(string sql)
        {
            var top = new Regex(@"\bSELECT(\s+DISTINCT)?\s+TOP\s*\(", Options);
            for (var m = top.Match(sql); m.Success; m = top.Match(sql, m.Index + 1))
            {
                int open = m.Index + m.Length - 1, close = MatchingParen(sql, open), end = EndOfSelect(sql, close + 1);
                sql = sql.Substring(0, m.Index) + "SELECT" + m.Groups[1].Value + sql.Substring(close + 1, end - close - 1).TrimEnd()
                    + " LIMIT " + sql.Substring(open + 1, close - open - 1).Trim() + " " + sql.Substring(end);
            }
            return sql;
        }

        /// <summary>Where the SELECT that goes on at <paramref name="start"/> ends: its closing parenthesis, a set operator, ';' or the end.</summary>
        private static int EndOfSelect(string sql, int start)
        {
            var setOperator = new Regex(@"\G(?:UNION|EXCEPT|INTERSECT)\b", Options);
            int depth = 0;
            for (int i = start; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '(') depth++;
                else if (c == ')' && depth-- == 0) return i;
                else if (depth == 0 && (c == ';' || (i > 0 && !char.IsLetterOrDigit(sql[i - 1]) && setOperator.IsMatch(sql, i)))) return i;
            }
            return sql.Length;
        }

        /// <summary><c>OUTER APPLY (...) AS x</c> becomes <c>LEFT JOIN LATERAL (...) AS x ON true</c>.</summary>
        private static string OuterApply(string sql)
        {
            var apply = new Regex(@"\bOUTER\s+APPLY\s*\(", Options);
            for (var m = apply.Match(sql); m.Success; m = apply.Match(sql, m.Index + 1))
            {
                int close = MatchingParen(sql, m.Index + m.Length - 1);
                var alias = new Regex(@"\G\s+AS\s+(?:""[^""]*""|\w+)", Options).Match(sql, close + 1);
                int end = close + 1 + (alias.Success ? alias.Length : 0);
                sql = sql.Substring(0, m.Index) + "LEFT JOIN LATERAL (" + sql.Substring(m.Index + m.Length, end - m.Index - m.Length)
                    + " ON true" + sql.Substring(end);
            }
            return sql;
        }

        private const string TypePattern =
            @"\bAS\s+(?<type>nvarchar|varchar|nchar|char|datetime2|datetime|smalldatetime|date|time|bit|tinyint|smallint|int|bigint|decimal|numeric|money|float|real|uniqueidentifier|varbinary|binary)\b(?<size>\s*\(\s*(?:max|\d+(?:\s*,\s*\d+)?)\s*\))?";

        private static string PostgresType(string type, string size)
        {
            bool max = size.IndexOf("max", StringComparison.OrdinalIgnoreCase) >= 0;
            switch (type)
            {
                case "nvarchar":
                case "varchar": return "AS " + (size.Length == 0 || max ? "text" : "varchar" + size);
                case "nchar":
                case "char": return "AS " + (size.Length == 0 || max ? "text" : "char" + size);
                case "datetime2":
                case "datetime":
                case "smalldatetime": return "AS timestamp(3)";
                case "time": return "AS time";
                case "bit": return "AS boolean";
                case "tinyint": return "AS smallint";
                case "int": return "AS integer";
                case "money": return "AS numeric(19,4)";
                case "float": return "AS double precision";
                case "uniqueidentifier": return "AS uuid";
                case "varbinary":
                case "binary": return "AS bytea";
                default: return "AS " + type + size; // date, smallint, bigint, decimal, numeric, real
            }
        }

        private static string DatePart(string part)
        {
            switch (part.ToLowerInvariant())
            {
                case "dayofyear": return "doy";
                case "weekday": return "dow";
                case "millisecond": return "milliseconds";
                default: return part.ToLowerInvariant();
            }
        }

        /// <summary>Replaces each call <c>name(a, b, ...)</c>, innermost first, by what <paramref name="replace"/> makes of its arguments.</summary>
        private static string ReplaceCall(string sql, string name, Func<string[], string> replace)
        {
            var calls = Regex.Matches(sql, @"\b" + name + @"\s*\(", Options);
            for (int k = calls.Count - 1; k >= 0; k--)
            {
                var m = calls[k];
                int open = m.Index + m.Length - 1, close = MatchingParen(sql, open);
                var args = new List<string>();
                for (int i = open + 1, depth = 0, from = i; i <= close; i++)
                {
                    if (sql[i] == '(') depth++;
                    else if (sql[i] == ')' && depth > 0) depth--;
                    else if (depth == 0 && (sql[i] == ',' || i == close))
                    {
                        args.Add(sql.Substring(from, i - from).Trim());
                        from = i + 1;
                    }
                }
                sql = sql.Substring(0, m.Index) + replace(args.ToArray()) + sql.Substring(close + 1);
            }
            return sql;
        }

        private static int MatchingParen(string sql, int open)
        {
            for (int i = open + 1, depth = 0; i < sql.Length; i++)
            {
                if (sql[i] == '(') depth++;
                else if (sql[i] == ')' && depth-- == 0) return i;
            }
            throw new InvalidOperationException("Unbalanced parentheses in: " + sql);
        }
    }
}
