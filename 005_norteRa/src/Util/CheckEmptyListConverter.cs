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
    /// Convert is true when the bound list is null or holds no items; ConvertBack hands the value
    /// back unchanged.
    /// </summary>
    public class CheckEmptyListConverter : IValueConverter
    {
        public CheckEmptyListConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var list = value as System.Collections.IEnumerable;
            return list == null || !list.GetEnumerator().MoveNext();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
