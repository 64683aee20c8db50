using System;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Xamarin.Forms;
using valraRex.Droid.Utils;
using norteRa.Util;
using Application = Android.App.Application;

[assembly: Dependency(typeof(MyAppUtil))]
namespace valraRex.Droid.Utils
{
    public class MyAppUtil : IMyAppUtil
    {
        /// <summary>
        /// Hands the address to the phone's browser.
        /// </summary>
        public void OpenWebUrl(string url)
        {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
            Xamarin.Forms.Platform.Android.Forms.Context.StartActivity(intent);
        }

        /// <summary>
        /// Scales the picture to width x height and returns it as PNG.
        /// </summary>
        public byte[] CompressImage(Stream ios, int width, int height)
        {
            Bitmap bmp = BitmapFactory.DecodeStream(ios);
            Bitmap scaled = Bitmap.CreateScaledBitmap(bmp, width, height, false);
            using (var stream = new MemoryStream())
            {
                scaled.Compress(Bitmap.CompressFormat.Png, 100, stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The cache folder holds the user's recorded and received voice files: it is emptied.
        /// </summary>
        public Task OnUserLogoff()
        {
            return Task.Run(() =>
            {
                var cache = new DirectoryInfo(Application.Context.CacheDir.AbsolutePath);
                foreach (var file in cache.GetFiles())
                    file.Delete();
                foreach (var dir in cache.GetDirectories())
                    dir.Delete(true);
            });
        }

        /// <summary>
        /// Asks through a dialog that only its two buttons close; true for the yes button.
        /// </summary>
        public Task<bool> YesOrNo(string title, string message, string yes, string no)
        {
            var answer = new TaskCompletionSource<bool>();
            new AlertDialog.Builder(Xamarin.Forms.Platform.Android.Forms.Context)
                .SetTitle(title)
                .SetMessage(message)
                .SetCancelable(false)
                .SetPositiveButton(yes, (sender, e) => answer.TrySetResult(true))
                .SetNegativeButton(no, (sender, e) => answer.TrySetResult(false))
                .Show();
            return answer.Task;
        }

        public Task<byte[]> FileToByte(string path)
        {
            return Task.Run(() => File.ReadAllBytes(path));
        }
    }
}
