/*
 * Runs media sync sessions end to end on a fresh folder handed to DeviceConnection. Each test
 * opens sessions with MediaSync.Open, queues adds, title edits, removals or type changes, and runs
 * a sync. It then checks the tracks' pending flags, the order of TrackAdded and TrackChanged
 * reports, the files in the folder and what a later Open reads back from the library. Every report
 * goes into one list, so a test can compare whole sequences.
 */
using AMDeviceLib.Media;
using App;
using App.Holders;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The media sync jobs, from the public open on a folder that stands for the device.
	/// </summary>
	public sealed class MediaSyncTests : IDisposable
	{
		/// <summary>
		/// A GUID keeps each test's folders apart. Root holds the source files and, below it, the
		/// device folder, so one recursive delete in Dispose clears both.
		/// </summary>
		private readonly string root = Path.Combine(Path.GetTempPath(), "media-" + Guid.NewGuid().ToString("N"));
		private readonly string device;
		private readonly DeviceConnection connection;
		private readonly List<string> events = new List<string>();

		public MediaSyncTests()
		{
			// Source files are written to root, outside the device folder, so they never count
			// among the device's files.
			device = Path.Combine(root, "device");
			Directory.CreateDirectory(device);
			connection = new DeviceConnection(device);
		}

		public void Dispose()
		{
			Directory.Delete(root, true);
		}

		/// <summary>
		/// Writes the name as the file's content, so a copy placed on the device can be matched to
		/// its source by reading it back. This method hides System.IO.File, which is why that class
		/// is named in full elsewhere.
		/// </summary>
		private string File(string name)
		{
			string path = Path.Combine(root, name);
			System.IO.File.WriteAllText(path, name);
			return path;
		}

		private static TrackInfo Info(string title, TracksSectionType kind)
		{
			TrackInfo info = new TrackInfo();
			info.Title = title;
			info.Kind = kind;
			info.Extension = ".mp3";
			return info;
		}

		/// <summary>
		/// Adds are logged by title. Changes are logged by the track's hash code, prefixed "failed"
		/// when success is false, so a test can tell which object each report came from.
		/// </summary>
		private MediaSyncSession Open()
		{
			MediaSyncSession session = MediaSync.Open(connection);
			session.TrackAdded += (sender, track) => events.Add("added " + track.IndexEntry.Info.Title);
			session.TrackChanged += (sender, track, success) => events.Add((success ? "changed " : "failed ") + track.GetHashCode());
			return session;
		}

		private bool Sync(MediaSyncSession session)
		{
			return session.RunSync(connection, new SyncProgress());
		}

		private string OnDevice(ITrack track)
		{
			return Path.Combine(device, track.DevicePath);
		}

		[Fact]
		public void OpenShowsTheDeviceLibraryInSections()
		{
			MediaSyncSession first = Open();
			first.Add(File("a"), Info("a", TracksSectionType.Unknown));
			first.Add(File("b"), Info("b", TracksSectionType.Audio));
			first.Add(File("c"), Info("c", TracksSectionType.Podcast));
			Assert.True(Sync(first));

			MediaSyncSession session = Open();
			// After a reopen, Tracks holds only the Unknown-type track; the Audio and Podcast
			// tracks are found in their own sections instead.
			Assert.Equal("a", Assert.Single(session.Tracks).IndexEntry.Info.Title);
			Assert.Same(session.Tracks[0], session.FindTrack(t => t.IndexEntry.Info.Title == "a"));
			Assert.Null(session.FindTrack(t => t.IndexEntry.Info.Title == "b"));
			Assert.Single(session.FindTracks(t => !t.PendingAdd));
			TrackSection audio;
			Assert.True(session.TryGetSection(TracksSectionType.Audio, out audio));
			ITrack b = Assert.Single(audio.Items);
			Assert.Equal("b", b.IndexEntry.Info.Title);
			Assert.True(System.IO.File.Exists(OnDevice(b)));
			// A track read back from the library carries no pending flag.
			Assert.False(b.PendingAdd || b.PendingUpdate || b.PendingRemove);
			TrackSection podcast;
			Assert.True(session.TryGetSection(TracksSectionType.Podcast, out podcast));
			Assert.Single(podcast.Items);
			// No TVShow track was added, so there is no such section.
			Assert.False(session.TryGetSection(TracksSectionType.TVShow, out podcast));
		}

		[Fact]
		public void SyncSendsAddsTitleEditsAndRemovals()
		{
			MediaSyncSession session = Open();
			ITrack one = session.Add(File("one"), Info("one", TracksSectionType.Audio));
			ITrack two = session.Add(File("two"), Info("two", TracksSectionType.Audio));
			Assert.True(one.PendingAdd);
			Assert.True(Sync(session));
			Assert.Equal(new[] { "added one", "added two" }, events);
			// The device path is the track's own, not its source path.
			Assert.NotEqual(Path.Combine(root, "one"), one.DevicePath);
			Assert.Equal("one", System.IO.File.ReadAllText(OnDevice(one)));
			Assert.Equal(one.DatabaseId, one.IndexEntry.Id);
			Assert.False(one.PendingAdd);

			one.SetTitle("uno", "uno sort");
			Assert.True(Sync(session));
			// A title edit on a synced track is reported through TrackChanged with success.
			Assert.Equal("changed " + one.GetHashCode(), events[2]);
			Assert.False(one.PendingUpdate);

			string removed = OnDevice(two);
			two.Remove();
			Assert.True(Sync(session));
			Assert.Equal("changed " + two.GetHashCode(), events[3]);
			Assert.False(System.IO.File.Exists(removed));
			Assert.Single(session.Items);

			// A fresh Open reads the library that the syncs wrote, so the edit and the surviving
			// device path must have reached it.
			ITrack reopened = Assert.Single(Open().Items);
			Assert.Equal(one.DevicePath, reopened.DevicePath);
			Assert.Equal("uno", reopened.IndexEntry.Info.Title);
			Assert.Equal("uno sort", reopened.IndexEntry.Info.SortTitle);
		}

		[Fact]
		public void EditAndRemovalOfAQueuedFileNeverReachTheDevice()
		{
			MediaSyncSession session = Open();
			ITrack edited = session.Add(File("edited"), Info("old", TracksSectionType.Audio));
			ITrack dropped = session.Add(File("dropped"), Info("dropped", TracksSectionType.Audio));
			edited.SetTitle("new", null);
			dropped.Remove();
			Assert.True(Sync(session));
			// The removal of a queued file and the edit of another are both reported as changes
			// before any add, and the add carries the edited title.
			Assert.Equal(new[] { "changed " + dropped.GetHashCode(), "changed " + edited.GetHashCode(), "added new" }, events);
			Assert.Equal("new", Assert.Single(Open().Items).IndexEntry.Info.Title);
			Assert.Equal(3, Directory.GetFiles(device).Length);
		}

		[Fact]
		public void FileRemovedWhileItsAddIsQueuedInASyncNeverReachesTheDevice()
		{
			MediaSyncSession session = Open();
			ITrack queued = session.Add(File("queued"), Info("queued", TracksSectionType.Audio));
			ITrack dropped = session.Add(File("dropped"), Info("dropped", TracksSectionType.Audio));
			dropped.Remove();
			// Asked once the first pass has queued the add, so the next pass of this sync takes it.
			dropped.TrackChanged += (track, success) => queued.Remove();
			Assert.True(Sync(session));
			// The add of the queued track is reported failed, then its removal as a change, and
			// nothing is added.
			Assert.Equal(new[] { "changed " + dropped.GetHashCode(), "failed " + queued.GetHashCode(), "changed " + queued.GetHashCode() }, events);
			Assert.Empty(session.Items);
			Assert.Empty(Open().Items);
		}

		[Fact]
		public void FileThatCannotBePlacedIsAFailedAddWhileTheOthersSucceed()
		{
			MediaSyncSession session = Open();
			// The source path names no file, so there is nothing to copy.
			ITrack missing = session.Add(Path.Combine(root, "missing"), Info("missing", TracksSectionType.Audio));
			ITrack book = session.Add(File("book"), Info("book", TracksSectionType.Book));
			ITrack ringtone = session.Add(File("ringtone"), Info("ringtone", TracksSectionType.Ringtone));
			Assert.True(Sync(session));
			// Only the ringtone is added; the missing file and the book are each reported failed,
			// in queue order.
			Assert.Equal(new[] { "failed " + missing.GetHashCode(), "failed " + book.GetHashCode(), "added ringtone" }, events);
			// A failed add keeps its pending flag and gets no index entry.
			Assert.True(missing.PendingAdd);
			Assert.Null(missing.IndexEntry);
			Assert.True(System.IO.File.Exists(OnDevice(ringtone)));
			Assert.Equal("ringtone", Assert.Single(Open().Items).IndexEntry.Info.Title);
		}

		[Fact]
		public void FailedPrepareAbortsAndReportsEveryQueuedTrackFailed()
		{
			MediaSyncSession first = Open();
			first.Add(File("kept"), Info("kept", TracksSectionType.Audio));
			first.Add(File("edited"), Info("edited", TracksSectionType.Audio));
			Assert.True(Sync(first));
			// Clears the first sync's reports so that only the failing sync's reports are counted.
			events.Clear();

			MediaSyncSession session = Open();
			ITrack kept = session.Find(t => t.IndexEntry.Info.Title == "kept");
			ITrack edited = session.Find(t => t.IndexEntry.Info.Title == "edited");
			ITrack added = session.Add(File("added"), Info("added", TracksSectionType.Audio));
			kept.Remove();
			edited.SetTitle("new", null);
			// With the folder gone, IsConnected is false, so the library's Prepare fails.
			Directory.Delete(device, true);

			// Each of the three queued changes is reported failed and rolled back: the removal is
			// dropped, the add stays pending and the title is unchanged.
			Assert.False(Sync(session));
			Assert.Equal(3, events.Count);
			Assert.All(events, e => Assert.StartsWith("failed ", e));
			Assert.False(kept.PendingRemove);
			Assert.True(added.PendingAdd);
			Assert.Equal("edited", edited.IndexEntry.Info.Title);
		}

		[Fact]
		public void CancelledProgressStillCompletesAndBackgroundSyncCompletesItsProgress()
		{
			MediaSyncSession session = Open();
			ITrack track = session.Add(File("one"), Info("one", TracksSectionType.Audio));
			SyncProgress cancelled = new SyncProgress();
			cancelled.Cancel();
			// A progress cancelled before the run makes RunSync return false yet still completes,
			// and nothing is sent: the add stays pending and no report is made.
			Assert.False(session.RunSync(connection, cancelled));
			Assert.True(cancelled.Wait(0));
			Assert.True(track.PendingAdd);
			Assert.Empty(events);

			SyncProgress progress = new SyncProgress();
			session.StartBackgroundSync(connection, progress);
			Assert.True(progress.Wait(30000));
			Assert.Equal(new[] { "added one" }, events);
		}

		[Fact]
		public void TrackMovesToTheSectionOfItsNewType()
		{
			MediaSyncSession session = Open();
			ITrack track = session.Add(File("one"), Info("one", TracksSectionType.Audio));
			TrackSection audio;
			TrackSection podcast;
			Assert.True(session.TryGetSection(TracksSectionType.Audio, out audio));
			Assert.False(session.TryGetSection(TracksSectionType.Podcast, out podcast));

			// Changing SectionType moves the track at once: its old section empties and the new
			// section is created to hold it.
			track.SectionType = TracksSectionType.Podcast;
			Assert.Empty(audio.Items);
			Assert.True(session.TryGetSection(TracksSectionType.Podcast, out podcast));
			Assert.Same(track, Assert.Single(podcast.Items));
		}
	}
}
