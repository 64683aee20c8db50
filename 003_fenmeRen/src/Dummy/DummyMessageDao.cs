/*
 * Wraps the server's message endpoints under AppConfig.HostURL plus "/api/Message/" behind
 * IMessageDao. The constructor builds one RestClient, and every method reuses it. Each method
 * follows the same order: build a GET or POST RestRequest, add query values or a body, attach
 * shared headers through RestClientUtil.AddHeader, send, then pass the response to
 * RestClientUtil.CheckRestResponse. After that check, list queries return the deserialized
 * content, and the int-returning calls map the HTTP status to 1 or -1.
 */
using fenmeRen.Config;
using fenmeRen.Model;
using System;
using fenmeRen.Dao;
using System.Threading.Tasks;
using fenmeRen.Utils;
using System.Net.Http;
using System.Net.Http.Headers;

using PortableRest;

using Newtonsoft.Json;
using System.Collections.Generic;

namespace fenmeRen.Dummy
{
  public class DummyMessageDao : IMessageDao
  {
    /// <summary>
    /// Shared by every request, with its base URL fixed in the constructor, so each request names
    /// only a path relative to it.
    /// </summary>
    private RestClient restclient;
    private int ino;

    private List<YMessage> messages = new List<YMessage>();
    public DummyMessageDao()
		{
      restclient = new RestClient()
      {
        BaseUrl = AppConfig.HostURL + "/api/Message/"
      };

      // Every request sent through this client carries "ios" as its user agent.
      this.restclient.SetUserAgent("ios");
    }
    public async Task<List<YMessage>> GetMyMessagesByCategory(string category, int meid, int ifrom, int isize)
    {
      ///api/Message/mymessagesbycategory
      var request = new RestRequest("mymessagesbycategory", HttpMethod.Get);
      request.ContentType = ContentTypes.Json;

      // Only the exact lowercase strings "system" and "event" match here; every other category
      // sends the caller's meid.
      if (category == "system" || category == "event")
      {
        request.AddQueryString("userId", "0");//将0传给服务端做为标记
      }
      else
        request.AddQueryString("userId", meid + "");
      request.AddQueryString("category", category);

      // Turns an item offset into a page number with integer division, for example ifrom 39 and
      // isize 20 gives 40 / 20 = 2, and ifrom 0 gives page 0. An isize of zero throws
      // DivideByZeroException before any request is sent.
      request.AddQueryString("pageIndex", ((ifrom + 1) / isize) + "");
      request.AddQueryString("pageSize", isize + "");
      RestClientUtil.AddHeader(request);
      RestResponse<List<YMessage>> response = await restclient.SendAsync<List<YMessage>>(request);
      // The check runs before Content is read, so the caller only gets a list after RestClientUtil
      // has inspected the response.
      await RestClientUtil.CheckRestResponse<List<YMessage>>(response);
      return response.Content;
    }



    //-------------------------------mymessages-----------------------------
    public async Task DeleteMessage(YMessage message)
    {
      // Sends to the same "deletereceived" endpoint as DeleteMyReceivedMessage, taking the id from
      // the message object, but returns no status value.
      var request = new RestRequest("deletereceived", HttpMethod.Get);
      request.ContentType = ContentTypes.Json;
      request.AddQueryString("messageId", message.Id + "");
      RestClientUtil.AddHeader(request);
      var response = await restclient.SendAsync<object>(request);
      await RestClientUtil.CheckRestResponse<object>(response);
    }
    //---------------myreceived----------

    public async Task<List<YMessage>> SearchMyMessages(string keyword, int myid, int ifrom, int isize)
    {
      // /api/Message/searchmyreceive?keyword=12&userId=0&pageIndex=0&pageSize=20 
      var request = new RestRequest("searchmyreceive", HttpMethod.Get);
      request.ContentType = ContentTypes.Json;
      request.AddQueryString("keyword", keyword);
      request.AddQueryString("userId", myid + "");
      // Uses the same offset-to-page conversion as GetMyMessagesByCategory, so the same zero-isize
      // rule applies.
      request.AddQueryString("pageIndex", ((ifrom + 1) / isize) + "");
      request.AddQueryString("pageSize", isize + "");
      RestClientUtil.AddHeader(request);
      RestResponse<List<YMessage>> response = await restclient.SendAsync<List<YMessage>>(request);
      await RestClientUtil.CheckRestResponse<List<YMessage>>(response);
      return response.Content;
    }

    public async Task<List<YMessage>> GetMyReceivedMessageFromFriend(int userId, int friendId, int ifrom, int isize)
    {
      //api/Message/receivedfrom?userId=1&friendId=5&pageIndex=0&pageSize=20
      var request = new RestRequest("receivedfrom", HttpMethod.Get);
      request.ContentType = ContentTypes.Json;
      request.AddQueryString("userId", userId + "");
      request.AddQueryString("friendId", friendId + "");
      request.AddQueryString("pageIndex", ((ifrom + 1) / isize) + "");
      request.AddQueryString("pageSize", isize + "");
      RestClientUtil.AddHeader(request);
      RestResponse<List<YMessage>> response = await restclient.SendAsync<List<YMessage>>(request);
      await RestClientUtil.CheckRestResponse<List<YMessage>>(response);
      return response.Content;

    }

    public async Task<int> DeleteMyReceivedMessage(int messageId)
    {
      var request = new RestRequest("deletereceived", HttpMethod.Get);
      request.ContentType = ContentTypes.Json;
      request.AddQueryString("messageId", messageId + "");
      RestClientUtil.AddHeader(request);
      var response = await restclient.SendAsync<object>(request);
      await RestClientUtil.CheckRestResponse<object>(response);
      // Returns 1 for a 2xx status and -1 otherwise. This only happens after CheckRestResponse has
      // handled the response.
      return response.HttpResponseMessage.IsSuccessStatusCode ? 1 : -1;
    }

    public async Task<int> DeleteMySentMessage(int messageId)
    {
      // Mirrors DeleteMyReceivedMessage but targets "deletesent", so sent and received copies are
      // removed through separate endpoints.
      var request = new RestRequest("deletesent", HttpMethod.Get);
      request.ContentType = ContentTypes.Json;
      request.AddQueryString("messageId", messageId + "");
      RestClientUtil.AddHeader(request);
      var response = await restclient.SendAsync<object>(request);
      await RestClientUtil.CheckRestResponse<object>(response);
      return response.HttpResponseMessage.IsSuccessStatusCode ? 1 : -1;
    }


    public async Task<int> SendMessage(YNote message)
    {
      // An empty resource posts directly to the base URL, ".../api/Message/".
      var request = new RestRequest("", HttpMethod.Post);
      // /api/Message
      request.ContentType = ContentTypes.Json;
      // The whole YNote is handed to PortableRest as the request parameter, and no query strings
      // are added.
      request.AddParameter(message);
      RestClientUtil.AddHeader(request);
      var response = await restclient.SendAsync<object>(request);
      await RestClientUtil.CheckRestResponse<object>(response);
      return response.HttpResponseMessage.IsSuccessStatusCode ? 1 : -1;
    }


  }
}
