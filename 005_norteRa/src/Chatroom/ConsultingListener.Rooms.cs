using norteRa.Chatroom;
using norteRa.Chatroom.Consulting;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Diagnostics;

namespace norteRa.Chatroom
{
    public partial class ConsultingListener
    {
        public void UpdateCustomerWaitingList(List<fenmeRen.Chat.SolnenexClientRoomInfo> list)
        {
            // let the user know there is a customer waiting
            if ((list != null) && (list.Count > 0))
            {
                // Stops in an attached debugger only; the user sees nothing.
                Debugger.Break();
            }
        }
        public void UpdateWaitingList(int numberWaiting)
        {
            // reflect the size of the list of waiting customer
            if (numberWaiting >= 0)
            {
                Debugger.Break();
            }
        }

        public async void OpenChatRoom(fenmeRen.Chat.SolnenexClientRoomInfo info)
        {
            // Open a new Page to 
            // 1 - have the consultant take in a waiting customer 
            // 2 - continue with an ongoing session
            // based upon whether the info is null or not
            if (info != null)
            {
                // Each room gets its own view model built from the room info.
                var chatRoom = new ConsultingChatroomPage { BindingContext = new ChatroomPageMvvm(info) };
                await Navigation.PushModalAsync(chatRoom);
                // Recorded only after the push completes, so during the push CurrentChatroom still
                // holds the earlier room.
                ConsultingManager.GetInstance().CurrentChatroom = chatRoom;
            }
        }
    }
}
