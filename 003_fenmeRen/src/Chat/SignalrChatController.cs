/*
 * Runs a single SignalR client that connects the current user to a chat hub, carries chat messages
 * and drives a call handshake between a student and a consultant. Hub events registered in
 * Connect2ChatHub reach the On* methods. Those methods update two static fields, the live chat log
 * and its status string, and pass each event on to one of two subscriber lists. Outgoing actions
 * invoke hub methods, then set or clear the same static state. The proxy is built only in
 * Connect2ChatHub, so Signin must run before any call, message or logout.
 */
using System;
using Microsoft.AspNet.SignalR.Client;
using System.Collections.Generic;
using System.Net.Http;
using fenmeRen.Config;
using fenmeRen.Model;
using fenmeRen.Dao;
using fenmeRen.Controller;
using System.Threading.Tasks;

namespace fenmeRen.Chat {
  public class SignalrChatController
  {
    /// <summary>
    /// Created when the class is first used; GetInstance hands back this one object.
    /// </summary>
    private static SignalrChatController instance = new SignalrChatController();
    public static SignalrChatController GetInstance()
    {
      return instance;
    }

    /// <summary>
    /// The other party of the current call. It is set by MakeCall, OnReceiveCall and AcceptCall,
    /// and read by the one-argument sendChatMessage and by CancelCall when it is given 0.
    /// </summary>
    public int targetUserId;

    private HubConnection hubConnection;
    private IHubProxy hubProxy;

    /// <summary>
    /// Set true by Signin and Connect2ChatHub, and false by DisconnectFromServer and
    /// HubConnection_Closed.
    /// </summary>
    public bool IsConnected;

    // Current live chatlog
    public static YChatLog currentLiveChatLog = null;
    // Live chatlog status: 'started' | 'make-call' | 'receive-call' | empty when no session
    public static string currentLiveChatLogStatus = string.Empty;
    /// <summary>
    /// Only the status is checked. The live chat log can still be null while a session counts as
    /// live, for example after MakeCall.
    /// </summary>
    public bool IsChatSessionLive()
    {
      if (SignalrChatController.currentLiveChatLogStatus != string.Empty) return true;
      return false;
    }

    /// <summary>
    /// Message subscribers get "message", "end-call", "accept-call" and "reject-call"; call
    /// subscribers get only "receive-call" and "cancel-call".
    /// </summary>
    private List<ISignalrMessageListener> subscribers = new List<ISignalrMessageListener>();
    private List<ISignalrCallMessageListener> callSubscribers = new List<ISignalrCallMessageListener>();

    public async Task DisconnectFromServer()
    {
      if (this.hubConnection != null)
      {
        // Logout is sent only while a proxy and a signed-in user both exist; the connection is
        // torn down either way.
        if (this.hubProxy != null && SessionController.GetInstance().CurrentUser != null)
        {
          await this.hubProxy.Invoke("Logout", SessionController.GetInstance().CurrentUser.Id);
        }

        // Called directly as well as from the Closed event; it nulls the connection so the next
        // Signin builds a fresh one.
        HubConnection_Closed();

        this.IsConnected = false;
      }
    }


    // Create a new CHAT LOG
    public async Task<YChatLog> CreateChatLog(int meid, int otherid)
    {
      // The current user is the consultant unless their type is "student". For example, student 7
      // with other id 12 gives StudentId 7 and ConsultantId 12, and a non-student 12 with other id
      // 7 gives the same pair.
      YUser currentuser = SessionController.GetInstance().CurrentUser;
      int studentid = otherid;
      int consultantid = currentuser.Id;
      if (currentuser.UsertypeStr == "student")
      {
        studentid = currentuser.Id;
        consultantid = otherid;
      }

      YChatLog log = new YChatLog
      {
        StudentId = studentid,
        ConsultantId = consultantid,
        StartDtUtc = DateTime.UtcNow
      };
      YChatLog chatlog = await DaoFactory.GetChatDao().CreateChatLog(log);
      // Only the stored id is copied back; the log that is returned and made live is the one built
      // here.
      log.Id = chatlog.Id;

      SignalrChatController.currentLiveChatLog = log;
      SignalrChatController.currentLiveChatLogStatus = "started";

      return log;
    }

    public async Task Signin()
    {
      // The first sign-in, or the first after the connection was closed, connects and logs in;
      // later ones only repeat LoginUser on the existing proxy.
      if (this.hubConnection == null) {
        await Connect2ChatHub();
      }
      else
      {
        await this.hubProxy.Invoke("LoginUser", SessionController.GetInstance().CurrentUser.Id);
      }

      this.IsConnected = true;
    }

