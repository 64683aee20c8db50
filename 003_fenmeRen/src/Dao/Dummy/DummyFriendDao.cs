/*
 * Client-side data access for friend features, calling REST endpoints under the host's
 * /api/friend/, /api/Message/ and /api/user/ paths with PortableRest. Most methods follow one
 * pattern: build a RestRequest for an action name, add query strings or a body, let
 * RestClientUtil.AddHeader add headers, send, then await RestClientUtil.CheckRestResponse before
 * reading Content. When Content is null, list methods fall back to an empty list, id/count methods
 * to -1 and IsFriend to false. The friend client is built once in the constructor and shared; the
 * message client is created lazily and reused, while the user client is rebuilt on every search.
 */
using PortableRest;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using fenmeRen.Config;
using fenmeRen.Model;
using fenmeRen.Utils;

namespace fenmeRen.Dao.Dummy
{
    /// <summary>
    /// Dummy实现
    /// </summary>
    public class DummyFriendDao : IFriendDao
    {
        /// <summary>
        /// Shared by every method that targets the friend endpoints; its BaseUrl is fixed once in
        /// the constructor.
        /// </summary>
        private RestClient restClient;
        /// <summary>
        /// Replaced with a new instance on every SearchFriendsByKeyword call, so it holds only the
        /// client from the latest search.
        /// </summary>
        private RestClient userRestClient;
        /// <summary>
        /// Null until the first GetMyMessagesByUserId call creates it; later calls reuse the same
        /// instance.
        /// </summary>
        private RestClient messageRestClient;
        private HttpClientHandler httpClientHandler;

        public DummyFriendDao()
        {
            restClient = new RestClient
            {
                BaseUrl = AppConfig.HostURL + "/api/friend/",
            };
            // Each client in this class identifies itself with the same "ios" user agent.
            restClient.SetUserAgent("ios");

            httpClientHandler = new HttpClientHandler
            {
                CookieContainer = new CookieContainer(),
            };
        }

        /// <summary>
        /// 根据userId获取我的好友列表
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public async Task<List<YFriend>> GetFriendsByUserId(int userId)
        {
            // Asks the MyFriend action for the friends of userId, passed as a query string.
            var request = new RestRequest("MyFriend", HttpMethod.Get);
            request.ContentType = ContentTypes.Json;
            request.AddQueryString("userId", userId);
            RestClientUtil.AddHeader(request);

            // The reply body is deserialized into List<YFriend>; a null Content drops through to
            // an empty list, so callers never receive null.
            var resp = await restClient.SendAsync<List<YFriend>>(request);
            // Awaited before Content is read, so whatever this check does to a failed response
            // happens first.
            await RestClientUtil.CheckRestResponse(resp);
            if (resp.Content != null)
            {
                return resp.Content;
            }

            return new List<YFriend>();
        }

        /// <summary>
        /// 发送好友请求
        /// </summary>
        /// <param name="friend"></param>
        /// <returns></returns>
        public async Task<int> SendFriendRequest(YFriend friend)
        {
            // An empty resource name posts to the friend base URL itself, with the friend object
            // passed to AddParameter.
            var request = new RestRequest(string.Empty, HttpMethod.Post);
            request.ContentType = ContentTypes.Json;
            request.AddParameter(friend);
            RestClientUtil.AddHeader(request);

            var resp = await restClient.SendAsync<object>(request);
            await RestClientUtil.CheckRestResponse(resp);

            if (resp.Content != null)
            {
                // Content is typed as object, so it is turned into text and parsed: a body of 42
                // gives 42, while non-numeric text makes Int32.Parse throw a FormatException that
                // reaches the caller because nothing here catches it.
                return Int32.Parse(resp.Content.ToString());
            }

            return -1;
        }

        /// <summary>
        /// 接受好友请求
        /// </summary>
        /// <param name="friend"></param>
        /// <returns></returns>
        public async Task<int> AcceptFrienRequest(YFriend friend)
        {
            // Only friend.Id is sent, as the friendId query string of a GET; the other fields of
            // friend play no part.
            var request = new RestRequest("Accept", HttpMethod.Get);
            request.ContentType = ContentTypes.Json;
            request.AddQueryString("friendId", friend.Id);
            RestClientUtil.AddHeader(request);

            var resp = await restClient.SendAsync<object>(request);
            await RestClientUtil.CheckRestResponse(resp);

            if (resp.Content != null)
            {
                return Int32.Parse(resp.Content.ToString());
            }

            return -1;
        }

        /// <summary>
        /// 拒绝好友请求
        /// </summary>
        /// <param name="friend"></param>
        /// <returns></returns>
        public async Task<int> RejectFrienRequest(YFriend friend)
        {
            // Same shape as the accept call, differing only in the Reject action name.
            var request = new RestRequest("Reject", HttpMethod.Get);
            request.ContentType = ContentTypes.Json;
            request.AddQueryString("friendId", friend.Id);
            RestClientUtil.AddHeader(request);

            var resp = await restClient.SendAsync<object>(request);
            await RestClientUtil.CheckRestResponse(resp);

            if (resp.Content != null)
            {
                return Int32.Parse(resp.Content.ToString());
            }

            return -1;
        }

