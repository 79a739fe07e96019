/*
 * Collects strings for files whose writes failed, starting from an empty list rather than null.
 */
using System.Collections.Generic;

namespace ZalraDor.Model.OperationResults
{
	public sealed class UploadFinishInfo
	{
		public UploadFinishInfo()
		{
			WriteFailingFileList = new List<string>();
		}

		public List<string> WriteFailingFileList { get; set; }
	}
}