    // Connect to server hub
    public async Task Connect2ChatHub()
    {
      this.hubConnection = new HubConnection(AppConfig.ChatURL);
      this.hubConnection.Closed += HubConnection_Closed;

      this.hubProxy = this.hubConnection.CreateHubProxy("SolnenexChathub");
      // Handlers are attached before Start, as the SignalR client needs them registered before the
      // connection starts.
      this.hubProxy.On<YChatLogMessage>("ReceiveChatMessage", 
        message => OnChatMesageReceived(message));
      this.hubProxy.On<int>("ReceiveCall",
        fromuserid => OnReceiveCall(fromuserid));
      this.hubProxy.On<int,YChatLog>("CallAccepted", 
        (fromuserid, clog) => OnCallAccepted(fromuserid,clog));
      this.hubProxy.On<int>("CallEnded",
        fromuserid => OnEndCall(fromuserid));
      this.hubProxy.On<int>("CallCanceled",
        fromuserid => OnCallCanceled(fromuserid));
      this.hubProxy.On<int>("CallRejected",
        fromuserid => OnCallRejected(fromuserid));

      // Any start failure is replaced by a plain exception, and LoginUser below is then never
      // sent.
      try {
        await hubConnection.Start();
      } catch (Exception)
      {
        throw new Exception("Failed to connect to server");
      }
      // Login me to the hub    
      await this.hubProxy.Invoke("LoginUser", SessionController.GetInstance().CurrentUser.Id);

      this.IsConnected = true;
    }

    void HubConnection_Closed()
    {
      this.IsConnected = false;
      // Errors from Stop or Dispose are swallowed, so closing never throws to its caller.
      try
      {
        this.hubConnection.Stop();
        this.hubConnection.Dispose();
        this.hubConnection = null;
      } catch (Exception)
      {
      }
    }

    public async Task RegisterUser(int id)
    {
      await this.hubProxy.Invoke<int>("LoginUser", id);
    }




    public async Task<YChatLog> GetChatLogById(int id)
    {
      return await DaoFactory.GetChatDao().GetChatLogById(id);
    }

    /// <summary>
    /// Stamps the send time, then sends to targetUserId; any failure is dropped, so the caller
    /// cannot tell whether the message went out.
    /// </summary>
    public async Task sendChatMessage(YChatLogMessage message)
    {
      message.SentDtUtc = DateTime.UtcNow;

      try
      {
        await sendChatMessage(message, this.targetUserId);
      } catch (Exception)
      {
      }
    }

    public async Task sendChatMessage(YChatLogMessage message, int targetUserId)
    {
      // A disconnected connection is restarted before sending; a null connection is not handled
      // here.
      if (this.hubConnection.State == ConnectionState.Disconnected)
      {
        await this.hubConnection.Start();
      }
      int newMessageId = await this.hubProxy.Invoke<int>("SendChatMessage", 
          targetUserId, message);

      // The hub returns the new message id, which is set before the message is passed to the chat
      // DAO.
      message.Id = newMessageId;

      DaoFactory.GetChatDao().SendChatMessage(message);
    }

    // Process when a message is received from server
    public async Task OnChatMesageReceived(YChatLogMessage message)
    {
      // Each message subscriber gets the message with the sender's id.
      foreach (ISignalrMessageListener subscriber in this.subscribers)
      {
        subscriber.processSignals("message", message, message.FromUserId);
      }
    }


    // MAKE CALL
    public async Task<bool> MakeCall(int sentto)
    {
      int fromUserid = SessionController.GetInstance().CurrentUser.Id;
      this.targetUserId = sentto;

      // The status becomes "make-call" only when the hub answers true; the live chat log is left
      // as it was.
      bool result = await this.hubProxy.Invoke<bool>("StartCall", fromUserid, this.targetUserId);
      if (result == true) 
        SignalrChatController.currentLiveChatLogStatus = "make-call";
      return result;
    }

    public async void OnReceiveCall(int from)
    {
      // If a call is already taking place, reject new call; the call under way keeps its state
      if (SignalrChatController.currentLiveChatLogStatus != string.Empty) {
        try {
          await hubProxy.Invoke("RejectCall", SessionController.GetInstance().CurrentUser.Id, from);
        } catch (Exception) {
        }
        return;
      }

      // The status is set before listeners are told, so a second call arriving while the prompt is
      // shown is rejected by the check above.
      SignalrChatController.currentLiveChatLogStatus = "receive-call";
      this.targetUserId = from;
      foreach (ISignalrCallMessageListener subscriber in this.callSubscribers)
      {
        subscriber.processCallSignals("receive-call", null, from);
      }
    }

    public async Task<YTransaction> SendEndCall(int targetUserId, int chatlogid)
    {
      // Without a live chat log nothing is sent and null is returned.
      if (SignalrChatController.currentLiveChatLog == null) return null;

      YConsultant consultant = await ConsultantController.GetInstance().GetConsultantById(SignalrChatController.currentLiveChatLog.ConsultantId);
      // When the consultant has no price, 1000 is sent instead.
      float consultprice = (consultant.Price != null) ? (float)consultant.Price : 1000f;

      YTransaction trans = null;
      try
      {
        trans = await hubProxy.Invoke<YTransaction>("EndCall",
          SessionController.GetInstance().CurrentUser.Id, targetUserId, chatlogid, consultprice);
      } catch(Exception)
      {
      }
      // State is cleared even when EndCall threw, in which case null is returned.
      SignalrChatController.currentLiveChatLogStatus = string.Empty;
      SignalrChatController.currentLiveChatLog = null;

      return trans;
    }

