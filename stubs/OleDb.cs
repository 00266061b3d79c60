// Stand-in for the Jet (MS Access) database engine behind System.Data.OleDb, which Mono ships
// without an implementation. It holds only the OleDb members that the pages call and hands the
// work to SQLite through Mono.Data.Sqlite, turning the Jet SQL they send into SQLite's:
// "select top N" becomes "... LIMIT N", Now() and Choose() are SQLite functions, and a select
// list item that uses an alias defined earlier in the same list gets that alias's expression.
// A "?" value written as a date in a usual form (yyyy-M-d or yyyy/M/d, with an optional H:m or
// H:m:s) is passed on as yyyy-MM-dd or yyyy-MM-dd HH:mm:ss, the form the readers parse, and one
// that is no real date is refused, as Jet does with a date column.
// Compiled into the site's DLL, so these classes win over System.Data's (warning CS0436).
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbException : Exception
    {
        public OleDbException(string message, Exception inner) : base(message, inner) { }
    }

    public class OleDbConnection
    {
        static OleDbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(JetNow));
            SqliteFunction.RegisterFunction(typeof(JetChoose));
        }

        internal readonly SqliteConnection Inner;

        public OleDbConnection(string connectionString)
        {
            Inner = new SqliteConnection(connectionString);
        }

        public ConnectionState State
        {
            get { return Inner.State; }
        }

        public void Open()
        {
            try { Inner.Open(); }
            catch (SqliteException e) { throw new OleDbException(e.Message, e); }
        }

        public void Close()
        {
            Inner.Close();
        }

        public OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(Inner.BeginTransaction());
        }

        public OleDbTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            return BeginTransaction();
        }
    }

    public class OleDbTransaction
    {
        internal readonly SqliteTransaction Inner;

        internal OleDbTransaction(SqliteTransaction inner)
        {
            Inner = inner;
        }

        public void Commit()
        {
            Inner.Commit();
        }

        public void Rollback()
        {
            Inner.Rollback();
        }
    }

    public class OleDbParameterCollection
    {
        internal readonly List<object> Values = new List<object>();

        /// <summary>Jet binds "?" placeholders in order, whatever the name.</summary>
        public void AddWithValue(string parameterName, object value)
        {
            Values.Add(value);
        }
    }

    public class OleDbCommand
    {
        private readonly string commandText;
        private readonly OleDbConnection connection;
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            this.commandText = commandText;
            this.connection = connection;
        }

        public OleDbParameterCollection Parameters
        {
            get { return parameters; }
        }

        public OleDbTransaction Transaction { get; set; }

        public int ExecuteNonQuery()
        {
            return Run(c => c.ExecuteNonQuery());
        }

        public object ExecuteScalar()
        {
            return Run(c => c.ExecuteScalar());
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(Run(c => c.ExecuteReader()));
        }

        /// <summary>
        /// Runs the command as SQLite SQL; each "no such column" naming an alias of the select
        /// list is answered by putting the alias's expression in its place and running again.
        /// </summary>
        internal T Run<T>(Func<SqliteCommand, T> action)
        {
            string sql = JetSql.Translate(commandText);
            while (true)
            {
                using (SqliteCommand command = new SqliteCommand(sql, connection.Inner))
                {
                    if (Transaction != null)
                        command.Transaction = Transaction.Inner;
                    foreach (object value in parameters.Values)
                        command.Parameters.Add(new SqliteParameter { Value = JetSql.Value(value) ?? DBNull.Value });
                    try
                    {
                        return action(command);
                    }
                    catch (SqliteException e)
                    {
                        string expanded = JetSql.ExpandAlias(sql, e.Message);
                        if (expanded == null)
                            throw new OleDbException(e.Message, e);
                        sql = expanded;
                    }
                }
            }
        }
    }

    public class OleDbDataReader
    {
        private readonly SqliteDataReader inner;

        internal OleDbDataReader(SqliteDataReader inner)
        {
            this.inner = inner;
        }

        public object this[string name]
        {
            get { return inner[name]; }
        }

        public bool Read()
        {
            return inner.Read();
        }

        public void Close()
        {
            inner.Close();
        }
    }

    public class OleDbDataAdapter
    {
        private readonly OleDbCommand selectCommand;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection connection)
        {
            selectCommand = new OleDbCommand(selectCommandText, connection);
        }

        public OleDbCommand SelectCommand
        {
            get { return selectCommand; }
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            return selectCommand.Run(c => new SqliteDataAdapter(c).Fill(dataSet, srcTable));
        }

        public int Fill(DataSet dataSet, int startRecord, int maxRecords, string srcTable)
        {
            return selectCommand.Run(c => new SqliteDataAdapter(c).Fill(dataSet, startRecord, maxRecords, srcTable));
        }
    }

    internal static class JetSql
    {
        private static readonly Regex Top = new Regex(@"^\s*select\s+top\s+(\d+)\s+", RegexOptions.IgnoreCase);
        private static readonly Regex MissingColumn = new Regex(@"no such column: (\w+)");
        private static readonly Regex DateText = new Regex(@"^\s*\d{4}[-/]\d{1,2}[-/]\d{1,2}(\s+\d{1,2}:\d{1,2}(:\d{1,2})?)?\s*$");
        private static readonly string[] DateForms = { "yyyy-M-d", "yyyy-M-d H:m", "yyyy-M-d H:m:s" };

        /// <summary>A date written in a usual form, in the one form of the database; else the value.</summary>
        public static object Value(object value)
        {
            Match date = DateText.Match(value as string ?? "");
            if (!date.Success)
                return value;
            string text = ((string)value).Trim();
            DateTime parsed;
            if (!DateTime.TryParseExact(text.Replace('/', '-'), DateForms, CultureInfo.InvariantCulture, DateTimeStyles.AllowInnerWhite, out parsed))
                throw new OleDbException("Data type mismatch: " + text + " is no date", null);
            return parsed.ToString(date.Groups[1].Success ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public static string Translate(string sql)
        {
            Match top = Top.Match(sql);
            if (!top.Success)
                return sql;
            return "SELECT " + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
        }

        /// <summary>
        /// For "no such column: X" where X is defined as "expr as X" in the select list, returns
        /// the SQL with the later uses of X replaced by "(expr)"; else null.
        /// </summary>
        public static string ExpandAlias(string sql, string message)
        {
            Match missing = MissingColumn.Match(message);
            if (!missing.Success)
                return null;
            string alias = missing.Groups[1].Value;
            Match definition = Regex.Match(sql, @"\s+as\s+" + alias + @"\b", RegexOptions.IgnoreCase);
            if (!definition.Success)
                return null;
            int start = definition.Index;
            int depth = 0;
            while (start > 0)
            {
                char c = sql[start - 1];
                if (c == ')') depth++;
                else if (c == '(') { if (depth == 0) break; depth--; }
                else if (c == ',' && depth == 0) break;
                start--;
            }
            string expression = sql.Substring(start, definition.Index - start).Trim();
            if (expression.StartsWith("select ", StringComparison.OrdinalIgnoreCase))
                expression = expression.Substring(7).Trim();
            int after = definition.Index + definition.Length;
            string rest = Regex.Replace(sql.Substring(after), @"(?<![\w.])" + alias + @"\b", "(" + expression + ")", RegexOptions.IgnoreCase);
            return sql.Substring(0, after) + rest;
        }
    }

    /// <summary>Jet's Now(): the server's local date and time.</summary>
    [SqliteFunction(Name = "Now", Arguments = 0, FuncType = FunctionType.Scalar)]
    internal class JetNow : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }

    /// <summary>Jet's Choose(i, a, b, ...): the i-th of the values after the index, from 1.</summary>
    [SqliteFunction(Name = "Choose", Arguments = -1, FuncType = FunctionType.Scalar)]
    internal class JetChoose : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            int index = Convert.ToInt32(args[0]);
            return index >= 1 && index < args.Length ? args[index] : null;
        }
    }
}
