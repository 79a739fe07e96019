/*
 * Read result that adds flags for an unreadable file and for a file that was not opened.
 */
namespace ZalraDor.Model.OperationResults
{
	public sealed class ReadFileResult : BaseOperationResult
	{
		public ReadFileResult()
		{ }

		public bool CanNotReadFromThisFile { get; set; }

		public bool FileWasNotOpened { get; set; }
	}
}
