/*
 * Flush result that adds a flag for a file that was not opened.
 */
namespace ZalraDor.Model.OperationResults
{
	public sealed class FlushFileBuffersResult : BaseOperationResult
	{
		public FlushFileBuffersResult()
		{ }

		public bool FileWasNotOpened { get; set; }
	}
}
