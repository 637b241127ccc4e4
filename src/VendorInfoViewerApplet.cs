/*
 * Backs the vendor info viewer: one Vendor component is registered in CompList under "Vendor",
 * loaded by key in InitView, and then shared by the save, contact and manufacturer handlers. Tab
 * content loads lazily. InitialLoad fills only the information tab, and each Rule_swp method fills
 * its own tab through FillTab. Contact and manufacturer rows are added or deleted one record at a
 * time, each in its own transaction. The vendor is then reloaded and the grid refreshed. The
 * manufacturer popup remembers the requesting control in session state, because its close callback
 * runs in a later request.
 */
using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.UI.Web.Controls;
using Core = Welririx.Core;
using Data = Welririx.Core.Data;
using Events = Welririx.UI.Web.Events;
using ServerApplication = Welririx.Core.ServerApplication;
using UI = Welririx.UI;

namespace Welririx.Resources
{
	/// <summary>
	///		Summary description for VendorInfoViewerApplet.
	/// </summary>
	public class VendorInfoViewerApplet : UI.Web.InfoViewerApplet
	{
		/// <summary>
		/// CompList key under which the single Vendor component is stored and looked up by every
		/// handler below.
		/// </summary>
		const string m_VENDOR = "Vendor";
		/// <summary>
		///  Removes certain session variables
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			// SV_SourceId is written by OnManufacturerPopup, so clearing it here stops a stale
			// control name from surviving into a later use of the applet.
			ClearStateValue("SV_SourceId");
		}

		/// <summary>
		///  Creates and instantiates the components in the area
		/// </summary>
		/// <returns></returns>
		protected override Core.Result SetDefaultValues()
		{
			Core.Result result = Core.Result.Success;

			try
			{
				result = base.SetDefaultValues();
				if (this.CompList != null)
				{
					// Empties any components left by the base class, so the Vendor added next is
					// the only entry and GetByID("Vendor") resolves to it.
					CompList.Clear();
				}
				CompList.Add(NewComponent("Welririx.Resources.Vendor",
					Context.CurrentUser),
					m_VENDOR);
			}
			catch (Exception e)
			{
				OpenErrorBox(e);
			}
			return result;
		}


		/// <summary>
		/// Called when user is just browsing (no Edit button pressed)
		/// </summary>
		/// <param name="objKey"></param>
		/// <returns></returns>
		public override Core.Result InitView(object objKey)
		{
			Core.Result result = Core.Result.Success;
			string sMessage = "";

			try
			{
				// objKey must be a boxed int. Any other type makes the cast below throw, and the
				// catch then shows an error box instead of the window.
				InitInfoViewer(objKey, m_VENDOR);
				int nKey = (int)objKey;

				IVendor oVendor = (IVendor)CompList.GetByID(m_VENDOR);

				// If no Vendor component is registered, the load is skipped and result stays
				// Success, so the window still opens.
				if (oVendor != null)
				{
					oVendor.VendorKey = nKey;
					result = oVendor.LoadByKey();
				}

				if (result.IsSuccess)
				{
					result = OpenWindow(PagePath + "/VendorInfoViewer.aspx", 800, 636);						
				}
				else 
				{
					// A failed load opens no window; the localized "CheckInfoViewer" text is shown
					// instead.
					Core.ServerApplication.Strings.LoadLocalString(
						ref sMessage,
						this,
						"CheckInfoViewer");
					OpenMessageBox(sMessage);
				}
			}
			catch (Exception e)
			{
				OpenErrorBox(e);
			}

			return result;
		}


