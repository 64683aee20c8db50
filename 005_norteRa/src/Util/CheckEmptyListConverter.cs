using norteRa.Util;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XLabs.Ioc;

namespace norteRa.Util
{
    /// <summary>
    /// Only ConvertBack is shown, which hands the value back unchanged.
    /// </summary>
    public class CheckEmptyListConverter : IValueConverter
    {
        public CheckEmptyListConverter()
        {
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
