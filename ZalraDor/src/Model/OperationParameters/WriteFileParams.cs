/*
 * Write parameters: file name, byte buffer, unsigned written-byte count and a 64-bit offset.
 */
namespace ZalraDor.Model.OperationParameters
{
	public sealed class WriteFileParams : BaseOperationParams
	{
		public WriteFileParams()
		{ }

		public byte[] Buffer { get; set; }

		public uint WrittenBytes { get; set; }

		public long Offset { get; set; }
	}
}
