/*
 * Two binding converters turn a sender id, parsed from the bound value's text, into alignment or
 * visibility values by comparing it with the session's current user id.
 */
using System;
using Xamarin.Forms;
using fenmeRen.Controller;
using XLabs;

using System.Globalization;

namespace norteRa.Friends
{
    public class HorizontalOptionConverter : IValueConverter
    {
        public HorizontalOptionConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throws if value is null or its text is not an integer.
            int senderId = int.Parse(value.ToString());

            // For example, with current user 5 and sender 5 this gives StartAndExpand, and sender
            // 7 gives EndAndExpand.
            return (SessionController.GetInstance().CurrentUser.Id == senderId ? "StartAndExpand" : "EndAndExpand");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class IntToBoolConverter : IValueConverter
    {
        public IntToBoolConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int senderId = int.Parse(value.ToString());

            // True only for messages from other users.
            return (SessionController.GetInstance().CurrentUser.Id != senderId);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
