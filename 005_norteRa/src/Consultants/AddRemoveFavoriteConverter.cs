/*
 * Turns a bound consultant id into a favorite toggle label using the session's current user and
 * static ConsultantMasterPage state; with no user the label is empty, otherwise the page category
 * or the favorite list decides.
 */
using Xamarin.Forms;
using System;
using fenmeRen;
using fenmeRen.Model;
using fenmeRen.Controller;

namespace norteRa.Consultants
{
    public class AddRemoveFavoriteConverter : IValueConverter
    {
        public AddRemoveFavoriteConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            YUser currentUser = SessionController.GetInstance().CurrentUser;
            if (currentUser == null)
            {
                return string.Empty;
            }
            // These two categories fix the label for every item without looking at the id.
            if (ConsultantMasterPage.category == "favorite")
            {
                return "取消收藏";
            }
            if (ConsultantMasterPage.category == "system")
            {
                return "+收藏";
            }
            // A null list gives empty text, while an empty list falls through to the add label.
            if (ConsultantMasterPage.MyFavoriteConsultantList == null)
            {
                return string.Empty;
            }
                foreach (YConsultant item in ConsultantMasterPage.MyFavoriteConsultantList)
                {
                    // The bound value must be a boxed int, or this cast throws.
                    if (item.Id == (int)value)
                    {
                        return "取消收藏";
                    }
                }
            return "+收藏";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
