using System.Collections.Generic;
using System.Linq;

namespace App.Holders
{
	/// <summary>
	/// The index of what is on the device, built from the device library's records. GetEntries
	/// hands out the index's own dictionary, which IndexWriter changes.
	/// </summary>
	internal sealed class EntryIndex : IEntryIndex
	{
		private Dictionary<long, ITrackInfo> entries = new Dictionary<long, ITrackInfo>();

		public EntryIndex(IRecordProvider provider)
		{
			foreach (KeyValuePair<long, IEntryCatalog> pair in provider.GetRecords())
			{
				entries.Add(pair.Key, new ITrackInfo(pair.Key, pair.Value.Path, pair.Value.Info));
			}
		}

		public Dictionary<long, ITrackInfo> GetEntries()
		{
			return entries;
		}

		public ITrackInfo GetEntry(long key)
		{
			ITrackInfo entry;
			entries.TryGetValue(key, out entry);
			return entry;
		}

		public bool HasEntry(long key)
		{
			return entries.ContainsKey(key);
		}

		public long FirstKey
		{
			get
			{
				return (entries.Count == 0) ? 0L : entries.Keys.Min();
			}
		}

		public long LastKey
		{
			get
			{
				return (entries.Count == 0) ? 0L : entries.Keys.Max();
			}
		}

		public long KeyCount
		{
			get
			{
				return entries.Count;
			}
		}

		public CacheSummary GetSummary()
		{
			return new CacheSummary(FirstKey, LastKey, KeyCount);
		}
	}
}
