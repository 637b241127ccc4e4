/*
 * Child applet behind the add-contact popup. SetDefaultValues registers a new VendorContact
 * component under "VendorContact". CheckContinue copies the primary key chosen in the
 * ContactControlApplet child into that child's bound property. CheckContinue and DefaultSaveRule
 * then close the modal view, passing the VendorContact back to the caller.
 * VendorApplet.OnContactAddClosed reads it as obj[0].
 */
using System;

using Welririx.Collections.Specialized;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Resources
{
	public class VendorAssociatedContactPopupApplet: Welririx.UI.Web.ChildVisualApplet
	{

		#region Member Variables
		private const string m_VENDORCNTC = "VendorContact";
		#endregion

		#region Protected Methods

		/// <summary>
		/// Sets the Default values.
		/// </summary>
		/// <returns> Result indicating success/fail.</returns>
		protected override Result SetDefaultValues()
		{
			Result res = Result.Success;			
			Welririx.Resources.IVendorContact clVendorContact = (IVendorContact) NewComponent("Welririx.Resources.VendorContact");

			res = base.SetDefaultValues();
			
			// If creation failed, nothing is registered, so the later lookups return null and the
			// view closes without returning a contact.
			if(clVendorContact != null)
				CompList.Add(clVendorContact, m_VENDORCNTC);			

			return res;
		}
	
		/// <summary>
		/// Checks whether the CheckContinue is OK.
		/// </summary>
		/// <returns> Result indicating success/fail.</returns>
		protected override Result CheckContinue()
		{
			Result res = Result.Success;
			string sAppletMoniker = "Welririx.Resources.ContactControlApplet";
			try
			{	
				// Nothing happens until at least one child applet delegate exists.
				if(ChildDelegates.Count > 0)
				{
					VisualDelegate myChild = FindChild(sAppletMoniker);
					
					if(myChild != null)
					{
						if(myChild.Moniker.CompareTo(sAppletMoniker)==0)
						{
							object contactKey = GetDelegateProperty(myChild, "PrimaryKey");
							// The key must be a boxed int and the child needs a non-empty bind
							// path; otherwise res stays Success and the popup stays open.
							if( (contactKey is int) && (myChild.Bind != null && myChild.Bind.Length > 0) )
							{
								// Writes the selected key into the component property named by the
								// child's bind path.
								SetComponentProperty(myChild.Bind, contactKey);																

								IVendorContact clVendContact = (IVendorContact)CompList.GetByID(m_VENDORCNTC);
								if(clVendContact != null)
									res = CloseModalView(false, clVendContact);
								else
									res = CloseModalView();
							}
						}
					}
				}
			}
			catch(Exception e)
			{
				// Exceptions are shown in an error box and res is returned unchanged.
				OpenErrorBox(e);
			}
			return res;
		}		
		#endregion

		#region Public Methods

		/// <summary>
		/// Returns the default save rule.
		/// </summary>
		/// <returns>A default save rule.</returns>
		public override Result DefaultSaveRule()
		{
			Result res = Result.Success;
			res = ValidateChildApplets();
			// Closes only on success with Information severity; any other severity keeps the popup
			// open.
			if ((res.IsSuccess) && (res.Severity == ResultSeverity.Information))
			{
				IVendorContact clVendContact = (IVendorContact) CompList.GetByID(m_VENDORCNTC);

				if(clVendContact != null)
					res = CloseModalView(false, clVendContact);
				else
					res = CloseModalView();
			}
			return res;
		}
		
		/// <summary>
		/// method to open the desired view.
		/// </summary>
		/// <returns> Result indicating success/fail.</returns>
		public override Result InitView()
		{
			Result res = Result.Success;
			
			string title = LoadLocalString("AddAssociatedContacts");
			res = OpenModalWindow(this.PagePath + "/VendorAssociatedContactPopup.aspx", 900, 376, title);
			
			return res;
		}
		#endregion
	}
}
