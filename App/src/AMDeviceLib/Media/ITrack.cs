using App;
using App.Holders;
using System;

namespace AMDeviceLib.Media
{
	/// <summary>
	/// A track of the device's media library, or a file queued to be added to it. A track that is
	/// not attached to the index is a pending add; its DevicePath is then the file to copy.
	/// Every queued change ends in TrackAdded (an add that succeeded) or in TrackChanged, which
	/// says whether the change succeeded.
	/// </summary>
	public sealed class ITrack
	{
		private string devicePath;
		private ITrackInfo indexEntry;
		private TrackInfo info;
		private TrackInfo changedInfo;
		private TracksSectionType sectionType;
		private bool attached;
		private bool pendingUpdate;
		private bool pendingRemove;
		private bool removeAsked;
		private bool markFlag;

		/// <summary>
		/// A track that stands in the device's index as entry.
		/// </summary>
		public ITrack(string path, ITrackInfo entry) : this(path, entry.Info)
		{
			indexEntry = entry;
		}

		/// <summary>
		/// A new file at path, to be added to the device with info.
		/// </summary>
		public ITrack(string path, TrackInfo info)
		{
			devicePath = path;
			this.info = info;
			sectionType = info.Kind;
		}

		public event TypedHandler<ITrack, TracksSectionType, TracksSectionType> SectionChanged;

		public event Action<ITrack> TrackAdded;

		public event TypedHandler<ITrack, bool> TrackChanged;

		public long? DatabaseId
		{
			get
			{
				return (indexEntry == null) ? null : (long?)indexEntry.Id;
			}
		}

		public string DevicePath
		{
			get
			{
				return devicePath;
			}
			internal set
			{
				devicePath = value;
			}
		}

		public ITrackInfo IndexEntry
		{
			get
			{
				return indexEntry;
			}
			internal set
			{
				indexEntry = value;
			}
		}

		/// <summary>
		/// Setting another type moves the track to that type's section.
		/// </summary>
		public TracksSectionType SectionType
		{
			get
			{
				return sectionType;
			}
			set
			{
				TracksSectionType oldType = sectionType;
				if (value != oldType)
				{
					sectionType = value;
					TypedHandler<ITrack, TracksSectionType, TracksSectionType> handler = SectionChanged;
					if (handler != null)
					{
						handler(this, value, oldType);
					}
				}
			}
		}

		public bool MarkFlag
		{
			get
			{
				return markFlag;
			}
			set
			{
				markFlag = value;
			}
		}

		public bool PendingAdd
		{
			get
			{
				return !attached;
			}
		}

		public bool PendingUpdate
		{
			get
			{
				return pendingUpdate;
			}
		}

		public bool PendingRemove
		{
			get
			{
				return pendingRemove;
			}
		}

		/// <summary>
		/// Queues a new title and sort title for the device.
		/// </summary>
		public void SetTitle(string title, string sortTitle)
		{
			TrackInfo changed = new TrackInfo();
			changed.Title = title;
			changed.SortTitle = sortTitle;
			changedInfo = changed;
			pendingUpdate = true;
		}

		/// <summary>
		/// Queues the track's removal from the device.
		/// </summary>
		public void Remove()
		{
			pendingRemove = true;
			removeAsked = true;
		}

		internal void AttachToIndex()
		{
			attached = true;
		}

		internal void ClearPending()
		{
			pendingUpdate = false;
			pendingRemove = false;
			removeAsked = false;
			changedInfo = null;
		}

		/// <summary>
		/// A track is ready for a sync while it has a change pending.
		/// </summary>
		internal bool IsReady()
		{
			return PendingAdd || pendingUpdate || pendingRemove;
		}

		/// <summary>
		/// Hands an asked removal to one sync pass: true once for each Remove().
		/// </summary>
		internal bool CanRemove()
		{
			bool asked = removeAsked;
			removeAsked = false;
			return asked;
		}

		internal TrackInfo GetNewInfo()
		{
			return info;
		}

		/// <summary>
		/// Hands the queued title change to one sync pass: null once it has been taken.
		/// </summary>
		internal TrackInfo GetChangedInfo()
		{
			TrackInfo changed = changedInfo;
			changedInfo = null;
			return changed;
		}

		/// <summary>
		/// A failed add leaves the track pending, so the next sync tries it again.
		/// </summary>
		internal void CompleteAdd(bool success, TrackInfo info)
		{
			if (success)
			{
				attached = true;
				this.info = info;
				Action<ITrack> handler = TrackAdded;
				if (handler != null)
				{
					handler(this);
				}
			}
			else
			{
				RaiseTrackChanged(false);
			}
		}

		/// <summary>
		/// The update stays pending only for a change queued after the sync took this one.
		/// </summary>
		internal void CompleteUpdate(bool success)
		{
			pendingUpdate = changedInfo != null;
			RaiseTrackChanged(success);
		}

		/// <summary>
		/// A failed removal is dropped and the track stays.
		/// </summary>
		internal void CompleteRemove(bool success)
		{
			if (!success)
			{
				pendingRemove = false;
			}
			RaiseTrackChanged(success);
		}

		private void RaiseTrackChanged(bool success)
		{
			TypedHandler<ITrack, bool> handler = TrackChanged;
			if (handler != null)
			{
				handler(this, success);
			}
		}
	}
}
