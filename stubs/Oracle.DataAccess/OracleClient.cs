// Stand-in for Oracle's ODP.NET provider (namespace Oracle.DataAccess.Client), which cannot be had
// here. It carries only the types and members that the product and its framework call, and runs
// them on PostgreSQL 15 (with orafce) through Npgsql. Oracle behaviour the code relies on:
// - a failed statement inside a transaction rolls back only itself (a savepoint), the earlier
//   statements of the transaction stay;
// - one connection per ambient System.Transactions transaction and connection string, so a
//   TransactionScope commits or rolls back everything that ran inside it;
// - result column names come back in upper case, numbers as decimal;
// - an empty string bound as text is NULL;
// - `DELETE <table> WHERE` without FROM is accepted;
// - the literal '' is NULL, and a number written right before a word (`ID =5AND`) ends there;
// - a database error comes out as OracleException.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using System.Transactions;
using Npgsql;
using NpgsqlTypes;

namespace Oracle.DataAccess.Client
{
    public enum OracleDbType { Blob, Clob, Date, Decimal, Int32, Int64, Varchar2 }

    public class OracleException : DbException
    {
        public OracleException(string message, Exception inner) : base(message, inner) { }
    }

    public class OracleParameter
    {
        public OracleParameter() { }
        public OracleParameter(string name, OracleDbType type) { ParameterName = name; OracleDbType = type; TypeSet = true; }
        public OracleParameter(string name, object value) { ParameterName = name; Value = value; }
        public string ParameterName { get; set; }
        public OracleDbType OracleDbType { get; set; }
        public int Size { get; set; }
        public object Value { get; set; }
        internal bool TypeSet;

        internal NpgsqlParameter ToNpgsql()
        {
            object v = Value ?? DBNull.Value;
            // Oracle keeps an empty text as NULL.
            if (v is string s && s.Length == 0) v = DBNull.Value;
            var p = new NpgsqlParameter(ParameterName.TrimStart(':'), v);
            if (TypeSet)
            {
                switch (OracleDbType)
                {
                    case OracleDbType.Blob: p.NpgsqlDbType = NpgsqlDbType.Bytea; break;
                    case OracleDbType.Clob: case OracleDbType.Varchar2: p.NpgsqlDbType = NpgsqlDbType.Text; break;
                    case OracleDbType.Date: p.NpgsqlDbType = NpgsqlDbType.Timestamp; break;
                    case OracleDbType.Decimal: p.NpgsqlDbType = NpgsqlDbType.Numeric; break;
                    case OracleDbType.Int32: p.NpgsqlDbType = NpgsqlDbType.Integer; break;
                    case OracleDbType.Int64: p.NpgsqlDbType = NpgsqlDbType.Bigint; break;
                }
            }
            return p;
        }
    }

    public class OracleParameterCollection : List<OracleParameter>
    {
        public OracleParameter Add(string name, OracleDbType type)
        {
            var p = new OracleParameter(name, type);
            Add(p);
            return p;
        }

        public OracleParameter Add(string name, OracleDbType type, int size)
        {
            var p = Add(name, type);
            p.Size = size;
            return p;
        }
    }

    public class OracleDataAdapter : IDisposable
    {
        private readonly OracleCommand _command;
        public OracleDataAdapter(OracleCommand command) { _command = command; }

        /// <summary>Reads the whole result into the table, with upper-case column names.</summary>
        public int Fill(DataTable dataTable) => _command.Fill(dataTable);

        public void Dispose() { }
    }

    public class OracleConnection : IDisposable
    {
        // Connections shared by the statements of one ambient transaction, per connection string.
        private static readonly Dictionary<string, TransactionConnection> Shared = new Dictionary<string, TransactionConnection>();
        private NpgsqlConnection _own;
        private TransactionConnection _shared;

        public OracleConnection(string connectionString) { ConnectionString = connectionString; }
        public string ConnectionString { get; set; }

        public void Open()
        {
            System.Transactions.Transaction current = System.Transactions.Transaction.Current;
            if (current == null)
            {
                _own = new NpgsqlConnection(Npgsql_(ConnectionString));
                Run(() => _own.Open());
                return;
            }
            string key = current.TransactionInformation.LocalIdentifier + "|" + ConnectionString;
            lock (Shared)
            {
                if (!Shared.TryGetValue(key, out _shared))
                {
                    _shared = new TransactionConnection(key, ConnectionString);
                    Run(() => _shared.Begin());
                    Shared[key] = _shared;
                    current.EnlistVolatile(_shared, EnlistmentOptions.None);
                }
            }
        }

        public void Close()
        {
            _own?.Dispose();
            _own = null;
            _shared = null;
        }

        public void Dispose() => Close();

        // The stand-in runs the transactions itself, Npgsql must not enlist on its own.
        private static string Npgsql_(string connectionString) =>
            new NpgsqlConnectionStringBuilder(connectionString) { Enlist = false }.ConnectionString;

