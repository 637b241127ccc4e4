using Welririx.Core;
using Welririx.Search;
using Welririx.UI.Web.Controls;

namespace Welririx.Resources
{
	/// <summary>Lists the contacts in a popup's container; PrimaryKey is the ContactKey selected.</summary>
	public class ContactControlApplet : SearchApplet
	{
		/// <summary>The selected ContactKey; null before a selection.</summary>
		public object PrimaryKey { get; private set; }

		/// <summary>Shows the contact list in the host's container.</summary>
		public override Result InitView() { return SetViewPage(PagePath + "/ContactControl.ascx"); }

		protected override Result InitialLoad() { return PerformSearch(); }

		/// <summary>Takes the key of the one ticked contact.</summary>
		public Result OnSelectContact()
		{
			GridState grid = (GridState)GetControlValueContaining("gdSearch");
			if (grid.SelectedRows.Count == 1)
				PrimaryKey = grid.SelectedRows[0].Cells["Contact.ContactKey"].Value;
			return Result.Success;
		}
	}
}
