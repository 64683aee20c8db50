/*
 * Implements the avatar data-access calls as HTTP requests to the host's avatar API through one
 * REST client, whose base address and user agent are set in the constructor. The two reads send
 * the user id as a query string to the original or thumbnail resource and return the deserialized
 * Avatar, or null after logging any exception. The update posts the avatar as the body with the
 * session token header and turns the outcome into an integer code.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Net.Http;
using fenmeRen.Dao;
using fenmeRen.Model;
using fenmeRen.Config;
using PortableRest;
using fenmeRen.Controller;
using fenmeRen.Utils;

namespace fenmeRen.Dummy
{
    public class DummyAvatarDao : IAvatarDao
    {
        List<YChatLog> chatlogs = new List<YChatLog>();
        public DummyAvatarDao()
        {
            restclient = new PortableRest.RestClient();
           restclient.BaseUrl = AppConfig.HostURL + "/api/avatar/";
            restclient.SetUserAgent("ios");
        }
        public async Task<Avatar> GetAvatar(int userId)
        {
            try
            {
                RestRequest request = new RestRequest("original", HttpMethod.Get);
                request.ContentType = ContentTypes.Json;
                request.AddQueryString("userId", userId);
                RestResponse<Avatar> response = await restclient.SendAsync<Avatar>(request);
                return response.Content;
                
            }
            catch (Exception e)
            {
                // Only the message is written to debug output; the caller sees just the null
                // below.
                Debug.WriteLine(e.Message);
            }
            return null;
        }

        public async Task<Avatar> GetThumbnailAvatar(int userId)
        {
            try
            {
                RestRequest request = new RestRequest("thumbnail", HttpMethod.Get);
                request.ContentType = ContentTypes.Json;
                request.AddQueryString("userId", userId);
                RestResponse<Avatar> response = await restclient.SendAsync<Avatar>(request);
                return response.Content;

            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
            }
            return null;
        }

        public async Task<int> ChangeAvatar(Avatar avatar)
        {
            try
            {
                RestRequest request = new RestRequest(String.Empty, HttpMethod.Post);
                request.ContentType = ContentTypes.Json;
                // The whole Avatar object becomes the request body; no query string is added here.
                request.AddParameter(avatar);
                // Adds the login-based token header, only when a user is signed in.
                RestClientUtil.AddHeader(request);
                RestResponse<Object> response = await restclient.SendAsync<Object>(request);
                await RestClientUtil.CheckRestResponse(response);

                // An error status makes CheckRestResponse throw before this line, so such a
                // failure ends in the catch below rather than here.
                return response.HttpResponseMessage.IsSuccessStatusCode ? 1 : -1;
            }
            catch (Exception e)
            {
            }
            // Any exception, including the one CheckRestResponse raises for an error status, is
            // swallowed and reported as -9999.
            return -9999;
        }
        RestClient restclient;
    }
}
