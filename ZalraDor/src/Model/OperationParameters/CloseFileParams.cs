/*
 * Parameters for a close operation; they add nothing beyond the inherited file name.
 */
namespace ZalraDor.Model.OperationParameters
{
	public sealed class CloseFileParams : BaseOperationParams
	{
		public CloseFileParams()
		{ }
	}
}
