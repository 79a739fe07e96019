/*
 * Defines the set of media categories a tracks section can be labelled with.
 */
namespace AMDeviceLib.Media
{
    public enum TracksSectionType
    {
        /// <summary>
        /// Value zero, so default or uninitialized values read as Unknown.
        /// </summary>
        Unknown,
        Audio,
        Video,
        AudioAndVideo,
        Podcast,
        VideoPodcast,
        TVShow,
        Book,
        Audiobook,
        Ringtone,
        ItunesU,
        VoiceMemo
    }
}
