using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web.Controls
{
	/// <summary>A column of a Grid; Bind is relative to a row.</summary>
	public class GridColumn : Control
	{
		/// <summary>The value's path relative to a row.</summary>
		public string Bind { get; set; }
		/// <summary>The column's heading.</summary>
		public string HeaderText { get; set; }
		/// <summary>The applet that the column's link starts with the row's key.</summary>
		public string ZoomMoniker { get; set; }
		/// <summary>The applet method of the "..." button of the column's input box.</summary>
		public string LookupCommand { get; set; }
	}

	/// <summary>
	/// Rows of the collection at Bind, or of search results, with a check box a row; AllowAdd gives an input row and Add,
	/// AllowDelete gives Delete. Its state is a GridState in its applet's ControlValues.
	/// </summary>
	[ParseChildren(false)]
	public class Grid : WebControl, INamingContainer, IPostBackEventHandler
	{
		GridState state;
		EditBox[] inputs = new EditBox[0];

		/// <summary>The path of the collection it shows; none for search results.</summary>
		public string Bind { get; set; }
		/// <summary>The path, relative to a row, of the row's key.</summary>
		public string KeyBind { get; set; }
		/// <summary>Whether it has an input row and Add.</summary>
		public bool AllowAdd { get; set; }
		/// <summary>Whether it has Delete.</summary>
		public bool AllowDelete { get; set; }
		/// <summary>The applet method that Delete fires; DeleteGridRows when none.</summary>
		public string DeleteCommand { get; set; }

		VisualApplet Applet { get { return ControlTree.AppletOf(this); } }

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			state = Applet.VContext.ControlValues[ClientID] as GridState ?? new GridState();
			state.Bind = Bind;
			state.KeyBind = KeyBind;
			state.Columns = Controls.OfType<GridColumn>().ToArray();
			Applet.VContext.ControlValues[ClientID] = state;
			if (AllowAdd)
			{
				inputs = state.Columns.Select(c => new EditBox { ID = "new_" + c.ID, LookupCommand = c.LookupCommand }).ToArray();
				Array.ForEach(inputs, Controls.Add);
				AddButton("Add", OnAdd);
			}
			if (AllowDelete)
				AddButton("Delete", OnDelete);
		}

		void AddButton(string text, EventHandler click)
		{
			System.Web.UI.WebControls.Button button = new System.Web.UI.WebControls.Button { ID = text, Text = text };
			button.Click += click;
			Controls.Add(button);
		}

		/// <summary>Records the ticked rows.</summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (!Page.IsPostBack)
				return;
			state.SelectedRows.Clear();
			foreach (string row in Page.Request.Form.GetValues(UniqueID + "$sel") ?? new string[0])
				state.SelectedRows.Add(state.Rows[int.Parse(row)]);
		}

		void OnAdd(object sender, EventArgs e)
		{
			state.AddedRows.Add(state.NewRow(null, inputs.Select(b => (object)b.Text).ToArray()));
			Applet.AddGridRows(state);
			state.AddedRows.Clear();
			foreach (EditBox box in inputs)
				box.Text = "";
		}

		void OnDelete(object sender, EventArgs e)
		{
			state.DeletedKeys = new ArrayList(state.SelectedRows.Select(r => r.Key).ToArray());
			if (DeleteCommand != null)
				Applet.FireEvent(DeleteCommand, ClientID);
			else
				Applet.DeleteGridRows(state);
			state.SelectedRows.Clear();
		}

		/// <summary>The zoom link of row argument.</summary>
		public void RaisePostBackEvent(string argument)
		{
			VisualApplet applet = Applet;
			CmdZoom zoom = new CmdZoom(state.Columns.First(c => c.ZoomMoniker != null).ZoomMoniker, state.Rows[int.Parse(argument)].Key, null);
			applet.Run(() => zoom.Execute(applet));
		}

		/// <summary>Reads the rows of the collection at Bind.</summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			IEnumerable items = Bind == null ? null : Applet.GetComponentProperty(Bind) as IEnumerable;
			if (items == null)
				return;
			state.Rows.Clear();
			foreach (object item in items)
				state.Rows.Add(state.NewRow(VisualApplet.GetPath(item, KeyBind), state.Columns.Select(c => VisualApplet.GetPath(item, c.Bind)).ToArray()));
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<table class=\"grid\"><tr><th></th>");
			foreach (GridColumn column in state.Columns)
				writer.Write("<th>{0}</th>", HttpUtility.HtmlEncode(column.HeaderText));
			for (int i = 0; i < state.Rows.Count; i++)
			{
				writer.Write("</tr><tr><td><input type=\"checkbox\" name=\"{0}$sel\" value=\"{1}\"/></td>", UniqueID, i);
				foreach (GridState.GridCell cell in state.Rows[i].Cells)
				{
					string text = HttpUtility.HtmlEncode(ControlTree.Show(cell.Value));
					if (cell.Column.ZoomMoniker == null)
						writer.Write("<td>{0}</td>", text);
					else
						writer.Write("<td><a href=\"{0}\">{1}</a></td>", Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString()), text);
				}
			}
			writer.Write("</tr>");
			if (AllowAdd)
			{
				writer.Write("<tr><td></td>");
				foreach (EditBox box in inputs)
				{
					writer.Write("<td>");
					box.RenderControl(writer);
					writer.Write("</td>");
				}
				writer.Write("</tr>");
			}
			writer.Write("</table>");
			foreach (System.Web.UI.WebControls.Button button in Controls.OfType<System.Web.UI.WebControls.Button>())
				button.RenderControl(writer);
		}
	}

	/// <summary>The state of a Grid: its rows, the ticked, added and deleted ones.</summary>
	public class GridState
	{
		/// <summary>The path of the grid's collection; null for search results.</summary>
		public string Bind;
		/// <summary>The path, relative to a row, of the row's key.</summary>
		public string KeyBind;
		/// <summary>The grid's columns.</summary>
		public GridColumn[] Columns = new GridColumn[0];
		/// <summary>The rows shown.</summary>
		public List<GridRow> Rows = new List<GridRow>();
		/// <summary>The ticked rows.</summary>
		public List<GridRow> SelectedRows = new List<GridRow>();
		/// <summary>The rows of the input row being added.</summary>
		public List<GridRow> AddedRows = new List<GridRow>();
		/// <summary>The keys of the rows to delete, typed as KeyBind's value.</summary>
		public ArrayList DeletedKeys = new ArrayList();

		/// <summary>Drops the rows, read again when shown; bClear drops the ticks too.</summary>
		public void Refresh(bool bClear)
		{
			Rows.Clear();
			if (bClear)
				SelectedRows.Clear();
		}

		/// <summary>A row of values in column order; its key is key, else the value of the column bound to KeyBind.</summary>
		internal GridRow NewRow(object key, object[] values)
		{
			GridRow row = new GridRow();
			for (int i = 0; i < values.Length; i++)
				row.Cells.Add(new GridCell { Column = Columns[i], Value = values[i] });
			row.Key = key ?? (KeyBind == null ? null : row.Cells[KeyBind]?.Value);
			return row;
		}

		/// <summary>A row: its key and cells.</summary>
		public class GridRow
		{
			/// <summary>The row's key.</summary>
			public object Key;
			/// <summary>The row's cells in column order.</summary>
			public GridCells Cells = new GridCells();
		}

		/// <summary>The cells of a row, by index, column ID or Bind.</summary>
		public class GridCells : List<GridCell>
		{
			/// <summary>The cell of the column with that ID or Bind.</summary>
			public GridCell this[string name] { get { return Find(c => c.Column.ID == name || c.Column.Bind == name); } }
		}

		/// <summary>A value in a column.</summary>
		public class GridCell
		{
			/// <summary>The cell's column.</summary>
			public GridColumn Column;
			/// <summary>The cell's value.</summary>
			public object Value;
		}
	}
}
