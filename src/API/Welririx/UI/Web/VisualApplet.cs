using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using Welririx.Collections.Specialized;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web
{
	/// <summary>The base of all applets: the state, components, views, controls and messages of one task.</summary>
	public class VisualApplet
	{
		readonly Hashtable state = new Hashtable();
		View hosted;
		internal EventDelegate Callback;
		/// <summary>The applet that hosts this one in its view; null for an applet with views of its own.</summary>
		internal VisualApplet Owner;

		/// <summary>The user's applet context.</summary>
		public AppletContext Context { get; internal set; }
		/// <summary>The applet's side of the request.</summary>
		public VisualContext VContext { get; internal set; }
		/// <summary>The applet's business components by ID.</summary>
		public ComponentList CompList { get; } = new ComponentList();
		/// <summary>The child applets hosted in the applet's views.</summary>
		public List<VisualDelegate> ChildDelegates { get; } = new List<VisualDelegate>();
		/// <summary>Where the module's views are.</summary>
		public string PagePath { get { return "~/Resources"; } }

		/// <summary>
		/// The newest view of this applet on the stack; without one there, the view SetViewPage
		/// recorded for a hosted applet.
		/// </summary>
		internal View TopView { get { return Context.Views.LastOrDefault(v => v.Applet == this) ?? hosted; } }

		#region State

		/// <summary>
		/// A missing name gives null. Values live as long as the applet instance.
		/// </summary>
		protected object GetStateValue(string name) { return state[name]; }
		protected void SaveStateValue(string name, object value) { state[name] = value; }
		protected void ClearStateValue(string name) { state.Remove(name); }
		protected virtual Result RetrieveStateSettings() { return Result.Success; }
		protected virtual void SaveStateSettings(bool final) { }
		protected virtual void CleanUpStateSettings() { }
		#endregion

		#region Components

		/// <summary>A new business component of the type named.</summary>
		public object NewComponent(string type) { return Activator.CreateInstance(typeof(VisualApplet).Assembly.GetType(type, true)); }
		/// <summary>A new business component of the type named, for user.</summary>
		public object NewComponent(string type, object user) { return NewComponent(type); }

		/// <summary>The value at path: a CompList id, then properties; null where a step is missing.</summary>
		public object GetComponentProperty(string path)
		{
			int i = path.IndexOf('.');
			return GetPath(CompList.GetByID(path.Substring(0, i)), path.Substring(i + 1));
		}

		/// <summary>Sets the value at path: a CompList id, then properties.</summary>
		public Result SetComponentProperty(string path, object value)
		{
			int i = path.IndexOf('.');
			return SetPath(CompList.GetByID(path.Substring(0, i)), path.Substring(i + 1), value);
		}

		internal static object GetPath(object o, string path)
		{
			foreach (string name in path.Split('.'))
				o = o?.GetType().GetProperty(name)?.GetValue(o, null);
			return o;
		}

		/// <summary>Sets the property at path, converting a string; "" is the type's default.</summary>
		internal static Result SetPath(object o, string path, object value)
		{
			// With no '.', i is -1 and the whole path names a property of o itself;
			// "Manufacturer.Code" sets Code on o.Manufacturer.
			int i = path.LastIndexOf('.');
			if (i >= 0)
				o = GetPath(o, path.Substring(0, i));
			PropertyInfo p = o?.GetType().GetProperty(path.Substring(i + 1));
			// A missing property or a null step on the way is NoDataFound, not an exception.
			if (p == null)
				return Result.NoDataFound;
			try
			{
				if (value is string && p.PropertyType != typeof(string))
					value = (string)value == "" ? Activator.CreateInstance(p.PropertyType) : Convert.ChangeType(value, p.PropertyType);
				p.SetValue(o, value, null);
				return Result.Success;
			}
			catch (Exception e)
			{
				return Result.Error(e.Message);
			}
		}
		#endregion

		#region Views

		/// <summary>Opens the applet's first view.</summary>
		public virtual Result InitView() { return Result.Success; }

		/// <summary>Replaces the applet's top view, or shows the first; a hosted applet only records it.</summary>
		public Result SetViewPage(string url)
		{
			// An existing view has its page replaced in place rather than a new one pushed, so one
			// Close still removes it.
			if (TopView != null)
				TopView.Path = url;
			else if (Owner != null)
				hosted = new View(url, this, null);
			else
				Context.Views.Add(new View(url, this, null));
			return Result.Success;
		}

		/// <summary>Shows page url next.</summary>
		public Result OpenWindow(string url, int width, int height) { return OpenModalWindow(url, width, height, null); }

		/// <summary>Shows page url next, with title.</summary>
		public Result OpenModalWindow(string url, int width, int height, string title)
		{
			// Pushed even when the applet already has a view; closing it returns to the earlier
			// one.
			Context.Views.Add(new View(url, this, title));
			return Result.Success;
		}

		/// <summary>Closes the applet's top view.</summary>
		public Result CloseModalView() { return Close(false); }
		/// <summary>Closes the applet's top view, handing on values.</summary>
		public Result CloseModalView(bool refresh, params object[] values) { return Close(false, values); }
		/// <summary>Closes the applet's top view.</summary>
		public Result CloseWindow() { return Close(false); }
		/// <summary>Closes all of the applet's views.</summary>
		public Result CloseView() { return Close(true); }

		/// <summary>Closes everything; the home page shows next.</summary>
		public Result ReturnToHomePage()
		{
			// Everything is dropped at once; no SaveStateSettings or callbacks run.
			Context.Views.Clear();
			Context.Applets.Clear();
			return Result.Success;
		}

		/// <summary>
		/// Pops the applet's top view (all, if all). An applet left with a view fires values[0] when it names one of its
		/// public methods; one left with none is cleaned up and its caller's callback gets the values.
		/// </summary>
		Result Close(bool all, params object[] values)
		{
			int i;
			// Pops this applet's views from the end of the stack. Other applets' views above or
			// between them stay.
			while ((i = Context.Views.FindLastIndex(v => v.Applet == this)) >= 0)
			{
				Context.Views.RemoveAt(i);
				if (!all)
					break;
			}
			// Views left over mean an inner view of this applet was closed. values[0] may then
			// name the public handler to run, with the current SourceID.
			if (Context.Views.Exists(v => v.Applet == this))
				return values.Length > 0 && values[0] is string && GetType().GetMethod((string)values[0]) != null
					? FireEvent((string)values[0], VContext.SourceID) : Result.Success;
			// The last view is gone, so state is saved as final and cleaned up. Then the applet
			// and its hosted children leave Applets, and only after that does the caller's
			// callback run, with the values (an empty array when none were passed).
			SaveStateSettings(true);
			CleanUpStateSettings();
			Context.Applets.Remove(VContext.InstanceId);
			// Children are only removed from Applets; none of their hooks run here.
			foreach (VisualDelegate child in ChildDelegates)
				Context.Applets.Remove(child.Applet.VContext.InstanceId);
			return Callback == null ? Result.Success : Callback(values);
		}

		/// <summary>Starts applet moniker with args; callback gets its values when it closes.</summary>
		public Result CallChildApplet(string moniker, EventDelegate callback, params object[] args)
		{
			return Context.CallApplet(moniker, this, callback, args);
		}
		#endregion

		#region Controls

		/// <summary>The controls of the current page; none without a page.</summary>
		static IEnumerable<Control> PageControls()
		{
			// Only a Welririx page carries applet controls; any other handler, or no request,
			// gives none.
			Control page = HttpContext.Current?.Handler as Controls.Page;
			return page == null ? Enumerable.Empty<Control>() : ControlTree.All(page);
		}

		/// <summary>The applet's own controls on the current page.</summary>
		internal IEnumerable<T> OwnControls<T>() where T : Control
		{
			// Only controls that ControlTree.AppletOf assigns to this applet, so hosted children's
			// controls are left to ValidateChildApplets.
			return PageControls().OfType<T>().Where(c => ControlTree.AppletOf(c) == this);
		}

		/// <summary>The current page's control with that ClientID or ID; null without a page.</summary>
		public Control FindControl(string id)
		{
			// Controls without an ID are skipped, and the first match in tree order wins.
			return PageControls().FirstOrDefault(c => c.ID != null && (c.ID == id || c.ClientID == id));
		}

		/// <summary>The value of the control with ClientID name.</summary>
		public object GetControlValue(string name) { return VContext.ControlValues[name]; }

		/// <summary>The ControlValues key equal to name or ending in "_" + name; null if none.</summary>
		public string GetDecoratedName(string name)
		{
			// "ckEffectiveOnly" matches "SearchEdit_uc_ckEffectiveOnly", but "EffectiveOnly" does
			// not, as the character before it is 'k'. With several matches the first key
			// enumerated wins.
			return VContext.ControlValues.Keys.Cast<string>().FirstOrDefault(k => k == name || k.EndsWith("_" + name));
		}

		/// <summary>
		/// Plain substring match: "gdSearch" finds "SearchEdit_uc_gdSearchX".
		/// </summary>
		string Containing(string part) { return VContext.ControlValues.Keys.Cast<string>().FirstOrDefault(k => k.Contains(part)); }

		/// <summary>The value of the control whose ClientID contains part; null if none.</summary>
		public object GetControlValueContaining(string part)
		{
			string key = Containing(part);
			return key == null ? null : VContext.ControlValues[key];
		}

		/// <summary>Sets the value of the control whose ClientID contains part; the control shows it next.</summary>
		public Result SetControlValueContaining(string part, object value)
		{
			// With no containing key, part itself becomes a new key.
			string key = Containing(part) ?? part;
			// Written to ControlValues too, so reads later in the same request already see it.
			VContext.ControlValues[key] = VContext.Pending[key] = value;
			return Result.Success;
		}
		#endregion

		#region Messages

		/// <summary>Shows text on the next page.</summary>
		public void OpenMessageBox(string text) { Context.Messages.Add(text); }
		/// <summary>Shows the error on the next page.</summary>
		public void OpenErrorBox(Exception e) { Context.Messages.Add(e.Message); }
		/// <summary>Shows a control's validation message on the next page.</summary>
		public void SetValidationMessage(string controlId, string text) { Context.Messages.Add(text); }

		/// <summary>Whether the applet's Required EditBoxes are filled and its Date EditBoxes hold dates; else messages.</summary>
		public bool ValidatePageControls()
		{
			bool valid = true;
			// Every box is checked, so each invalid one adds its message.
			foreach (EditBox box in OwnControls<EditBox>())
			{
				object value = VContext.ControlValues[box.ClientID];
				// "" and the date default both count as empty. A Date box still holding a
				// non-empty string is flagged, while a DateTime passes. Required is checked first,
				// so a box gets one message at most.
				string problem = box.Required && ("".Equals(value) || NullDefault.DateTimeDefault.Equals(value)) ? " is required."
					: box.DataType == "Date" && value is string && (string)value != "" ? " is not a date." : null;
				if (problem != null)
				{
					SetValidationMessage(box.ClientID, box.ID + problem);
					valid = false;
				}
			}
			return valid;
		}

		/// <summary>An error unless every hosted child's controls are valid.</summary>
		public Result ValidateChildApplets()
		{
			// All stops at the first invalid child, so later children add no messages.
			return ChildDelegates.All(d => d.Applet.ValidatePageControls()) ? Result.Success : Result.Error("Invalid values.");
		}

		/// <summary>The text of id in the applet's Strings.</summary>
		public string LoadLocalString(string id) { return ServerApplication.Strings.LoadLocalString(id, this); }
		#endregion

		#region Children

		/// <summary>The hosted child applet moniker; null if none.</summary>
		public VisualDelegate FindChild(string moniker) { return ChildDelegates.FirstOrDefault(d => d.Moniker == moniker); }

		/// <summary>The value of a hosted child's property.</summary>
		public object GetDelegateProperty(VisualDelegate child, string name) { return GetPath(child.Applet, name); }

		/// <summary>The child applet moniker hosted in this applet's view, bound to bind; created on first show.</summary>
		internal VisualApplet Host(string moniker, string bind)
		{
			// Children are keyed by moniker alone, so a later call with another bind returns the
			// existing child and ignores that bind.
			VisualDelegate child = FindChild(moniker);
			if (child == null)
			{
				VisualApplet applet = Context.Create(moniker, null);
				// Owner is set before Start so that a SetViewPage during the child's InitView
				// records the hosted view instead of pushing a page onto Context.Views.
				applet.Owner = this;
				ChildDelegates.Add(child = new VisualDelegate(moniker, bind, applet));
				applet.Start(new object[0]);
			}
			return child.Applet;
		}

		/// <summary>Run after each event of a child this applet hosts.</summary>
		internal virtual void AfterChildEvent() { }
		#endregion

		#region Hooks

		protected virtual Result SetDefaultValues() { return Result.Success; }
		protected virtual Result InitialLoad() { return Result.Success; }

		/// <summary>A new item in the grid's collection per added row, cells set by column Bind; a component whose Code was set is loaded by ID, and its row left out when not found.</summary>
		protected virtual Result BindAddedGridRows(GridState grid, out bool bContinue)
		{
			Result res = Result.Success;
			// grid.Bind must lead to a ComponentCollection; otherwise the cast throws, which
			// AddGridRows turns into an error through Run.
			ComponentCollection items = (ComponentCollection)GetComponentProperty(grid.Bind);
			foreach (GridState.GridRow row in grid.AddedRows)
			{
				object item = Activator.CreateInstance(items.ItemType);
				Result found = null;
				// Null and "" cells are skipped, so they neither clear a property nor count toward
				// keeping the row.
				foreach (GridState.GridCell cell in row.Cells.Where(c => !"".Equals(c.Value ?? "")))
				{
					res += SetPath(item, cell.Column.Bind, cell.Value);
					// found stays null until a non-empty cell is seen, so a row of empty cells is
					// left out. A Code cell replaces found with the LoadByID result of the
					// component before ".Code" (for "Manufacturer.Code", 5 characters are cut,
					// giving Manufacturer). Other cells keep an earlier result, so a NoDataFound
					// from a Code drops the row whatever follows.
					found = !cell.Column.Bind.EndsWith(".Code") ? found ?? Result.Success
						: ((IBusinessComponent)GetPath(item, cell.Column.Bind.Substring(0, cell.Column.Bind.Length - 5))).LoadByID();
				}
				if (found != null && !found.IsNoDataFound)
					res += items.Add(item);
			}
			bContinue = res.IsSuccess;
			return res;
		}

		protected virtual Result DeleteGridRows(GridState gs, string comp) { return Result.Success; }

		/// <summary>The applet's pages and their main business objects.</summary>
		public virtual Result GetMainBusObjPageCollection(out BusObjPageCollection BusObjColl)
		{
			BusObjColl = new BusObjPageCollection();
			return Result.Success;
		}
		#endregion

		#region Running

		/// <summary>Runs the public method of that name (no parameters, or params object[]); exceptions go to OpenErrorBox.</summary>
		public Result FireEvent(string method, string sourceId, params object[] args)
		{
			// Set before the handler runs so it can read which control raised the event.
			VContext.SourceID = sourceId;
			// The parameterless overload wins. If neither exists, m is null and the call fails
			// inside Run, reaching OpenErrorBox like any other exception.
			MethodInfo m = GetType().GetMethod(method, Type.EmptyTypes) ?? GetType().GetMethod(method, new[] { typeof(object[]) });
			// A handler that returns no Result counts as success.
			Result res = Run(() => m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { args }) as Result ?? Result.Success);
			// The host is told after every event, failed ones included.
			Owner?.AfterChildEvent();
			return res;
		}

		internal Result Run(Func<Result> action)
		{
			try
			{
				return action();
			}
			catch (Exception e)
			{
				// Invoke wraps a handler's exception, so one level is unwrapped to show the
				// handler's own message.
				Exception cause = e is TargetInvocationException ? e.InnerException : e;
				OpenErrorBox(cause);
				return Result.Error(cause.Message);
			}
		}

		/// <summary>RetrieveStateSettings, SetDefaultValues, then the InitView of args.Length parameters, a string converted to its type.</summary>
		internal Result Start(object[] args)
		{
			// Both hooks run even if the first fails; their results are combined with the InitView
			// result.
			Result res = RetrieveStateSettings() + SetDefaultValues();
			// InitView is chosen by argument count alone. With no match First throws, outside Run.
			MethodInfo m = GetType().GetMethods().First(x => x.Name == "InitView" && x.GetParameters().Length == args.Length);
			ParameterInfo[] ps = m.GetParameters();
			// Only strings are converted. For an object parameter a string must be an integer
			// ("42" gives 42), else int.Parse throws; other arguments pass unchanged.
			object[] values = args.Select((a, i) => !(a is string) || ps[i].ParameterType == typeof(string) ? a
				: ps[i].ParameterType == typeof(object) ? int.Parse((string)a) : Convert.ChangeType(a, ps[i].ParameterType)).ToArray();
			return res + Run(() => (Result)m.Invoke(this, values));
		}

		internal void Retrieve() { RetrieveStateSettings(); }
		internal Result Load() { return Run(InitialLoad); }
		internal void Save() { SaveStateSettings(false); }
		internal Result AddGridRows(GridState gs)
		{
			bool go;
			return Run(() => BindAddedGridRows(gs, out go));
		}
		/// <summary>
		/// The component is the first segment of Bind, e.g. "Vendor" for
		/// "Vendor.VendorManufacturers".
		/// </summary>
		internal Result DeleteGridRows(GridState gs) { return Run(() => DeleteGridRows(gs, gs.Bind.Split('.')[0])); }
		#endregion
	}
}
