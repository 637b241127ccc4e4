using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	/// <summary>An applet that hosts child applets in its view, as a popup does.</summary>
	public class ChildVisualApplet : VisualApplet
	{
		/// <summary>Run after each event of a child it hosts.</summary>
		protected virtual Result CheckContinue() { return Result.Success; }

		/// <summary>Validates, then closes the view.</summary>
		public virtual Result DefaultSaveRule()
		{
			Result res = ValidateChildApplets();
			if (res.IsSuccess && ValidatePageControls())
				res = CloseModalView();
			return res;
		}

		internal override void AfterChildEvent() { Run(CheckContinue); }
	}

	/// <summary>An applet that views and edits one business object on tabs.</summary>
	public class InfoViewerApplet : VisualApplet
	{
		/// <summary>Opens the viewer of the object with key.</summary>
		public virtual Result InitView(object key) { return Result.Success; }

		/// <summary>Records compId as the main component, the one DefaultUpdateRule saves.</summary>
		public Result InitInfoViewer(object key, string compId)
		{
			SaveStateValue("InfoViewerComponent", compId);
			return Result.Success;
		}

		/// <summary>Shows url in the tab key of the TabPane whose ClientID is sourceId.</summary>
		public Result FillTab(string sourceId, string key, string url)
		{
			TabPane pane = FindControl(sourceId) as TabPane;
			TabPage tab = pane?.Controls.OfType<TabPage>().FirstOrDefault(t => t.ID == key);
			return tab == null ? Result.NoDataFound : tab.LoadContent(url);
		}

		/// <summary>Updates the main component in a transaction, once the page's controls are valid.</summary>
		public virtual Result DefaultUpdateRule()
		{
			Result res = Result.Success;
			IBusinessComponent component = (IBusinessComponent)CompList.GetByID((string)GetStateValue("InfoViewerComponent"));
			if (ValidatePageControls())
			{
				res = component.BeginTransaction();
				if (res.IsSuccess)
					res += component.Update();
				res += res.IsSuccess ? component.CommitTransaction() : component.RollBackTransaction();
			}
			return res;
		}
	}
}
