using AMDeviceLib.Media;

namespace App.Holders
{
	/// <summary>
	/// A track as the device library keeps it: its device path and info.
	/// </summary>
	public sealed class IEntryCatalog
	{
		private string path;
		private TrackInfo info;

		public string Path
		{
			get
			{
				return path;
			}
			set
			{
				path = value;
			}
		}

		public TrackInfo Info
		{
			get
			{
				return info;
			}
			set
			{
				info = value;
			}
		}
	}
}