        internal NpgsqlConnection Npgsql => _own ?? _shared?.Connection;
        internal NpgsqlTransaction Transaction => _shared?.Tx;

        internal static T Run<T>(Func<T> f)
        {
            try { return f(); }
            catch (NpgsqlException ex) { throw new OracleException(Mesaj(ex), ex); }
        }

        internal static void Run(Action a) => Run(() => { a(); return 0; });

        internal static string Mesaj(NpgsqlException ex) =>
            ex is PostgresException pg ? pg.SqlState + ": " + pg.MessageText + (pg.Detail != null ? " (" + pg.Detail + ")" : "") : ex.Message;

        private sealed class TransactionConnection : IEnlistmentNotification
        {
            private readonly string _key;
            public NpgsqlConnection Connection;
            public NpgsqlTransaction Tx;

            public TransactionConnection(string key, string connectionString)
            {
                _key = key;
                Connection = new NpgsqlConnection(Npgsql_(connectionString));
            }

            public void Begin()
            {
                Connection.Open();
                Tx = Connection.BeginTransaction();
            }

            private void End(bool commit)
            {
                lock (Shared) Shared.Remove(_key);
                try
                {
                    if (commit) Tx.Commit(); else Tx.Rollback();
                }
                finally
                {
                    Connection.Dispose();
                }
            }

            public void Prepare(PreparingEnlistment e) => e.Prepared();
            public void Commit(Enlistment e) { End(true); e.Done(); }
            public void Rollback(Enlistment e) { try { End(false); } catch (Exception) { } e.Done(); }
            public void InDoubt(Enlistment e) { Rollback(e); }
        }
    }

    public class OracleCommand : IDisposable
    {
        private static readonly Regex DeleteWithoutFrom = new Regex(@"^\s*DELETE\s+(?!FROM\b)", RegexOptions.IgnoreCase);
        private static readonly Regex Literal = new Regex(@"--[^\n]*|'(?:[^']|'')*'|""[^""]*""|(?<![\w$#.:])\d+(?:\.\d+)?(?=[A-Za-z_])(?![eE][+-]?\d)");

        /// <summary>Oracle's reading of literals: '' is NULL, and a number ends where a word starts.</summary>
        private static string OracleLiteral(Match m) =>
            m.Value == "''" ? "NULL" : char.IsDigit(m.Value[0]) ? m.Value + " " : m.Value;

        public OracleCommand() { }
        public OracleCommand(string sql, OracleConnection conn) { CommandText = sql; Connection = conn; }
        public string CommandText { get; set; }
        public OracleConnection Connection { get; set; }
        public OracleParameterCollection Parameters { get; } = new OracleParameterCollection();

        public int ExecuteNonQuery() => Execute(c => c.ExecuteNonQuery());

        public object ExecuteScalar() => Execute(c => Number(c.ExecuteScalar()));

        internal int Fill(DataTable dt)
        {
            return Execute(c =>
            {
                using (var r = c.ExecuteReader())
                {
                    for (int i = 0; i < r.FieldCount; i++)
                    {
                        Type t = r.GetFieldType(i);
                        dt.Columns.Add(UniqueName(dt, r.GetName(i).ToUpperInvariant()), IsNumber(t) ? typeof(decimal) : t);
                    }
                    var values = new object[r.FieldCount];
                    while (r.Read())
                    {
                        r.GetValues(values);
                        for (int i = 0; i < values.Length; i++) values[i] = Number(values[i]);
                        dt.Rows.Add(values);
                    }
                }
                return dt.Rows.Count;
            });
        }

        public void Dispose() { }

        private static string UniqueName(DataTable dt, string name)
        {
            string n = name;
            for (int i = 1; dt.Columns.Contains(n); i++) n = name + i;
            return n;
        }

        private static bool IsNumber(Type t) =>
            t == typeof(long) || t == typeof(int) || t == typeof(short) || t == typeof(double) || t == typeof(float);

        private static object Number(object v) => v != null && IsNumber(v.GetType()) ? Convert.ToDecimal(v) : v;

        private T Execute<T>(Func<NpgsqlCommand, T> f)
        {
            string sql = Literal.Replace(DeleteWithoutFrom.Replace(CommandText, "DELETE FROM "), OracleLiteral);
            NpgsqlConnection conn = Connection.Npgsql;
            NpgsqlTransaction tx = Connection.Transaction;
            using (var cmd = new NpgsqlCommand(sql, conn, tx))
            {
                foreach (OracleParameter p in Parameters) cmd.Parameters.Add(p.ToNpgsql());
                if (tx == null) return OracleConnection.Run(() => f(cmd));
                // Inside a transaction a failed statement undoes only itself, as on Oracle.
                tx.Save("stmt");
                try
                {
                    T result = f(cmd);
                    tx.Release("stmt");
                    return result;
                }
                catch (NpgsqlException ex)
                {
                    tx.Rollback("stmt");
                    throw new OracleException(OracleConnection.Mesaj(ex), ex);
                }
            }
        }
    }
}
