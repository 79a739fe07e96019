using AMDeviceLib.Media;

namespace App.Holders
{
	public static class MediaSync
	{
		/// <summary>
		/// Opens the media library of a connected device: a session over the index of the device
		/// library's records. Queue files with Add on the session or a section, then sync.
		/// </summary>
		public static MediaSyncSession Open(DeviceConnection connection)
		{
			return new MediaSyncSession("Media", new EntryIndex(connection.Device.Library));
		}
	}
}
