/*
 * Names media kinds, with Unknown as the zero default.
 */
namespace ZalraDor.Model
{
    public enum MediaType
    {
        Unknown = 0,
        
        Audio = 1,
        Video = 2,
        /// <summary>
        /// Value 3 equals Audio | Video (1 | 2).
        /// </summary>
        AudioAndVideo = 3,
        
        Podcast = 4,
        VideoPodcast = 5,
        
        TVShow = 6,
        
        Book = 7,
        Audiobook = 8,
        
        Ringtone = 9, 
        ItunesU = 0xA,
        VoiceMemo = 0xB,
    }
}
