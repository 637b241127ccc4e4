/*
 * Tests vendor storage and the vendor applets (look-up, create, info viewer, popup and create
 * status) against a SQLite file that is recreated for every test. A test seeds rows with Saved,
 * starts an applet through the shared AppletContext, sets ControlValues as a posted page would,
 * and fires named events. It then checks the page now shown, the messages collected on the
 * context, and the rows read back with Loaded or Count. Refuse adds triggers that make the
 * database abort a delete or update, which drives the failure paths. OnPage sets
 * HttpContext.Current for controls that need a live page, and TearDown clears it after each test.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Web;
using Mono.Data.Sqlite;
using NUnit.Framework;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Resources;
using Welririx.Search;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Tests
{
	/// <summary>The vendor jobs, driven through AppletContext, ControlValues and FireEvent as the pages drive them.</summary>
	[TestFixture]
	public class VendorTests
	{
		/// <summary>
		/// Read once, when the class is first used, so every test compares against the same date.
		/// </summary>
		static readonly DateTime Today = DateTime.Today;
		/// <summary>
		/// A new context is made in SetUp for each test, so Applets, Views and Messages start
		/// empty. Start, PickContact and the assertions all work through it.
		/// </summary>
		AppletContext context;

		[SetUp]
		public void SetUp()
		{
			// Deleting the file means each test opens an empty database with no rows from an
			// earlier test; File.Delete does nothing when the file is missing.
			string file = Path.Combine(Path.GetTempPath(), "welririx-test.db");
			File.Delete(file);
			Database.ConnectionString = "Data Source=" + file;
			context = new AppletContext();
		}

		[TearDown]
		public void TearDown() { HttpContext.Current = null; }

		/// <summary>
		/// Omitted dates stay default(DateTime). ProcessCollectionsRecursively makes Add write the
		/// child rows as well, so Saved("V2", manufacturers: new[] { 2, 3 }) stores one Vendor row
		/// and two VendorManufacturer rows. The assert stops the test at once if seeding fails.
		/// </summary>
		static Vendor Saved(string code, DateTime effective = default(DateTime), DateTime expire = default(DateTime), params int[] manufacturers)
		{
			Vendor vendor = new Vendor { Code = code, EffectiveDate = effective, ExpireDate = expire, ProcessCollectionsRecursively = true };
			foreach (int key in manufacturers)
			{
				VendorManufacturer item = new VendorManufacturer();
				item.Manufacturer.ManufacturerKey = key;
				vendor.VendorManufacturers.Add(item);
			}
			Assert.IsTrue(vendor.Add().IsSuccess);
			return vendor;
		}

		/// <summary>
		/// Loads by Code through LoadByID and returns null when no row is found, so tests read a
		/// null as the vendor being absent.
		/// </summary>
		static Vendor Loaded(string code)
		{
			Vendor vendor = new Vendor { Code = code };
			return vendor.LoadByID().IsNoDataFound ? null : vendor;
		}

		/// <summary>
		/// The text is appended after FROM, so a caller may add a WHERE clause: "VendorContact
		/// WHERE ContactKey = 4" runs SELECT count(*) FROM VendorContact WHERE ContactKey = 4.
		/// SQLite returns count(*) as a 64-bit integer, hence the cast to long.
		/// </summary>
		static long Count(string sql)
		{
			using (SqliteConnection conn = Database.Open())
			using (SqliteCommand cmd = conn.CreateCommand())
			{
				cmd.CommandText = "SELECT count(*) FROM " + sql;
				return (long)cmd.ExecuteScalar();
			}
		}

		/// <summary>Makes the database refuse action on the Vendor rows that match when, as a row in use would.</summary>
		static void Refuse(string action, string when)
		{
			using (SqliteConnection conn = Database.Open())
			using (SqliteCommand cmd = conn.CreateCommand())
			{
				// The trigger is named after the action, so each action can be refused once per
				// database. RAISE(ABORT) fails the statement with the text 'in use', which the
				// tests then look for in the messages. The condition uses old, which both DELETE
				// and UPDATE triggers expose.
				cmd.CommandText = "CREATE TRIGGER Refuse" + action + " BEFORE " + action + " ON Vendor WHEN " + when + " BEGIN SELECT RAISE(ABORT, 'in use'); END";
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// The applet is started by its full type name, and the last T in Applets.Values is taken
		/// as the one just started.
		/// </summary>
		T Start<T>(EventDelegate callback, params object[] args) where T : VisualApplet
		{
			context.CallApplet(typeof(T).FullName, null, callback, args);
			return context.Applets.Values.OfType<T>().Last();
		}

		/// <summary>
		/// Only the bound columns are set; the applet fills Rows when it handles the event.
		/// </summary>
		static GridState Grid(params string[] binds)
		{
			return new GridState { Columns = binds.Select(b => new GridColumn { Bind = b }).ToArray() };
		}

		/// <summary>
		/// Yields codes in grid row order, which lets the ordered CollectionAssert.AreEqual checks
		/// compare sequences.
		/// </summary>
		static string[] Codes(GridState grid) { return grid.Rows.Select(r => (string)r.Cells["Vendor.Code"].Value).ToArray(); }

		static void Tick(GridState grid, params string[] codes)
		{
			// Appends to the existing selection. Codes that match no row are ignored.
			grid.SelectedRows.AddRange(grid.Rows.Where(r => codes.Contains(r.Cells["Vendor.Code"].Value)));
		}

		/// <summary>The vendor search of a look-up (panel in SearchEdit) or popup, as its page posts it.</summary>
		static GridState Search(SearchApplet applet, string prefix, bool effectiveOnly)
		{
			// The look-up posts its controls under "SearchEdit_uc_" and the popup under
			// "SearchEdit_". Both need the grid and the effective-only box before PerformSearch
			// runs.
			GridState grid = Grid("Vendor.VendorKey", "Vendor.Code", "Vendor.EffectiveDate", "Vendor.ExpireDate");
			applet.VContext.ControlValues[prefix + "gdSearch"] = grid;
			applet.VContext.ControlValues[prefix + "ckEffectiveOnly"] = effectiveOnly;
			Assert.IsTrue(applet.FireEvent("PerformSearch", null).IsSuccess);
			return grid;
		}

		/// <summary>Picks contact row of the contact popup that caller opens with OnAddContact.</summary>
		void PickContact(VisualApplet caller, int row)
		{
			// The popup opened by this event becomes the last view. Its hosted contact control
			// reads and writes its grid under the "uccAssociatedContact_uc_" prefix.
			caller.FireEvent("OnAddContact", null);
			VisualApplet popup = context.Views.Last().Applet;
			Assert.AreEqual("VendorAssociatedContactPopup.aspx", popup.VContext.Page.ViewPage);
			VisualApplet contacts = popup.Host("Welririx.Resources.ContactControlApplet", "VendorContact.Contact.ContactKey");
			GridState grid = Grid("Contact.ContactKey", "Contact.Name");
			contacts.VContext.ControlValues["uccAssociatedContact_uc_gdSearch"] = grid;
			// Load fills the grid rows, so row indexes refer to the order the control lists
			// contacts.
			contacts.Load();
			grid.SelectedRows.Add(grid.Rows[row]);
			contacts.FireEvent("OnSelectContact", null);
			// Selecting a contact must close the popup and hand control back to the caller.
			Assert.AreSame(caller, context.Views.Last().Applet);
		}

		static Page OnPage(VisualApplet applet, params System.Web.UI.Control[] controls)
		{
			HttpContext.Current = null;
			Page page = new Page { Applet = applet, ClientIDMode = System.Web.UI.ClientIDMode.AutoID };
			foreach (System.Web.UI.Control control in controls)
				page.Controls.Add(control);
			// Setting the page as Handler makes it the current page for code that reads
			// HttpContext.Current. The response writes to TextWriter.Null, so nothing is output.
			HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null)) { Handler = page };
			return page;
		}

		[Test]
		public void VendorAddedInATransactionLoadsBackWithItsChildren()
		{
			// The contact with key 2 and the manufacturer with key 3 must resolve to "Ann Archer"
			// and "M02" when read back. The child contact must also point back to the same loaded
			// vendor object.
			Vendor vendor = new Vendor { Code = "V1", ProcessCollectionsRecursively = true };
			VendorContact contact = new VendorContact();
			contact.Contact.ContactKey = 2;
			vendor.VendorContact.Add(contact);
			VendorManufacturer manufacturer = new VendorManufacturer();
			manufacturer.Manufacturer.ManufacturerKey = 3;
			vendor.VendorManufacturers.Add(manufacturer);
			vendor.BeginTransaction();
			Assert.IsTrue(vendor.Add().IsSuccess);
			vendor.CommitTransaction();

			Vendor byKey = new Vendor { VendorKey = vendor.VendorKey };
			Assert.IsTrue(byKey.LoadByKey().IsSuccess);
			Assert.AreEqual("Ann Archer", byKey.VendorContact.Cast<VendorContact>().Single().Contact.Name);
			Assert.AreSame(byKey, byKey.VendorContact.Cast<VendorContact>().Single().Vendor);
			Assert.AreEqual("M02", Loaded("V1").VendorManufacturers.Cast<VendorManufacturer>().Single().Manufacturer.Code);
			Assert.IsNull(Loaded("V9"));
		}

		[Test]
		public void RollBackLeavesNothingAndDeleteTakesTheChildRows()
		{
			Vendor vendor = new Vendor { Code = "V1", ProcessCollectionsRecursively = true };
			vendor.VendorContact.Add(new VendorContact());
			vendor.BeginTransaction();
			// The rolled-back Add must leave neither the vendor nor its contact row.
			vendor.Add();
			vendor.RollBackTransaction();
			Assert.AreEqual(0, Count("Vendor") + Count("VendorContact"));

			vendor = Saved("V2", manufacturers: new[] { 2, 3 });
			Saved("V3", manufacturers: 2);
			// V2 and V3 both use manufacturer 2, yet deleting V2 must leave exactly V3's one
			// manufacturer row, so only the deleted vendor's children go.
			Assert.IsTrue(vendor.Delete().IsSuccess);
			Assert.AreEqual(1, Count("Vendor"));
			Assert.AreEqual(1, Count("VendorManufacturer"));
		}

		[Test]
		public void UpdateSavesTheExpireDate()
		{
			Vendor vendor = Saved("V1");
			vendor.ExpireDate = Today;
			Assert.IsTrue(vendor.Update().IsSuccess);
			Assert.AreEqual(Today, Loaded("V1").ExpireDate);
		}

		[Test]
		public void LookUpFindsTheEffectiveVendorsOrAll()
		{
			// V1 has no dates, V2 expired yesterday, V3 starts tomorrow and V4 spans today. The
			// effective-only search must return V1 and V4, so a default date counts as open on
			// that side.
			Saved("V1");
			Saved("V2", expire: Today.AddDays(-1));
			Saved("V3", effective: Today.AddDays(1));
			Saved("V4", Today.AddDays(-1), Today.AddDays(1));
			VendorLookUpApplet lookUp = Start<VendorLookUpApplet>(null);
			Assert.AreEqual("Search.aspx", lookUp.VContext.Page.ViewPage);

			CollectionAssert.AreEquivalent(new[] { "V1", "V4" }, Codes(Search(lookUp, "SearchEdit_uc_", true)));
			CollectionAssert.AreEquivalent(new[] { "V1", "V2", "V3", "V4" }, Codes(Search(lookUp, "SearchEdit_uc_", false)));
		}

		[Test]
		public void LookUpDeletesTheTickedVendorsAfterTheConfirmation()
		{
			Saved("V1");
			Saved("V2");
			Saved("V3");
			VendorLookUpApplet lookUp = Start<VendorLookUpApplet>(null);
			GridState grid = Search(lookUp, "SearchEdit_uc_", true);
			// With nothing ticked, the delete gives a message instead of a confirmation page.
			lookUp.FireEvent("OnVendorDelete", null);
			Assert.AreEqual("Select a row in the grid first.", context.Messages.Single());

			Tick(grid, "V1");
			lookUp.FireEvent("OnVendorDelete", null);
			Assert.AreEqual("ConfirmMessage.aspx", lookUp.VContext.Page.ViewPage);
			lookUp.FireEvent("OnConfirmOK", null);
			Assert.AreEqual("Search.aspx", lookUp.VContext.Page.ViewPage);
			Assert.IsNull(Loaded("V1"));
			Assert.IsNotNull(Loaded("V2"));
			Assert.AreEqual("The selected vendors were deleted.", context.Messages.Last());

			// V2 is now refused. V3 is still deleted while V2 stays and the message names the
			// failure, so each ticked vendor is deleted on its own.
			Refuse("DELETE", "old.Code = 'V2'");
			Tick(grid, "V2", "V3");
			lookUp.FireEvent("OnVendorDelete", null);
			lookUp.FireEvent("OnConfirmOK", null);
			StringAssert.Contains("in use", context.Messages.Last());
			Assert.IsNotNull(Loaded("V2"));
			Assert.IsNull(Loaded("V3"));
		}

		[Test]
		public void LookUpExpiresOnlyTheVendorsNotYetExpired()
		{
			Saved("V2", expire: Today.AddDays(-1));
			Saved("V3");
			VendorLookUpApplet lookUp = Start<VendorLookUpApplet>(null);
			Tick(Search(lookUp, "SearchEdit_uc_", false), "V2", "V3");
			// Both are ticked, but V2 keeps yesterday's expiry while V3 takes the date typed into
			// ebExpiredDate.
			lookUp.FireEvent("OnVendorExpire", null);
			Assert.AreEqual("ExpireVendorConfirm.aspx", lookUp.VContext.Page.ViewPage);
			lookUp.VContext.ControlValues["ebExpiredDate"] = Today;
			lookUp.FireEvent("OnExpireConfirmOK", null);

			Assert.AreEqual("Search.aspx", lookUp.VContext.Page.ViewPage);
			Assert.AreEqual(Today, Loaded("V3").ExpireDate);
			Assert.AreEqual(Today.AddDays(-1), Loaded("V2").ExpireDate);
		}

		[Test]
		public void DecoratedNamesAreFound()
		{
			VisualApplet applet = Start<VendorLookUpApplet>(null);
			applet.VContext.ControlValues["SearchEdit_uc_gdSearchX"] = 1;
			applet.VContext.ControlValues["SearchEdit_uc_ckEffectiveOnly"] = true;
			// "EffectiveOnly" is also a suffix of the stored key yet resolves to null, so a bare
			// suffix is not enough. The Containing calls match "gdSearch" inside
			// "SearchEdit_uc_gdSearchX" for both reading and writing.
			Assert.AreEqual("SearchEdit_uc_ckEffectiveOnly", applet.GetDecoratedName("ckEffectiveOnly"));
			Assert.IsNull(applet.GetDecoratedName("EffectiveOnly"));
			Assert.AreEqual(1, applet.GetControlValueContaining("gdSearch"));
			applet.SetControlValueContaining("gdSearch", 2);
			Assert.AreEqual(2, applet.GetControlValue("SearchEdit_uc_gdSearchX"));
		}

		[Test]
		public void PageValidationNeedsRequiredValuesAndDates()
		{
			VisualApplet applet = Start<VendorApplet>(null);
			// The controls must be on a page for their Required and DataType settings to apply.
			OnPage(applet, new EditBox { ID = "EBCode", Required = true }, new EditBox { ID = "EBExpireDate", DataType = "Date" });
			applet.VContext.ControlValues["EBCode"] = "";
			applet.VContext.ControlValues["EBExpireDate"] = Today;
			Assert.IsFalse(applet.ValidatePageControls());
			applet.VContext.ControlValues["EBCode"] = "V1";
			applet.VContext.ControlValues["EBExpireDate"] = "31 Smarch";
			Assert.IsFalse(applet.ValidatePageControls());
			applet.VContext.ControlValues["EBExpireDate"] = Today;
			Assert.IsTrue(applet.ValidatePageControls());
			// Only the two failing passes add messages; the passing third pass adds none.
			Assert.AreEqual(new[] { "EBCode is required.", "EBExpireDate is not a date." }, context.Messages);
		}

		[Test]
		public void FinishSavesTheNewVendorAndRefusesAnExistingCode()
		{
			VendorApplet applet = Start<VendorApplet>(null);
			Assert.AreEqual("CreateVendor.aspx", applet.VContext.Page.ViewPage);
			IVendor vendor = (IVendor)applet.CompList.GetByID("Vendor");
			vendor.Code = "V10";
			PickContact(applet, 0);
			VendorManufacturer manufacturer = new VendorManufacturer();
			manufacturer.Manufacturer.ManufacturerKey = 3;
			vendor.VendorManufacturers.Add(manufacturer);
			// FinishRule saves the vendor with its picked contact and manufacturer, then closes
			// every view.
			applet.FireEvent("FinishRule", null);
			Assert.IsEmpty(context.Views);
			Assert.AreEqual(1, Loaded("V10").VendorContact.Cast<object>().Count());
			Assert.AreEqual(1, Loaded("V10").VendorManufacturers.Cast<object>().Count());

			applet = Start<VendorApplet>(null);
			((IVendor)applet.CompList.GetByID("Vendor")).Code = "V10";
			// A second vendor with the same code is refused with a message, and the row count
			// stays at 1.
			applet.FireEvent("FinishRule", null);
			Assert.AreEqual("A vendor with this code already exists.", context.Messages.Single());
			Assert.AreEqual(1, Count("Vendor"));
		}

		[Test]
		public void ContactPopupAddsTheSelectedContactOnce()
		{
			VendorApplet applet = Start<VendorApplet>(null);
			IVendor vendor = (IVendor)applet.CompList.GetByID("Vendor");
			PickContact(applet, 1);
			// Picking the same contact twice leaves one associated contact and one message.
			PickContact(applet, 1);
			Assert.AreEqual("Ben Baker", vendor.VendorContact.Cast<IVendorContact>().Single().Contact.Name);
			Assert.AreEqual("This contact is already associated with the vendor.", context.Messages.Single());
		}

		[Test]
		public void AnAddedManufacturerRowIsLoadedByItsCode()
		{
			VendorApplet applet = Start<VendorApplet>(null);
			GridState grid = new GridState { Bind = "Vendor.VendorManufacturers",
				Columns = new[] { new GridColumn { ID = "gcManufacturerID", Bind = "Manufacturer.Code" }, new GridColumn { Bind = "Manufacturer.Name" } } };
			// Only the code column decides the manufacturer. M02 is loaded with its stored name
			// and its blank name is ignored, while M99 finds no manufacturer and adds no row.
			grid.AddedRows.Add(grid.NewRow(null, new object[] { "M02", "" }));
			grid.AddedRows.Add(grid.NewRow(null, new object[] { "M99", "Nobody" }));
			applet.AddGridRows(grid);
			IVendor vendor = (IVendor)applet.CompList.GetByID("Vendor");
			Assert.AreEqual("Bolt Works", vendor.VendorManufacturers.Cast<IVendorManufacturer>().Single().Manufacturer.Name);
		}

		[Test]
		public void ViewerOpensByKeyAndSavesButNotAnotherVendorsCode()
		{
			Saved("V2");
			// The vendor key passed as the argument makes the viewer load V10.
			VendorInfoViewerApplet viewer = Start<VendorInfoViewerApplet>(null, Saved("V10").VendorKey);
			Assert.AreEqual("VendorInfoViewer.aspx", viewer.VContext.Page.ViewPage);
			IVendor vendor = (IVendor)viewer.CompList.GetByID("Vendor");
			Assert.AreEqual("V10", vendor.Code);
			vendor.ExpireDate = Today;
			Assert.IsTrue(viewer.FireEvent("DefaultUpdateRule", null).IsSuccess);
			Assert.AreEqual(Today, Loaded("V10").ExpireDate);
			Refuse("UPDATE", "old.Code = 'V10'");
			vendor.ExpireDate = Today.AddDays(1);
			// When the database refuses the update, the rule fails and the stored date stays
			// Today.
			Assert.IsFalse(viewer.FireEvent("DefaultUpdateRule", null).IsSuccess);
			Assert.AreEqual(Today, Loaded("V10").ExpireDate);

			// A change to another vendor's code is refused with a message, and V10 remains.
			vendor.Code = "V2";
			viewer.FireEvent("DefaultUpdateRule", null);
			Assert.AreEqual("Another vendor already has this code.", context.Messages.Single());
			Assert.IsNotNull(Loaded("V10"));
		}

		[Test]
		public void ViewerSavesContactsAndManufacturerDeletionsAtOnce()
		{
			VendorInfoViewerApplet viewer = Start<VendorInfoViewerApplet>(null, Saved("V1", manufacturers: new[] { 2, 3 }).VendorKey);
			GridState contacts = new GridState();
			// The viewer reads its contacts grid under this name, so it must be set before
			// contacts are picked or deleted.
			viewer.VContext.ControlValues["swpContacts_uc_gdContacts"] = contacts;
			PickContact(viewer, 2);
			// Picking row 2 saves the contact straight away, as the row with ContactKey 4.
			Assert.AreEqual(1, Count("VendorContact WHERE ContactKey = 4"));
			contacts.DeletedKeys = new ArrayList { 4 };
			viewer.FireEvent("OnDeleteContact", null);
			Assert.AreEqual(0, Count("VendorContact"));

			// Manufacturer rows are deleted by their code. Manufacturer key 3 must survive, so
			// only the row for "M01" is removed.
			GridState manufacturers = new GridState { Bind = "Vendor.VendorManufacturers", DeletedKeys = new ArrayList { "M01" } };
			viewer.DeleteGridRows(manufacturers);
			Assert.AreEqual(1, Count("VendorManufacturer WHERE ManufacturerKey = 3"));
			Assert.AreEqual(1, Count("VendorManufacturer"));
		}

		[Test]
		public void PopupSearchesTheEffectiveVendorsAndItsCode()
		{
			Saved("V1");
			Saved("V2", expire: Today.AddDays(-1));
			Saved("V3", effective: Today.AddDays(1));
			// The popup's effective-only search must return only V1, because V2 has expired and V3
			// is not yet in effect.
			CollectionAssert.AreEqual(new[] { "V1" }, Codes(Search(Start<VendorPopupApplet>(null), "SearchEdit_", true)));
			// Started with a code, the popup limits even a search over all dates to that vendor.
			VendorPopupApplet popup = Start<VendorPopupApplet>(null, "V3");
			Assert.AreEqual("VendorPopup.aspx", popup.VContext.Page.ViewPage);
			CollectionAssert.AreEqual(new[] { "V3" }, Codes(Search(popup, "SearchEdit_", false)));
		}

		[Test]
		public void PopupHandsTheSelectedCodeToItsCaller()
		{
			Saved("V1");
			object[] returned = null;
			// The callback records what the popup returns, so the test can tell whether it ran.
			VendorPopupApplet popup = Start<VendorPopupApplet>(values => { returned = values; return Result.Success; });
			GridState grid = Search(popup, "SearchEdit_", true);
			popup.FireEvent("OnSelectVendor", null);
			// Nothing is ticked yet, so the callback must not have run.
			Assert.IsNull(returned);
			Tick(grid, "V1");
			popup.FireEvent("OnSelectVendor", null);
			// The ticked row's code is returned as a one-element array, and the popup closes.
			Assert.AreEqual(new object[] { "V1" }, returned);
			Assert.IsEmpty(context.Views);
		}

		/// <summary>The zoom link of a status page for vendor key, shown as the page shows it.</summary>
		TextButton StatusZoom(int key, object zoomKey)
		{
			// The zoom key is the last argument; the other arguments are passed through unchanged.
			// "Open V1" is the text expected on the zoom link.
			VendorCreateStatusApplet status = Start<VendorCreateStatusApplet>(null, false, true, key, "Created.", "Open V1", "Done.",
				"Welririx.Resources.VendorInfoViewerApplet", zoomKey);
			Assert.AreEqual("VendorCreateStatus.aspx", status.VContext.Page.ViewPage);
			TextButton zoom = new TextButton { ID = "tbZoomMsg" };
			// Load finds the three buttons on the page by ID, so they must be added before Load
			// runs.
			OnPage(status, new TextButton { ID = "tbBeginMsg" }, zoom, new TextButton { ID = "tbEndMsg" });
			Assert.IsTrue(status.Load().IsSuccess);
			return zoom;
		}

		[Test]
		public void StatusZoomsToTheVendorOnlyForARealKey()
		{
			int key = Saved("V1").VendorKey;
			// Zoom keys of 1 and null give no click command. Only the vendor's own key makes the
			// link open the viewer, which then loads V1.
			Assert.IsNull(StatusZoom(key, 1).ClickCommand);
			Assert.IsNull(StatusZoom(key, null).ClickCommand);
			TextButton zoom = StatusZoom(key, key);
			Assert.AreEqual("Open V1", zoom.Text);
			zoom.ClickCommand.Execute(context.Views.Last().Applet);
			Assert.AreEqual("VendorInfoViewer.aspx", context.Views.Last().ViewPage);
			Assert.AreEqual("V1", ((IVendor)context.Views.Last().Applet.CompList.GetByID("Vendor")).Code);
		}
	}
}
