/*
 * Builds one SQL statement through chained calls and runs it through a PriviVel database object,
 * retrying when it fails. The Select, Where, Set, Values and limit methods append text to private
 * fields and add named parameters to Parameters. GenSql joins those fields in a fixed clause
 * order. Subclasses supply the TOP/LIMIT text and the quoting of names. Each read or execute
 * method opens a fresh connection for every attempt and gets an adapter or command from the
 * database object. On failure it waits half a second, calls CheckTable and tries again up to a
 * fixed count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Newtonsoft.Json;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Meters;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Databases;

namespace Stimulsoft.Server
{
    internal abstract class StiQuery
    {
        #region Variables
        /// <summary>
        /// This is a count of retries, not of attempts: Execute runs at most 1 + 1 = 2 times before
        /// the last exception propagates.
        /// </summary>
        private const int executeRepeatCount = 1;
        /// <summary>
        /// Shared by every read method. With 5, a read is tried up to six times with a 0.5 s wait
        /// before each retry, so a lasting failure is rethrown after about 2.5 s of waiting.
        /// </summary>
        private const int fetchRepeatCount = 5;
        protected PriviVel database;
        protected IStiTable table;
        /// <summary>
        /// When set, SELECT lists both tables, and the condition linking them has to come from the
        /// two-table Where overload.
        /// </summary>
        protected IStiTable table2;
        /// <summary>
        /// Comma-joined select list; null means SELECT *. Count overwrites it, while SelectField,
        /// SelectFunction and SelectSubstringField append to it.
        /// </summary>
        protected string select;
        /// <summary>
        /// Filled only by Values for INSERT; the @ placeholders reuse these exact names, so they
        /// must match the parameter names.
        /// </summary>
        protected string[] columns;
        protected string set;
        /// <summary>
        /// Comma-joined INSERTED.x list, written as an OUTPUT clause after the SET text of an
        /// UPDATE.
        /// </summary>
        protected string output;
        /// <summary>
        /// Accumulated condition text; null means no WHERE clause. Each Where method appends to it,
        /// joined by and, or by or once isOrMode is set.
        /// </summary>
        private string where;
        /// <summary>
        /// Top and the Limit pair are kept apart: setting one clears the other, so the subclass
        /// generators see at most one kind of row cap.
        /// </summary>
        protected int? top = null;
        protected int? limitIndex = null;
        protected int? limitCount = null;
        protected string groupBy;
        protected string orderBy;
        protected string orderByDesc;
        protected internal StiDataQueryType type;
        private List<StiParameter> parameters;
        /// <summary>
        /// Once WhereOr sets it, every condition added afterwards is joined with or; nothing in
        /// this class resets it.
        /// </summary>
        private bool isOrMode;
        #endregion

        #region Properties
        public List<StiParameter> Parameters
        {
            get
            {
                if (this.parameters == null)
                    this.parameters = new List<StiParameter>();

                return this.parameters;
            }
        }
        #endregion

        #region Methods
        internal protected string GenSql()
        {
            var sb = new StringBuilder();
            sb = this.GenDeleteSql(sb);
            sb = this.GenInsertSql(sb);
            sb = this.GenSelectSql(sb);
            sb = this.GenUpdateSql(sb);
            // WHERE is generated after all four heads, so it follows SELECT ... FROM and also
            // UPDATE ... SET ... OUTPUT.
            sb = this.GenWhereSql(sb);
            // GROUP BY is generated before ORDER BY because SQL requires that clause order.
            sb = this.GenGroupBySql(sb);
            sb = this.GenOrderBySql(sb);
            sb = this.GenLimitSql(sb);
            return sb.ToString();
        }

        protected virtual StringBuilder GenDeleteSql(StringBuilder sb)
        {
            if (this.type != StiDataQueryType.Delete)
                return sb;

            return sb.AppendFormat("DELETE FROM {0} ", this.GetQueryTableName());
        }

        protected virtual StringBuilder GenInsertSql(StringBuilder sb)
        {
            if (this.type != StiDataQueryType.Insert)
                return sb;

            var cols = new StringBuilder();
            var vsql = new StringBuilder();

            if (this.columns != null)
            {
                foreach (var item in this.columns)
                {
                    // The separator is added before every item except the first.
                    if (cols.Length > 0) cols = cols.Append(", ");
                    if (vsql.Length > 0) vsql = vsql.Append(", ");
                    cols = cols.Append(this.GetQueryColumnName(item));
                    vsql = vsql.AppendFormat("@{0}", item);
                }
            }

            return sb.AppendFormat("INSERT INTO {0} ({1}) VALUES ({2}) ", this.GetQueryTableName(), cols, vsql);
        }

        protected virtual StringBuilder GenSelectSql(StringBuilder sb)
        {
            if (this.type != StiDataQueryType.Select)
                return sb;

            sb = sb.Append("SELECT ");

            // The subclass decides what text, if any, goes between SELECT and the select list for
            // the top value.
            sb = this.GenTopSql(sb);

            return sb.AppendFormat(" {0} FROM {1} ", this.select ?? "*", this.GetSelectQueryTableName());
        }

        /// <summary>
        /// With a second table both names are listed with a comma. That is a plain cross product
        /// unless a two-table Where supplies the join condition.
        /// </summary>
        private string GetSelectQueryTableName()
        {            
            if (this.table2 != null)
                return string.Format("{0}, {1}", GetQueryTableName(this.table), GetQueryTableName(this.table2));

            return this.GetQueryTableName();
        }

        protected abstract StringBuilder GenTopSql(StringBuilder sb);

        protected virtual StringBuilder GenUpdateSql(StringBuilder sb)
        {
            if (this.type != StiDataQueryType.Update)
                return sb;

            // set must be filled by Set calls beforehand. OUTPUT follows it, and WHERE is added
            // later by GenSql, so it still comes last.
            sb = sb.AppendFormat("UPDATE {0} SET {1} ", this.GetQueryTableName(), this.set);
            if (this.output != null)
                sb = sb.AppendFormat("OUTPUT {0} ", this.output);
                        
            return sb;
        }

        protected virtual StringBuilder GenWhereSql(StringBuilder sb)
        {
            if (this.where != null)
                sb = sb.AppendFormat("WHERE {0} ", this.where);

            return sb;
        }

        protected virtual StringBuilder GenOrderBySql(StringBuilder sb)
        {
            // OrderBy and OrderByDesc each store a single expression, so a later call replaces the
            // earlier one rather than adding to it.
            if (this.orderBy != null)
                sb = sb.AppendFormat("ORDER BY {0} ", this.orderBy);

            if (this.orderByDesc!= null)
                sb = sb.AppendFormat("ORDER BY {0} DESC ", this.orderByDesc);

            return sb;
        }

        protected virtual StringBuilder GenGroupBySql(StringBuilder sb)
        {
            if (this.groupBy != null)
                sb = sb.AppendFormat("GROUP BY {0} ", this.groupBy);

            return sb;
        }

        /// <summary>
        /// Dialect hook for limitIndex and limitCount; its text is the last part of the statement.
        /// </summary>
        protected abstract StringBuilder GenLimitSql(StringBuilder sb);
        #endregion

        #region Static
        /// <summary>
        /// Maps Op to its SQL operator; any value not listed falls back to =.
        /// </summary>
        private static String GetOper(Op oper)
        {
            string operStr = "=";
            switch (oper)
            {
                case Op.NotEqual: operStr = "<>"; break;
                case Op.Equal: operStr = "="; break;
                case Op.Greater: operStr = ">"; break;
                case Op.GreaterOrEqual: operStr = ">="; break;
                case Op.Less: operStr = "<"; break;
                case Op.LessOrEqual: operStr = "<="; break;
            }
            return operStr;
        }
        #endregion

        #region Methods.Get
        /// <summary>
        /// Reads the whole result into a DataTable. Each attempt opens its own connection and
        /// adapter, and after the last allowed retry the exception is rethrown unchanged.
        /// </summary>
        public virtual DataTable FetchTable()
        {
            int repeatCount = 0;
            while (true)
            {
                using (DbConnection connection = this.database.OpenConnection())
                {
                    using (DbDataAdapter adapter = this.database.CreateAdapter(connection))
                    {
                        try
                        {
                            var dt = new DataTable();
                            adapter.Fill(dt);
                            return dt;
                        }
                        catch 
                        {
                            // A bare throw keeps the original stack trace.
                            if (repeatCount >= fetchRepeatCount)
                            {
                                throw;
                            }

                            repeatCount++;

                            // A blocking half-second wait that holds the calling thread before the
                            // retry.
                            Task.Delay(TimeSpan.FromSeconds(0.5)).Wait();
                            // This runs inside catch, before finally closes the connection, so
                            // CheckTable gets this attempt's connection.
                            PriviVel.Get(this.database.Table).CheckTable(connection);
                        }
                        finally
                        {
                            // Closing here, and disposing through using, means each loop iteration
                            // starts with a new connection.
                            connection.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts each row with the database object's GetValue and casts with as. A row whose
        /// value is not a T therefore becomes a null entry in the returned list.
        /// </summary>
        public virtual List<T> FetchAll<T>()
            where T : StiKeyObject
        {
            int repeatCount = 0;
            while (true)
            {
                using (DbConnection connection = this.database.OpenConnection())
                {
                    using (DbDataAdapter adapter = this.database.CreateAdapter(connection))
                    {
                        try
                        {
                            var dt = new DataTable();
                            adapter.Fill(dt);
                                                        
                            // One budget of three row recoveries for the whole result, not three
                            // per row.
                            int repeatCountGetValue = 3;
                            // True only while the first row is processed, because the loop sets it
                            // false after every row.
                            bool checkDatabase = true;
                            var values = new List<T>();
                            for (int i = 0; i < dt.Rows.Count; ++i)
                            {
                                var row = dt.Rows[i];

                                try
                                {
                                    values.Add(this.database.GetValue(row) as T);
                                }
                                catch (Exception e)
                                {
                                    // Recovery calls CheckTable. On the first row it also clears
                                    // and refills the table and rereads row 0. On later rows it
                                    // converts the same row again without refilling. Any error in
                                    // the recovery is swallowed, and the original error is logged
                                    // either way.
                                    if (repeatCountGetValue > 0)
                                    {
                                        repeatCountGetValue--;

                                        try
                                        {
                                            PriviVel.Get(this.database.Table).CheckTable(connection);

                                            if (checkDatabase)
                                            {
                                                dt.Rows.Clear();
                                                adapter.Fill(dt);
                                                // If the refill returns no rows, row becomes null
                                                // and is still passed to GetValue; whatever that
                                                // raises is swallowed by the inner catch.
                                                row = dt.Rows.Count > 0 ? dt.Rows[0] : null;
                                            }

                                            values.Add(this.database.GetValue(row) as T);
                                        }
                                        catch { }
                                    }

                                    StiLog.Connections.WriteError(e);
                                }

                                checkDatabase = false;
                            }

                            // Marks loaded objects as stored. Null entries are skipped here but
                            // stay in the list.
                            values.Where(i => i != null).ToList().ForEach(i => i.IsStored = true);

                            return values;
                        }
                        catch
                        {
                            if (repeatCount >= fetchRepeatCount)
                                throw;

                            repeatCount++;
                            
                            Task.Delay(TimeSpan.FromSeconds(0.5)).Wait();
                            PriviVel.Get(this.database.Table).CheckTable(connection);
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Like FetchAll, but converts each row's GetValue result to T with Convert.ChangeType. A
        /// row that fails is logged and left out, so the list can be shorter than the result.
        /// </summary>
        public virtual List<T> FetchAllValues<T>()
        {
            int repeatCount = 0;
            while (true)
            {
                using (DbConnection connection = this.database.OpenConnection())
                {
                    using (DbDataAdapter adapter = this.database.CreateAdapter(connection))
                    {
                        try
                        {
                            var dt = new DataTable();
                            adapter.Fill(dt);

                            var values = new List<T>();
                            foreach (DataRow row in dt.Rows)
                            {
                                try
                                {
                                    var value = this.database.GetValue(row);
                                    values.Add((T)Convert.ChangeType(value, typeof(T)));
                                }
                                catch (Exception e)
                                {
                                    StiLog.Connections.WriteError(e);
                                }
                            }

                            return values;
                        }
                        catch
                        {
                            if (repeatCount >= fetchRepeatCount)
                                throw;

                            repeatCount++;

                            Task.Delay(TimeSpan.FromSeconds(0.5)).Wait();
                            PriviVel.Get(this.database.Table).CheckTable(connection);
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Forces Top(1), which also clears any earlier Limit. Returns the first row as a T marked
        /// stored, or null when there is no row or the value is not a T.
        /// </summary>
        public virtual T Get<T>()
            where T : StiKeyObject
        {
            this.Top(1);
            int repeatCount = 0;

            while (true)
            {
                using (DbConnection connection = this.database.OpenConnection())
                {
                    using (DbDataAdapter adapter = this.database.CreateAdapter(connection))
                    {
                        try
                        {
                            var dt = new DataTable();
                            adapter.Fill(dt);
                            // An empty result is not an error and returns null without any retry.
                            if (dt.Rows.Count == 0) return null;
                            
                            var value = this.database.GetValue(dt.Rows[0]) as T;
                            if (value != null)
                                value.IsStored = true;

                            return value;
                        }
                        catch 
                        {
                            if (repeatCount >= fetchRepeatCount)
                                throw;

                            repeatCount++;

                            Task.Delay(TimeSpan.FromSeconds(0.5)).Wait();
                            PriviVel.Get(this.database.Table).CheckTable(connection);
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the database object's command with ExecuteNonQuery, and break leaves the loop on
        /// success. With one retry allowed, a failing statement is sent at most twice.
        /// </summary>
        public virtual void Execute()
        {
            int repeatCount = 0;
            while (true)
            {
                using (DbConnection connection = this.database.OpenConnection())
                {
                    using (DbCommand command = this.database.CreateCommand(connection))
                    {
                        try
                        {
                            command.ExecuteNonQuery();
                            break;
                        }
                        catch
                        {
                            if (repeatCount >= executeRepeatCount)
                                throw;

                            repeatCount++;

                            Task.Delay(TimeSpan.FromSeconds(0.5)).Wait();
                            PriviVel.Get(this.database.Table).CheckTable(connection);
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends Key to the select list rather than replacing it, limits the result to one row,
        /// and reports whether anything came back.
        /// </summary>
        public virtual bool Any()
        {
            this.SelectField("Key").Top(1);
            int repeatCount = 0;

            while (true)
            {
                using (DbConnection connection = this.database.OpenConnection())
                {
                    using (DbDataAdapter adapter = this.database.CreateAdapter(connection))
                    {
                        try
                        {
                            var dt = new DataTable();
                            adapter.Fill(dt);
                            return dt.Rows.Count > 0;
                        }
                        catch 
                        {
                            if (repeatCount >= fetchRepeatCount)
                                throw;

                            repeatCount++;

                            Task.Delay(TimeSpan.FromSeconds(0.5)).Wait();
                            PriviVel.Get(this.database.Table).CheckTable(connection);
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first cell of the first row converted with Convert.ChangeType, or default(T)
        /// for an empty result, e.g. 0 for int. A DBNull cell cannot become a value type, so that
        /// conversion throws and goes through the retry path.
        /// </summary>
        public virtual T GetFieldValue<T>()
        {
            int repeatCount = 0;
            while (true)
            {
                using (DbConnection connection = this.database.OpenConnection())
                {
                    using (DbDataAdapter adapter = this.database.CreateAdapter(connection))
                    {
                        try
                        {
                            var dt = new DataTable();
                            adapter.Fill(dt);
                            if (dt.Rows.Count == 0) return default(T);
                            return (T)Convert.ChangeType(dt.Rows[0][0], typeof(T));
                        }
                        catch
                        {
                            if (repeatCount >= fetchRepeatCount)
                                throw;

                            repeatCount++;

                            Task.Delay(TimeSpan.FromSeconds(0.5)).Wait();
                            PriviVel.Get(this.database.Table).CheckTable(connection);
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the column named by AutoIncColumnName from the first row and returns null when no
        /// row comes back.
        /// </summary>
        public virtual long? GetAutoIncKey()
        {
            int repeatCount = 0;
            while (true)
            {
                using (DbConnection connection = this.database.OpenConnection())
                {
                    using (DbDataAdapter adapter = this.database.CreateAdapter(connection))
                    {
                        try
                        {
                            var dt = new DataTable();
                            adapter.Fill(dt);
                            if (dt.Rows.Count == 0) return null;
                            return (long)Convert.ChangeType(dt.Rows[0][this.database.AutoIncColumnName], typeof(long));
                        }
                        catch
                        {
                            if (repeatCount >= fetchRepeatCount)
                                throw;

                            repeatCount++;

                            Task.Delay(TimeSpan.FromSeconds(0.5)).Wait();
                            PriviVel.Get(this.database.Table).CheckTable(connection);
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the Key column of the first row as a string, or null with no rows.
        /// </summary>
        public virtual string GetKey()
        {
            int repeatCount = 0;
            while (true)
            {
                using (DbConnection connection = this.database.OpenConnection())
                {
                    using (DbDataAdapter adapter = this.database.CreateAdapter(connection))
                    {
                        try
                        {
                            var dt = new DataTable();
                            adapter.Fill(dt);
                            if (dt.Rows.Count == 0) return null;
                            return (string)Convert.ChangeType(dt.Rows[0]["Key"], typeof(string));
                        }
                        catch 
                        {
                            if (repeatCount >= fetchRepeatCount)
                                throw;

                            repeatCount++;

                            Task.Delay(TimeSpan.FromSeconds(0.5)).Wait();
                            PriviVel.Get(this.database.Table).CheckTable(connection);
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces any select list with COUNT(*), so the count arrives as the single cell
        /// GetFieldValue&lt;int&gt; reads.
        /// </summary>
        public virtual int Count()
        {
            this.select = "COUNT(*)";
            return GetFieldValue<int>();
        }
        #endregion

        #region Methods.Select
        /// <summary>
        /// Appends a column, passed through GetQueryParameter, to the select list. For example,
        /// SelectField("Key") then SelectField("Name") lists both, comma-separated.
        /// </summary>
        public StiQuery SelectField(string str)
        {
            if (this.select != null)
                this.select = string.Format("{0}, {1}", this.select, GetQueryParameter(str));
            else
                this.select = GetQueryParameter(str);

            return this;
        }

        /// <summary>
        /// Same as SelectField, but the text is used raw, so expressions such as COUNT(*) stay
        /// untouched.
        /// </summary>
        public StiQuery SelectFunction(string str)
        {
            if (this.select != null)
                this.select = string.Format("{0}, {1}", this.select, str);
            else
                this.select = str;

            return this;
        }

        /// <summary>
        /// When fields are already selected the substring is aliased with the raw column name; as
        /// the first field it gets no alias. For example, ("Content", 1, 100) alone gives
        /// substring(&lt;Content&gt;, 1, 100).
        /// </summary>
        public StiQuery SelectSubstringField(string str, long offset, long count)
        {
            if (this.select != null)
                this.select = string.Format("{0}, substring({1}, {2}, {3}) as {4}", this.select, GetQueryParameter(str), offset, count, str);
            else
                this.select = string.Format("substring({0}, {1}, {2})", GetQueryParameter(str), offset, count);

            return this;
        }
        #endregion

        #region Methods.Where
        /// <summary>
        /// Conditions added before this call keep their connector. No parentheses are added, so
        /// mixed and/or text follows SQL precedence, in which and binds tighter.
        /// </summary>
        public StiQuery WhereOr()
        {
            this.isOrMode = true;
            return this;
        }

        /// <summary>
        /// Names come from the current parameter count, so they stay distinct while the list only
        /// grows. With two parameters present the next is likeValue2, then likeValue3.
        /// </summary>
        private string AddLikeParameter(string value)
        {
            var name = string.Format("likeValue{0}", this.Parameters.Count);
            this.Parameters.Add(new StiParameter(name, value));
            return name;
        }

        /// <summary>
        /// The value is bound as given, so any % or _ wildcards must already be in it.
        /// </summary>
        public StiQuery WhereLike(string columnName, string value)
        {
            var sb = new StringBuilder();
            if (this.where != null)
                sb = sb.AppendFormat("{0} {1} ", this.where, this.isOrMode ? "or" : "and");

            sb = sb.AppendFormat("{0} like @{1}", this.GetQueryParameter(columnName), this.AddLikeParameter(value));

            this.where = sb.ToString();

            return this;
        }

        /// <summary>
        /// Each value gets its own likeValue parameter, so the two columns can be searched for
        /// different patterns.
        /// </summary>
        public StiQuery WhereLikeOrLike(string columnName1, string value1, string columnName2, string value2)
        {
            var sb = new StringBuilder();
            if (this.where != null)
                sb = sb.AppendFormat("{0} {1} ", this.where, this.isOrMode ? "or" : "and");

            // This text is wrapped in outer parentheses, so when it is joined with "and", the
            // "and" binds to both likes.
            sb = sb.AppendFormat("(({0} like @{1}) or ({2} like @{3}))", this.GetQueryParameter(columnName1), this.AddLikeParameter(value1), this.GetQueryParameter(columnName2), this.AddLikeParameter(value2));

            this.where = sb.ToString();

            return this;
        }

        /// <summary>
        /// Three-column form of the grouped like; the three values get consecutive likeValue names.
        /// </summary>
        public StiQuery WhereLikeOrLikeOrLike(string columnName1, string value1, string columnName2, string value2, string columnName3, string value3)
        {
            var sb = new StringBuilder();
            if (this.where != null)
                sb = sb.AppendFormat("{0} {1} ", this.where, this.isOrMode ? "or" : "and");

            sb = sb.AppendFormat("(({0} like @{1}) or ({2} like @{3}) or ({4} like @{5}))", this.GetQueryParameter(columnName1), this.AddLikeParameter(value1), this.GetQueryParameter(columnName2), this.AddLikeParameter(value2), this.GetQueryParameter(columnName3), this.AddLikeParameter(value3));

            this.where = sb.ToString();

            return this;
        }

        /// <summary>
        /// Compares LOWER(column) with a parameter named after the column. The value is not lowered
        /// here, so it has to be given in lower case to match.
        /// </summary>
        public StiQuery WhereLower(string name, object value)
        {
            var sb = new StringBuilder();
            if (this.where != null)
                sb = sb.AppendFormat("{0} {1} ", this.where, this.isOrMode ? "or" : "and");

            sb = sb.AppendFormat("LOWER({0}) = @{1}", this.GetQueryParameter(name), name);
            this.where = sb.ToString();

            this.Parameters.Add(new StiParameter(name, null, value));

            return this;
        }

        public StiQuery WhereLowerName(string value)
        {
            this.WhereLower("Name", value);
            return this;
        }

        public StiQuery WhereKey(string key)
        {
            return this.Where("Key", key);
        }

        public StiQuery Where(string name, object value)
        {
            return this.Where(name, Op.Equal, value);
        }

        public StiQuery Where(string name, Op oper, object value)
        {
            return this.Where(name, name, oper, value);
        }

        /// <summary>
        /// A null value with Equal or NotEqual becomes IS NULL or IS NOT NULL and adds no
        /// parameter, since = NULL never matches in SQL. Other operators bind a null parameter. The
        /// separate parameter name lets one column be compared twice, e.g. Where("Created", "from",
        /// Op.GreaterOrEqual, a) and Where("Created", "to", Op.Less, b).
        /// </summary>
        public StiQuery Where(string columnName, string parameterName, Op oper, object value)
        {
            var sb = new StringBuilder();
            if (this.where != null)
                sb = sb.AppendFormat("{0} {1} ", this.where, this.isOrMode ? "or" : "and");

            if (value == null && oper == Op.Equal)
                sb = sb.AppendFormat("{0} is null", this.GetQueryParameter(columnName));

            else if (value == null && oper == Op.NotEqual)
                sb = sb.AppendFormat("{0} is not null", this.GetQueryParameter(columnName));

            else
            {
                sb = sb.AppendFormat("{0} {1} @{2}", this.GetQueryParameter(columnName), GetOper(oper), parameterName);
                this.Parameters.Add(new StiParameter(parameterName, value));
            }

            this.where = sb.ToString();

            return this;
        }

        public StiQuery Where(IStiTable table1, string columnName1, IStiTable table2, string columnName2)
        {
            return this.Where(table1, columnName1, Op.Equal, table2, columnName2);
        }

        /// <summary>
        /// Column-to-column comparison for two-table queries. No parameter is added because both
        /// sides are qualified column names.
        /// </summary>
        public StiQuery Where(IStiTable table1, string columnName1, Op oper, IStiTable table2, string columnName2)
        {
            var sb = new StringBuilder();
            if (this.where != null)
                sb = sb.AppendFormat("{0} {1} ", this.where, this.isOrMode ? "or" : "and");

            sb = sb.AppendFormat("{0}.{1} {2} {3}.{4}", this.GetQueryTableName(table1), this.GetQueryParameter(columnName1), GetOper(oper), this.GetQueryTableName(table2), this.GetQueryParameter(columnName2));

            this.where = sb.ToString();

            return this;
        }

        /// <summary>
        /// The long value is written straight into the condition text, and a parameter named after
        /// the auto-increment column is also added.
        /// </summary>
        public StiQuery WhereAutoIncKey(long value)
        {
            var sb = new StringBuilder();
            if (this.where != null)
                sb = sb.AppendFormat("{0} {1} ", this.where, this.isOrMode ? "or" : "and");

            sb = sb.AppendFormat("{0} = {1}", this.GetQueryParameter(database.AutoIncColumnName), value);
            this.Parameters.Add(new StiParameter(database.AutoIncColumnName, value));

            this.where = sb.ToString();

            return this;
        }

        /// <summary>
        /// NotDeleted maps to Deleted IS NULL and Deleted to IS NOT NULL through the null rules of
        /// Where; any other status adds no condition.
        /// </summary>
        public StiQuery WhereDeleted(StiDeletedStatus status)
        {
            switch (status)
            {
                case StiDeletedStatus.NotDeleted:
                    return this.Where("Deleted", null);

                case StiDeletedStatus.Deleted:
                    return this.Where("Deleted", Op.NotEqual, null);
            }

            return this;
        }
        #endregion

        #region Methods.Set
        public StiQuery SetValues(object element)
        {
            var props = database.GetProperties();
            var names = props.Select(prop => prop.Name).ToArray();

            this.Set(names);
            this.Params(element, props);

            return this;
        }

        public StiQuery Set(string[] columns)
        {
            foreach (var item in columns)
                this.Set(item);

            return this;
        }

        /// <summary>
        /// Adds only the assignment. A parameter with the same name must be added separately, as
        /// SetValues does through Params.
        /// </summary>
        public StiQuery Set(string name)
        {
            return this.Set(name, null, false);
        }

        public StiQuery Set(string name, object value, bool addParameter = true)
        {
            var sb = new StringBuilder();
            if (this.set != null)
                sb = sb.AppendFormat("{0}, ", this.set);

            sb = sb.AppendFormat("{0} = @{1}", this.GetQueryParameter(name), name);
            this.set = sb.ToString();

            if (addParameter)
                this.Parameters.Add(new StiParameter(name, value));

            return this;
        }

        public virtual StiQuery SetConcat(string name, byte[] content, bool addParameter = true)
        {
            // Replaces the whole SET text rather than appending to it, and uses the raw name
            // without GetQueryParameter.
            this.set = $"{name} = concat({name}, @{name})";

            if (addParameter)
                this.Parameters.Add(new StiParameter(name, content));

            return this;
        }

        public StiQuery SetInc(string name, object value)
        {
            var sb = new StringBuilder();
            if (this.set != null)
                sb = sb.AppendFormat("{0}, ", this.set);

            sb = sb.AppendFormat("{0} = {0} + @{1} ", this.GetQueryParameter(name), name);
            this.set = sb.ToString();

            this.Parameters.Add(new StiParameter(name, value));

            return this;
        }

        /// <summary>
        /// GenUpdateSql places this list as OUTPUT after SET, so the UPDATE returns the new values
        /// of these columns.
        /// </summary>
        public StiQuery Output(string name)
        {
            var sb = new StringBuilder();
            if (this.output != null)
                sb = sb.AppendFormat("{0}, INSERTED.{1}", this.output, name);

            else
                sb = sb.AppendFormat("INSERTED.{0}", name);

            this.output = sb.ToString();
            return this;
        }
        #endregion

        #region Methods.Limits
        /// <summary>
        /// Setting a top clears any limit.
        /// </summary>
        public StiQuery Top(int count)
        {
            this.top = count;
            this.limitIndex = null;
            this.limitCount = null;
            return this;
        }

        /// <summary>
        /// Stores the pair for GenLimitSql and clears top.
        /// </summary>
        public StiQuery Limit(int index, int count)
        {
            this.top = null;
            this.limitIndex = index;
            this.limitCount = count;

            return this;
        }

        public StiQuery Limit(int? index, int? count)
        {
            // Negative values are clamped to 0, and the limit applies only when both are given.
            // For example, (-5, 20) becomes Limit(0, 20), while (10, null) leaves any previous top
            // or limit as it was.
            index = index.HasValue ? Math.Max(0, index.Value) : index;
            count = count.HasValue ? Math.Max(0, count.Value) : count;

            if (index.HasValue && count.HasValue)
                return this.Limit(index.Value, count.Value);

            return this;
        }
        #endregion

        #region Methods.OrderBy
        public StiQuery GroupBy(string str)
        {
            this.groupBy = str;
            return this;
        }

        public StiQuery OrderBy(string str)
        {
            this.orderBy = str;
            return this;
        }

        public StiQuery OrderByDesc(string str)
        {
            this.orderByDesc = str;
            return this;
        }

        public StiQuery OrderByAutoInc()
        {
            this.OrderBy(database.AutoIncColumnName);
            return this;
        }

        public StiQuery OrderByDescAutoInc()
        {
            this.OrderByDesc(database.AutoIncColumnName);
            return this;
        }

        /// <summary>
        /// Only the exact lowercase string desc selects descending; anything else, including DESC
        /// or null, orders ascending.
        /// </summary>
        public StiQuery OrderBy(string direction, string field)
        {
            if (direction == "desc")
                return this.OrderByDesc(field);

            return this.OrderBy(field);
        }
        #endregion

        #region Methods.Params
        /// <summary>
        /// Binds a value for a placeholder written by hand, e.g. inside SelectFunction or GroupBy
        /// text.
        /// </summary>
        internal StiQuery Param(string name, object value)
        {
            this.Parameters.Add(new StiParameter(name, value));
            return this;
        }

        /// <summary>
        /// An IStiCryptedContent element is encrypted first, so the parameters hold the encrypted
        /// form, then decrypted again. JSON properties pass the whole element to SetValue and
        /// others pass the property value. The flag is true only for the Content property of an
        /// IStiReduceJson element.
        /// </summary>
        internal StiQuery Params(object element, List<StiTableProperty> props)
        {
            var crypted = element as IStiCryptedContent;
            if (crypted != null) crypted.Encrypt();

            foreach (var prop in props)
                Parameters.Add(new StiParameter(prop.Name, prop.Type, database.SetValue(prop.IsJson ? element : prop.PropertyInfo.GetValue(element, null), prop.Name == "Content" && element is IStiReduceJson)));

            if (crypted != null) crypted.Decrypt();

            return this;
        }
        #endregion

        #region Methods.Values
        /// <summary>
        /// Records every property name as an INSERT column and adds one parameter per property, so
        /// each placeholder GenInsertSql writes has a value.
        /// </summary>
        internal StiQuery Values(object element)
        {
            var props = database.GetProperties();
            this.columns = props.Select(prop => prop.Name).ToArray();
            this.Params(element, props);

            return this;
        }
        #endregion

        #region Methods.Abstract
        /// <summary>
        /// Dialect hooks: how to write a column name in INSERT, a name in other clauses, and table
        /// names.
        /// </summary>
        protected abstract string GetQueryColumnName(string column);

        protected abstract string GetQueryParameter(string parameter);

        protected internal abstract string GetQueryTableName();

        protected internal abstract string GetQueryTableName(IStiTable table);
        #endregion

        /// <summary>
        /// Sets the database object's Query to this instance and copies both table references. The
        /// type fixes which statement head GenSql writes.
        /// </summary>
        protected internal StiQuery(PriviVel database, StiDataQueryType type)
        {
            this.database = database;
            this.database.Query = this;
            this.table = database.Table;
            this.table2 = database.Table2;
            this.type = type;
        }
    }
}
