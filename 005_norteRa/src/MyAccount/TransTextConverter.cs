/*
 * Binding converter that replaces the exact string "Consulting transaction" with a Chinese label
 * and passes all other values through. Conversion back is not supported.
 */
using System;
using Xamarin.Forms;
using System.Runtime.CompilerServices;
using fenmeRen;
using System.Globalization;

namespace norteRa.MyAccount
{
    public class TransTextConverter:IValueConverter {

        public TransTextConverter () {
        }

        public object Convert (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The comparison is exact and case-sensitive. A null or non-string value gives false
            // here rather than throwing.
            if ("Consulting transaction".Equals(value as string))
            {
                return "咨询记录";
            }
            else
            {
                // Null passes through as null, but a non-null, non-string value makes this cast
                // throw InvalidCastException.
                return (string)value;
            }
}

        public object ConvertBack (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException ();
        }
    }

    }
