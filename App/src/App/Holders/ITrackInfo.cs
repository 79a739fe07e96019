using AMDeviceLib.Media;

namespace App.Holders
{
	/// <summary>
	/// An entry of the index of what is on the device: a track's id, device path and info.
	/// </summary>
	public sealed class ITrackInfo
	{
		private long id;
		private string path;
		private TrackInfo info;

		public ITrackInfo(long id, string path, TrackInfo info)
		{
			this.id = id;
			this.path = path;
			this.info = info;
		}

		public long Id
		{
			get
			{
				return id;
			}
		}

		public TrackInfo Info
		{
			get
			{
				return info;
			}
		}

		public string GetPath()
		{
			return path;
		}
	}
}
