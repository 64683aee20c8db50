/*
 * Registered as the Xamarin.Forms dependency for IAudio, this plays one raw sound resource on a
 * loop through a static MediaPlayer. Stop releases the player, and the next play creates a new
 * one.
 */
using Xamarin.Forms;
using Android.Media;
using valraRex.Droid.Utils;
using norteRa.Util;
using Android.App;
using Application = Android.App.Application;

[assembly: Dependency(typeof(AudioService))]
namespace valraRex.Droid.Utils
{
    public class AudioService : IAudio
    {
        static MediaPlayer _mediaPlayer;

        public AudioService()
        {
            _mediaPlayer = MediaPlayer.Create(Application.Context, Resource.Raw.personal_call);
        }

        public bool PlayMp3File(string fileName = "notification_sound")
        {
            // After Stop has released and cleared the player, a new one is built here before
            // playback.
            if (_mediaPlayer == null)
            {
                _mediaPlayer = MediaPlayer.Create(Application.Context, Resource.Raw.personal_call);
            }
            _mediaPlayer.Looping = true;
            _mediaPlayer.Start();
            return true;
        }

        public bool Stop()
        {
            if (_mediaPlayer != null)
            {
                _mediaPlayer.Stop();                //停止
                _mediaPlayer.Release();             //释放
                // Clearing the field after Release makes the next PlayMp3File create a fresh
                // player.
                _mediaPlayer = null;
            }
            return true;
        }


    }
}
