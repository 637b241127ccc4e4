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

		/// <summary>An empty collection of itemType items of parent.</summary>
		public ComponentCollection(object parent, Type itemType)
		{
			Parent = parent;
			ItemType = itemType;
		}

		/// <summary>Whether the items load with the parent.</summary>
		public bool AutoLoad { get; set; } = true;
		/// <summary>The component that owns the items.</summary>
		public object Parent { get; }
		/// <summary>The type of the items.</summary>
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

		/// <summary>Removes an item.</summary>
		public void Remove(object item) { items.Remove(item); }
		/// <summary>Removes all items.</summary>
		public void Clear() { items.Clear(); }
		/// <summary>The items.</summary>
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	/// <summary>An applet's components by ID.</summary>
	public class ComponentList
	{
		readonly Hashtable items = new Hashtable();

		/// <summary>Keeps component under id.</summary>
		public void Add(object component, string id) { items[id] = component; }
		/// <summary>The component kept under id; null if none.</summary>
		public object GetByID(string id) { return items[id]; }
		/// <summary>Forgets all components.</summary>
		public void Clear() { items.Clear(); }
	}
}
