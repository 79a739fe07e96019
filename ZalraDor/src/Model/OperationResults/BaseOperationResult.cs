/*
 * Abstract base for operation results; a new instance starts with IsAccessDenied false and
 * IsAcceptResult true.
 */
namespace ZalraDor.Model.OperationResults
{
	public abstract class BaseOperationResult
	{
		protected BaseOperationResult()
		{
			IsAccessDenied = false;
		}

		public bool IsAccessDenied { get; set; }

		public bool IsAcceptResult { get; set; } = true;
	}
}
