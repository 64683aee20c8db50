/*
 * Handles call signals from the SignalR chat controller, which this listener subscribes to as soon
 * as it is built. An incoming call loads the caller's user record and avatar, then opens a
 * CallingPage modally on the main thread. A cancelled call pops the top modal page and shows a
 * notice on whatever page is then on top. Avatar lookup prefers the local SQLite cache and falls
 * back to the web API, caching what it fetches.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using fenmeRen;
using fenmeRen.Chat;
using norteRa.SqliteDb;
using System.Threading.Tasks;


namespace norteRa.Chatroom
{
	public partial class ConsultingListener: ISignalrCallMessageListener
	{
		INavigation Navigation;
		public ConsultingListener(INavigation navigation)
		{
			this.Navigation = navigation;
			// Registering in the constructor means signals can arrive at once, so Navigation must
			// be assigned first.
			SignalrChatController.GetInstance().AddCallMessageSubscriber(this);
		}

		#region ISignalrMessageListener implementation
		public void processCallSignals (string signal, fenmeRen.Model.YChatLogMessage message, int fromuserid)
		{
			// Any signal other than the two handled cases falls through the switch and is ignored.
			switch (signal) {
			case "receive-call":
				// Reading Result waits on this thread until the user and avatar lookups finish, so
				// the page opens with complete data.
				var otheruser = GetUserById (fromuserid).Result;
				//open the call page
				Device.BeginInvokeOnMainThread (async ()=>{
					//open the call page
					await Navigation.PushModalAsync( new CallingPage(otheruser, false));
				});
				break;
			case "cancel-call":
					Device.BeginInvokeOnMainThread (async ()=>{
						//close the call page
						// Pops whichever modal page is on top, without animation.
						await this.Navigation.PopModalAsync(false);
						// The notice goes to the page shown once the call page is gone.
						Page shown = this.Navigation.ModalStack.LastOrDefault () ?? Application.Current.MainPage;
						await shown.DisplayAlert ("注意", "呼叫取消了", "OK");
				});
				break;
			}
		}
		#endregion

		async Task<fenmeRen.Model.YUser> GetUserById(int id){
			var response = await fenmeRen.Controller.UserController.GetInstance().QueryUserById(id);
			fenmeRen.Model.YUser user = response.TheObject;
			UserAvatar userAvatar = await SqliteDb.SqliteDbManager.Instance.GetUserAvatar(id);
			// A cached thumbnail counts only when it has at least one byte; otherwise the web API
			// is asked.
			if (userAvatar != null && userAvatar.ThumbnailBytes != null && userAvatar.ThumbnailBytes.Length > 0) 
			{
				user.Avatardata =  userAvatar.ThumbnailBytes;
			} else {
				//avatar from webapi
				var avatar = await fenmeRen.Controller.AvatarController.GetInstance().GetAvatar(id);
				if (avatar != null && avatar.Thumbnail != null && avatar.Thumbnail.Length > 0) {
					user.Avatardata = avatar.Thumbnail;
                    //save avatar to database
							UserAvatar _userAvatar = new UserAvatar()
                                        {
                                                UserId = id,
                                                ThumbnailBytes = avatar.Thumbnail,
                                                OriginalBytes = avatar.Original
                                        };
						    // Saving both thumbnail and original lets the next lookup for this id
						    // be served from the cache.
						    await SqliteDb.SqliteDbManager.Instance.SaveUserAvatar (_userAvatar);
			    }
			}
			// If neither source has a thumbnail, Avatardata keeps whatever the user query
			// returned.
			return user;
		}

		async Task<UserAvatar> GetUserAvatarById(int id){
			return await SqliteDb.SqliteDbManager.Instance.GetUserAvatar(id);
		}

	}
}