		/// <summary>
		///  Adds the proper Info Viewer tabs to the TabPane
		/// </summary>
        protected override Core.Result InitialLoad()
        {
            Core.Result result = Core.Result.Success;

            UI.Web.Controls.TabPane tpViewer = (UI.Web.Controls.TabPane)FindControl("TPViewer");
            
            if (tpViewer != null)
            {
                // Every tab is stamped with this applet's instance id, but only the tab bound to
                // Rule_swpInformation gets its content loaded now. The other tabs stay empty until
                // their Rule_swp method runs.
                foreach(UI.Web.Controls.TabPage tpActiveTab in tpViewer.Controls)
                {
                    tpActiveTab.AppletId = VContext.InstanceId;
                    switch (tpActiveTab.Method)
                    {
                        case "Rule_swpInformation":
                            result = tpActiveTab.LoadContent(PagePath + "/VendorViewer_Information.ascx"); 
                            break;
                    }
                }                            
            }

            // The base result is combined with, not substituted for, the tab-loading result.
            result += base.InitialLoad();

            return result;
        }

		/// <summary>
		///  Checks to see if a vendor number is in use.
		/// </summary>
		/// <param name="VendorCode"></param>
		/// <returns></returns>
		protected bool DoesCodeExist(string VendorCode)
		{
			Core.Result result = Core.Result.Success;

			// A fresh component is used, so the vendor held in CompList is not overwritten by this
			// lookup.
			IVendor oVendor = (IVendor)NewComponent("Welririx.Resources.Vendor");

			oVendor.Code = VendorCode;
			// Setting Code before LoadByID makes the load find a record by that code. The method
			// returns true unless the load reports no data found.
			result = oVendor.LoadByID();

			return !(result.IsNoDataFound);
		}

