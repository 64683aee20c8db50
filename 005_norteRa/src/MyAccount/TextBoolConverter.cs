/*
 * Turns an amount string into the int 1 when it parses as a positive double, and 0 otherwise;
 * converting back is not supported.
 */
using System;
using Xamarin.Forms;

namespace norteRa.MyAccount
{
	public class TextBoolConverter : IValueConverter
	{
		public TextBoolConverter()
		{ }

		#region IValueConverter implementation
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			string amount = (string)value;
			double x;

			bool isNumeric = double.TryParse(amount, out x);
			// A failed parse leaves x at 0, so "abc" and "-3" both give 0.
			if (x <= 0) return 0;
			return isNumeric ? 1 : 0;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
		#endregion
	}
}
