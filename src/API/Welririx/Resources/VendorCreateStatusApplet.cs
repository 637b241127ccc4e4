using System;
using System.ComponentModel;
using System.Web;

using Welririx.Collections.Specialized;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;

namespace Welririx.Resources
{
	public class VendorCreateStatusApplet: Welririx.UI.Web.ChildVisualApplet
	{
		#region Member Variables
		private const string m_VENDOR = "Vendor";
		#endregion

		#region Private Methods


		/// <summary>
		/// Restores all the state settings that were saved by the last call to SaveStateSettings plus all
		/// the object and control values that were saved by the Fire* methods. This method is called automatically
		/// by the InitApplet method.
		/// </summary>
		protected override Result RetrieveStateSettings()
		{
			Result res = base.RetrieveStateSettings();
			return res;
		}
		/// <summary>
		/// Saves all the state settings. This method is called automatically by the base.SaveState() method.
		/// </summary>
		protected override void SaveStateSettings(bool final)
		{
			base.SaveStateSettings(final);
		}
		/// <summary>
		/// Cleans up the saved state settings.
		/// </summary>
		protected override void CleanUpStateSettings() 
		{
			base.CleanUpStateSettings();
			// These keys must match the ones InitView saves.
			this.ClearStateValue("BeginMessage");
			this.ClearStateValue("EndMessage");
			this.ClearStateValue("ZoomMessage");
			this.ClearStateValue("TheKey");
			this.ClearStateValue("ZoomMoniker");
			this.ClearStateValue("ZoomKey");
		}
		#endregion
		#region Protected Methods
		/// <summary>
		/// Sets the default values
		/// </summary>
		/// <returns> Result indicating success/fail.</returns>
		protected override Result SetDefaultValues()
		{
			Result res = Result.Success;
			try
			{
				res = base.SetDefaultValues();

				//Clear the CompList
				if(CompList != null)
				{
					// Only the vendor created below remains in CompList.
					CompList.Clear();
				}	

				//Add Vendor object to the CompList
				CompList.Add(NewComponent("Welririx.Resources.Vendor", Context.CurrentUser), m_VENDOR);
			}
			catch(Exception e)
			{
				OpenErrorBox(e);
			}
			return res;
		}
		/// <summary>
		/// Gets the main business object.
		/// </summary>
		/// <param name="BusObjColl">Receives the page and business object collection.</param>
		/// <returns> Result indicating success.</returns>
		public override Result GetMainBusObjPageCollection(out BusObjPageCollection BusObjColl)
		{
			
			BusObjColl = new BusObjPageCollection();
			
			// Binds VendorCreateStatus.aspx to the component stored under m_VENDOR.
			BusObjColl.Add(new BusObjPageItem("VendorCreateStatus.aspx", "Welririx.Resources", m_VENDOR) );
			
			
			return Result.Success;
		}

		/// <summary>
		/// Performs the initial load
		/// </summary>
		/// <returns> Result indicating success/fail.</returns>
		protected override Result InitialLoad()
		{
			Result res = Result.Success;
		
			res += base.InitialLoad();
			
			if(res.IsSuccess) 
			{								
				string sBeginMessage = (string)this.GetStateValue("BeginMessage");
				string sZoomMessage = (string)this.GetStateValue("ZoomMessage");
				string sEndMessage = (string)this.GetStateValue("EndMessage");
				string sZoomMoniker = (string)this.GetStateValue("ZoomMoniker");
				// A missing ZoomKey becomes 0, which fails the greater-than-1 check and hides the
				// zoom link.
				int iZoomKey = (int)(this.GetStateValue("ZoomKey") ?? 0);

				TextButton tbBeginMsg = (TextButton) FindControl("tbBeginMsg");
				TextButton tbEndMsg = (TextButton) FindControl("tbEndMsg");
				TextButton tbZoomMsg = (TextButton) FindControl("tbZoomMsg");
			
				if( (tbBeginMsg != null) && (sBeginMessage != null) && (sBeginMessage.Length > 0) )
				{
					tbBeginMsg.Text = sBeginMessage;
					// Begin and end texts are shown without underline; only the zoom text gets a
					// click command.
					tbBeginMsg.Font.Underline = false;
				}

				// The zoom link needs a key above 1 plus a non-empty message and moniker.
				if( (tbZoomMsg != null) && (iZoomKey > 1) && (sZoomMessage != null) && (sZoomMessage.Length > 0) && (sZoomMoniker != null) && (sZoomMoniker.Length > 0))
				{
					tbZoomMsg.Text = sZoomMessage;
					tbZoomMsg.ClickCommand = new CmdZoom(sZoomMoniker, iZoomKey, null);
				}

				if( (tbEndMsg != null) && (sEndMessage != null) && (sEndMessage.Length > 0) )
				{
					tbEndMsg.Text = sEndMessage;
					tbEndMsg.Font.Underline = false;
				}
			}	
			return res;
		}

		#endregion
		#region Public Methods
		/// <summary>
		/// Initializes the view.
		/// </summary>
		/// <returns> Result indicating success/fail.</returns>
		public Result InitView(bool bModal, bool bAddZoom, object objKey, string sBeginMessage, string sZoom, string sEndMessage, string sZoomMoniker, object objZoomKey) 
		{
			Result res = Result.Success;
			string localValue = "";
			try
			{
				if(sBeginMessage != null)
					this.SaveStateValue("BeginMessage", sBeginMessage);

				if(sZoom != null)
				{
					// ZoomMessage is stored only when bAddZoom is true; otherwise InitialLoad
					// shows no zoom link.
					if(bAddZoom == true)
					{
						this.SaveStateValue("ZoomMessage", sZoom);
					}
				}

				if(sEndMessage != null)
				{
					this.SaveStateValue("EndMessage", sEndMessage);
				}
				
				if(objKey != null)
					this.SaveStateValue("TheKey", (int) objKey);

				if(sZoomMoniker != null)
				{
					this.SaveStateValue("ZoomMoniker", sZoomMoniker);
				}
				
				if(objZoomKey != null)
				{	
					this.SaveStateValue("ZoomKey", (int) objZoomKey);
				}

				IVendor lvendor = (IVendor) CompList.GetByID(m_VENDOR);
				// objKey is unboxed here whether or not it is null; a null key throws and the
				// catch shows it in an error box.
				lvendor.VendorKey = (int)objKey;
				res = lvendor.LoadByKey();

				if(res.IsSuccess) 
				{
					if(bModal)
					{
						Welririx.Core.ServerApplication.Strings.LoadLocalString( ref localValue, this, "VendorStatus");
						res = OpenModalWindow(this.PagePath + "/VendorCreateStatus.aspx", 600, 436, localValue);
					}					
					else
					{
						this.SetViewPage(this.PagePath + "/VendorCreateStatus.aspx");
					}

				}
				else
				{
					// A failed load is turned into an exception so it reaches the same error box.
					throw new Exception(res.Description);
				}
			}
			catch(Exception e) 
			{
				OpenErrorBox(e);
			}
			return res;
		}		
		/// <summary>
		/// Closes the popup view.
		/// </summary>
		public void OnVendorStatusClose()
		{
			// CompList is emptied before the view closes.
			CompList.Clear();
			CloseView();
		}
		#endregion
	}//End of class
}//End of namespace
