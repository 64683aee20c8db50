/*
 * Lets the user edit their own tag list. The page fetches the server's tags into a bindable
 * collection. The add page and the remove buttons change that collection in place. Saving compares
 * it with the last fetched server list and sends separate add and remove calls.
 */
using System;
using System.Collections.Generic;
using XLabs.Data;
using System.Collections.ObjectModel;

using Xamarin.Forms;

using fenmeRen.Model;
using fenmeRen.Controller;
using norteRa.QAs;

namespace norteRa.MyAccount
{
	public class MyUserTagPageMVVM : ObservableObject
	{
		public MyUserTagPageMVVM()
		{
		}
		public ObservableCollection<YQuestionTag> Tags { get; set; }
	}

	public partial class MyUserTagPage : ContentPage
	{
		/// <summary>
		/// The collection exists from construction and stays the same instance: the assignment
		/// after fetching puts the same object back. So the one handed to AddTagPage is the one
		/// that is bound and saved.
		/// </summary>
		private MyUserTagPageMVVM mvvm = new MyUserTagPageMVVM { Tags = new ObservableCollection<YQuestionTag>() };
		/// <summary>
		/// Server tag list as of the last fetch, and the baseline that SaveUserTags compares
		/// against.
		/// </summary>
		private List<YTag> initialTags = new List<YTag>();

		public MyUserTagPage()
		{
			InitializeComponent();
			pullUserTags();
		}

		async void pullUserTags()
		{
			initialTags = await UserController.GetInstance().GetMyTags();
			// The server's tags join the list the page has had from the start, so taps made
			// before they arrive (save, add) have a list to work on.
			var list = mvvm.Tags;
			foreach (YTag t in initialTags)
			{
				YQuestionTag tag = new YQuestionTag ();
				tag.Name = t.Name;
				tag.TagId = t.Id;
				list.Add (tag);
			}
			mvvm.Tags = list;

			// Binding is set only after the fetch, so the view shows nothing until the server
			// answers.
			BindingContext = mvvm;
		}

		public void OnRemoveTag(object sender, EventArgs args)
		{
			var button = (Button)sender;
			// Each remove button carries its row's tag as CommandParameter. Removal here is by
			// reference and only reaches the server on save.
			var tag = (YQuestionTag)button.CommandParameter;

			mvvm.Tags.Remove (tag);
		}

		async public void AddTag (object sender, EventArgs args) {
			await Navigation.PushAsync (new AddTagPage (this.mvvm.Tags));
		}

		async public void SaveUserTags(object sender, EventArgs args) {
			List<int> tagsToAdd = new List<int> ();
			List<int> tagsToRemove = new List<int> ();
			// Ids in the edited list but not in the baseline are added; for example, baseline {1,
			// 2} and list {2, 3} give add [3].
			foreach (YQuestionTag questionTag in mvvm.Tags)
			{
				var query = initialTags.FindAll(t => t.Id == questionTag.TagId);
				if (query.Count > 0) {
					continue;
				}
				tagsToAdd.Add (questionTag.TagId.Value);
			}

			// Baseline ids missing from the edited list are removed; the same example gives remove
			// [1].
			foreach (YTag t in initialTags)
			{
				bool found = false;
				foreach (YQuestionTag questionTag in mvvm.Tags)
				{
					if (questionTag.TagId == t.Id) {
						found = true;
						break;
					}
				}
				if (found) {
					continue;
				}
				tagsToRemove.Add (t.Id);
			}

			// Each call is skipped when its list is empty, so saving unchanged tags only
			// refetches.
			if (tagsToAdd.Count > 0) {
				await UserController.GetInstance ().AddMyTags (tagsToAdd);
			}
			if (tagsToRemove.Count > 0) {
				await UserController.GetInstance().RemoveMyTags (tagsToRemove);
			}
			// What the server now holds is the baseline for the next save.
			initialTags = await UserController.GetInstance().GetMyTags();

			await this.DisplayAlert("成功", "记录保存成功", "OK");
		}

	}
}
