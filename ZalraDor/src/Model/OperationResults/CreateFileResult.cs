/*
 * Create-file result with separate flags, all false by default, for the path kind, a missing or
 * existing file, and a read-only disk.
 */
namespace ZalraDor.Model.OperationResults
{
	public sealed class CreateFileResult : BaseOperationResult
	{
		public CreateFileResult()
		{ }

		public bool PathIsNotMedia { get; set; }

		public bool FileDoesNotExists { get; set; }

		public bool IsDiskReadonly { get; set; }

		public bool FileAlreadyExists { get; set; }

		public bool PathIsNotFileOrDirectory { get; set; }
	}
}
