namespace App.Holders
{
	/// <summary>
	/// The key range and count of an index at one moment.
	/// </summary>
	internal sealed class CacheSummary
	{
		private long firstKey;
		private long lastKey;
		private long keyCount;

		public CacheSummary(long firstKey, long lastKey, long keyCount)
		{
			this.firstKey = firstKey;
			this.lastKey = lastKey;
			this.keyCount = keyCount;
		}

		public long FirstKey
		{
			get
			{
				return firstKey;
			}
		}

		public long LastKey
		{
			get
			{
				return lastKey;
			}
		}

		public long KeyCount
		{
			get
			{
				return keyCount;
			}
		}
	}
}
