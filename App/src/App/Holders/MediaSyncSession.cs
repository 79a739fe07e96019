/*
 * Keeps a device's media tracks grouped into per-type sections and pushes pending adds, removals
 * and title edits to the device's media library database in one batch. The constructor loads
 * tracks from an entry index. Subscribe and Unsubscribe keep each track in both the base track
 * list and the section for its type, and track events keep the section in step when the type
 * changes. RunSync gathers pending changes through CollectChanges into records plus command
 * dictionaries grouped by kind, sends them through prepare, send, commit and finish, then writes
 * the outcomes back to the index and the tracks. Subscribe, Unsubscribe and CollectChanges lock
 * the base tracks list, and syncRoot lets only one sync run at a time.
 */
using AMDeviceLib.Media;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace App.Holders
{
	public sealed class MediaSyncSession : SyncNode
	{
		/// <summary>
		/// Shared zero-length list that Tracks returns when no default section exists.
		/// </summary>
		private static IList<ITrack> emptyTracks = new ITrack[0];
		/// <summary>
		/// Held for the whole of RunSync, so a second run on another thread waits until the first
		/// one finishes.
		/// </summary>
		private object syncRoot;
		private IEntryIndex entryIndex;
		/// <summary>
		/// Highest sequence number given to a new record that has an attachment; CollectChanges
		/// gives each new add the value one above it.
		/// </summary>
		private long lastSequenceId;
		private bool shouldContinue;
		private KeyedList<TrackSection> sections;
		/// <summary>
		/// Section types whose section is created only when a track of that type subscribes; every
		/// other type gets an empty section in the constructor.
		/// </summary>
		private List<TracksSectionType> syncableSections;

		/// <summary>
		/// While this is true, RunSync keeps sleeping between collection passes, so a caller can
		/// hold off the commit while more changes are queued.
		/// </summary>
		public bool ShouldContinue
		{
			get
			{
				return shouldContinue;
			}
			set
			{
				shouldContinue = value;
			}
		}

		public KeyedList<TrackSection> Sections
		{
			get
			{
				return sections;
			}
		}

		public List<TracksSectionType> SyncableSections
		{
			get
			{
				return syncableSections;
			}
		}

		internal MediaSyncSession(string name, IEntryIndex index) : base(name)
		{
			syncRoot = new object();
			sections = new KeyedList<TrackSection>();
			syncableSections = new List<TracksSectionType>();
			syncableSections.Add(TracksSectionType.Book);
			syncableSections.Add(TracksSectionType.ItunesU);
			syncableSections.Add(TracksSectionType.Podcast);
			syncableSections.Add(TracksSectionType.TVShow);
			syncableSections.Add(TracksSectionType.VideoPodcast);
			syncableSections.Add(TracksSectionType.VoiceMemo);
			entryIndex = index;
			// Numbering starts above the index's key count and never below 101: with 40 keys it
			// starts at 101, and with 500 keys at 501.
			lastSequenceId = Math.Max(101L, index.KeyCount + 1L);
			TracksSectionType[] types = (TracksSectionType[])Enum.GetValues(typeof(TracksSectionType));
			for (int i = 0; i < types.Length; i++)
			{
				if (!syncableSections.Contains(types[i]))
				{
					GetOrCreateSection(types[i]);
				}
			}
			// Each index entry becomes a subscribed track. An entry whose path is null is skipped,
			// and an entry that throws while loading is dropped without stopping the rest.
			foreach (KeyValuePair<long, ITrackInfo> pair in index.GetEntries())
			{
				try
				{
					ITrackInfo info = pair.Value;
					string path = info.GetPath();
					if (path != null)
					{
						ITrack track = new ITrack(path, info);
						// Only a track whose database id is already present in the index is
						// attached to it and has ClearPending called; any other track subscribes
						// as it is.
						if (track.DatabaseId.HasValue && index.HasEntry(track.DatabaseId.Value))
						{
							track.AttachToIndex();
							track.ClearPending();
						}
						Subscribe(track);
					}
				}
				catch
				{
				}
			}
		}

		internal override void Subscribe(ITrack track)
		{
			// Locks the base tracks list so that subscribing and placing the track in a section
			// happen as one step with respect to Unsubscribe and CollectChanges.
			lock (tracks)
			{
				base.Subscribe(track);
				track.SectionChanged += OnTrackSectionChanged;
				track.TrackAdded += OnTrackAdded;
				track.TrackChanged += OnTrackChanged;
				// A track waiting for removal stays in the base list, where CollectChanges can
				// still find it, but is kept out of every section.
				if (!track.PendingRemove)
				{
					TrackSection section = GetOrCreateSection(track.SectionType);
					section.Subscribe(track);
				}
			}
		}

		/// <summary>
		/// Adds a section only when TryGetSection finds none for the type, and makes this session
		/// its owner.
		/// </summary>
		private TrackSection GetOrCreateSection(TracksSectionType type)
		{
			TrackSection item;
			if (!TryGetSection(type, out item))
			{
				item = new TrackSection(type);
				item.Owner = this;
				sections.Add(item);
			}
			return item;
		}

		/// <summary>
		/// Handles a track's SectionChanged event by moving the track out of its old type's
		/// section, if that section exists, and into the new type's section, creating that section
		/// when needed. It runs without taking the tracks lock.
		/// </summary>
		private void OnTrackSectionChanged(ITrack track, TracksSectionType newType, TracksSectionType oldType)
		{
			TrackSection section;
			if (TryGetSection(oldType, out section))
			{
				section.Unsubscribe(track);
			}
			if (!TryGetSection(newType, out section))
			{
				section = new TrackSection(newType);
				section.Owner = this;
				sections.Add(section);
			}
			section.Subscribe(track);
		}

		internal override bool Unsubscribe(ITrack track)
		{
			lock (tracks)
			{
				// Handlers and section membership are undone only if the base list actually
				// removed the track, so a repeated call leaves them untouched.
				bool removed = base.Unsubscribe(track);
				if (removed)
				{
					track.SectionChanged -= OnTrackSectionChanged;
					track.TrackAdded -= OnTrackAdded;
					track.TrackChanged -= OnTrackChanged;
					TrackSection section;
					if (TryGetSection(track.SectionType, out section))
					{
						section.Unsubscribe(track);
					}
				}
				return removed;
			}
		}

		public bool TryGetSection(TracksSectionType type, out TrackSection section)
		{
			string key = TrackSection.GetKey(type);
			return Sections.TryGetValue(key, out section);
		}

		/// <summary>
		/// Tracks, FindTrack and FindTracks all read the section that the KeyedList reports as its
		/// default, not the base list; with no default section they give an empty list or null.
		/// </summary>
		public IList<ITrack> Tracks
		{
			get
			{
				SyncNode node = sections.GetDefault();
				if (node == null)
				{
					return emptyTracks;
				}
				return node.Items;
			}
		}

		public ITrack FindTrack(Predicate<ITrack> match)
		{
			SyncNode node = sections.GetDefault();
			if (node == null)
			{
				return null;
			}
			return node.Find(match);
		}

		public List<ITrack> FindTracks(Predicate<ITrack> match)
		{
			SyncNode node = sections.GetDefault();
			if (node == null)
			{
				return new List<ITrack>();
			}
			return node.FindAll(match);
		}

		internal override MediaSyncSession Self()
		{
			return this;
		}

		/// <summary>
		/// Runs RunSync on a background thread, which does not keep the process alive, and returns
		/// at once. The bool result is discarded, so callers learn of completion only through
		/// progress.
		/// </summary>
		public void StartBackgroundSync(DeviceConnection connection, SyncProgress progress, int timeout = 0)
		{
			Thread thread = new Thread(() => RunSync(connection, progress, timeout));
			thread.IsBackground = true;
			thread.Name = StringTable.Get(25158);
			thread.Start();
		}

		/// <summary>
		/// Returns true when there was nothing to send or the batch was accepted. Returns false
		/// when cancelled before sending or when a database step failed. progress.Complete is
		/// called on every path, including a run cancelled before it starts.
		/// </summary>
		public bool RunSync(DeviceConnection connection, SyncProgress progress, int timeout = 0)
		{
			bool result = false;
			if (!progress.IsCancelled)
			{
				lock (syncRoot)
				{
					List<TrackRecord> records = new List<TrackRecord>();
					Dictionary<SectionKind, List<Dictionary<string, object>>> commands = new Dictionary<SectionKind, List<Dictionary<string, object>>>();
					// records and commands persist across passes; a later pass replaces a track's
					// earlier record instead of adding a second one.
					bool changed = CollectChanges(records, commands, progress);
					bool pending = changed;
					// Once the first pass finds changes, the loop keeps sleeping and collecting
					// again until a pass finds nothing new, waiting longer while ShouldContinue is
					// true. A first pass with no changes skips the loop.
					while (pending)
					{
						Thread.Sleep(timeout);
						while (ShouldContinue)
						{
							Thread.Sleep(timeout);
						}
						pending = CollectChanges(records, commands, progress);
					}
					// Only the first pass decides whether anything is sent, because pending is
					// always false once the loop ends.
					if (!changed)
					{
						result = true;
					}
					else if (!progress.IsCancelled)
					{
						MediaLibraryDatabase database = connection.Device.Library;
						List<TrackRecord> committed;
						// The steps short-circuit in order, so Send runs only after Prepare
						// succeeds. The single | makes Finish run even when Commit returns false,
						// and the batch counts as accepted if either of them reports success.
						if (database.Prepare(commands) && database.Send(commands) && (database.Commit(records, out committed) | database.Finish()))
						{
							// Opened before the index is changed; IndexWriter.Save later writes
							// the updated index into this file.
							DeviceFile file = connection.OpenFile(StringTable.Get(25207), FileAccess.Write, FileShare.ReadWrite, FileMode.Create);
							lock (tracks)
							{
								// Writes each record's outcome back: removals leave the index and
								// the session, adds enter the index only if Commit listed their
								// record, and updates rewrite their existing entry.
								for (int i = 0; i < records.Count; i++)
								{
									TrackRecord record = records[i];
									if (record.Track.PendingRemove)
									{
										IndexWriter.RemoveEntry(entryIndex, record.Id);
										record.Track.CompleteRemove(true);
										Unsubscribe(record.Track);
									}
									else if (record.Track.PendingAdd)
									{
										if (committed.Contains(record))
										{
											record.Track.IndexEntry = IndexWriter.AddEntry(entryIndex, record);
											record.Track.DevicePath = record.Path;
											record.Track.CompleteAdd(true, record.Info);
										}
										else
										{
											record.Track.CompleteAdd(false, record.Info);
										}
									}
									else if (record.Track.PendingUpdate)
									{
										record.Track.IndexEntry = IndexWriter.UpdateEntry(entryIndex, record);
										record.Track.CompleteUpdate(true);
									}
								}
								bool extended;
								// The text write happens only when a file was opened and the save
								// succeeded; when Save reports extended, an extra string-table
								// part goes between the prefix and the ending.
								if (file != null && IndexWriter.Save(file, entryIndex, out extended))
								{
									string prefix = StringTable.Get(25276);
									string suffix = (!extended) ? "" : StringTable.Get(25333);
									string content = string.Concat(prefix, suffix, StringTable.Get(25336));
									connection.WriteFile(StringTable.Get(25207), content);
								}
							}
							result = true;
							committed.Clear();
							committed = null;
							GC.Collect(5);
						}
						else
						{
							// When any step fails, the database is aborted and every record's
							// pending operation is completed with false, leaving the index
							// untouched.
							database.Abort();
							for (int j = 0; j < records.Count; j++)
							{
								TrackRecord record = records[j];
								if (record.Track.PendingRemove)
								{
									record.Track.CompleteRemove(false);
								}
								else if (record.Track.PendingAdd)
								{
									record.Track.CompleteAdd(false, record.Info);
								}
								else if (record.Track.PendingUpdate)
								{
									record.Track.CompleteUpdate(false);
								}
							}
							result = false;
						}
					}
					records.Clear();
					records = null;
					GC.Collect(5);
				}
			}
			progress.Complete();
			return result;
		}

		/// <summary>
		/// Makes one pass over the base track list under its lock and turns each ready track's
		/// pending remove, add or update into a TrackRecord plus a command filed under the record's
		/// SectionKind. Stops early when progress is cancelled and returns true if this pass queued
		/// any command.
		/// </summary>
		private bool CollectChanges(List<TrackRecord> records, Dictionary<SectionKind, List<Dictionary<string, object>>> commands, SyncProgress progress)
		{
			bool changed = false;
			lock (tracks)
			{
				for (int i = 0; i < tracks.Count && !progress.IsCancelled; i++)
				{
					ITrack track = tracks[i];
					TrackRecord record = null;
					// Null tracks and tracks that are not IsReady are skipped in this pass and
					// picked up by a later one.
					if (track == null || !track.IsReady())
					{
						continue;
					}
					// Record left by an earlier pass for the same track, matched by reference; a
					// new record below replaces it.
					TrackRecord existing = records.Find(r => r.Track == track);
					if (track.PendingRemove)
					{
						// A removal outranks any queued add or update on the same track, so those
						// are completed as failed first.
						if (track.CanRemove())
						{
							if (existing != null)
							{
								if (track.PendingAdd)
								{
									track.CompleteAdd(false, existing.Info);
								}
								else if (track.PendingUpdate)
								{
									track.CompleteUpdate(false);
								}
							}
							// A track with a database id needs a remove command. A track without
							// one was never stored on the device, so it is dropped locally.
							long? id = track.DatabaseId;
							if (id.HasValue)
							{
								record = new TrackRecord();
								record.Track = track;
								record.Id = id.Value;
								record.Kind = GetSectionKind(track.SectionType);
								record.SourcePath = track.DevicePath;
								record.Path = null;
								record.Command = BuildRemoveCommand(record.Id);
							}
							else
							{
								// A queued add goes with the track, so it never reaches the device.
								if (existing != null)
								{
									records.Remove(existing);
									List<Dictionary<string, object>> queued;
									if (commands.TryGetValue(existing.Kind, out queued))
									{
										queued.Remove(existing.Command);
									}
								}
								track.CompleteRemove(true);
								Unsubscribe(track);
								// The track left the list being walked, so the next one now stands at i.
								i--;
							}
						}
					}
					else if (track.PendingAdd && existing == null)
					{
						TrackInfo info = track.GetNewInfo();
						if (info != null)
						{
							CreateNewRecord(info, records, out record);
							record.Track = track;
							// Each add gets the next sequence number, but lastSequenceId moves
							// only when the info has an attachment. With lastSequenceId at 101, an
							// add without an attachment and a following add with one both get 102.
							record.SequenceId = lastSequenceId + 1L;
							record.Command = BuildAddCommand(record.Id, record.Info, record.SequenceId, track.MarkFlag);
							record.SourcePath = track.DevicePath;
							if (info.Attachments.Count > 0)
							{
								record.Attachment = info.Attachments[0];
								lastSequenceId = record.SequenceId;
							}
						}
					}
					else if (track.PendingUpdate)
					{
						// Folds an update into a track whose add is still queued: a copy of the
						// queued record takes the new title and sort title and gets a fresh add
						// command, and the update is completed at once. If either info is null,
						// the copy has no command and the queued add stays as it was.
						if (existing != null && track.PendingAdd)
						{
							record = new TrackRecord();
							record.Attachment = existing.Attachment;
							record.SequenceId = existing.SequenceId;
							record.Kind = existing.Kind;
							record.SourcePath = existing.SourcePath;
							record.Id = existing.Id;
							record.Info = existing.Info;
							record.Command = null;
							record.Path = existing.Path;
							record.Track = existing.Track;
							TrackInfo changedInfo = track.GetChangedInfo();
							track.CompleteUpdate(true);
							if (changedInfo != null && record.Info != null)
							{
								record.Info.Title = changedInfo.Title;
								record.Info.SortTitle = changedInfo.SortTitle;
								record.Command = BuildAddCommand(record.Id, record.Info, record.SequenceId, track.MarkFlag);
							}
						}
						else
						{
							// A plain update needs a database id; without one it is completed as
							// failed and no record is made.
							TrackInfo changedInfo = track.GetChangedInfo();
							if (changedInfo != null)
							{
								long? id = track.DatabaseId;
								if (id.HasValue)
								{
									record = new TrackRecord();
									record.Track = track;
									record.Id = id.Value;
									record.Kind = GetSectionKind(track.SectionType);
									record.Info = changedInfo;
									record.SourcePath = track.DevicePath;
									record.Path = track.DevicePath;
									record.Command = BuildUpdateCommand(record.Id, record.Info);
								}
								else
								{
									track.CompleteUpdate(false);
								}
							}
						}
					}
					// Only records that carry a command are queued. The track's earlier record and
					// its command are removed first, so each track has at most one entry in the
					// batch.
					if (record != null && record.Command != null)
					{
						if (existing != null)
						{
							records.Remove(existing);
							List<Dictionary<string, object>> previous;
							if (commands.TryGetValue(existing.Kind, out previous) && previous != null)
							{
								previous.Remove(existing.Command);
							}
						}
						changed = true;
						List<Dictionary<string, object>> value;
						if (!commands.TryGetValue(record.Kind, out value))
						{
							value = new List<Dictionary<string, object>>();
							commands.Add(record.Kind, value);
						}
						value.Add(record.Command);
						records.Add(record);
					}
				}
			}
			return changed;
		}

		/// <summary>
		/// Builds a record for a new track with a random 64-bit id and, for the Media and Ringtone
		/// kinds, a random device path. It draws again while either value clashes with any session
		/// track or pending record.
		/// </summary>
		private void CreateNewRecord(TrackInfo info, List<TrackRecord> records, out TrackRecord newRecord)
		{
			Random random = new Random();
			byte[] buffer = new byte[8];
			int folder;
			char[] letters = new char[4];
			string extension = info.Extension;
			SectionKind kind = GetSectionKind(info.Kind);
			long id = -1L;
			string path;
			// The loop below replaces this path for Media and Ringtone; every other kind keeps the
			// empty path.
			switch (kind.Kind)
			{
			case SectionKind.Code.Media:
				path = string.Concat(StringTable.Get(25341), extension);
				break;
			case SectionKind.Code.Ringtone:
				path = string.Concat(StringTable.Get(25400), extension);
				break;
			default:
				path = "";
				break;
			}
			bool taken = true;
			// Makes up to 10000 draws; if every draw clashes, the last id and path are kept.
			for (int attempt = 0; attempt < 10000 && taken; attempt++)
			{
				random.NextBytes(buffer);
				id = BitConverter.ToInt64(buffer, 0);
				switch (kind.Kind)
				{
				case SectionKind.Code.Media:
					folder = random.Next(50);
					for (int k = 0; k < letters.Length; k++)
					{
						letters[k] = (char)random.Next(65, 91);
					}
					// Media paths combine a folder number from 0 to 49 with four capital letters A
					// to Z, drawn by Next(65, 91), and the extension.
					path = StringTable.Get(25459) + folder.ToString(StringTable.Get(25504)) + StringTable.Get(6809) + new string(letters) + extension;
					break;
				case SectionKind.Code.Ringtone:
					for (int l = 0; l < letters.Length; l++)
					{
						letters[l] = (char)random.Next(65, 91);
					}
					path = string.Concat(StringTable.Get(25509), new string(letters), extension);
					break;
				}
				taken = false;
				for (int m = 0; m < tracks.Count; m++)
				{
					ITrack track = tracks[m];
					// Ids are compared exactly, and paths case-insensitively after leading slashes
					// are trimmed from the stored path, so "/X/ab" and "x/AB" clash.
					if (track.DatabaseId == id || (track.DevicePath != null && string.Equals(track.DevicePath.TrimStart('/'), path, StringComparison.OrdinalIgnoreCase)))
					{
						taken = true;
						break;
					}
				}
				if (!taken && records != null)
				{
					for (int n = 0; n < records.Count; n++)
					{
						if (records[n].Id == id || (records[n].Path != null && string.Equals(records[n].Path.TrimStart('/'), path, StringComparison.OrdinalIgnoreCase)))
						{
							taken = true;
							break;
						}
					}
				}
			}
			newRecord = new TrackRecord
			{
				Id = id,
				Path = path,
				Kind = kind,
				Info = info
			};
		}

		/// <summary>
		/// Only Book, Ringtone and VoiceMemo get their own kinds; every other type, including
		/// podcasts and video, is grouped as Media.
		/// </summary>
		private SectionKind GetSectionKind(TracksSectionType type)
		{
			switch (type)
			{
			case TracksSectionType.Book:
				return SectionKind.Book;
			case TracksSectionType.Ringtone:
				return SectionKind.Ringtone;
			case TracksSectionType.VoiceMemo:
				return SectionKind.VoiceMemo;
			default:
				return SectionKind.Media;
			}
		}

		/// <summary>
		/// Builds the full add command. Its metadata map holds only non-empty strings and positive
		/// numbers, plus type flags chosen by the track's kind. It also carries a location map, an
		/// audio map and zeroed play counters, all wrapped with the operation name and the id.
		/// </summary>
		private Dictionary<string, object> BuildAddCommand(long id, TrackInfo info, long sequenceId, bool flagged)
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			dictionary.Add(StringTable.Get(14599), info.Title);
			if (!string.IsNullOrEmpty(info.SortTitle))
			{
				dictionary.Add(StringTable.Get(25630), info.SortTitle);
			}
			if (!string.IsNullOrEmpty(info.Artist))
			{
				dictionary.Add(StringTable.Get(10960), info.Artist);
			}
			if (!string.IsNullOrEmpty(info.Album))
			{
				dictionary.Add(StringTable.Get(10971), info.Album);
			}
			if (!string.IsNullOrEmpty(info.AlbumArtist))
			{
				dictionary.Add(StringTable.Get(25649), info.AlbumArtist);
			}
			if (!string.IsNullOrEmpty(info.Genre))
			{
				dictionary.Add(StringTable.Get(25662), info.Genre);
			}
			if (!string.IsNullOrEmpty(info.Composer))
			{
				dictionary.Add(StringTable.Get(14490), info.Composer);
			}
			if (!string.IsNullOrEmpty(info.Comment))
			{
				dictionary.Add(StringTable.Get(14515), info.Comment);
			}
			if (!string.IsNullOrEmpty(info.SortArtist))
			{
				dictionary.Add(StringTable.Get(10536), info.SortArtist);
			}
			if (!string.IsNullOrEmpty(info.SortAlbum))
			{
				dictionary.Add(StringTable.Get(10553), info.SortAlbum);
			}
			if (!string.IsNullOrEmpty(info.Grouping))
			{
				dictionary.Add(StringTable.Get(12740), info.Grouping);
			}
			if (!string.IsNullOrEmpty(info.Description))
			{
				dictionary.Add(StringTable.Get(15278), info.Description);
			}
			// The sequence number is included only for tracks with an attachment, which is also
			// the only case in which CollectChanges advances lastSequenceId.
			if (info.Attachments.Count > 0)
			{
				dictionary.Add(StringTable.Get(11025), sequenceId);
			}
			ulong duration = 0uL;
			if (info.TrackNumber > 0)
			{
				dictionary.Add(StringTable.Get(14917), info.TrackNumber);
			}
			// Duration in whole milliseconds is kept aside until after the kind switch so that
			// ringtones can be capped; a zero or negative duration is left out.
			if (info.Duration > TimeSpan.Zero)
			{
				duration = (ulong)info.Duration.TotalMilliseconds;
			}
			if (info.TrackCount > 0)
			{
				dictionary.Add(StringTable.Get(11778), info.TrackCount);
			}
			if (info.DiscNumber > 0)
			{
				dictionary.Add(StringTable.Get(14652), info.DiscNumber);
			}
			if (info.DiscCount > 0)
			{
				dictionary.Add(StringTable.Get(11755), info.DiscCount);
			}
			if (info.Year > 0)
			{
				dictionary.Add(StringTable.Get(14631), info.Year);
			}
			// Stored as whole seconds past the fixed epoch built on this line: one minute after it
			// gives 60, and earlier values give negative numbers.
			dictionary.Add(StringTable.Get(13451), (long)(info.DateAdded - new DateTime(2001, 1, 1)).TotalSeconds);
			switch (info.Kind)
			{
			case TracksSectionType.Audio:
				dictionary.Add(StringTable.Get(25685), true);
				dictionary.Add(StringTable.Get(15029), false);
				break;
			case TracksSectionType.Video:
				dictionary.Add(StringTable.Get(25700), true);
				dictionary.Add(StringTable.Get(15029), true);
				break;
			case TracksSectionType.AudioAndVideo:
				dictionary.Add(StringTable.Get(25717), true);
				dictionary.Add(StringTable.Get(15029), true);
				break;
			case TracksSectionType.Podcast:
				dictionary.Add(StringTable.Get(15629), true);
				dictionary.Add(StringTable.Get(15029), true);
				break;
			case TracksSectionType.VideoPodcast:
				dictionary.Add(StringTable.Get(15629), true);
				dictionary.Add(StringTable.Get(25700), true);
				dictionary.Add(StringTable.Get(15029), true);
				break;
			case TracksSectionType.TVShow:
				dictionary.Add(StringTable.Get(25746), true);
				dictionary.Add(StringTable.Get(15029), true);
				break;
			case TracksSectionType.Book:
				dictionary.Add(StringTable.Get(25767), true);
				dictionary.Add(StringTable.Get(15029), false);
				break;
			case TracksSectionType.Audiobook:
				dictionary.Add(StringTable.Get(25782), true);
				dictionary.Add(StringTable.Get(15029), true);
				break;
			case TracksSectionType.Ringtone:
				dictionary.Add(StringTable.Get(25809), true);
				dictionary.Add(StringTable.Get(15029), true);
				// Ringtones of 30000 ms or more are capped at 29978, so a 45-second ringtone is
				// sent as 29978.
				if (duration >= 30000uL)
				{
					duration = 29978uL;
				}
				break;
			case TracksSectionType.ItunesU:
				dictionary.Add(StringTable.Get(15450), true);
				if (info.IsVideo == true)
				{
					dictionary.Add(StringTable.Get(25700), true);
				}
				dictionary.Add(StringTable.Get(15029), true);
				break;
			case TracksSectionType.VoiceMemo:
				dictionary.Add(StringTable.Get(25685), true);
				dictionary.Add(StringTable.Get(15029), false);
				break;
			default:
				if (info.IsVideo == true)
				{
					dictionary.Add(StringTable.Get(25700), true);
					dictionary.Add(StringTable.Get(15029), true);
					break;
				}
				dictionary.Add(StringTable.Get(25685), true);
				dictionary.Add(StringTable.Get(15029), false);
				break;
			}
			if (duration > 0)
			{
				dictionary.Add(StringTable.Get(15157), duration);
			}
			if (flagged)
			{
				dictionary.Add(StringTable.Get(15421), true);
			}
			Dictionary<string, object> location = new Dictionary<string, object>();
			location.Add(StringTable.Get(10457), info.Format);
			Dictionary<string, object> audio = new Dictionary<string, object>();
			// The audio code follows the format text and channel count. One value is used when the
			// format lacks the first searched substring or contains the second. Otherwise one
			// value is used for mono and another for two or more channels.
			if (info.Format != null && (info.Format.IndexOf(StringTable.Get(25832), StringComparison.OrdinalIgnoreCase) < 0 || info.Format.IndexOf(StringTable.Get(7255), StringComparison.OrdinalIgnoreCase) >= 0))
			{
				audio.Add(StringTable.Get(16263), 502);
			}
			else
			{
				audio.Add(StringTable.Get(16263), (info.Channels < 2) ? 302 : 301);
			}
			audio.Add(StringTable.Get(17192), info.SampleRate);
			audio.Add(StringTable.Get(16311), info.BitRate);
			audio.Add(StringTable.Get(16288), info.Bits);
			Dictionary<string, object> command = new Dictionary<string, object>();
			command.Add(StringTable.Get(25560), StringTable.Get(25839));
			command.Add(StringTable.Get(25608), id);
			command.Add(StringTable.Get(25864), dictionary);
			command.Add(StringTable.Get(14702), location);
			command.Add(StringTable.Get(25873), audio);
			Dictionary<string, object> counters = new Dictionary<string, object>();
			counters.Add(StringTable.Get(11966), false);
			counters.Add(StringTable.Get(12051), 0);
			counters.Add(StringTable.Get(12020), 0);
			counters.Add(StringTable.Get(12142), 0);
			counters.Add(StringTable.Get(12111), 0);
			command.Add(StringTable.Get(25900), counters);
			if (info.Kind == TracksSectionType.Ringtone)
			{
				Dictionary<string, string> ringtone = new Dictionary<string, string>();
				// The ringtone entry holds the id's bytes as BitConverter hex text, in machine
				// byte order, with one string-table substring removed.
				ringtone.Add(StringTable.Get(25948), BitConverter.ToString(BitConverter.GetBytes(id)).Replace(StringTable.Get(6106), ""));
				command.Add(StringTable.Get(25921), ringtone);
			}
			return command;
		}

		/// <summary>
		/// A removal carries only the operation name and the id.
		/// </summary>
		private Dictionary<string, object> BuildRemoveCommand(long id)
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			dictionary.Add(StringTable.Get(25560), StringTable.Get(25957));
			dictionary.Add(StringTable.Get(25608), id);
			return dictionary;
		}

		/// <summary>
		/// Updates carry only the title and, when non-empty, the sort title, which are the same
		/// fields CollectChanges copies when it folds an update into a pending add.
		/// </summary>
		private Dictionary<string, object> BuildUpdateCommand(long id, TrackInfo info)
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			dictionary.Add(StringTable.Get(14599), info.Title);
			if (!string.IsNullOrEmpty(info.SortTitle))
			{
				dictionary.Add(StringTable.Get(25630), info.SortTitle);
			}
			Dictionary<string, object> command = new Dictionary<string, object>();
			command.Add(StringTable.Get(25560), StringTable.Get(25982));
			command.Add(StringTable.Get(25608), id);
			command.Add(StringTable.Get(25864), dictionary);
			return command;
		}

		/// <summary>
		/// Relays a subscribed track's events as the session's own events, with the session as
		/// sender.
		/// </summary>
		private void OnTrackChanged(ITrack track, bool success)
		{
			RaiseTrackChanged(track, success);
		}

		private void OnTrackAdded(ITrack track)
		{
			RaiseTrackAdded(track);
		}

		public event TypedHandler<MediaSyncSession, ITrack> TrackAdded;

		private void RaiseTrackAdded(ITrack track)
		{
			// Copying the delegate first means that a handler removed on another thread between
			// the check and the call cannot cause a null invocation.
			TypedHandler<MediaSyncSession, ITrack> handler = TrackAdded;
			if (handler != null)
			{
				handler(this, track);
			}
		}

		public event TypedHandler<MediaSyncSession, ITrack, bool> TrackChanged;

		private void RaiseTrackChanged(ITrack track, bool success)
		{
			TypedHandler<MediaSyncSession, ITrack, bool> handler = TrackChanged;
			if (handler != null)
			{
				handler(this, track, success);
			}
		}
	}
}
