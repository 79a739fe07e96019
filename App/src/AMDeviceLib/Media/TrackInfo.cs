using System;
using System.Collections.Generic;

namespace AMDeviceLib.Media
{
	/// <summary>
	/// What the device is told of a track. Extension is the file's, with its dot; Attachments are
	/// the paths of its artwork.
	/// </summary>
	public sealed class TrackInfo
	{
		private string title;
		private string sortTitle;
		private string artist;
		private string album;
		private string albumArtist;
		private string genre;
		private string composer;
		private string comment;
		private string sortArtist;
		private string sortAlbum;
		private string grouping;
		private string description;
		/// <summary>
		/// Starts empty rather than null, so artwork paths can be added to a new info at once. Only
		/// the setter can make it null.
		/// </summary>
		private List<string> attachments = new List<string>();
		private int trackNumber;
		private int trackCount;
		private int discNumber;
		private int discCount;
		private int year;
		private TimeSpan duration;
		private DateTime dateAdded;
		private TracksSectionType kind;
		private bool? isVideo;
		private string format;
		private int channels;
		private int sampleRate;
		private int bitRate;
		private int bits;
		private string extension;

		public string Title
		{
			get
			{
				return title;
			}
			set
			{
				title = value;
			}
		}

		public string SortTitle
		{
			get
			{
				return sortTitle;
			}
			set
			{
				sortTitle = value;
			}
		}

		public string Artist
		{
			get
			{
				return artist;
			}
			set
			{
				artist = value;
			}
		}

		public string Album
		{
			get
			{
				return album;
			}
			set
			{
				album = value;
			}
		}

		public string AlbumArtist
		{
			get
			{
				return albumArtist;
			}
			set
			{
				albumArtist = value;
			}
		}

		public string Genre
		{
			get
			{
				return genre;
			}
			set
			{
				genre = value;
			}
		}

		public string Composer
		{
			get
			{
				return composer;
			}
			set
			{
				composer = value;
			}
		}

		public string Comment
		{
			get
			{
				return comment;
			}
			set
			{
				comment = value;
			}
		}

		public string SortArtist
		{
			get
			{
				return sortArtist;
			}
			set
			{
				sortArtist = value;
			}
		}

		public string SortAlbum
		{
			get
			{
				return sortAlbum;
			}
			set
			{
				sortAlbum = value;
			}
		}

		public string Grouping
		{
			get
			{
				return grouping;
			}
			set
			{
				grouping = value;
			}
		}

		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}

		/// <summary>
		/// Returns the live list, not a copy, so adding to it changes this info. The setter keeps
		/// the caller's list by reference.
		/// </summary>
		public List<string> Attachments
		{
			get
			{
				return attachments;
			}
			set
			{
				attachments = value;
			}
		}

		/// <summary>
		/// None of these setters checks its value. Zero, negative or out-of-range numbers, such as
		/// a track number above TrackCount, are stored as given.
		/// </summary>
		public int TrackNumber
		{
			get
			{
				return trackNumber;
			}
			set
			{
				trackNumber = value;
			}
		}

		public int TrackCount
		{
			get
			{
				return trackCount;
			}
			set
			{
				trackCount = value;
			}
		}

		public int DiscNumber
		{
			get
			{
				return discNumber;
			}
			set
			{
				discNumber = value;
			}
		}

		public int DiscCount
		{
			get
			{
				return discCount;
			}
			set
			{
				discCount = value;
			}
		}

		public int Year
		{
			get
			{
				return year;
			}
			set
			{
				year = value;
			}
		}

		public TimeSpan Duration
		{
			get
			{
				return duration;
			}
			set
			{
				duration = value;
			}
		}

		public DateTime DateAdded
		{
			get
			{
				return dateAdded;
			}
			set
			{
				dateAdded = value;
			}
		}

		/// <summary>
		/// Left unset, this holds the enum's zero value. A session files an added track under the
		/// section for this kind.
		/// </summary>
		public TracksSectionType Kind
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

		/// <summary>
		/// Null is the default, which keeps "not stated" apart from false.
		/// </summary>
		public bool? IsVideo
		{
			get
			{
				return isVideo;
			}
			set
			{
				isVideo = value;
			}
		}

		public string Format
		{
			get
			{
				return format;
			}
			set
			{
				format = value;
			}
		}

		public int Channels
		{
			get
			{
				return channels;
			}
			set
			{
				channels = value;
			}
		}

		public int SampleRate
		{
			get
			{
				return sampleRate;
			}
			set
			{
				sampleRate = value;
			}
		}

		public int BitRate
		{
			get
			{
				return bitRate;
			}
			set
			{
				bitRate = value;
			}
		}

		public int Bits
		{
			get
			{
				return bits;
			}
			set
			{
				bits = value;
			}
		}

		/// <summary>
		/// Includes the leading dot, as in ".mp3". Nothing here adds or checks it.
		/// </summary>
		public string Extension
		{
			get
			{
				return extension;
			}
			set
			{
				extension = value;
			}
		}
	}
}
