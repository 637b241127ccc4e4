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
	/// Vendor creation status page.
	/// </summary>
	public class VendorCreateStatus : Welririx.UI.Web.Controls.Page
	{
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
		protected Welririx.UI.Web.Controls.Label lblZoomMsg;
		protected Welririx.UI.Web.Controls.TextButton tbBeginMsg;
		protected Welririx.UI.Web.Controls.TextButton tbZoomMsg;
		protected Welririx.UI.Web.Controls.TextButton tbEndMsg;
		protected Welririx.UI.Web.Controls.EditBox EBVendorComments;
		protected Welririx.UI.Web.Controls.NavigationBar	nbVendorStatus;
		protected Welririx.UI.Web.Controls.Label lblEndMsg;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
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
			HeaderTitle = "Asset Management Status";
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
