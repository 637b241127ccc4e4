using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;
using Welririx.Collections.Specialized;
using Welririx.Core.Data;

namespace Welririx.Core.Business
{
	/// <summary>The values that stand for none.</summary>
	public static class NullDefault
	{
		/// <summary>No date; stored as NULL.</summary>
		public static readonly DateTime DateTimeDefault = DateTime.MinValue;
	}

	/// <summary>A business object kept in the database.</summary>
	public interface IBusinessComponent
	{
		/// <summary>Whether Add and Update also save the child collections.</summary>
		bool ProcessCollectionsRecursively { get; set; }
		Result LoadByKey();
		Result LoadByID();
		Result Add();
		Result Update();
		Result Delete();
		Result BeginTransaction();
		Result CommitTransaction();
		Result RollBackTransaction();
		Result CopyFrom(object source);
		object GetProperty(string name);
	}

	/// <summary>
	/// Maps a business object on table &lt;Class&gt;, key &lt;Class&gt;Key, ID Code. Its columns are its public int, string
	/// and DateTime properties, and &lt;Property&gt;Key for a property of a component type; its ComponentCollections are its children.
	/// </summary>
	public abstract class BusinessComponent : IBusinessComponent
	{
		SqliteTransaction tran;

		/// <summary>Fills the component-typed properties with new empty objects.</summary>
		protected BusinessComponent()
		{
			foreach (PropertyInfo p in Mapped().Where(IsComponent))
				p.SetValue(this, Activator.CreateInstance(p.PropertyType), null);
		}

		/// <summary>Whether Add and Update also save the child collections.</summary>
		public bool ProcessCollectionsRecursively { get; set; }

		string Table { get { return GetType().Name; } }

		internal int Key
		{
			get { return (int)GetProperty(Table + "Key"); }
			set { GetType().GetProperty(Table + "Key").SetValue(this, value, null); }
		}

		List<PropertyInfo> Mapped()
		{
			return GetType().GetProperties().Where(p => p.CanWrite && (p.PropertyType == typeof(int) || p.PropertyType == typeof(string)
				|| p.PropertyType == typeof(DateTime) || IsComponent(p))).ToList();
		}

		static bool IsComponent(PropertyInfo p) { return typeof(BusinessComponent).IsAssignableFrom(p.PropertyType); }

		static string Column(PropertyInfo p) { return IsComponent(p) ? p.Name + "Key" : p.Name; }

		IEnumerable<ComponentCollection> Collections()
		{
			return GetType().GetProperties().Where(p => p.PropertyType == typeof(ComponentCollection))
				.Select(p => (ComponentCollection)p.GetValue(this, null)).Distinct();
		}

		/// <summary>Runs sql with the parameters @p0... in the held transaction, or on a connection of its own.</summary>
		T Run<T>(string sql, Func<SqliteCommand, T> action, params object[] values)
		{
			SqliteConnection conn = tran != null ? tran.Connection : Database.Open();
			try
			{
				using (SqliteCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = sql;
					cmd.Transaction = tran;
					for (int i = 0; i < values.Length; i++)
						cmd.Parameters.AddWithValue("@p" + i, Database.ToDb(values[i]));
					return action(cmd);
				}
			}
			finally
			{
				if (tran == null)
					conn.Dispose();
			}
		}

		int Execute(string sql, params object[] values) { return Run(sql, cmd => cmd.ExecuteNonQuery(), values); }

		List<object[]> Select(List<PropertyInfo> props, string table, string column, object value)
		{
			return Run("SELECT " + string.Join(", ", props.Select(Column)) + " FROM " + table + " WHERE " + column + " = @p0",
				cmd => Database.Read(cmd), value);
		}

		object[] Values(List<PropertyInfo> props)
		{
			return props.Select(p => IsComponent(p) ? ((BusinessComponent)p.GetValue(this, null)).Key : p.GetValue(this, null)).ToArray();
		}

		/// <summary>Sets the properties from a row; a component-typed one is loaded by key, except skip (the parent).</summary>
		void Fill(List<PropertyInfo> props, object[] row, string skip)
		{
			for (int i = 0; i < props.Count; i++)
			{
				PropertyInfo p = props[i];
				if (!IsComponent(p))
					p.SetValue(this, row[i] ?? (p.PropertyType == typeof(string) ? null : Activator.CreateInstance(p.PropertyType)), null);
				else if (p.Name != skip)
				{
					BusinessComponent component = (BusinessComponent)Activator.CreateInstance(p.PropertyType);
					component.Key = (int)(row[i] ?? 0);
					component.LoadByKey();
					p.SetValue(this, component, null);
				}
			}
		}

