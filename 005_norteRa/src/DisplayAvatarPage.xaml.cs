/*
 * Displays a user's avatar from the local SQLite cache, looked up by the id given to the
 * constructor each time the page appears, and closes by popping the modal navigation stack.
 */
using DLToolkit.PageFactory;
using norteRa.SqliteDb;
using System;
using System.IO;
using Xamarin.Forms;
using XLabs;

namespace norteRa
{
    public partial class DisplayAvatarPage : ContentPage
    {
        private int userId;

        public DisplayAvatarPage(int userId)
        {
            this.userId = userId;

            InitializeComponent();
        }

        protected async override void OnAppearing()
        {
            UserAvatar cachedAvatar = await SqliteDbManager.Instance.GetUserAvatar(userId);

            // With no cached row, the image keeps whatever source it already had.
            if (cachedAvatar != null)
            {
                avatar.Source = ImageSource.FromStream(() =>
                {
                    return new MemoryStream(cachedAvatar.OriginalBytes);
                });
            }
        }

        public async void CloseWin(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
    }
}
