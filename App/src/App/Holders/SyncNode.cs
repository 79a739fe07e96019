using AMDeviceLib.Media;
using System;
using System.Collections.Generic;

namespace App.Holders
{
	/// <summary>
	/// A named set of tracks: the session, which holds every track, and each of its sections.
	/// </summary>
	public abstract class SyncNode
	{
		private string name;
		protected List<ITrack> tracks;

		protected SyncNode(string name)
		{
			this.name = name;
			tracks = new List<ITrack>();
		}

		public string Name
		{
			get
			{
				return name;
			}
		}

		public IList<ITrack> Items
		{
			get
			{
				return tracks.AsReadOnly();
			}
		}

		public ITrack Find(Predicate<ITrack> match)
		{
			return tracks.Find(match);
		}

		public List<ITrack> FindAll(Predicate<ITrack> match)
		{
			return tracks.FindAll(match);
		}

		/// <summary>
		/// Queues the file at path to be added to the device with info, in the session that owns
		/// this node. The next sync sends it.
		/// </summary>
		public ITrack Add(string path, TrackInfo info)
		{
			ITrack track = new ITrack(path, info);
			Self().Subscribe(track);
			return track;
		}

		internal virtual void Subscribe(ITrack track)
		{
			tracks.Add(track);
		}

		internal virtual bool Unsubscribe(ITrack track)
		{
			return tracks.Remove(track);
		}

		internal abstract MediaSyncSession Self();
	}
}
