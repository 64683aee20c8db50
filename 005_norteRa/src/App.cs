namespace norteRa
{
    /// <summary>
    /// State the pages share across the app.
    /// </summary>
    public static class App
    {
        /// <summary>
        /// The question list's flags: the tab it showed last and the lists to reload when it is
        /// shown again.
        /// </summary>
        public static QAListPageFlags QAListPage { get; } = new QAListPageFlags();
    }

    public class QAListPageFlags
    {
        public int LastShownQATab { get; set; }
        public bool NeedRefreshingUnAnsweredPage { get; set; }
        public bool NeedRefreshingMyFriendsPage { get; set; }
    }
}
