using System;
using System.Collections;
using System.Linq;
using Welririx.Core;

namespace Welririx.Collections.Specialized
{
	/// <summary>The child components of a business object, all of one item type.</summary>
	public class ComponentCollection : IEnumerable
	{
		readonly ArrayList items = new ArrayList();

		public ComponentCollection(object parent, Type itemType)
		{
			Parent = parent;
			ItemType = itemType;
		}

		/// <summary>Whether the items load with the parent.</summary>
		public bool AutoLoad { get; set; } = true;
		public object Parent { get; }
		public Type ItemType { get; }

		/// <summary>The items' property that holds the parent.</summary>
		public string ParentProperty { get { return ItemType.GetProperties().First(p => p.PropertyType.IsInstanceOfType(Parent)).Name; } }

		/// <summary>Adds an item and sets its parent.</summary>
		public Result Add(object item)
		{
			ItemType.GetProperty(ParentProperty).SetValue(item, Parent, null);
			items.Add(item);
			return Result.Success;
		}

		public void Remove(object item) { items.Remove(item); }
		public void Clear() { items.Clear(); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	/// <summary>An applet's components by ID.</summary>
	public class ComponentList
	{
		readonly Hashtable items = new Hashtable();

		public void Add(object component, string id) { items[id] = component; }
		public object GetByID(string id) { return items[id]; }
		public void Clear() { items.Clear(); }
	}
}
