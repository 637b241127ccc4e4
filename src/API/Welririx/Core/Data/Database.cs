using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Mono.Data.Sqlite;
using Welririx.Core.Business;

namespace Welririx.Core.Data
{
	/// <summary>How a criterion compares its column with its value.</summary>
	public enum ComparisonOperator { EqualTo, Is, LessThanOrEqualTo, GreaterThan }

	/// <summary>How criteria are joined.</summary>
	public enum Concatinator { And, Or, None }

	/// <summary>A part of a WHERE clause.</summary>
	public abstract class DBOperative
	{
		/// <summary>How it joins what precedes it; None takes its collection's joiner.</summary>
		internal Concatinator Join = Concatinator.None;

		/// <summary>Its SQL text; adds its parameters to cmd.</summary>
		internal abstract string Write(SqliteCommand cmd);
	}

	/// <summary>Criteria joined by And.</summary>
	public class DBOperativeCollection : List<DBOperative>
	{
		/// <summary>The criteria joined by join, their parameters added to cmd.</summary>
		internal string Write(SqliteCommand cmd, Concatinator join)
		{
			string sql = "";
			foreach (DBOperative item in this)
				sql += (sql == "" ? "" : (item.Join == Concatinator.None ? join : item.Join) == Concatinator.Or ? " OR " : " AND ") + item.Write(cmd);
			return sql;
		}
	}

	/// <summary>A column compared with a value; Is "null" is IS NULL.</summary>
	public class IDOperativeByCommonID : DBOperative
	{
		static readonly string[] operators = { " = ", " IS ", " <= ", " > " };
		readonly string column;
		readonly ComparisonOperator op;
		readonly object value;

		/// <summary>alias names the module's database, which SQLite does not need.</summary>
		public IDOperativeByCommonID(string alias, string column, ComparisonOperator op, object value)
		{
			this.column = column;
			this.op = op;
			this.value = value;
		}

		internal override string Write(SqliteCommand cmd)
		{
			if (op == ComparisonOperator.Is && "null".Equals(value))
				return column + " IS NULL";
			string name = "@p" + cmd.Parameters.Count;
			cmd.Parameters.AddWithValue(name, Database.ToDb(value));
			return column + operators[(int)op] + name;
		}
	}

	/// <summary>Criteria in brackets, joined by itemConcatinator, and joined to what precedes by concatinator.</summary>
	public class IDOpNestCollection : DBOperative
	{
		readonly DBOperativeCollection items;
		readonly Concatinator itemJoin;

		/// <summary>items joined by itemConcatinator, joined to what precedes by concatinator.</summary>
		public IDOpNestCollection(DBOperativeCollection items, Concatinator itemConcatinator, Concatinator concatinator)
		{
			this.items = items;
			itemJoin = itemConcatinator;
			Join = concatinator;
		}

		internal override string Write(SqliteCommand cmd) { return "(" + items.Write(cmd, itemJoin) + ")"; }
	}

	/// <summary>The module's SQLite database.</summary>
	public static class Database
	{
		/// <summary>From Web.config; tests set their own.</summary>
		public static string ConnectionString = ConfigurationManager.AppSettings["ConnectionString"];

		/// <summary>An open connection; creates the schema when table Vendor is missing.</summary>
		public static SqliteConnection Open()
		{
			SqliteConnection conn = new SqliteConnection(ConnectionString);
			conn.Open();
			using (SqliteCommand cmd = conn.CreateCommand())
			{
				cmd.CommandText = "SELECT count(*) FROM sqlite_master WHERE name = 'Vendor'";
				if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
				{
					cmd.CommandText = new StreamReader(typeof(Database).Assembly.GetManifestResourceStream("schema.sql")).ReadToEnd();
					cmd.ExecuteNonQuery();
				}
			}
			return conn;
		}

		/// <summary>A value as stored: null and NullDefault.DateTimeDefault as NULL.</summary>
		internal static object ToDb(object value)
		{
			return value == null || value.Equals(NullDefault.DateTimeDefault) ? DBNull.Value : value;
		}

		/// <summary>The rows of a query: NULL as null, whole numbers as int.</summary>
		internal static List<object[]> Read(SqliteCommand cmd)
		{
			List<object[]> rows = new List<object[]>();
			using (SqliteDataReader reader = cmd.ExecuteReader())
				while (reader.Read())
				{
					object[] row = new object[reader.FieldCount];
					for (int i = 0; i < row.Length; i++)
						row[i] = reader.IsDBNull(i) ? null : reader[i] is long ? (int)(long)reader[i] : reader[i];
					rows.Add(row);
				}
			return rows;
		}
	}
}
