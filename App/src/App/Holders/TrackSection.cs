using AMDeviceLib.Media;

namespace App.Holders
{
	/// <summary>
	/// The tracks of one section type, keyed by the type's name.
	/// </summary>
	public sealed class TrackSection : SyncNode
	{
		private MediaSyncSession owner;

		public TrackSection(TracksSectionType type) : base(GetKey(type))
		{
		}

		public MediaSyncSession Owner
		{
			get
			{
				return owner;
			}
			set
			{
				owner = value;
			}
		}

		public static string GetKey(TracksSectionType type)
		{
			return type.ToString();
		}

		internal override MediaSyncSession Self()
		{
			return owner;
		}
	}
}
