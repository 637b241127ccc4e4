using System.Linq;
using Mono.Data.Sqlite;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Search
{
	/// <summary>An applet that searches a table into its grid gdSearch.</summary>
	public class SearchApplet : VisualApplet
	{
		protected virtual string PageUrl { get { return "~/Search.aspx"; } }

		/// <summary>The search panel that Search.aspx shows in its container SearchEdit.</summary>
		public string PanelUrl { get { return (string)GetStateValue("PanelUrl"); } }

		/// <summary>Opens the search page, modal or not, with the panel panelUrl.</summary>
		public Result InitView(bool bModal, string panelUrl)
		{
			SaveStateValue("PanelUrl", panelUrl);
			return bModal ? OpenModalWindow(PageUrl, 800, 636, null) : SetViewPage(PageUrl);
		}

		/// <summary>Searches with the applet's bound EditBoxes.</summary>
		public virtual Result PerformSearch() { return PerformSearch(null, false); }

		/// <summary>
		/// Fills gdSearch with the rows of the table its column binds name that meet wheres and, unless substitute,
		/// equal the applet's bound, filled EditBoxes.
		/// </summary>
		protected virtual Result PerformSearch(DBOperativeCollection wheres, bool substitute)
		{
			GridState grid = (GridState)GetControlValueContaining("gdSearch");
			DBOperativeCollection criteria = new DBOperativeCollection();
			if (!substitute)
				foreach (EditBox box in OwnControls<EditBox>().Where(b => b.Bind != null))
				{
					object value = GetComponentProperty(box.Bind);
					if (value != null && !"".Equals(value) && !NullDefault.DateTimeDefault.Equals(value))
						criteria.Add(new IDOperativeByCommonID(null, box.Bind, ComparisonOperator.EqualTo, value));
				}
			if (wheres != null)
				criteria.AddRange(wheres);
			string[] binds = grid.Columns.Select(c => c.Bind).ToArray();
			using (SqliteConnection conn = Database.Open())
			using (SqliteCommand cmd = conn.CreateCommand())
			{
				string where = criteria.Write(cmd, Concatinator.And);
				cmd.CommandText = "SELECT " + string.Join(", ", binds) + " FROM " + binds[0].Split('.')[0] + (where == "" ? "" : " WHERE " + where);
				grid.Refresh(true);
				foreach (object[] row in Database.Read(cmd))
					grid.Rows.Add(grid.NewRow(null, row));
			}
			return Result.Success;
		}

		/// <summary>Starts the components afresh and empties the grids.</summary>
		public virtual Result ClearForm()
		{
			CompList.Clear();
			foreach (GridState grid in VContext.ControlValues.Values.OfType<GridState>())
				grid.Refresh(true);
			return SetDefaultValues();
		}
	}
}
