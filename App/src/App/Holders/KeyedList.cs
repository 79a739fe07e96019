using System.Collections.ObjectModel;

namespace App.Holders
{
	/// <summary>
	/// Nodes in the order they were added, found by name.
	/// </summary>
	public sealed class KeyedList<T> : KeyedCollection<string, T> where T : SyncNode
	{
		protected override string GetKeyForItem(T item)
		{
			return item.Name;
		}

		public bool TryGetValue(string key, out T item)
		{
			if (Contains(key))
			{
				item = this[key];
				return true;
			}
			item = null;
			return false;
		}

		/// <summary>
		/// The first node added, or null when there is none.
		/// </summary>
		public T GetDefault()
		{
			return (Count > 0) ? this[0] : null;
		}
	}
}
