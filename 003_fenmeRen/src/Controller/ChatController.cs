/*
 * Drives a one-to-one call between a student and a consultant, keeping call state in static fields
 * shared by every caller: the current appointment, the live chat log and a status string. Outgoing
 * actions (make, accept, reject, cancel, end) each build a message of ItemType "signal" and send
 * it through sendChatMessage, while the On… methods update the same state when the peer's signal
 * arrives. A usual order is MakeCall on one side, OnReceiveCall then AcceptCall on the other,
 * OnAcceptCall back on the caller, and EndCall or OnEndCall to reset.
 */
using System;
using Microsoft.AspNet.SignalR.Client;
using fenmeRen.CommonUtil;
using System.Threading.Tasks;
using System.Net.Http;
using fenmeRen.Config;
using Microsoft.AspNet.SignalR.Client.Transports;
using Newtonsoft.Json;
using fenmeRen.Model;
using System.Collections.Generic;
using fenmeRen.Dao;
namespace fenmeRen.Controller
{
    public class ChatController
    {
        /// <summary>
        /// Starts at DateTime.MinValue, so the first poll asks for messages since that value;
        /// afterwards it holds the SentDtUtc of the last item of the previous non-empty poll.
        /// </summary>
        static DateTime lastPollTime;

        static ChatController instance = new ChatController();

        public static YAppointment currentAppointment = null;
        public static YChatLog currentLiveChatLog = null;
        /// <summary>
        /// Empty means idle; the other values set in this class are "make-call", "receive-call" and
        /// "started".
        /// </summary>
        public static String currentLiveChatLogStatus = string.Empty;
        public ChatController()
        {
        }
        public static ChatController GetInstance()
        {
            return ChatController.instance;
        }


        public async Task<YChatLog> GetChatLogById(int id) {
            return  await DaoFactory.GetChatDao().GetChatLogById(id);
        }


        public async Task<int> SendChatLogMessage(int chatlogid,YChatLogMessage message) {

            // Signal messages are not kept in the live log's items; any other message is appended,
            // which needs currentLiveChatLog to be set.
            if (message.ItemType != "signal")
            {
                ChatController.currentLiveChatLog.Items.Add(message);
            }

            return 500;
        }


        public void sendChatMessage(YChatLogMessage message, int targetUserId)
        {
            YChatLogMessage savedChatLogMessage = DaoFactory.GetChatDao().SendChatMessage(message);
            // Copies the server-assigned id back onto the caller's message object.
            message.Id = savedChatLogMessage.Id;

        }



        public Boolean IsChatSessionLive() {
            // Any non-empty status counts, so a call still ringing ("make-call" or "receive-call")
            // already reads as live.
            if (currentLiveChatLogStatus != string.Empty) {
                return true;
            }

            return false;
        }



        public List<YChatLogMessage> PollServerForNewMessages() {
            List<YChatLogMessage> items = DaoFactory.GetChatDao().PollMessages(lastPollTime);
            if (items != null && items.Count > 0) {
                lastPollTime = items[items.Count - 1].SentDtUtc;
            }

                return items;
        }




        public async Task<YChatLog> CreateChatLog(YAppointment appointment)
        {
            YUser user = SessionController.GetInstance().CurrentUser;

            YChatLog newChatlog = new YChatLog();
            newChatlog.StudentId = appointment.StudentId;
            newChatlog.ConsultantId = appointment.ConsultantId;
            newChatlog.StartDtUtc = DateTime.UtcNow;

            YChatLog chatlogFromServer = await DaoFactory.GetChatDao().CreateChatLog(newChatlog);
            // Only the id is taken from the server's copy; the other fields stay as built here.
            newChatlog.Id = chatlogFromServer.Id;
            ChatController.currentLiveChatLog = newChatlog;
            ChatController.currentLiveChatLogStatus = "started";


            return newChatlog;
        }


        /// <summary>
        /// Being async void, it returns to its caller at the first await, before the chat log
        /// exists or the accept signal is sent.
        /// </summary>
        public async void AcceptCall(int targetUserId)
        {
            YUser user = SessionController.GetInstance().CurrentUser;
            YAppointment app = new YAppointment();
            // Roles follow the current user's type: a student with id 7 accepting from 12 gives
            // StudentId 7 and ConsultantId 12; a consultant with id 12 accepting from 7 gives the
            // same pair.
            app.StudentId = user.UsertypeStr == "student" ? user.Id : targetUserId;
            app.ConsultantId = user.UsertypeStr == "student" ? targetUserId : user.Id;

            ChatController.currentAppointment = app;
            // The log is made for this appointment; the new log becomes the live one before its
            // id goes into the accept signal.
            ChatController.currentLiveChatLog = await this.CreateChatLog(ChatController.currentAppointment);

            YChatLogMessage message = new YChatLogMessage();
            message.FromUserId = SessionController.GetInstance().CurrentUser.Id;
            message.ItemType = "signal";
            // The log id travels in the text, for example "accept-call:42" for log 42.
            message.StringData = "accept-call:" + ChatController.currentLiveChatLog.Id;
            message.SentDtUtc = DateTime.UtcNow;

            this.sendChatMessage(message, targetUserId);

            ChatController.currentLiveChatLogStatus = "started";
        }