    public void OnEndCall(int targetUserId)
    {
      SignalrChatController.currentLiveChatLogStatus = string.Empty;

      // No live chat log is set when this side has already ended the call, for example when both
      // sides end it at once; the listeners are told all the same.
      if (SignalrChatController.currentLiveChatLog != null)
        SignalrChatController.currentLiveChatLog.EndDtUtc = DateTime.UtcNow;

      foreach (ISignalrMessageListener subscriber in this.subscribers)
      {
        subscriber.processSignals("end-call", null, targetUserId);
      }
      // Cleared only after the listeners ran, so they can still read the live log with EndDtUtc
      // set.
      SignalrChatController.currentLiveChatLog = null;
    }

    public async Task AcceptCall(int targetUserId)
    {
      YUser currentuser = SessionController.GetInstance().CurrentUser;
      int studentid = targetUserId;
      int consultantid = currentuser.Id;
      // As in CreateChatLog, a "student" user swaps the roles. These ids are passed to the server's
      // AcceptCall in that order.
      if (currentuser.UsertypeStr == "student")
      {
        studentid = currentuser.Id;
        consultantid = targetUserId;
      }
      this.targetUserId = targetUserId;

      try {
        // If AcceptCall fails, the live chat log keeps its old value, yet the status below still
        // becomes "started".
        SignalrChatController.currentLiveChatLog = await this.hubProxy.Invoke<YChatLog>("AcceptCall", 
          SessionController.GetInstance().CurrentUser.Id, targetUserId, consultantid, studentid);
      }
      catch (Exception) {

      }

      SignalrChatController.currentLiveChatLogStatus = "started";
    }

    // When the call is accepted by the other end, this function is called
    public void OnCallAccepted(int fromuserid, YChatLog clog)
    {
      SignalrChatController.currentLiveChatLogStatus = "started";

      int meid = SessionController.GetInstance().CurrentUser.Id;
      int otherid = fromuserid;
      if (SessionController.GetInstance().CurrentUser.UsertypeStr == "student")
      {
        otherid = SessionController.GetInstance().CurrentUser.Id;
        meid = fromuserid;
      }
      // The log sent by the server becomes the live log, so the caller and the receiver share one
      // chat log.
      SignalrChatController.currentLiveChatLog = clog;

      foreach (ISignalrMessageListener subscriber in this.subscribers)
      {
        subscriber.processSignals("accept-call", null, fromuserid);
      }
    }

    //When the call is cancelled by teh other end, this function is called
    public void OnCallCanceled(int targetUserId)
    {
      // A cancel goes to call subscribers, the ones that showed the incoming-call prompt.
      SignalrChatController.currentLiveChatLogStatus = string.Empty;
      SignalrChatController.currentLiveChatLog = null;

      foreach (ISignalrCallMessageListener subscriber in this.callSubscribers)
      {
        subscriber.processCallSignals("cancel-call", null, targetUserId);
      }
    }

    //When the call is rejected by the other end, this function is called
    public void OnCallRejected(int targetUserId)
    {
      SignalrChatController.currentLiveChatLogStatus = string.Empty;
      SignalrChatController.currentLiveChatLog = null;

      // A rejection goes to message subscribers on the side that placed the call.
      foreach (ISignalrMessageListener subscriber in this.subscribers)
      {
        subscriber.processSignals("reject-call", null, targetUserId);
      }
    }

    public async Task CancelCall(int toid)
    {

      // 0 means "use the stored target".
      if (toid == 0) toid = this.targetUserId;

      // If the hub call throws, the live state below is not cleared.
      await hubProxy.Invoke("CancelCall", SessionController.GetInstance().CurrentUser.Id, toid);

      SignalrChatController.currentLiveChatLog = null;
      SignalrChatController.currentLiveChatLogStatus = string.Empty;
    }

    public async Task RejectCall(int targetUserId) {
      // As in CancelCall, the state is cleared only after the hub call succeeds.
      await hubProxy.Invoke("RejectCall", SessionController.GetInstance().CurrentUser.Id, targetUserId);

      SignalrChatController.currentLiveChatLog = null;
      SignalrChatController.currentLiveChatLogStatus = string.Empty;
    }

    /// <summary>
    /// Only the log is replaced; the status is left untouched.
    /// </summary>
    public void OnNotifyChatLogCreated(YChatLog chatlog)
    {
      SignalrChatController.currentLiveChatLog = chatlog;
    }

    // {{ Add one subscriber
    public void AddMessageSubscriber(ISignalrMessageListener listener)
    {
      // A listener already in the list is not added twice, so each gets every event once.
      if (!subscribers.Contains(listener)) subscribers.Add(listener);
    }
    public void ClearSubscriber()
    {
      // Removes all message subscribers; call subscribers are kept.
      subscribers.Clear();
    }
    public void AddCallMessageSubscriber(ISignalrCallMessageListener listener)
    {
      if (! callSubscribers.Contains(listener)) callSubscribers.Add(listener);
    }
    public void ClearCallSubscriber()
    {
      // Removes all call subscribers; message subscribers are kept.
      callSubscribers.Clear();
    }
    // }}
  }
}
