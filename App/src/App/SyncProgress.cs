using System.Threading;

namespace App
{
	/// <summary>
	/// Lets the caller of a sync cancel it and wait until it completes.
	/// </summary>
	public sealed class SyncProgress
	{
		private volatile bool cancelled;
		private ManualResetEvent completed = new ManualResetEvent(false);

		public bool IsCancelled
		{
			get
			{
				return cancelled;
			}
		}

		public void Cancel()
		{
			cancelled = true;
		}

		/// <summary>
		/// Waits up to the given time for the sync to complete, and says whether it has.
		/// </summary>
		public bool Wait(int millisecondsTimeout)
		{
			return completed.WaitOne(millisecondsTimeout);
		}

		internal void Complete()
		{
			completed.Set();
		}
	}
}
