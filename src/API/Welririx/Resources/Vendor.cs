using System;
using Welririx.Collections.Specialized;
using Welririx.Core.Business;

namespace Welririx.Resources
{
	/// <summary>A vendor with its contacts and manufacturers.</summary>
	public interface IVendor : IBusinessComponent
	{
		int VendorKey { get; set; }
		string Code { get; set; }
		DateTime ExpireDate { get; set; }
		ComponentCollection VendorContact { get; }
		/// <summary>The same collection as VendorContact.</summary>
		ComponentCollection Contact { get; }
		ComponentCollection VendorManufacturers { get; }
	}

	/// <summary>A contact associated with a vendor.</summary>
	public interface IVendorContact : IBusinessComponent
	{
		Vendor Vendor { get; }
		Contact Contact { get; }
	}

	/// <summary>A manufacturer that a vendor sells.</summary>
	public interface IVendorManufacturer : IBusinessComponent
	{
		Manufacturer Manufacturer { get; }
	}

	/// <summary>A vendor.</summary>
	public class Vendor : BusinessComponent, IVendor
	{
		readonly ComponentCollection contacts;
		readonly ComponentCollection manufacturers;

		/// <summary>A new vendor with no contacts or manufacturers.</summary>
		public Vendor()
		{
			contacts = new ComponentCollection(this, typeof(VendorContact));
			manufacturers = new ComponentCollection(this, typeof(VendorManufacturer));
		}

		/// <summary>The key; 0 until saved.</summary>
		public int VendorKey { get; set; }
		/// <summary>The vendor's ID.</summary>
		public string Code { get; set; }
		/// <summary>From when the vendor is effective; none is always.</summary>
		public DateTime EffectiveDate { get; set; }
		/// <summary>When the vendor expires; none is never.</summary>
		public DateTime ExpireDate { get; set; }
		/// <summary>Free comments.</summary>
		public string Comments { get; set; }
		/// <summary>The vendor's contacts.</summary>
		public ComponentCollection VendorContact { get { return contacts; } }
		/// <summary>The same collection as VendorContact.</summary>
		public ComponentCollection Contact { get { return contacts; } }
		/// <summary>The vendor's manufacturers.</summary>
		public ComponentCollection VendorManufacturers { get { return manufacturers; } }
	}

	/// <summary>The link of a vendor and a contact.</summary>
	public class VendorContact : BusinessComponent, IVendorContact
	{
		/// <summary>The key; 0 until saved.</summary>
		public int VendorContactKey { get; set; }
		/// <summary>The vendor.</summary>
		public Vendor Vendor { get; set; }
		/// <summary>The contact.</summary>
		public Contact Contact { get; set; }
	}

	/// <summary>The link of a vendor and a manufacturer.</summary>
	public class VendorManufacturer : BusinessComponent, IVendorManufacturer
	{
		/// <summary>The key; 0 until saved.</summary>
		public int VendorManufacturerKey { get; set; }
		/// <summary>The vendor.</summary>
		public Vendor Vendor { get; set; }
		/// <summary>The manufacturer.</summary>
		public Manufacturer Manufacturer { get; set; }
	}

	/// <summary>A contact person.</summary>
	public class Contact : BusinessComponent
	{
		/// <summary>The key; 0 until saved.</summary>
		public int ContactKey { get; set; }
		/// <summary>The contact's name.</summary>
		public string Name { get; set; }
	}

	/// <summary>A manufacturer.</summary>
	public class Manufacturer : BusinessComponent
	{
		/// <summary>The key; 0 until saved.</summary>
		public int ManufacturerKey { get; set; }
		/// <summary>The manufacturer's ID.</summary>
		public string Code { get; set; }
		/// <summary>The manufacturer's name.</summary>
		public string Name { get; set; }
	}
}
