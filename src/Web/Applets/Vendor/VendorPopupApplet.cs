/*
 * Runs a modal vendor lookup on top of the search applet base. InitView opens the popup page in an
 * 800 by 636 modal window, and its overload first stores a vendor code under the "VendorID" state
 * key. InitialLoad copies that code into the code box and searches. PerformSearch filters on the
 * stored code and on vendors in effect today. Picking exactly one grid row closes the popup and
 * hands back that row's vendor code; clearing the form or changing the code drops the stored
 * value.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Business;
using Welririx.Search;
using Welririx.UI.Web.Controls;

namespace Welririx.Resources
{
	public class VendorPopupApplet : Welririx.Search.SearchApplet
	{
		private const string _Vendor 		   = "Vendor";

		public VendorPopupApplet()
		{
		}

		protected override string PageUrl
		{
			get
			{
				return base.PagePath + "/VendorPopup.aspx";
			}
		}

		#region Lifetime Methods

		protected override void SaveStateSettings(bool final)
		{
			base.SaveStateSettings(final);
		}

		protected override Result RetrieveStateSettings()
		{
			return base.RetrieveStateSettings();
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();

			// Also removes the vendor code stored by InitView(string), which the base cleanup does
			// not know about.
			ClearStateValue("VendorID");
		}

		protected override Result SetDefaultValues()
		{
			Result				result;
			IVendor				vendor;

			result = Result.Success;

			vendor = (IVendor)NewComponent("Welririx.Resources.Vendor");
			
			result = result + base.SetDefaultValues();

			// The vendor component is registered under the "Vendor" key only when NewComponent
			// produced one; a null result is skipped silently.
			if (vendor != null)
			{
				CompList.Add(vendor, _Vendor);
			}

			return result;
		}

		#endregion Lifetime Methods

		#region Events

		//Record level events
		public Result OnSelectVendor()
		{
			Result								result;
			GridState							grid;
			string 								Code;

			result = Result.Success;

			grid = (GridState)GetControlValueContaining("gdSearch");
			
			// There should only be one item selected.
			if (grid != null && (grid.SelectedRows.Count == 1))
			{
				Code = grid.SelectedRows[0].Cells["Vendor.Code"].Value.ToString();

				// The code string is passed back to the caller as the modal result.
				result = result + CloseModalView(true, Code);
			}
			
			return result;
		}

		public void OnCodeChanged()
		{
			// Without the stored code, PerformSearch stops adding the Vendor.Code filter.
			ClearStateValue("VendorID");
		}

		#endregion Events

		#region Interface

		public override Result InitView()
		{
			Result								result;
			string 								Title;

			result = Result.Success;

			Title = ServerApplication.Strings.LoadLocalString("VendorPopupTitle", this);
			result = result + OpenModalWindow(PageUrl, 800, 636, Title);

			return result;

		}

		public Result InitView(string VendorID)
		{
			Result								result;
			string 								Title;

			result = Result.Success;

			SaveStateValue("VendorID", VendorID);

			Title = ServerApplication.Strings.LoadLocalString("VendorPopupTitle", this);
			result = result + OpenModalWindow(PageUrl, 800, 636, Title);

			return result;

		}

		protected override Result InitialLoad()
		{
			Result								result;
			string 								Code;
			EditBox								codeBox;

			result = Result.Success;

			Code = (string)GetStateValue("VendorID");

			// A null or empty code leaves the box untouched and runs no automatic search.
			if (Code != null && (Code.Length > 0))
			{
				codeBox = (EditBox)FindControl("SearchEdit_EBCode");
				
				if (codeBox != null)
				{
					codeBox.Text = Code;
					result = result + PerformSearch();
				}
			}

			return result;
		}

		/// <summary>
		/// Perform search
		/// </summary>
		public override Result PerformSearch()
		{
			Result								result;
			DBOperativeCollection 				searchCriteria;
			DBOperativeCollection 				orGroup;
			string 								Code;

			result = Result.Success;

			searchCriteria = new DBOperativeCollection();

			Code = (string)GetStateValue("VendorID");
			// Only an exact match on Vendor.Code is added; no stored code means no code filter.
			if (Code != null && (Code.Length > 0))
			{
				searchCriteria.Add(new IDOperativeByCommonID("Resources", "Vendor.Code", ComparisonOperator.EqualTo, Code));
			}

			// When the checkbox does not exist on the page, the effective-date filter still
			// applies.
			if (GetDecoratedName("ckEffectiveOnly") == null || (bool)GetControlValue(GetDecoratedName("ckEffectiveOnly")))
			{
				orGroup = new DBOperativeCollection();

				orGroup.Add(new IDOperativeByCommonID("Resources", "Vendor.EffectiveDate", ComparisonOperator.Is, "null"));
				orGroup.Add(new IDOperativeByCommonID("Resources", "Vendor.EffectiveDate", ComparisonOperator.LessThanOrEqualTo, ServerApplication.GetDateToday()));

				// Each date test is grouped so either alternative passes it. A vendor with no
				// effective date and an expire date of today fails, because the expire date must
				// be later than today.
				searchCriteria.Add(new IDOpNestCollection(orGroup, Concatinator.Or, Concatinator.And));

				orGroup = new DBOperativeCollection();

				orGroup.Add(new IDOperativeByCommonID("Resources", "Vendor.ExpireDate", ComparisonOperator.Is, "null"));
				orGroup.Add(new IDOperativeByCommonID("Resources", "Vendor.ExpireDate", ComparisonOperator.GreaterThan, ServerApplication.GetDateToday()));

				searchCriteria.Add(new IDOpNestCollection(orGroup, Concatinator.Or, Concatinator.And));
			}

			result = base.PerformSearch(searchCriteria, false);

			return result;
		}

		public override Result ClearForm()
		{
			// The stored code is dropped first, so the next search is not narrowed to it.
			ClearStateValue("VendorID");
			
			return base.ClearForm ();
		}

		#endregion Interface
	}
}
