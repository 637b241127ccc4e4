using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Collections.Specialized;

namespace Welririx.Resources
{
	/// <summary>
	/// Page for creating a vendor.
	/// </summary>
	public class CreateVendor : Welririx.UI.Web.Controls.Page
	{
		protected Welririx.UI.Web.Controls.NavigationBar	NBCreateVendor;
		protected Welririx.UI.Web.Controls.EditBox EBCode;
		protected Welririx.UI.Web.Controls.EditBox EBEffectiveDate;
		protected Welririx.UI.Web.Controls.EditBox EBExpireDate;
		protected Welririx.UI.Web.Controls.UserControlContainer uccInformation;
		protected Welririx.UI.Web.Controls.HTMLComments HTMLComments1;
		protected Welririx.UI.Web.Controls.GroupBox gbComments;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.Button button2;
		protected Welririx.UI.Web.Controls.Button button3;
		protected Welririx.UI.Web.Controls.Grid gdContacts;
		protected Welririx.UI.Web.Controls.Grid gdManufacturers;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn1;
		protected Welririx.UI.Web.Controls.AttachmentsCtl acVendorAttachment;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			HeaderTitle = "Create Vendor";
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			HeaderTitle = "Create Vendor";
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

	}
}
