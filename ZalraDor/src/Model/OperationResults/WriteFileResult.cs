/*
 * Write result that adds flags for an unwritable file and for a file that was not opened.
 */
namespace ZalraDor.Model.OperationResults
{
	public sealed class WriteFileResult : BaseOperationResult
	{
		public WriteFileResult()
		{ }

		public bool CanNotWriteToThisFile { get; set; }

		public bool FileWasNotOpened { get; set; }
	}
}
