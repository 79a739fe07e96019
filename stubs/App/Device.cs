// Stand-in for an iOS device reached through the vendor's driver, which can't be had here. A
// folder stands for the device's file system: device paths are files in it, and the media library
// keeps its tracks in MediaLibrary.xml there. The library does the device's work for real: it
// copies an added file from its source path to its device path, deletes a removed one, keeps the
// tracks' info, and reports a record it could not place as not committed.
using App;
using App.Holders;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

namespace AMDeviceLib.Media
{
	public sealed class DeviceConnection
	{
		private string root;
		private Device device;

		/// <summary>
		/// Connects to the device whose file system is the folder root.
		/// </summary>
		public DeviceConnection(string root)
		{
			this.root = root;
			device = new Device(new MediaLibraryDatabase(this));
		}

		public Device Device
		{
			get
			{
				return device;
			}
		}

		internal string GetFullPath(string path)
		{
			return Path.Combine(root, path.TrimStart('/'));
		}

		internal bool IsConnected()
		{
			return Directory.Exists(root);
		}

		/// <summary>
		/// Opens a file of the device, or returns null when it can't be opened.
		/// </summary>
		public DeviceFile OpenFile(string path, FileAccess access, FileShare share, FileMode mode)
		{
			try
			{
				return new DeviceFile(GetFullPath(path), mode, access, share);
			}
			catch (IOException)
			{
				return null;
			}
		}

		public void WriteFile(string path, string content)
		{
			File.WriteAllText(GetFullPath(path), content);
		}
	}

	public sealed class Device
	{
		private MediaLibraryDatabase library;

		internal Device(MediaLibraryDatabase library)
		{
			this.library = library;
		}

		public MediaLibraryDatabase Library
		{
			get
			{
				return library;
			}
		}
	}

	public sealed class DeviceFile : FileStream
	{
		internal DeviceFile(string path, FileMode mode, FileAccess access, FileShare share) : base(path, mode, access, share)
		{
		}
	}

	/// <summary>
	/// A sync runs Prepare, Send, Commit and Finish, or Abort after a failure.
	/// </summary>
	public sealed class MediaLibraryDatabase : IRecordProvider
	{
		private static DataContractSerializer serializer = new DataContractSerializer(typeof(Dictionary<long, IEntryCatalog>));
		private DeviceConnection connection;
		private Dictionary<long, IEntryCatalog> library;

		internal MediaLibraryDatabase(DeviceConnection connection)
		{
			this.connection = connection;
		}

		private string LibraryPath
		{
			get
			{
				return connection.GetFullPath("MediaLibrary.xml");
			}
		}

		public Dictionary<long, IEntryCatalog> GetRecords()
		{
			if (!File.Exists(LibraryPath))
			{
				return new Dictionary<long, IEntryCatalog>();
			}
			using (FileStream stream = File.OpenRead(LibraryPath))
			{
				return (Dictionary<long, IEntryCatalog>)serializer.ReadObject(stream);
			}
		}

		/// <summary>
		/// Fails when the device is gone.
		/// </summary>
		public bool Prepare(Dictionary<SectionKind, List<Dictionary<string, object>>> commands)
		{
			if (!connection.IsConnected())
			{
				return false;
			}
			library = GetRecords();
			return true;
		}

		public bool Send(Dictionary<SectionKind, List<Dictionary<string, object>>> commands)
		{
			return connection.IsConnected();
		}

		/// <summary>
		/// Places each record: a removal (no Path) deletes its file, an update takes the new title
		/// and sort title, an add copies its file. True when every record was committed.
		/// </summary>
		public bool Commit(List<TrackRecord> records, out List<TrackRecord> committed)
		{
			committed = new List<TrackRecord>();
			foreach (TrackRecord record in records)
			{
				IEntryCatalog entry;
				if (record.Path == null)
				{
					File.Delete(connection.GetFullPath(record.SourcePath));
					library.Remove(record.Id);
				}
				else if (library.TryGetValue(record.Id, out entry))
				{
					entry.Info.Title = record.Info.Title;
					entry.Info.SortTitle = record.Info.SortTitle;
				}
				else
				{
					string target = connection.GetFullPath(record.Path);
					// A path that names a folder (the root, for an empty path) names no file to place.
					if (Directory.Exists(target))
					{
						continue;
					}
					try
					{
						File.Copy(record.SourcePath, target);
					}
					catch (IOException)
					{
						continue;
					}
					entry = new IEntryCatalog();
					entry.Path = record.Path;
					entry.Info = record.Info;
					library.Add(record.Id, entry);
				}
				committed.Add(record);
			}
			return committed.Count == records.Count;
		}

		public bool Finish()
		{
			using (FileStream stream = File.Create(LibraryPath))
			{
				serializer.WriteObject(stream, library);
			}
			return true;
		}

		public void Abort()
		{
			library = null;
		}
	}
}
