/*
 * Abstract base for operation parameter types, holding the file name they share.
 */
namespace ZalraDor.Model.OperationParameters
{
	public abstract class BaseOperationParams
	{
		protected BaseOperationParams()
		{ }

		public string FileName { get; set; }
	}
}
