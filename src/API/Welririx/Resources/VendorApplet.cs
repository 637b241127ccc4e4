using System;

using Welririx.Collections.Specialized;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Resources
{
	/// <summary>
	/// The applet for Vendor.
	/// </summary>
	public class VendorApplet: VisualApplet
	{
		#region Member Variables

		/// <summary>
		/// Key of the vendor in CompList; FinishRule, OnDeleteContact and OnContactAddClosed all
		/// cast GetByID with this key to IVendor.
		/// </summary>
		private const string m_VENDOR = "Vendor";
		#endregion

		#region Properties

		/// <summary>
		/// Kept in applet state so it survives round trips; holds a bare file name, not a path.
		/// </summary>
		protected string CurrentPage
		{
			get {return (string) this.GetStateValue("CurrentPage");}
			set {this.SaveStateValue("CurrentPage", value);}
		}
		#endregion

		#region Overriden Functions

		/// <summary>
		/// Cleans up state settings.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			this.ClearStateValue("CurrentPage");
		
			// OnManufacturerPopup sets this and the close callback clears it; clearing here also
			// covers a popup that never returns.
			this.ClearStateValue("SV_SourceId");
		}	//	End of method
		#endregion
		#region Main Methods

		/// <summary>
		/// Finds out if a code exists in Vendor table having the passed VendorCode.
		/// </summary>
		/// <param name="VendorCode">The VendorCode to check for existance.</param>
		/// <returns>True if exists otherwise false.</returns> 
		protected bool DoesCodeExist(string VendorCode)
		{
			Result res = Result.Success;
			IVendor objVendor =(IVendor) NewComponent("Welririx.Resources.Vendor");

			objVendor.Code = VendorCode;

			res = objVendor.LoadByID();
			return (!(res.IsNoDataFound));
		}	//	End of method

		/// <summary>
		/// Check if the selected contact is already added to the collection
		/// </summary>
		/// <param name="aVendor">The vendor whose contacts are checked.</param>
		/// <param name="contactKey">The contact key to look for.</param>
		/// <returns>True if the contact is already added, otherwise false.</returns>
		private bool IsDuplicateContact(IVendor aVendor, int contactKey)
		{
			bool isDuplicateContact = false;

			// Contacts are compared by ContactKey only; the scan stops at the first match.
			foreach(IVendorContact clvendContact in aVendor.VendorContact)
			{
				if(contactKey == clvendContact.Contact.ContactKey)
				{
					
					isDuplicateContact = true;
					break;
				}
			}
			return isDuplicateContact;
		}
		#endregion

		#region Event Functions

		/// <summary>
		/// Initializes the view, and sets view page to CreateVendor.aspx.
		/// </summary>
		/// <returns> Result indicating success/fail.</returns>
		public override Result InitView()
		{
			Result res = Result.Success;
			try
			{
				res = SetViewPage(this.PagePath + "/CreateVendor.aspx");
				// Set only after SetViewPage returns without throwing; holds the file name without
				// PagePath.
				this.CurrentPage="CreateVendor.aspx";
			}
			catch(Exception ex)
			{
				OpenErrorBox(ex);
			}
			return res;
		}
		
		/// <summary>
		///  Sets the Default values.
		/// </summary>
		/// <returns> Result indicating success/fail.</returns>
		protected override Result SetDefaultValues()
		{
			Result res = base.SetDefaultValues();

			IVendor clVendor = (IVendor) NewComponent("Welririx.Resources.Vendor");
			if (clVendor != null)
			{
				// A new vendor starts with an empty contact list instead of loading contacts.
				clVendor.Contact.AutoLoad = false; 
				clVendor.Contact.Clear();
				
				// Later methods cast GetByID(m_VENDOR) to IVendor, so this registration must stay
				// under that key.
				this.CompList.Add(clVendor,m_VENDOR);
			}
			else
			{
				// When NewComponent returns null, a message is shown but the result of
				// base.SetDefaultValues is still returned.
				string msg = "";
				Welririx.Core.ServerApplication.Strings.LoadLocalString(ref msg, this, "SetDefaultValues");
				OpenMessageBox(msg);
			}
			return res;
		}

		protected override Result InitialLoad()
		{
			Result res = Result.Success; 
				
			return res; 
		}
		/// <summary>
		/// Binds added grid rows to the business object.
		/// </summary>
		/// <param name="grid">The grid whose added rows should be bound.</param>
		/// <param name="bContinue"> True if OK otherwise fase.</param>
		/// <returns> Result indicating success/fail.</returns>
		protected override Result BindAddedGridRows
		(GridState grid, out bool bContinue)
		{
			Result res = Result.Success;
			res = base.BindAddedGridRows(grid, out bContinue);

			// Compared against the bare file name, the same form stored in CurrentPage.
			if (VContext.Page.ViewPage == "CreateVendor.aspx")

			{
				ComponentCollection objManufacturers = (ComponentCollection)GetComponentProperty(grid.Bind);
				string key = null;

				foreach (GridState.GridRow row in grid.AddedRows)
				{
					// Each added row is matched to the manufacturer collection by Code; the first
					// match is reloaded and its result accumulated, and rows with no match are
					// skipped.
					key = row.Cells["gcManufacturerID"].Value.ToString();
					
					foreach (IVendorManufacturer manuf in objManufacturers)
					{
						
						if (manuf.Manufacturer.Code == key)
						{
							res += manuf.Manufacturer.LoadByID();
							break;
						}
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Performs the finish action.
		/// </summary>
		/// <returns> Result indicating success/fail.</returns>
		public Result FinishRule()
		{
			Result res = Result.Success;
			string errorMessage = "";
			try
			{
				if(ValidatePageControls())
				{
					res = ValidateChildApplets();
					// A successful result with any severity other than Information stops the
					// finish without saving.
					if ((res.IsSuccess) && (res.Severity == ResultSeverity.Information))
					{
						IVendor clVendor = (IVendor) CompList.GetByID(m_VENDOR);
						if (clVendor != null)
						{
							clVendor.ProcessCollectionsRecursively = true;

							if (DoesCodeExist(clVendor.Code) == true)
							{
								// Result is reset to Success, so the message on EBCode is the only
								// sign that nothing was added.
								res = Result.Success;
								Welririx.Core.ServerApplication.Strings.LoadLocalString( ref errorMessage, this, "VendorIDExists");
								SetValidationMessage("EBCode", errorMessage);
							}
							else
							{
								// Add runs only inside an open transaction; Commit replaces the
								// result, while Rollback is accumulated so the Add failure stays
								// in res.
								res = clVendor.BeginTransaction();
								
								if (res.IsSuccess) 
								{
									res += clVendor.Add();
								}
								
								if (res.IsSuccess) 
								{
									res = clVendor.CommitTransaction();
								}
								else
								{
									res += clVendor.RollBackTransaction();
								}
								if(res.IsSuccess)
								{
									// Leaves the page only after a successful commit.
									ReturnToHomePage();
								}
							}
						}//	End of clVendor


					}//	End of res.isSuccess and res.Severity
				}//	End of if ValidatePageControls
			}
		
			catch(Exception e)
			{
				OpenErrorBox(e);
			}
			return res;
		}

		/// <summary>
		/// Opens a modal window Associated Contact Popup window to add a contact.
		/// </summary>
		/// <returns> Result indicating success/fail.</returns>
		public Result OnAddContact ()
		{
			return this.CallChildApplet("Welririx.Resources.VendorAssociatedContactPopupApplet", new EventDelegate(OnContactAddClosed) );
		}

		/// <summary>
		/// Deletes the contacts.
		/// </summary>
		/// <param name="obj"> Array of Objects</param>
		/// <returns> Result indicating success/fail.</returns>
		public Result OnDeleteContact (params object[] obj)
		{
			Result res = Result.Success;
			IVendor theVendor = (IVendor) CompList.GetByID(m_VENDOR);	
			IVendorContact theCont=null;
			
			GridState gs = (GridState)GetControlValue("gdContacts");
			if (gs != null){
				// Here DeletedKeys holds int contact keys; keys with no matching contact are
				// ignored.
				foreach(int item in gs.DeletedKeys)
				{
					theCont = null;
					foreach(IVendorContact cont in theVendor.VendorContact)
					{
						if (cont.Contact.ContactKey == item)
						{
							theCont = cont;
							break;
						}
					}
					if (theCont!=null)
					{
						theVendor.VendorContact.Remove(theCont);
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Adds a contact to Vendor componentCollection list.
		/// </summary>
		/// <param name="obj">Array of Objects</param>
		/// <returns> Result indicating success/fail.</returns>
		public Result OnContactAddClosed (params object[] obj) 
		{
			Result res=Result.Success; 
			string errorMessage="";
						
			if (obj.Length>0)
			{
				IVendor theVendor = (IVendor) CompList.GetByID(m_VENDOR);	
				IVendorContact contact = (IVendorContact) obj[0];

				// A contact whose ContactKey is 1 is ignored without any message.
				if ((theVendor!=null)&&(contact!=null)&&(contact.Contact.ContactKey!=1))
				{
					if (!IsDuplicateContact(theVendor, contact.Contact.ContactKey))
					{
						// The contact is added only if it loads and data is found; otherwise res
						// carries the load result and the grid is not refreshed.
						res = contact.Contact.LoadByKey();
						if (res.IsSuccess && !res.IsNoDataFound)
						{
							res += theVendor.VendorContact.Add(contact);
							GridState gridContacts = (GridState)GetControlValue("gdContacts");
							if (gridContacts != null)
							{
								gridContacts.Refresh(true);
							}
						}
					}
					else
					{
						Welririx.Core.ServerApplication.Strings.LoadLocalString( ref errorMessage, this, "DuplicateContact");
						SetValidationMessage("gdContacts", errorMessage);

					}
				}
			}				
			return res;
		}

		/// <summary>
		/// Deletes the selected row from grid.
		/// </summary>
		/// <param name="gs"> Gridstate.</param>
		/// <param name="comp">comp name</param>
		/// <returns> Result indicating success/fail.</returns>
		protected override Result DeleteGridRows(GridState gs, string comp)
		{
			Result res = Result.Success;
			IVendor theVendor = (IVendor) CompList.GetByID(comp);	
			IVendorManufacturer theManuf=null;

			if (gs != null)
			{
				// Here DeletedKeys holds manufacturer codes as strings, matched against
				// Manufacturer.Code of the component registered under comp.
				foreach(string item in gs.DeletedKeys)
				{
					theManuf = null;
					foreach(IVendorManufacturer manuf in theVendor.VendorManufacturers)
					{
						if (manuf.Manufacturer.Code == item)
						{
							theManuf = manuf;
							break;
						}
					}
					if (theManuf!=null)
					{
						theVendor.VendorManufacturers.Remove(theManuf);
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Opens a popup window Vendor Manufacturer popup.
		/// </summary>
		/// <returns> Result indicating success/fail.</returns>
		public Welririx.Core.Result OnManufacturerPopup() 
		{
			Welririx.Core.Result res = Welririx.Core.Result.Success;
			string localValue = VContext.SourceID;
			// Saved so OnManufacturerPopupClosed knows which control to fill after the round trip.
			this.SaveStateValue("SV_SourceId", localValue);

			string manuId = (string)GetControlValueContaining( localValue );
			
			res = base.CallChildApplet("Welririx.Resources.ManufacturerPopupApplet", 
				new Welririx.UI.Web.Events.EventDelegate(OnManufacturerPopupClosed), 
				new object[] {manuId} );

			return res;
		}

		/// <summary>
		/// Updates the Properties collection based on the returned Manufacturer
		/// Business Object from the Manufacturer Popup Win.
		/// </summary>
		/// <param name="parameters"> Array of objects</param>
		/// <returns> Result indicating success/fail.</returns>
		public Welririx.Core.Result OnManufacturerPopupClosed(params object[] parameters)
		{		
			Welririx.Core.Result res = Welririx.Core.Result.Success;

			if(parameters!=null && parameters.Length>0)
			{
				// The first parameter is written into the control that opened the popup; the saved
				// source id is then cleared so it is not reused.
				string localValue = parameters[0].ToString(); 
			
				object sourceId =  this.GetStateValue("SV_SourceId");
			
				res += SetControlValueContaining((string)sourceId, localValue);

				this.ClearStateValue("SV_SourceId");	
			}

			return res;
		}
		#endregion
	}	//	End of class
}	//	End of namespace
