/*
 * Turns avatar bytes bound from a view model into an image source for XAML, falling back to a
 * bundled image file name when the bytes are null or empty.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XLabs.Ioc;

namespace norteRa.Util
{
    /// <summary>
    /// 用户头像
    /// </summary>
    public class AvatarImageSourceConverter : IValueConverter
    {
        public AvatarImageSourceConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            //parameter是个标记，如果是station里使用的话，就显示photo
            //因为所有用户都不会没有头像，只有站点的头像空的话才显示photo
            if (value == null || (((byte[])value).Length == 0))
            {
                // A non-null parameter that is not a string still gets profile.png.
                return (parameter != null && parameter is string) ? "photo.png" : "profile.png";
            }

            // Each stream request gets a fresh MemoryStream over the same array, so the image can
            // be loaded again.
            return ImageSource.FromStream(() => new MemoryStream((byte[])value));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
