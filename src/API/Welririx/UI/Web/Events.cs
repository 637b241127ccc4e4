using System;
using Welririx.Core;

namespace Welririx.UI.Web.Events
{
	/// <summary>A callback that gets the values of a closed applet.</summary>
	public delegate Result EventDelegate(params object[] args);

	/// <summary>Starts applet moniker with InitView(key).</summary>
	[Serializable]
	public class CmdZoom
	{
		/// <summary>A zoom to applet moniker with key.</summary>
		public CmdZoom(string moniker, object key, object caller)
		{
			Moniker = moniker;
			Key = key;
		}

		/// <summary>The applet to start.</summary>
		public string Moniker { get; }
		/// <summary>The argument of its InitView.</summary>
		public object Key { get; }

		internal Result Execute(VisualApplet caller) { return caller.Context.CallApplet(Moniker, caller, null, Key); }
	}
}
