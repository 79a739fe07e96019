/*
 * Declares contracts for looking up catalog and track records by long keys, plus an integer-backed
 * enum of cache levels.
 */
namespace App.Holders {

    internal interface IRecordProvider {
        System.Collections.Generic.Dictionary<long, IEntryCatalog> GetRecords();
    }
    public enum CacheLevel : int {
        /// <summary>
        /// None is pinned to zero, so Memory and Disk implicitly take 1 and 2.
        /// </summary>
        None = 0,

        Memory,

        Disk,
    }
    internal interface IEntryIndex {
        System.Collections.Generic.Dictionary<long, ITrackInfo> GetEntries();

        ITrackInfo GetEntry(long key);

        bool HasEntry(long key);

        long FirstKey { get; }

        long LastKey { get; }

        long KeyCount { get; }

        CacheSummary GetSummary();
    }
}
