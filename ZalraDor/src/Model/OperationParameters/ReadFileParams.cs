/*
 * Read parameters: file name, byte buffer, unsigned byte count and a 64-bit offset.
 */
namespace ZalraDor.Model.OperationParameters
{
	public sealed class ReadFileParams : BaseOperationParams
	{
		public ReadFileParams()
		{ }

		public byte[] Buffer { get; set; }

		public uint ReadBytes { get; set; }

		public long Offset { get; set; }
	}
}
