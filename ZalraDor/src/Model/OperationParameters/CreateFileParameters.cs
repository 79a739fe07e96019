/*
 * Create-file parameters: the inherited file name plus System.IO access, share, mode and option
 * values.
 */
using System.IO;

namespace ZalraDor.Model.OperationParameters
{
	public sealed class CreateFileParameters : BaseOperationParams
	{
		public CreateFileParameters()
		{ }

		public FileAccess Access { get; set; }

		public FileShare Share { get; set; }

		public FileMode Mode { get; set; }

		public FileOptions Options { get; set; }
	}
}
