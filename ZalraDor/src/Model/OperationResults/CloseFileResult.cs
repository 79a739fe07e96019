/*
 * Close result that adds a flag for a failed delete-on-close to the shared fields.
 */
namespace ZalraDor.Model.OperationResults
{
	public sealed class CloseFileResult : BaseOperationResult
	{
		public CloseFileResult()
		{ }

		public bool DeleteOnCloseFailed { get; set; }
	}
}
