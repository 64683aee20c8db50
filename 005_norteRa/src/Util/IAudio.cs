/*
 * Audio playback contract: play an MP3 file by name, or stop, reporting success.
 */
namespace norteRa.Util
{
    public interface IAudio
    {
        bool PlayMp3File(string fileName);

        bool Stop();
    }
}
