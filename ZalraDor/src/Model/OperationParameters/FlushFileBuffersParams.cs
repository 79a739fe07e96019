/*
 * Parameters for flushing file buffers; only the inherited file name is carried.
 */
namespace ZalraDor.Model.OperationParameters
{
	public sealed class FlushFileBuffersParams : BaseOperationParams
	{
		public FlushFileBuffersParams()
		{ }
	}
}
