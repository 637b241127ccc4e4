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

		public Vendor()
		{
			contacts = new ComponentCollection(this, typeof(VendorContact));
			manufacturers = new ComponentCollection(this, typeof(VendorManufacturer));
		}

		public int VendorKey { get; set; }
		public string Code { get; set; }
		public DateTime EffectiveDate { get; set; }
		public DateTime ExpireDate { get; set; }
		public string Comments { get; set; }
		public ComponentCollection VendorContact { get { return contacts; } }
		public ComponentCollection Contact { get { return contacts; } }
		public ComponentCollection VendorManufacturers { get { return manufacturers; } }
	}

	/// <summary>The link of a vendor and a contact.</summary>
	public class VendorContact : BusinessComponent, IVendorContact
	{
		public int VendorContactKey { get; set; }
		public Vendor Vendor { get; set; }
		public Contact Contact { get; set; }
	}

	/// <summary>The link of a vendor and a manufacturer.</summary>
	public class VendorManufacturer : BusinessComponent, IVendorManufacturer
	{
		public int VendorManufacturerKey { get; set; }
		public Vendor Vendor { get; set; }
		public Manufacturer Manufacturer { get; set; }
	}

	/// <summary>A contact person.</summary>
	public class Contact : BusinessComponent
	{
		public int ContactKey { get; set; }
		public string Name { get; set; }
	}

	/// <summary>A manufacturer.</summary>
	public class Manufacturer : BusinessComponent
	{
		public int ManufacturerKey { get; set; }
		public string Code { get; set; }
		public string Name { get; set; }
	}
}
