using AMDeviceLib.Media;
using System.Collections.Generic;

namespace App.Holders
{
	/// <summary>
	/// One queued change to the device: an add, an update or (with no Path) a removal of Track.
	/// SourcePath is the file an add copies from, or the device file a removal deletes.
	/// </summary>
	public sealed class TrackRecord
	{
		private ITrack track;
		private long id;
		private SectionKind kind;
		private string sourcePath;
		private string path;
		private TrackInfo info;
		private Dictionary<string, object> command;
		private long sequenceId;
		private string attachment;

		public ITrack Track
		{
			get
			{
				return track;
			}
			set
			{
				track = value;
			}
		}

		public long Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public SectionKind Kind
		{
			get
			{
				return kind;
			}
			set
			{
				kind = value;
			}
		}

		public string SourcePath
		{
			get
			{
				return sourcePath;
			}
			set
			{
				sourcePath = value;
			}
		}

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

		public Dictionary<string, object> Command
		{
			get
			{
				return command;
			}
			set
			{
				command = value;
			}
		}

		public long SequenceId
		{
			get
			{
				return sequenceId;
			}
			set
			{
				sequenceId = value;
			}
		}

		public string Attachment
		{
			get
			{
				return attachment;
			}
			set
			{
				attachment = value;
			}
		}
	}
}
