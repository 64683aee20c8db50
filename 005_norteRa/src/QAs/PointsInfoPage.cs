using Xamarin.Forms;

namespace norteRa.QAs
{
    /// <summary>
    /// Tells how points are spent when asking, opened from the reward tab of the ask page.
    /// </summary>
    public class PointsInfoPage : ContentPage
    {
        public PointsInfoPage()
        {
            Title = "积分说明";
            Content = new StackLayout
            {
                Padding = new Thickness(10),
                Children =
                {
                    new Label { Text = "每次提问扣除100积分。" },
                    new Label { Text = "悬赏积分从账户余额中扣除，采纳答案后发给回答者。" }
                }
            };
        }
    }
}