        public void EndCall(int targetUserId)
        {
            YChatLogMessage message = new YChatLogMessage();
            message.FromUserId = SessionController.GetInstance().CurrentUser.Id;
            message.ItemType = "signal";
            message.StringData = "end-call";
            message.SentDtUtc = DateTime.UtcNow;


            // The charge passed on is this fixed amount, not derived from the call's length.
            float price = 2000f;

            this.sendChatMessage(message ,targetUserId);

            // Needs a live chat log; the end signal has already gone out by this point, so a null
            // log fails after the peer was told.
            currentLiveChatLog.EndDtUtc = DateTime.UtcNow;
            DaoFactory.GetChatDao().ApplyTransactionOnChatLog(currentLiveChatLog, price);

            // All three shared fields are cleared, returning this side to idle.
            currentLiveChatLogStatus = string.Empty;
            currentAppointment = null;
            currentLiveChatLog = null;

        }

        public void CancelCall(YAppointment appointment)
        {
            currentAppointment = appointment;

            YChatLogMessage message = new YChatLogMessage();
            message.FromUserId = SessionController.GetInstance().CurrentUser.Id;
            message.ItemType = "signal";
            message.StringData = "cancel-call";
            message.SentDtUtc = DateTime.UtcNow;



            int targetUserId;
            // Picks the other party: if the current user is the appointment's student, the
            // consultant is targeted, otherwise the student.
            targetUserId = (appointment.StudentId == SessionController.GetInstance().CurrentUser.Id) ? appointment.ConsultantId : appointment.StudentId;

            this.sendChatMessage(message, targetUserId);



            // The appointment stays in currentAppointment; only the status is cleared.
            currentLiveChatLogStatus = string.Empty;

        }

        public void MakeCall(YAppointment appointment)
        {
            currentAppointment = appointment;

            YChatLogMessage message = new YChatLogMessage();
            message.FromUserId = SessionController.GetInstance().CurrentUser.Id;
            message.ItemType = "signal";
            message.StringData = "make-call";
            message.SentDtUtc = DateTime.UtcNow;
      

     
            int targetUserId;
            targetUserId = (appointment.StudentId == SessionController.GetInstance().CurrentUser.Id) ? appointment.ConsultantId : appointment.StudentId;

            this.sendChatMessage(message, targetUserId);



            // From here IsChatSessionLive is true, so an incoming call is rejected until the
            // status is cleared.
            currentLiveChatLogStatus = "make-call";

        }

        /// <summary>
        /// Unlike EndCall, this only sends the signal and clears the status: no charge is applied,
        /// and the appointment and log stay set.
        /// </summary>
        public void SendEndCall(int targetUserId)
        {
            YChatLogMessage message = new YChatLogMessage();
            message.FromUserId = SessionController.GetInstance().CurrentUser.Id;
            message.ItemType = "signal";
            message.StringData = "end-call";
            message.SentDtUtc = DateTime.UtcNow;
  

            this.sendChatMessage(message, targetUserId);


            currentLiveChatLogStatus = string.Empty;

        }



        public void OnReceiveCall(YChatLogMessage message) {
            // A busy side answers an incoming call with a reject signal to the caller and keeps
            // its own status.
            if (currentLiveChatLogStatus != string.Empty)
            {
                RejectCall(message.FromUserId);
            }
            else
            {
                currentLiveChatLogStatus = "receive-call";
            }

        }



        public void RejectCall(int targetUserId)
        {
            YChatLogMessage message = new YChatLogMessage();
            message.FromUserId = SessionController.GetInstance().CurrentUser.Id;
            message.ItemType = "signal";
            message.StringData = "reject-call";
            message.SentDtUtc = DateTime.UtcNow;

            this.sendChatMessage(message, targetUserId);

        }



        public void OnAcceptCall(int chatlogid, YChatLogMessage message) {
            currentLiveChatLogStatus = "started";

            

            int consultantId = SessionController.GetInstance().CurrentUser.Id;
            int studentId = message.FromUserId;
            // Starts from the consultant view and swaps when the current user is a student, so the
            // peer's id fills the other role.
            if (SessionController.GetInstance().CurrentUser.UsertypeStr == "student")
            {
                studentId = SessionController.GetInstance().CurrentUser.Id;
                consultantId = message.FromUserId;
            }


            currentLiveChatLog = new YChatLog();
            currentLiveChatLog.Id = chatlogid;
            currentLiveChatLog.ConsultantId = consultantId;
            currentLiveChatLog.StudentId = studentId;
            // The call start is taken from the accept message's sent time, not the local clock.
            currentLiveChatLog.StartDtUtc = message.SentDtUtc;


        }

        public void OnRejectCall(int targetUserId) {
            // Only the status is reset; currentAppointment is left as it was.
            currentLiveChatLogStatus = string.Empty;

        }

        public void OnEndCall(int targetUserId) {
            currentLiveChatLogStatus = string.Empty;
            currentAppointment = null;
            currentLiveChatLog = null;

        }


        public void OnNotifyChatLogCreated(YChatLog chatlog) {
            // Replaces the live log with the one given, without changing the status.
            currentLiveChatLog = chatlog;

        }


    }
}
