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

		/// <summary>The signed-in user.</summary>
		public object CurrentUser { get; set; }
		/// <summary>The live applets by instance id.</summary>
		public Dictionary<string, VisualApplet> Applets { get; } = new Dictionary<string, VisualApplet>();
		/// <summary>The stack of views; the last shows.</summary>
		public List<View> Views { get; } = new List<View>();
		/// <summary>The messages to show next.</summary>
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

		/// <summary>The applet the view shows.</summary>
		public VisualApplet Applet { get; }
		/// <summary>The window title given to OpenModalWindow.</summary>
		public string Title { get; }
		/// <summary>The page with ?Applet=<instance id>.</summary>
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

		/// <summary>The applet's id in the context.</summary>
		public string InstanceId { get; }
		/// <summary>The ClientID of the control that fired the event.</summary>
		public string SourceID { get; set; }
		/// <summary>The values of the applet's controls by ClientID.</summary>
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

		/// <summary>The child's applet type.</summary>
		public string Moniker { get; }
		/// <summary>The owner's component path the child's selection goes to.</summary>
		public string Bind { get; }
		/// <summary>The child applet.</summary>
		public VisualApplet Applet { get; }
	}

	/// <summary>The pages of an applet and their main business objects.</summary>
	public class BusObjPageCollection : List<BusObjPageItem> { }

	/// <summary>A page, the namespace of its business object and the object's CompList id.</summary>
	public class BusObjPageItem
	{
		/// <summary>Page page shows component compId of namespace ns.</summary>
		public BusObjPageItem(string page, string ns, string compId)
		{
			Page = page;
			Namespace = ns;
			CompId = compId;
		}

		/// <summary>The page's file name.</summary>
		public string Page { get; }
		/// <summary>The business object's namespace.</summary>
		public string Namespace { get; }
		/// <summary>The business object's CompList id.</summary>
		public string CompId { get; }
	}
}
