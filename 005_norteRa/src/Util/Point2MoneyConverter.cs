using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XLabs.Ioc;

namespace norteRa.Util
{
    /// <summary>
    /// 积分转金额
    /// </summary>
    public class Point2MoneyConverter : IValueConverter
    {
        public Point2MoneyConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any boxed number (a float price, a double balance) is read as a double; points are
            // divided by 100, so 1250 gives 12.50.
            double money = System.Convert.ToDouble(value) / 100;
            // The format always keeps two decimals and rounds, so 5 points shows as $0.05.
            return "$" + money.ToString("0.00");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