		Result Load(string column, object value)
		{
			List<PropertyInfo> props = Mapped();
			List<object[]> rows = Select(props, Table, column, value);
			if (rows.Count == 0)
				return Result.NoDataFound;
			Fill(props, rows[0], null);
			foreach (ComponentCollection children in Collections())
			{
				children.Clear();
				if (!children.AutoLoad)
					continue;
				List<PropertyInfo> itemProps = ((BusinessComponent)Activator.CreateInstance(children.ItemType)).Mapped();
				foreach (object[] row in Select(itemProps, children.ItemType.Name, children.ParentProperty + "Key", Key))
				{
					BusinessComponent item = (BusinessComponent)Activator.CreateInstance(children.ItemType);
					item.Fill(itemProps, row, children.ParentProperty);
					children.Add(item);
				}
			}
			return Result.Success;
		}

		static Result Try(Action action)
		{
			try
			{
				action();
				return Result.Success;
			}
			catch (Exception e)
			{
				return Result.Error(e.Message);
			}
		}

		/// <summary>Loads the row of its key, with the children when AutoLoad.</summary>
		public Result LoadByKey() { return Load(Table + "Key", Key); }

		/// <summary>Loads the row of its Code, with the children when AutoLoad.</summary>
		public Result LoadByID() { return Load("Code", GetProperty("Code")); }

		/// <summary>Inserts the row and takes its new key; then the children when ProcessCollectionsRecursively.</summary>
		public Result Add()
		{
			List<PropertyInfo> props = Mapped().Where(p => p.Name != Table + "Key").ToList();
			Result res = Try(() => Key = Run("INSERT INTO " + Table + " (" + string.Join(", ", props.Select(Column)) + ") VALUES ("
				+ string.Join(", ", props.Select((p, i) => "@p" + i)) + "); SELECT last_insert_rowid()",
				cmd => Convert.ToInt32(cmd.ExecuteScalar()), Values(props)));
			return res.IsSuccess ? SaveChildren() : res;
		}

		/// <summary>Updates the row; then the children when ProcessCollectionsRecursively (key 0 is added).</summary>
		public Result Update()
		{
			List<PropertyInfo> props = Mapped();
			Result res = Try(() => Execute("UPDATE " + Table + " SET " + string.Join(", ", props.Select((p, i) => Column(p) + " = @p" + i))
				+ " WHERE " + Table + "Key = @p" + props.Count, Values(props).Concat(new object[] { Key }).ToArray()));
			return res.IsSuccess ? SaveChildren() : res;
		}

		Result SaveChildren()
		{
			Result res = Result.Success;
			if (ProcessCollectionsRecursively)
				foreach (ComponentCollection children in Collections())
					foreach (BusinessComponent item in children)
					{
						item.tran = tran;
						res += item.Key == 0 ? item.Add() : item.Update();
						item.tran = null;
					}
			return res;
		}

		/// <summary>Deletes the children's rows, then its own.</summary>
		public Result Delete()
		{
			return Try(() =>
			{
				foreach (ComponentCollection children in Collections())
					Execute("DELETE FROM " + children.ItemType.Name + " WHERE " + children.ParentProperty + "Key = @p0", Key);
				Execute("DELETE FROM " + Table + " WHERE " + Table + "Key = @p0", Key);
			});
		}

		/// <summary>Holds a connection and transaction that it and its children use until Commit or RollBack.</summary>
		public Result BeginTransaction()
		{
			tran = Database.Open().BeginTransaction();
			return Result.Success;
		}

		/// <summary>Commits the held transaction and closes its connection.</summary>
		public Result CommitTransaction() { return EndTransaction(true); }

		/// <summary>Rolls the held transaction back and closes its connection.</summary>
		public Result RollBackTransaction() { return EndTransaction(false); }

		Result EndTransaction(bool commit)
		{
			SqliteConnection conn = tran.Connection;
			if (commit)
				tran.Commit();
			else
				tran.Rollback();
			conn.Dispose();
			tran = null;
			return Result.Success;
		}

		/// <summary>Copies the column properties of a component of the same type.</summary>
		public Result CopyFrom(object source)
		{
			foreach (PropertyInfo p in Mapped())
				p.SetValue(this, p.GetValue(source, null), null);
			return Result.Success;
		}

		/// <summary>The value of property name.</summary>
		public object GetProperty(string name) { return GetType().GetProperty(name).GetValue(this, null); }
	}
}
