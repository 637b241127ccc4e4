/*
 * Runs a vendor search and acts on the rows selected in its grid, in two steps that span separate
 * requests. OnVendorDelete or OnVendorExpire collects the selected vendor keys, sets Command and
 * opens a confirm window. On later requests, OnConfirmOK leads to DeleteConfirm, or
 * OnExpireConfirmOK calls ExpireVendor, and each processes the stored keys one vendor at a time in
 * its own transaction. Command and the key lists persist between those requests only through
 * SaveStateSettings and RetrieveStateSettings. InitialLoad reads Command to set up whichever
 * confirm window is showing.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;

using Welririx.UI.Web.Controls;
using Core = Welririx.Core;
using Data = Welririx.Core.Data;
using Events = Welririx.UI.Web.Events;
using Welririx.Search;
using ServerApplication = Welririx.Core.ServerApplication;
using UI = Welririx.UI;

namespace Welririx.Resources
{
	/// <summary>
	///		Searches Vendor 
	/// </summary>
	public class VendorLookUpApplet : SearchApplet
	{
		private const string m_VENDOR = "Vendor";
		/// <summary>
		/// Holds "Delete" or "Expire" once a confirm window has been opened. InitialLoad and
		/// OnConfirmOK use it to decide which confirmation is in progress.
		/// </summary>
		private string Command = "";
		/// <summary>
		/// Vendor keys chosen for deletion, stored between the prompt and DeleteConfirm.
		/// </summary>
		private ArrayList KeysToDelete;
		/// <summary>
		/// Vendor keys chosen for expiry, stored between the prompt and ExpireVendor.
		/// </summary>
		private ArrayList KeysToExpire;

		/// <summary>
		///  Setup the default search criteria
		/// </summary>
		/// <returns></returns>
		protected override Core.Result SetDefaultValues()
		{
			Core.Result result = Core.Result.Success;
			// This component serves as a reusable holder: DoVendorExpire gets it from CompList and
			// reloads it for each key.
			IVendor compHolder = (IVendor)NewComponent("Welririx.Resources.Vendor");

			result = base.SetDefaultValues();

			if (compHolder != null)
			{
				CompList.Add(compHolder, m_VENDOR);
			}
			return result;
		}


		/// <summary>
		///  Sets the initial search panel
		/// </summary>
		public override Core.Result InitView()
		{
			return base.InitView(false, PagePath + "/VendorLookUp.ascx");
		}

		/// <summary>
		///  Overrides the initial load method to set the user control being used for searching
		/// </summary>
        protected override Core.Result InitialLoad()
        {
            Core.Result result = Core.Result.Success;

            // The same InitialLoad serves both confirm windows. For delete, the button caption is
            // replaced with localized text. For expire, the date box is prefilled with today's
            // date. The base InitialLoad is not called.
            if (Command == "Delete")
            {
                TextButton tbVendorConfirm = (TextButton)FindControl("tbVendorConfirm");
                if (tbVendorConfirm != null)
                {
                    String sBtnText = "";
                    Core.ServerApplication.Strings.LoadLocalString(ref sBtnText, this, "DeleteVendorsLookup");
                    tbVendorConfirm.Text = sBtnText;
                }
            }
            else if (Command == "Expire")
            {
                EditBox ebExpiredDate = (EditBox)FindControl("ebExpiredDate");
                if (ebExpiredDate != null)
                {
                    ebExpiredDate.Text = ServerApplication.GetDateNow().ToShortDateString();
                }
            }

            return result;
        }

		protected override Core.Result RetrieveStateSettings()
		{
			Core.Result result = base.RetrieveStateSettings();

			// These values are read back on each request; without them the keys gathered before
			// the confirm window would be lost when it posts back.
			Command = (string)GetStateValue("_Command");
			KeysToDelete = (ArrayList)GetStateValue("_KeysToDelete");
			KeysToExpire = (ArrayList)GetStateValue("_KeysToExpire");
			return result;
		}

		/// <summary>
		///  Saves the command settings
		/// </summary>
		/// <param name="final"></param>
		protected override void SaveStateSettings(bool final)
		{
			base.SaveStateSettings(final);

			SaveStateValue("_Command", Command);
			SaveStateValue("_KeysToDelete", KeysToDelete);
			SaveStateValue("_KeysToExpire", KeysToExpire);
		}

		/// <summary>
		///  Removes the command state values
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();

			ClearStateValue("_Command");
			ClearStateValue("_KeysToDelete");
			ClearStateValue("_KeysToExpire");
		}

		/// <summary>
		/// Performs the vendor search.
		/// </summary>
		/// <returns></returns>
		protected override Core.Result PerformSearch(Data.DBOperativeCollection wheres, bool substitute)
		{
			Core.Result result = Core.Result.Success;

			string ALIAS = "Resources";
			string VENDOR = "Vendor";

			// A null collection is replaced with an empty one, so the effective-date filter can
			// still be added.
			if (wheres == null)
				wheres = new Data.DBOperativeCollection();

			if (wheres != null)
			{
				string ckid = GetDecoratedName("ckEffectiveOnly");
				// The filter applies when the checkbox is checked or when its decorated name can't
				// be resolved. It adds (EffectiveDate is null OR <= today) AND (ExpireDate is null
				// OR > today). For example, a vendor that expires today or becomes effective
				// tomorrow is left out.
				if (ckid == null || (bool)GetControlValue(ckid))
				{
					Data.DBOperativeCollection effectiveclausecoll = new Data.DBOperativeCollection();
					effectiveclausecoll.Add(new Data.IDOperativeByCommonID(ALIAS, VENDOR + ".EffectiveDate", Data.ComparisonOperator.Is, "null"));
					effectiveclausecoll.Add(new Data.IDOperativeByCommonID(ALIAS, VENDOR + ".EffectiveDate", Data.ComparisonOperator.LessThanOrEqualTo, ServerApplication.GetDateToday()));
					wheres.Add(new Data.IDOpNestCollection(effectiveclausecoll, Data.Concatinator.Or, Data.Concatinator.And));

					Data.DBOperativeCollection expireclausecoll = new Data.DBOperativeCollection();
					expireclausecoll.Add(new Data.IDOperativeByCommonID(ALIAS, VENDOR + ".ExpireDate", Data.ComparisonOperator.Is, "null"));
					expireclausecoll.Add(new Data.IDOperativeByCommonID(ALIAS, VENDOR + ".ExpireDate", Data.ComparisonOperator.GreaterThan, ServerApplication.GetDateToday()));
					wheres.Add(new Data.IDOpNestCollection(expireclausecoll, Data.Concatinator.Or, Data.Concatinator.And));
				}
				result = base.PerformSearch(wheres, substitute);
			}
			return result;
		}

		/// <summary>
		/// Retrieves the selected vendor keys from the search grid
		/// </summary>
		/// <returns></returns>
		private Core.Result GetVendorKeys(out ArrayList RetKeys)
		{
			string id = "";
			ArrayList vendKeyList = new ArrayList();
			string sMessage = "";

			// The grid is found by the first control-value key ending in "gdSearch", since the
			// stored key carries a decorated prefix.
			foreach (System.Collections.DictionaryEntry de in VContext.ControlValues)
			{
				if (de.Key.ToString().EndsWith("gdSearch"))
				{
					id = de.Key.ToString();
					break;
				}
			}
			if (id != null)
			{
				try
				{
					GridState gs = GetControlValue(id) as GridState;

					if (gs != null)
					{
						if (gs.SelectedRows.Count > 0)
						{
							foreach (GridState.GridRow gr in gs.SelectedRows)
							{
								foreach (GridState.GridCell gc in gr.Cells)
								{
									// From each selected row, only the first cell whose binding
									// contains "Vendor.VendorKey" is taken, and its value is
									// parsed as an int. A row with no such cell adds nothing.
									if (gc.Column.Bind != null)
									{
										if (gc.Column.Bind.IndexOf("Vendor.VendorKey") >= 0)
										{
											vendKeyList.Add(int.Parse(gc.Value.ToString()));
											break;
										}
									}
								}
							}
						}
						else
						{
							ServerApplication.Strings.LoadLocalString(
								ref sMessage,
								this,
								"SelectGridFirst");		//Select Grid 1st, Then do this operation.
							OpenMessageBox(sMessage);
						}
					}
					else
					{
						ServerApplication.Strings.LoadLocalString(
							ref sMessage,
							this,
							"SelectGridFirst");		//Select Grid 1st, Then do this operation.
						OpenMessageBox(sMessage);
					}
				}
				catch (Exception ex)
				{
					System.Diagnostics.Debug.Assert(false);
					OpenErrorBox(ex);
				}
			}
			// The result is always Success, even when nothing was selected or an exception was
			// caught. Callers must check RetKeys.Count before acting.
			RetKeys = vendKeyList;
			return Core.Result.Success;
		}

		/// <summary>
		///  Destination after the confirm delete method is called from the web form
		/// </summary>
		/// <returns></returns>
		public Core.Result OnConfirmOK()
		{
			if (Command == "Delete")
			{
				// The string names DeleteConfirm, the step that deletes KeysToDelete. For any
				// other Command the modal closes with no follow-up name.
				return CloseModalView(false, "DeleteConfirm");
			}
			return CloseModalView(false);
		}

		/// <summary>
		/// Destination after OnDelete is called to prompt for a Delete confirm.
		/// </summary>
		/// <returns></returns>
		public Core.Result OnVendorDelete()
		{
			Core.Result result = Core.Result.Success;
			string sMessage = "";

			result = GetVendorKeys(out KeysToDelete);

			// An empty selection has already shown the "SelectGridFirst" message, so no confirm
			// window opens and Command keeps its previous value.
			if (KeysToDelete.Count > 0)
			{
				Command = "Delete";
				Core.ServerApplication.Strings.LoadLocalString(ref sMessage, this, "VendorDelete");
				result = OpenModalWindow(PagePath + "/ConfirmMessage.aspx", 400, 236, sMessage);
			}

			return result;
		}

		/// <summary>
		///  Delete method that finally deletes the selected vendor from the database
		/// </summary>
		/// <returns></returns>
		public Core.Result DeleteConfirm()
		{
			Core.Result result = Core.Result.Success;
			string sMessage = "";

			foreach (int i in KeysToDelete)
			{
				// Each vendor is deleted in its own transaction. Results are combined, so an
				// earlier deletion stays committed if a later one fails.
				result += DeleteVendor(i);
			}
			Core.ServerApplication.Strings.LoadLocalString(ref sMessage, this, "VendorDeleteSuccessfully");
			// If any deletion failed, the combined result's description is shown instead of the
			// success text.
			OpenMessageBox(result.IsSuccess ? sMessage : result.Description);
			return result;
		}

		/// <summary>
		///  Deletes a Vendor
		/// </summary>
		/// <param name="VendorKey"></param>
		/// <returns></returns>
		public Core.Result DeleteVendor(int VendorKey)
		{
			Core.Result result = Core.Result.Success;
			IVendor oVendor = (IVendor)NewComponent("Welririx.Resources.Vendor");

			if (oVendor != null)
			{
				oVendor.VendorKey = VendorKey;
				result = oVendor.LoadByKey();
				// A key that no longer matches a record is skipped, and the load result is
				// returned as is.
				if ((result.IsSuccess) && (!result.IsNoDataFound))
				{
					result = oVendor.BeginTransaction();
					if (result.IsSuccess)
					{
						result = oVendor.Delete();
					}
					if (result.IsSuccess)
					{
						oVendor.CommitTransaction();
					}
					else
					{
						// The Delete result, not the rollback's, is returned.
						oVendor.RollBackTransaction();
					}
				}
			}

			return result;
		}

		/// <summary>
		///  Destination for On Expire
		/// </summary>
		/// <returns></returns>
		public Core.Result OnVendorExpire()
		{
			Core.Result result = Core.Result.Success;
			string sMessage = "";

			result = GetVendorKeys(out KeysToExpire);

			if (KeysToExpire.Count > 0)
			{
				Command = "Expire";

				Core.ServerApplication.Strings.LoadLocalString(ref sMessage, this, "VendorExpire");
				result = OpenModalWindow(PagePath + "/ExpireVendorConfirm.aspx", 420, 310, sMessage);
			}

			return result;
		}

		/// <summary>
		///  Destination if Cancel is pressed on the expire vendor conformation window
		/// </summary>
		/// <returns></returns>
		public Core.Result OnCancelVendExpire()
		{
			return CloseWindow();
		}

		/// <summary>
		///  Destination if OK was pressed on the expire vendor conformation window
		/// </summary>
		/// <returns></returns>
		public Core.Result OnExpireConfirmOK()
		{
			Core.Result result = Core.Result.Success;
			// ebExpiredDate must hold a DateTime. ExpireVendor runs first, and its result is
			// passed into CloseModalView.
			DateTime date = (DateTime)GetControlValue("ebExpiredDate");

			result = CloseModalView(false, ExpireVendor(date));

			return result;
		}

		/// <summary>
		///  Called to handle the actual expire process for multiple vendors
		/// </summary>
		/// <param name="date"></param>
		/// <returns></returns>
		public Core.Result ExpireVendor(DateTime date)
		{
			Core.Result result = Core.Result.Success;

			try
			{
				// Each vendor is updated in its own transaction. An exception stops the loop and
				// opens an error box, leaving earlier updates committed.
				if (KeysToExpire.Count > 0)
				{
					foreach (int i in KeysToExpire)
					{
						result += DoVendorExpire(i, date);
					}
				}
			}
			catch (Exception e)
			{
				OpenErrorBox(e);
			}

			return result;
		}

		/// <summary>
		///  Handles the updating of the expiration date for one vendor
		/// </summary>
		/// <param name="nSelectedKey"></param>
		/// <param name="d"></param>
		/// <returns></returns>
		public Core.Result DoVendorExpire(int nSelectedKey, DateTime d)
		{
			Core.Result result = Core.Result.Success;
			// The single CompList vendor is reloaded for each key rather than a new component
			// being created.
			IVendor oVendor = (IVendor)CompList.GetByID(m_VENDOR);

			if (oVendor != null)
			{
				oVendor.VendorKey = nSelectedKey;
				result = oVendor.LoadByKey();
				if ((result.IsSuccess) && (!result.IsNoDataFound))
				{
					// Only vendors with no expire date, or one still in the future, get the new
					// date. A vendor that expired yesterday keeps its date, and result stays the
					// load result.
					if ((oVendor.ExpireDate.CompareTo(ServerApplication.GetDateNow()) > 0)
						|| (oVendor.ExpireDate == Core.Business.NullDefault.DateTimeDefault))
					{
						oVendor.ExpireDate = d;
						result = oVendor.BeginTransaction();
						if (result.IsSuccess)
						{
							result = oVendor.Update();
						}
						if (result.IsSuccess)
						{
							oVendor.CommitTransaction();
						}
						else
						{
							oVendor.RollBackTransaction();
						}
					}
				}
			}
			return result;
		}
	}
}
