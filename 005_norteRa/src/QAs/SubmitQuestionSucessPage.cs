using System;
using Xamarin.Forms;

using fenmeRen.Model;

namespace norteRa.QAs
{
    /// <summary>
    /// Shown once a question is posted; its button leaves the create page behind and returns to
    /// the question list.
    /// </summary>
    public class SubmitQuestionSucessPage : ContentPage
    {
        public SubmitQuestionSucessPage(YQuestion question)
        {
            Title = AppResources.popup_title;
            var backButton = new Button { Text = AppResources.ok };
            backButton.Clicked += async (object sender, EventArgs e) => await Navigation.PopToRootAsync();
            Content = new StackLayout
            {
                Padding = new Thickness(10),
                Children =
                {
                    new Label { Text = AppResources.popup_success_create_question },
                    new Label { Text = question.Title },
                    backButton
                }
            };
        }
    }
}