		/// <summary>
		/// Determines if we've already connected this Contact to this Vendor
		/// </summary>
		/// <param name="aVendor"></param>
		/// <param name="contactKey"></param>
		/// <returns></returns>
		private bool IsDuplicateContact(IVendor aVendor, int contactKey)
		{
			bool result = false;

			// Compares by ContactKey only, so the same contact can't be linked twice even through
			// different VendorContact objects.
			foreach (IVendorContact oVendContact in aVendor.VendorContact)
			{
				if (contactKey == oVendContact.Contact.ContactKey)
				{
					result = true;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// Determines if the Vendor code is being used by some other vendor
		/// </summary>
		/// <param name="oVendor"></param>
		/// <returns></returns>
		public bool IsDuplicateCode(IVendor oVendor)
		{
			Core.Result result = Core.Result.Success;

			bool isDuplicate = false;

			// The check runs on a copy, so LoadByID replaces the copy's fields and the vendor
			// being edited keeps the user's unsaved values.
			IVendor oVendNew = (IVendor)NewComponent("Welririx.Resources.Vendor");

			result = oVendNew.CopyFrom(oVendor);

			if (result.IsSuccess)
			{
				if (oVendNew != null)
				{
					int nVendKey = (int)oVendor.GetProperty("VendorKey");
					// Only vendors with a key greater than 1 are checked; for any other key the
					// result is false.
					if (nVendKey > 1)
					{
						result = oVendNew.LoadByID();
						// A code counts as a duplicate only when the load finds a record whose key
						// differs. For example, editing vendor 5 with a code already stored on
						// vendor 9 loads key 9, and 9 != 5 gives true. A match on vendor 5 itself
						// gives false.
						if ((result.IsSuccess) && (!result.IsNoDataFound) &&
							((int)oVendNew.GetProperty("VendorKey") != nVendKey))
						{
							isDuplicate = true;
						}
					}
				}
			}

			return isDuplicate;
		}

		/// <summary>
		///  Saves the changes made by the user to the Vendor
		/// </summary>
		/// <returns></returns>
		public override Core.Result DefaultUpdateRule()
		{
			Core.Result result = Core.Result.Success;
			string sMessage = "";

			try
			{
				IVendor oVendor = (IVendor)CompList.GetByID(m_VENDOR);

				if (oVendor != null)
				{
					// Set before the duplicate check and the base save, so the save also processes
					// the vendor's child collections.
					oVendor.ProcessCollectionsRecursively = true;
					if (IsDuplicateCode(oVendor))
					{						
						// A duplicate code is reported as a validation message on EBCode rather
						// than as a failed result, and base.DefaultUpdateRule is skipped, so
						// nothing is saved.
						result = Core.Result.Success;
						                    
						Core.ServerApplication.Strings.LoadLocalString(
							ref sMessage,
							this,
							"VendorInfoViewerIDExists");
						SetValidationMessage("EBCode", sMessage);
					}
					else
					{
						result = base.DefaultUpdateRule();
				
					}
				}
			}
			catch (Exception e)
			{
				OpenErrorBox(e);
			}

			return result;
		}

		public Core.Result Rule_swpInformation(params object[] keys)
		{
			Core.Result result = Core.Result.Success;

            // keys[0] must be a string; FillTab places that tab's user control into the tab named
            // by the current SourceID.
            result = FillTab(VContext.SourceID, (string)keys[0], PagePath + "/VendorViewer_Information.ascx");

            return result;
		}
		
		public Core.Result Rule_swpContacts(params object[] keys)
		{
			Core.Result result = Core.Result.Success;

            result = FillTab(VContext.SourceID, (string)keys[0], PagePath + "/VendorViewer_Contacts.ascx");

            return result;
		}

		public Core.Result Rule_swpManufacturers(params object[] keys)
		{
			Core.Result result = Core.Result.Success;

            result = FillTab(VContext.SourceID, (string)keys[0], PagePath + "/VendorViewer_Manufacturers.ascx");

            return result;
		}

		public Core.Result Rule_swpAttachments(params object[] keys)
		{
			Core.Result result = Core.Result.Success;

            result = FillTab(VContext.SourceID, (string)keys[0], PagePath + "/VendorViewer_Attachments.ascx");

            return result;
		}

		public Core.Result Rule_swpComments(params object[] keys)
		{
			Core.Result result = Core.Result.Success;

            result = FillTab(VContext.SourceID, (string)keys[0], PagePath + "/VendorViewer_Comments.ascx");

            return result;
		}

		public Core.Result OnAddContact()
		{
			Core.Result result = Core.Result.Success;

			// OnContactAddClosed is registered as the callback and receives what the child popup
			// returns.
			result = CallChildApplet("Welririx.Resources.VendorAssociatedContactPopupApplet",
				new Events.EventDelegate(OnContactAddClosed));

			return result;
		}

		public Core.Result OnContactAddClosed(params object[] obj)
		{
			Core.Result result = Core.Result.Success;
			string sMessage = "";
			
			if (obj.Length > 0)
			{
				IVendor oVendor = (IVendor)CompList.GetByID(m_VENDOR);
				// obj[0] must be the IVendorContact built by the popup; any other type makes the
				// cast throw.
				IVendorContact oVendContact = (IVendorContact)obj[0];

				// A contact key of 1 is skipped with no message, and result stays Success.
				if(oVendor != null && oVendContact.Contact.ContactKey != 1)
				{
					if (!IsDuplicateContact(oVendor, oVendContact.Contact.ContactKey))
					{
						// Links the new contact to the loaded vendor before Add, so the row is
						// stored under this vendor's key.
						oVendContact.Vendor.VendorKey = oVendor.VendorKey;
						result = oVendContact.BeginTransaction();
						if(result.IsSuccess)
						{
							result = oVendContact.Add();	
							if (result.IsSuccess)
							{
								result = oVendContact.CommitTransaction();
					
								GridState gs = (GridState)GetControlValueContaining("gdContacts");
							
								if (gs != null)
								{
									// Reloading the vendor refreshes its VendorContact collection,
									// so later duplicate checks and deletes see the new link, and
									// the grid refresh shows it.
									oVendor.LoadByKey();
									gs.Refresh(true);
								}
							}
							else
							{
								// The rollback result is added to the failed Add result, so both
								// outcomes reach the caller.
								result += oVendContact.RollBackTransaction();
							}
						}	
					}
					else
					{
						Core.ServerApplication.Strings.LoadLocalString(
							ref sMessage,
							this,
							"DuplicateContact");
						SetValidationMessage(GetDecoratedName("gdContacts"), sMessage);
					}
				}
			}

			return result;
		}

		public Core.Result OnDeleteContact(params object[] obj)
		{
			Core.Result result = Core.Result.Success;
			IVendor oVendor = (IVendor)CompList.GetByID(m_VENDOR);
			IVendorContact oVendContact = null; 

			GridState gs = (GridState)GetControlValueContaining("gdContacts");  

			if (gs != null)
			{
				// DeletedKeys are read as int contact keys and matched against ContactKey, not
				// against a VendorContact key. Keys with no match are skipped.
				foreach(int nKey in gs.DeletedKeys) 
				{
					oVendContact = null;
					foreach(IVendorContact oVendContactIter in oVendor.VendorContact)
					{
						if (oVendContactIter.Contact.ContactKey == nKey)
						{
							oVendContact = oVendContactIter;
							break;
						}
					}

					if (oVendContact != null)
					{
						result = oVendContact.BeginTransaction();
						if(result.IsSuccess)
						{
							result = oVendContact.Delete();
							if (result.IsSuccess)
							{
								result = oVendContact.CommitTransaction();
								if (gs != null)
								{
									gs.Refresh(true);
									// Reloading after each delete means the next key is looked up
									// in a collection that no longer holds the removed contact.
									oVendor.LoadByKey();
								}
							}	
							else
							{
								result += oVendContact.RollBackTransaction();
							}
						}
					}
				}
			}
			return result;
		}

		protected override Core.Result DeleteGridRows(GridState gs, string comp)
		{
			Core.Result result = Core.Result.Success;
			IVendor oVendor = (IVendor)CompList.GetByID(comp);			
			IVendorManufacturer oVendMfg = null;

			//Delete record from Grid  
			if (gs != null)
			{
				// For manufacturers the deleted keys are strings matched against
				// Manufacturer.Code. comp names the CompList entry that holds the vendor.
				foreach(string sKey in gs.DeletedKeys) 
				{
					oVendMfg = null;
					foreach(IVendorManufacturer oVendMfgIter in oVendor.VendorManufacturers)
					{
						if (oVendMfgIter.Manufacturer.Code == sKey)
						{
							oVendMfg = oVendMfgIter;
							break;
						}
					}
					
					if (oVendMfg != null)
					{
						result = oVendMfg.BeginTransaction();
						if(result.IsSuccess)
						{
							result = oVendMfg.Delete();
							if (result.IsSuccess)
							{
								result = oVendMfg.CommitTransaction();
								if (gs != null)
								{
									gs.Refresh(true);
									oVendor.LoadByKey();
								}
							}	
							else
							{
								// The rollback result is added to the failed Delete result, so
								// both outcomes reach the caller.
								result += oVendMfg.RollBackTransaction();
							}
						}
					}
				}
			}
			return result;
		}

		public Core.Result OnManufacturerPopup()
		{
			Core.Result result = Core.Result.Success;
			string sourceID = VContext.SourceID;
			// The requesting control's id is kept in session state because
			// OnManufacturerPopupClosed runs in a later request, after VContext.SourceID may have
			// changed.
			SaveStateValue("SV_SourceId", sourceID);
			// The control's current value is passed to the popup, which receives it alongside the
			// close callback.
			string mfgCode = (string)GetControlValueContaining(sourceID);

			result = CallChildApplet("Welririx.Resources.ManufacturerPopupApplet",
				new Events.EventDelegate(OnManufacturerPopupClosed), mfgCode);
			return result;
		}

		public Core.Result OnManufacturerPopupClosed(params object[] parameters)
		{
			Core.Result result = Core.Result.Success;
			string mfgCode = "";

			if (parameters != null && parameters.Length > 0)
			{
				// parameters[0] is the code chosen in the popup. It is written back into the
				// control saved earlier, and a popup closed with no parameters leaves the control
				// unchanged.
				mfgCode = parameters[0].ToString();
				string ctrlName = (string)GetStateValue("SV_SourceId");
				result += SetControlValueContaining(ctrlName, mfgCode);
			}

			return result;
		}
	}
}
