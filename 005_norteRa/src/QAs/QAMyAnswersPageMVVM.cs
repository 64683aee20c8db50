/*
 * Holds the user's answers as a plain list that also raises collection-change events, so a bound
 * list view refreshes after each page is appended.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using System.Collections.Specialized;
using XLabs.Data;

using fenmeRen.Model;
using fenmeRen.Controller;


namespace norteRa.QAs
{
	public class QAMyAnswersPageMVVM : List<YAnswer>, INotifyCollectionChanged
	{
		public bool hasMore;

		public QAMyAnswersPageMVVM()
		{
		}

		public event NotifyCollectionChangedEventHandler CollectionChanged;

		public async Task LoadMore()
		{
			// The current count is the offset, so each call asks for the page after what is
			// already held.
			List<YAnswer> answers =
				await QuestionController.GetInstance().GetMyAnswers(this.Count, fenmeRen.Config.AppConfig.PageSize);
			// A short page means there is no more to load. A full page keeps loading enabled, even
			// if it turns out to be the last.
			hasMore = answers.Count == fenmeRen.Config.AppConfig.PageSize;

			foreach (YAnswer answer in answers) {
				this.Add(answer);
			}

			if (CollectionChanged != null) {
				// List.Add raises no events, so one Reset after the batch makes the view reread
				// the whole list.
				CollectionChanged (this, new NotifyCollectionChangedEventArgs (NotifyCollectionChangedAction.Reset));
			}
		}
			
		/// <summary>
		/// Lets callers that change the list directly force the same full refresh.
		/// </summary>
		public void NotifyChanges()
		{
			if (CollectionChanged != null) {
				CollectionChanged (this, new NotifyCollectionChangedEventArgs (NotifyCollectionChangedAction.Reset));
			}

		}
	}
}
