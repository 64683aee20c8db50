/*
 * Lets the user pick one tag for a question, either by browsing root tag categories and their leaf
 * tags or by searching tags whose names start with typed text, and then appends that tag to the
 * caller's collection. AddTagMVVM is the page's binding context: it holds the two mode flags, the
 * category list, the two observable lists behind the list views, and the pending choice. The event
 * handlers update that model. The choice stays only in ResultTag until AddTagAndReturn adds it to
 * the shared collection and pops the page.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using fenmeRen.Controller;
using System.Collections.ObjectModel;
using fenmeRen.Model;
using XLabs;
using XLabs.Data;

namespace norteRa.QAs
{
    public class AddTagMVVM : ObservableObject
    {
        /// <summary>
        /// SwitchTagsMode keeps these two flags opposite. They are plain properties that raise no
        /// change events, so NotifyTagModeChanged must be called after setting them.
        /// </summary>
        public bool IsUseChoose { get; set; } = true;
        public bool IsUseSearch { get; set; }
        public List<YTag> TagCategories { get; set; }
        /// <summary>
        /// The same instances are cleared and refilled rather than replaced, so bound lists update
        /// through collection events.
        /// </summary>
        public ObservableCollection<YTag> TagsInCategory { get; set; } = new ObservableCollection<YTag>();
        public ObservableCollection<YTag> QueriedTags { get; set; } = new ObservableCollection<YTag>();

        /// <summary>
        /// The pending pick. Each selection overwrites it, so only the last chosen tag is returned.
        /// </summary>
        public YQuestionTag resultTag;
        public YQuestionTag ResultTag {
            set {
                resultTag = value;
                NotifyPropertyChanged(() => ResultTag);
            }
            get { return resultTag;  }
        }

        public void NotifyTagModeChanged()
        {
            NotifyPropertyChanged(() => IsUseSearch);
            NotifyPropertyChanged(() => IsUseChoose);
        }
        public void NotifyTagsInCategoryChanged()
        {
            NotifyPropertyChanged(() => TagsInCategory);
        }
    }

    public partial class AddTagPage : ContentPage
    {
        List<YTag> roottags;
        /// <summary>
        /// Owned by the caller; adding to it here is how the result reaches the previous page.
        /// </summary>
        ObservableCollection<YQuestionTag>questionTags;
        AddTagMVVM mvvm = new AddTagMVVM();

        public AddTagPage(ObservableCollection<YQuestionTag>tags)
        {
            questionTags = tags;
            InitializeComponent();
            // The method is async void, so the constructor returns before categories load and
            // BindingContext stays null until then.
            populateTagCategory();
        }

        async void populateTagCategory()
        {
            roottags = await TagController.GetInstance().GetRootTags() ;
            mvvm.TagCategories = await TagController.GetInstance().GetRootTags();
            // The context is assigned only after TagCategories is filled, so bindings read the
            // loaded list without needing a change notification.
            this.BindingContext = mvvm;
        }

        async void OnTagSelected(object sender, EventArgs args) {
            YTag tag = (YTag)this.pickTagListview.SelectedItem;
            mvvm.ResultTag = new YQuestionTag()
            {
                TagId = tag.Id,
                Name = tag.Name               
            };
        }

        async public void SwitchTagsMode(object sender, EventArgs args) {
            Button button = (Button)sender;
            string category = (string)button.CommandParameter;
            // Any parameter other than "search" selects choose mode.
            if (category == "search") {
                mvvm.IsUseSearch = true;
                mvvm.IsUseChoose = false;
            }
            else {
                mvvm.IsUseChoose = true;
                mvvm.IsUseSearch = false;
            }
            mvvm.NotifyTagModeChanged();
            this.setTabBackgroundColor(category);
        }

        /// <summary>
        /// The active tab gets a blue background with white text, and the other gets grey with blue
        /// text. For "search", tab 2 is highlighted and tab 1 is dimmed.
        /// </summary>
        void setTabBackgroundColor(string category) {
            Color low = Color.FromHex("#F0F0F0");
            Color high = Color.FromHex("#00A1E9");
            if (category == "choose") {
                categoryTab1.BackgroundColor = high;
                categoryTab1.TextColor = Color.White;
            }
            else {
                categoryTab1.BackgroundColor = low;
                categoryTab1.TextColor = high;
            }
            if (category == "search") {
                categoryTab2.BackgroundColor = high;
                categoryTab2.TextColor = Color.White;
            }
            else {
                categoryTab2.BackgroundColor = low;
                categoryTab2.TextColor = high;
            }
        }

        async public void OnCategorySelected(object sender, EventArgs args) {
            var currentCategory = (YTag)this.pickCategoryListview.SelectedItem;
            mvvm.TagsInCategory.Clear();
            foreach (var leafTag in currentCategory.Leaftags) {
                mvvm.TagsInCategory.Add(leafTag);
            }
        }

        async public void AddTagAndReturn(object sender, EventArgs args) {
            // With nothing picked, the page closes without changing the caller's collection.
            if (mvvm.ResultTag != null) {
                questionTags.Add(mvvm.ResultTag);
            }
            await Navigation.PopAsync();
        }

        async public void SearchTag(object sender, EventArgs args)
        {
            var name = ((SearchBar)sender).Text;
            // Empty or null text returns early and leaves the previous results on screen.
            if (string.IsNullOrEmpty(name)) {
                return;
            }
            List<YTag> nameTags = await TagController.GetInstance().GetTagsStartswithName(name);
            // Clearing happens after the query completes, so old results stay visible while it
            // runs.
            mvvm.QueriedTags.Clear();
            foreach (var tag in nameTags) {
                mvvm.QueriedTags.Add(tag);
            }
        }

        public void ChooseQueriedTag(object sender, EventArgs args) {
            YTag result = (YTag)this.queryTagsListview.SelectedItem;
            mvvm.ResultTag = new YQuestionTag() {
                TagId = result.Id,
                Name = result.Name
            };
        }

    }
}
