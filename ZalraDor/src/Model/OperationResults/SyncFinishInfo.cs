/*
 * Pairs an upload outcome with a boolean sync result; UploadInfo starts as null.
 */
namespace ZalraDor.Model.OperationResults
{
	public sealed class SyncFinishInfo
	{
		public SyncFinishInfo()
		{ }

		public UploadFinishInfo UploadInfo { get; set; }

		public bool SyncFinishResult { get; set; }
	}
}
