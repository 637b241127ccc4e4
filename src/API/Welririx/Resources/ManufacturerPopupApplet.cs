using Welririx.Core;
using Welririx.Search;
using Welririx.UI.Web.Controls;

namespace Welririx.Resources
{
	/// <summary>The modal dialog that picks a manufacturer; returns its code.</summary>
	public class ManufacturerPopupApplet : SearchApplet
	{
		private const string m_MANUFACTURER = "Manufacturer";

		protected override string PageUrl { get { return PagePath + "/ManufacturerPopup.aspx"; } }

		protected override Result SetDefaultValues()
		{
			Result res = base.SetDefaultValues();
			CompList.Add(NewComponent("Welririx.Resources.Manufacturer"), m_MANUFACTURER);
			return res;
		}

		/// <summary>Opens the dialog searching for code.</summary>
		public Result InitView(string code)
		{
			SetComponentProperty(m_MANUFACTURER + ".Code", code);
			return OpenModalWindow(PageUrl, 800, 636, LoadLocalString("ManufacturerPopupTitle"));
		}

		protected override Result InitialLoad() { return PerformSearch(); }

		/// <summary>Returns the code of the one ticked manufacturer.</summary>
		public Result OnSelectManufacturer()
		{
			Result res = Result.Success;
			GridState grid = (GridState)GetControlValueContaining("gdSearch");
			if (grid.SelectedRows.Count == 1)
				res = CloseModalView(true, grid.SelectedRows[0].Cells["Manufacturer.Code"].Value);
			return res;
		}
	}
}
