using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Welririx.Core.Business;

namespace Welririx.UI.Web.Controls
{
	/// <summary>A control whose value the page copies to its applet, and shows from it.</summary>
	public interface IValueControl
	{
		/// <summary>The component path it shows and edits; null if none.</summary>
		string Bind { get; }
		object Value { get; set; }
	}

	/// <summary>Walks the controls of a page.</summary>
	internal static class ControlTree
	{
		internal static IEnumerable<Control> All(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in All(c))
					yield return d;
			}
		}

		/// <summary>The applet of the nearest container that hosts a child, else the page's.</summary>
		internal static VisualApplet AppletOf(Control c)
		{
			for (; !(c is Page); c = c.Parent)
				if ((c as UserControlContainer)?.Child != null)
					return ((UserControlContainer)c).Child;
			return ((Page)c).Applet;
		}

		/// <summary>A value as text; no date is empty.</summary>
		internal static string Show(object value)
		{
			return !(value is DateTime) ? Convert.ToString(value) : NullDefault.DateTimeDefault.Equals(value) ? "" : ((DateTime)value).ToShortDateString();
		}

		/// <summary>Adds the user control url to parent.</summary>
		internal static void Load(Control parent, string url)
		{
			Control uc = parent.Page.LoadControl(url);
			uc.ID = "uc";
			parent.Controls.Add(uc);
		}
	}

	/// <summary>
	/// A view of an applet (?Applet=): copies its controls' values to their applets, runs InitialLoad on a GET and the
	/// events, then goes to the top view or shows the applets' values and the pending messages.
	/// </summary>
	public class Page : System.Web.UI.Page
	{
		readonly Hashtable read = new Hashtable();

		/// <summary>The heading; the view's title stands in when missing, and it for the title.</summary>
		public string HeaderTitle { get; set; }
		/// <summary>The applet the page shows.</summary>
		public VisualApplet Applet { get; set; }

		protected override void OnPreInit(EventArgs e)
		{
			base.OnPreInit(e);
			VisualApplet applet;
			AppletContext.Current.Applets.TryGetValue(Request["Applet"] ?? "", out applet);
			if (applet == null)
				Response.Redirect("~/Default.aspx");
			Applet = applet;
			applet.Retrieve();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			List<VisualApplet> applets = new List<VisualApplet> { Applet };
			foreach (Control c in ControlTree.All(this))
			{
				VisualApplet applet = ControlTree.AppletOf(c);
				IValueControl control = c as IValueControl;
				if (!applets.Contains(applet))
					applets.Add(applet);
				if (control == null || applet.VContext.Pending.Contains(c.ClientID))
					continue;
				read[c] = applet.VContext.ControlValues[c.ClientID] = control.Value;
				if (IsPostBack && control.Bind != null && !(c is Label))
					applet.SetComponentProperty(control.Bind, control.Value);
			}
			if (!IsPostBack)
				applets.ForEach(a => a.Load());
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			Applet.Save();
			View top = Applet.Context.Views.LastOrDefault();
			if (top == null || top.Applet != Applet || string.Compare(top.Path, AppRelativeVirtualPath, true) != 0)
				Response.Redirect(top == null ? "~/Default.aspx" : top.Url);
			foreach (Control c in ControlTree.All(this))
			{
				IValueControl control = c as IValueControl;
				VisualApplet applet = control == null ? null : ControlTree.AppletOf(c);
				if (applet == null)
					continue;
				if (applet.VContext.Pending.Contains(c.ClientID))
				{
					control.Value = applet.VContext.Pending[c.ClientID];
					applet.VContext.Pending.Remove(c.ClientID);
				}
				else if (control.Bind != null && (!read.Contains(c) || Equals(read[c], control.Value)))
					control.Value = applet.GetComponentProperty(control.Bind);
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			string title = Applet.VContext.Page.Title;
			writer.Write("<!DOCTYPE html><html><head><title>{0}</title><link rel=\"stylesheet\" href=\"{1}\"/></head><body><h1>{2}</h1>",
				HttpUtility.HtmlEncode(title ?? HeaderTitle), ResolveUrl("~/Style.css"), HttpUtility.HtmlEncode(HeaderTitle ?? title));
			foreach (string message in Applet.Context.Messages)
				writer.Write("<p class=\"msg\">{0}</p>", HttpUtility.HtmlEncode(message));
			Applet.Context.Messages.Clear();
			base.Render(writer);
			writer.Write("</body></html>");
		}
	}

	/// <summary>The page of an InfoViewerApplet.</summary>
	public class InfoViewerPage : Page { }
}
