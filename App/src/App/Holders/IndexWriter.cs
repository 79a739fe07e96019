using AMDeviceLib.Media;
using System.Collections.Generic;
using System.IO;

namespace App.Holders
{
	/// <summary>
	/// Applies synced records to the index and writes it to a device file.
	/// </summary>
	internal static class IndexWriter
	{
		public static ITrackInfo AddEntry(IEntryIndex index, TrackRecord record)
		{
			ITrackInfo entry = new ITrackInfo(record.Id, record.Path, record.Info);
			index.GetEntries()[record.Id] = entry;
			return entry;
		}

		/// <summary>
		/// An update carries only a title and sort title; the entry keeps the rest.
		/// </summary>
		public static ITrackInfo UpdateEntry(IEntryIndex index, TrackRecord record)
		{
			ITrackInfo entry = index.GetEntry(record.Id);
			entry.Info.Title = record.Info.Title;
			entry.Info.SortTitle = record.Info.SortTitle;
			return entry;
		}

		public static void RemoveEntry(IEntryIndex index, long id)
		{
			index.GetEntries().Remove(id);
		}

		/// <summary>
		/// Writes the index's summary line (count, first and last key), then one line of id and
		/// path for each entry, and closes the file. Extended says that a key needs more than 32
		/// bits. Returns false when the file can't be written.
		/// </summary>
		public static bool Save(DeviceFile file, IEntryIndex index, out bool extended)
		{
			CacheSummary summary = index.GetSummary();
			extended = summary.FirstKey < int.MinValue || summary.LastKey > int.MaxValue;
			try
			{
				using (StreamWriter writer = new StreamWriter(file))
				{
					writer.WriteLine("{0} {1} {2}", summary.KeyCount, summary.FirstKey, summary.LastKey);
					foreach (KeyValuePair<long, ITrackInfo> pair in index.GetEntries())
					{
						writer.WriteLine("{0}\t{1}", pair.Key, pair.Value.GetPath());
					}
				}
				return true;
			}
			catch (IOException)
			{
				return false;
			}
		}
	}
}
