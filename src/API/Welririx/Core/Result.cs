using System;
using System.Resources;

namespace Welririx.Core
{
	/// <summary>How bad a result is.</summary>
	public enum ResultSeverity { Information, Warning, Error }

	/// <summary>The outcome of an operation.</summary>
	public class Result
	{
		/// <summary>A plain success.</summary>
		public static readonly Result Success = new Result(ResultSeverity.Information, null, false);
		/// <summary>A success that found no data.</summary>
		public static readonly Result NoDataFound = new Result(ResultSeverity.Information, null, true);

		Result(ResultSeverity severity, string description, bool noDataFound)
		{
			Severity = severity;
			Description = description;
			IsNoDataFound = noDataFound;
		}

		/// <summary>An error with its description.</summary>
		public static Result Error(string description) { return new Result(ResultSeverity.Error, description, false); }

		/// <summary>How bad it is.</summary>
		public ResultSeverity Severity { get; }
		/// <summary>What went wrong, if anything.</summary>
		public string Description { get; }
		/// <summary>Whether the operation found no data.</summary>
		public bool IsNoDataFound { get; }
		/// <summary>Whether it is not an error.</summary>
		public bool IsSuccess { get { return Severity != ResultSeverity.Error; } }

		/// <summary>The worse of the two, NoDataFound if either is.</summary>
		public static Result operator +(Result a, Result b)
		{
			Result worse = b.Severity > a.Severity ? b : a;
			return new Result(worse.Severity, worse.Description, a.IsNoDataFound || b.IsNoDataFound);
		}
	}

	/// <summary>Server-wide services: the date and the module's texts.</summary>
	public static class ServerApplication
	{
		/// <summary>Today, without the time.</summary>
		public static DateTime GetDateToday() { return DateTime.Today; }
		/// <summary>The date and time now.</summary>
		public static DateTime GetDateNow() { return DateTime.Now; }

		/// <summary>Texts from the resource Strings of the owner's namespace.</summary>
		public static class Strings
		{
			/// <summary>Sets value to the text of id.</summary>
			public static void LoadLocalString(ref string value, object owner, string id) { value = LoadLocalString(id, owner); }

			/// <summary>The text of id; the id when it has none.</summary>
			public static string LoadLocalString(string id, object owner)
			{
				Type type = owner.GetType();
				return new ResourceManager(type.Namespace + ".Strings", type.Assembly).GetString(id) ?? id;
			}
		}
	}
}
