using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using Welririx.Core;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web
{
	/// <summary>One user's applets, stack of views and pending messages; kept in the ASP.NET session.</summary>
	public class AppletContext
	{
		int lastId;

		public object CurrentUser { get; set; }
		public Dictionary<string, VisualApplet> Applets { get; } = new Dictionary<string, VisualApplet>();
		public List<View> Views { get; } = new List<View>();
		public List<string> Messages { get; } = new List<string>();

		/// <summary>The context of the current session's user.</summary>
		public static AppletContext Current
		{
			get
			{
				HttpSessionState session = HttpContext.Current.Session;
				if (session["AppletContext"] == null)
					session["AppletContext"] = new AppletContext { CurrentUser = HttpContext.Current.User };
				return (AppletContext)session["AppletContext"];
			}
		}

		/// <summary>Creates applet moniker; RetrieveStateSettings, SetDefaultValues, then its InitView of args.Length parameters.</summary>
		public Result CallApplet(string moniker, VisualApplet caller, EventDelegate callback, params object[] args)
		{
			return Create(moniker, callback).Start(args);
		}

		internal VisualApplet Create(string moniker, EventDelegate callback)
		{
			VisualApplet applet = (VisualApplet)Activator.CreateInstance(typeof(VisualApplet).Assembly.GetType(moniker, true));
			applet.Context = this;
			applet.Callback = callback;
			applet.VContext = new VisualContext(applet, (++lastId).ToString());
			Applets[applet.VContext.InstanceId] = applet;
			return applet;
		}
	}

	/// <summary>A page of an applet on the stack of views.</summary>
	public class View
	{
		internal string Path;

		internal View(string path, VisualApplet applet, string title)
		{
			Path = path;
			Applet = applet;
			Title = title;
		}

		public VisualApplet Applet { get; }
		public string Title { get; }
		public string Url { get { return Path + "?Applet=" + Applet.VContext.InstanceId; } }
		/// <summary>The page's file name.</summary>
		public string ViewPage { get { return System.IO.Path.GetFileName(Path); } }
	}

	/// <summary>An applet's side of a request: its id, the control that fired the event, the control values by ClientID.</summary>
	public class VisualContext
	{
		readonly VisualApplet applet;
		/// <summary>Values the applet set that its controls have not shown yet.</summary>
		internal readonly Hashtable Pending = new Hashtable();

		internal VisualContext(VisualApplet applet, string instanceId)
		{
			this.applet = applet;
			InstanceId = instanceId;
		}

		public string InstanceId { get; }
		public string SourceID { get; set; }
		public IDictionary ControlValues { get; } = new Hashtable();
		/// <summary>The applet's current view.</summary>
		public View Page { get { return applet.TopView; } }
	}

	/// <summary>A child applet hosted in a view of its owner.</summary>
	public class VisualDelegate
	{
		internal VisualDelegate(string moniker, string bind, VisualApplet applet)
		{
			Moniker = moniker;
			Bind = bind;
			Applet = applet;
		}

		public string Moniker { get; }
		public string Bind { get; }
		public VisualApplet Applet { get; }
	}

	/// <summary>The pages of an applet and their main business objects.</summary>
	public class BusObjPageCollection : List<BusObjPageItem> { }

	/// <summary>A page, the namespace of its business object and the object's CompList id.</summary>
	public class BusObjPageItem
	{
		public BusObjPageItem(string page, string ns, string compId)
		{
			Page = page;
			Namespace = ns;
			CompId = compId;
		}

		public string Page { get; }
		public string Namespace { get; }
		public string CompId { get; }
	}
}
