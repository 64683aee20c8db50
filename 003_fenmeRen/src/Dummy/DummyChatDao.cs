/*
 * Provides chat data partly from a REST service under the host's /api/Chat/ path and partly from
 * local simulation. Reading a chat log first checks an in-memory list, then fetches the log and,
 * in a second call, its messages. Creating a log posts it and, if the server answers with a
 * failure status, falls back to a locally numbered copy. Polling and sending are simulated
 * locally, and a finished chat is billed through the transaction data-access object for the
 * session's current user.
 */
using System;
using fenmeRen.Dao;
using fenmeRen.Model;
using fenmeRen.Utils;
using PortableRest;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using fenmeRen.Controller;
namespace fenmeRen.Dummy
{
	public class DummyChatDao:IChatDao
	{
		/// <summary>
		/// Static counter shared by SendChatMessage and the CreateChatLog fallback, so message ids
		/// and fallback log ids come from one sequence starting at 1000.
		/// </summary>
		private static int lastMsgId = 1000;
		private PortableRest.RestClient restclient;
			
			private List<YChatLog> chatlogs = new List<YChatLog>();
		public DummyChatDao ()
		{
           restclient = new RestClient(); 
           restclient.BaseUrl =  fenmeRen.Config.AppConfig.HostURL+ "/api/Chat/";
          
		restclient.SetUserAgent ("ios");
		}
		
		//GET singleChat/{id}
		public async Task<YChatLog> GetChatLogById(int id)
		{
		  var chatlog= chatlogs.Find (t => t.Id == id);
          if (chatlog != null)
				return chatlog;
		
           var request = new RestRequest (id +"", HttpMethod.Get); 
           request.ContentType = ContentTypes.Json;
		  RestClientUtil.AddHeader (request);
		  // CheckRestResponse is awaited before the content is read. Messages are pulled only when
		  // a log came back, and they replace its Items.
		  var response = await restclient.SendAsync<YChatLog>(request);
           await RestClientUtil.CheckRestResponse(response);
           if(response.Content!= null)
           {
              var messages =  await pullMessages(response  .Content.Id);
		    response.Content.Items = messages;
			return response.Content; 
            }else
              return null;
		}
		
		//GET pollChat
		//find if I have new messages from the other party
		public List<YChatLogMessage> PollMessages(DateTime lastPollTimeUtc)
		{
		
			//simulate no new message
		  	int rand = new Random().Next();
		    // Random().Next() is never negative, so only remainders 0 and 1 continue, about one
		    // poll in five; every other poll returns null.
		    if(rand %10 >1)
				   return null;
			var messages = new List<YChatLogMessage>();
			  
			//just SIGNAL
			if(lastPollTimeUtc.Year < 1900)
			{
			   YChatLogMessage msg = new YChatLogMessage();
				msg.FromUserId = 11;
				msg.ItemType = "signal";
				msg.SentDtUtc = DateTime.Now;
				msg.StringData = "receive-call";
					
				messages.Add (msg);
				return messages;
			}
			
			//Mixed one and two
			if(rand % 10 ==0)
			{
			    YChatLogMessage msg = new YChatLogMessage();
				msg.FromUserId =  11;
				msg.ItemType = "text";
				msg.SentDtUtc = DateTime.Now;
				msg.StringData = "Hi, I can help you";
				
				messages.Add (msg);
			}
			{
				YChatLogMessage msg = new YChatLogMessage();
				msg.FromUserId = 11;
				msg.ItemType = "text";
				msg.SentDtUtc = DateTime.Now;
				msg.StringData = "Another message";
				messages.Add (msg);
			}
			return messages;
		
		}
		
		//POST  chat
		public YChatLogMessage SendChatMessage(YChatLogMessage message)
		{
			if (message.Id == 0)
				message.Id = lastMsgId++;
			return (message);
		}
		
		//POST chatlog
		public async Task<YChatLog> CreateChatLog(YChatLog chatlog)
		{
				var request = new RestRequest ("chatlog", HttpMethod.Post); 
				request.ContentType = ContentTypes.Json;
				request.AddParameter (chatlog);
				RestClientUtil.AddHeader (request);
				try{	
				
                var response = await restclient.SendAsync<YChatLog>(request);
				// A failure status still returns the caller's log with a locally assigned id,
				// whereas a thrown exception returns null.
				if(!response.HttpResponseMessage.IsSuccessStatusCode)
				{
					chatlog.Id = lastMsgId++;;
					return chatlog;
                }
                return response.Content;
                }
				catch(System.Exception ex)
				{
				}
				
				return null;
		}

		
		//apply transaction on ChatLog
		public YTransaction ApplyTransactionOnChatLog(YChatLog chatlog, float amount)
		{
			
			//caculate minutes between two items
			var end = DateTime.UtcNow;
			end = chatlog.EndDtUtc;
			 // Start and end both come from the log. Minutes are truncated and then incremented,
			 // so 2.5 minutes bills 3 and exactly 2 minutes also bills 3.
			 var minutes = (new TimeSpan(end.Ticks - chatlog.StartDtUtc.Ticks)).TotalMinutes;
			YTransaction t = new YTransaction();
			t.Amount = amount;
			t.ChatLogId = chatlog.Id;
			t.ConsultantId = chatlog.ConsultantId;
			t.DeductAddType = "deduct";
			t.StudentId = chatlog.StudentId;
			t.Description = "顾问费用";//固定
			t.TotalTimeInMinutes = (int)minutes+1;
			
			t.TransactionDate = DateTime.UtcNow;
			//1	TransactionType	int
			
			//0 cash in
			//1 cash out
			//2 bank out
			//3 afford out
			//4 chat fee out
			t.TransactionType = 4;
			
			
			 // The result from the transaction data-access object replaces the local one, charged
			 // to the current session user.
			 t = DaoFactory.GetTransactionDao().ApplyTransactionToMyAccount(SessionController.GetInstance().CurrentUser.Id, t);
			
			return t;
		}
		
		public async Task<byte[]> pullMessageBlob (int msgid)
		{
		   var request = new RestRequest ("msgblog", HttpMethod.Get); 
		    request.ContentType = ContentTypes.Json;
		    request.AddQueryString ("msgId", msgid);
	
		    // Exceptions are swallowed and reported as null.
		    try{	var response = await restclient.SendAsync<byte[]>(request);
	
		         return response.Content;
		               
		    }catch(Exception e)
		    {
		    }
		              
		    return null;
		}

		public async Task<List<YChatLogMessage>>  pullMessages(int clogid)
		{
		
           var request = new RestRequest ("pollbychat", HttpMethod.Get); 
		    request.ContentType = ContentTypes.Json;
		   RestClientUtil.AddHeader (request);
		   request.AddQueryString("chatlogId", clogid);
		   
		    try{
		
		  
		    
		    var response = await restclient.SendAsync<List<YChatLogMessage>>(request);
		         await RestClientUtil.CheckRestResponse(response);
		        
		         return response.Content;
		               
		    }catch(Exception e)
		    {
		    }
		              
		    // Failure yields an empty list rather than null.
		    return new List<YChatLogMessage>();
		    
		}
		
	}
}