        public async Task<List<YMessage>> GetMyMessagesByUserId(int userId)
        {
            var data = new List<YMessage>();

            // temp intergrate Message Controller here.
            if (messageRestClient == null)
            {
                // Created only on the first call; the null check lets later calls reuse this
                // client.
                messageRestClient = new RestClient();
                messageRestClient.SetUserAgent("ios");
            }
            // BaseUrl is reassigned from AppConfig.HostURL on every call, not only when the client
            // is first created.
            messageRestClient.BaseUrl = AppConfig.HostURL + "/api/Message/";
            // The MyFriend action here is resolved against the /api/Message/ base, not the friend
            // base.
            var request = new RestRequest("MyFriend", HttpMethod.Get);
            request.ContentType = ContentTypes.Json;
            request.AddQueryString("userId", userId);
            RestClientUtil.AddHeader(request);

            var resp = await messageRestClient.SendAsync<List<YMessage>>(request);
            await RestClientUtil.CheckRestResponse(resp);
            if (resp.Content != null)
            {
                return resp.Content;
            }

            return new List<YMessage>();
        }

        /// <summary>
        /// 获取推荐好友
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public async Task<List<YFriend>> GetRecommendedFriendsByUserId(int userId)
        {
            // Any exception thrown inside this block, including from the response check or
            // Int-free deserialization of the list, is caught and discarded, so callers get an
            // empty list rather than an error.
            try
            {
                var request = new RestRequest("recommend", HttpMethod.Get);
                request.ContentType = ContentTypes.Json;
                request.AddQueryString("userId", userId);
                RestClientUtil.AddHeader(request);

                var resp = await restClient.SendAsync<List<YFriend>>(request);
                await RestClientUtil.CheckRestResponse(resp);

                if (resp.Content != null)
                {
                    return resp.Content;
                }
            }
            catch (Exception ex)
            {
            }

            return new List<YFriend>();
        }

        /// <summary>
        /// 搜索好友和老师
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="keyword"></param>
        /// <param name="userType"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public async Task<List<YFriend>> SearchFriendsByKeyword(int userId, string keyword, int userType, int pageIndex = 0, int pageSize = 20)
        {
            try
            {
                // A fresh client pointed at /api/user/ is built for each search and stored in the
                // field.
                userRestClient = new RestClient
                {
                    BaseUrl = AppConfig.HostURL + "/api/user/",
                };
                userRestClient.SetUserAgent("ios");

                var request = new RestRequest("SearchKey", HttpMethod.Get);
                request.ContentType = ContentTypes.Json;
                // Five query strings are sent; a call that omits paging sends pageIndex=0 and
                // pageSize=20.
                request.AddQueryString("userId", userId);
                request.AddQueryString("keyword", keyword);
                request.AddQueryString("userType", userType);
                request.AddQueryString("pageIndex", pageIndex);
                request.AddQueryString("pageSize", pageSize);
                RestClientUtil.AddHeader(request);

                var resp = await userRestClient.SendAsync<List<YFriend>>(request);
                await RestClientUtil.CheckRestResponse(resp);

                if (resp.Content != null)
                {
                    return resp.Content;
                }
            } catch (Exception ex)
            {

            }

            // Reached both when Content is null and when the block above threw.
            return new List<YFriend>();
        }

        /// <summary>
        /// 根据userId获取我的待定好友请求列表
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public async Task<List<YFriend>> GetMyFriendRequestsByUserId(int userId)
        {
            // The MyPending action returns the pending friend requests for userId.
            var request = new RestRequest("MyPending", HttpMethod.Get);
            request.ContentType = ContentTypes.Json;
            request.AddQueryString("userId", userId);
            RestClientUtil.AddHeader(request);

            var resp = await restClient.SendAsync<List<YFriend>>(request);
            await RestClientUtil.CheckRestResponse(resp);
            if (resp.Content != null)
            {
                return resp.Content;
            }

            return new List<YFriend>();
        }

        /// <summary>
        /// 发送邀请
        /// </summary>
        /// <param name="referral"></param>
        /// <returns></returns>
        public async Task<int> SendInviteToFriend(Referral referral)
        {
            // Posts the referral object to the referral action; the reply is parsed the same way
            // as in SendFriendRequest.
            var request = new RestRequest("referral", HttpMethod.Post);
            request.ContentType = ContentTypes.Json;
            request.AddParameter(referral);
            RestClientUtil.AddHeader(request);

            var resp = await restClient.SendAsync<object>(request);
            await RestClientUtil.CheckRestResponse(resp);

            if (resp.Content != null)
            {
                return Int32.Parse(resp.Content.ToString());
            }

            return -1;
        }

        /// <summary>
        /// 删除好友
        /// </summary>
        /// <param name="friendId"></param>
        /// <returns></returns>
        public async Task<int> DeleteFriend(int friendId)
        {
            // Deletion is requested with a GET carrying friendId; the parsed reply or -1 is
            // returned.
            var request = new RestRequest("delete", HttpMethod.Get);
            request.ContentType = ContentTypes.Json;
            request.AddQueryString("friendId", friendId);
            RestClientUtil.AddHeader(request);

            var resp = await restClient.SendAsync<object>(request);
            await RestClientUtil.CheckRestResponse(resp);

            if (resp.Content != null)
            {
                return Int32.Parse(resp.Content.ToString());
            }

            return -1;
        }

        /// <summary>
        /// 是否是好友
        /// </summary>
        /// <param name="otherId"></param>
        /// <param name="meId"></param>
        /// <returns></returns>
        public async Task<bool> IsFriend(int otherId, int meId)
        {
            // otherId travels as the youId query string and meId as meId.
            var request = new RestRequest("IsFriend", HttpMethod.Get);
            request.ContentType = ContentTypes.Json;
            request.AddQueryString("youId", otherId);
            request.AddQueryString("meId", meId);

            // The reply is read straight from Content: text such as "true" or "False" parses
            // case-insensitively, any other text makes Boolean.Parse throw, and no content yields
            // false.
            var resp = await restClient.SendAsync<object>(request);
            if (resp.Content != null)
            {
                return Boolean.Parse(resp.Content.ToString());
            }

            return false;
        }
    }
}
