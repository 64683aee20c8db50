/*
 * Fetches and saves file assets over HTTP with PortableRest, against the /api/FileAsset/ path
 * under AppConfig.HostURL. That base URL is read once, when the client is built. Each method
 * builds a RestRequest relative to that base, adds headers through RestClientUtil, and sends it.
 * It passes the response to CheckRestResponse before reading Content.
 */
using PortableRest;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using fenmeRen.Config;
using fenmeRen.Model;
using fenmeRen.Utils;

namespace fenmeRen.Dummy
{
    public class DummyFileAssetDao
    {
        private RestClient restclient;
        public DummyFileAssetDao()
        {
            restclient = new RestClient
            {
                BaseUrl = AppConfig.HostURL +
                 "/api/FileAsset/"
            };
            restclient.SetUserAgent("ios");
        }
        public async Task<int> SaveFileAsset(YFileAsset fa)
        {
            RestRequest restRequest = new RestRequest(string.Empty, HttpMethod.Post);
            restRequest.ContentType = ContentTypes.Json;
            restRequest.AddParameter(fa);
            RestClientUtil.AddHeader(restRequest);
            var response = await restclient.SendAsync<object>(restRequest);
            await RestClientUtil.CheckRestResponse(response);
            // The body comes back as an object, is turned into text and is parsed as the new
            // asset's id; "42" gives 42, and text that is not a number throws FormatException.
            return int.Parse(response.Content.ToString());
        }
        public async Task<YFileAsset> GetFileAsset(int id)
        {
            // Appending string.Empty turns the id into the relative path, so id 7 requests
            // /api/FileAsset/7.
            RestRequest restRequest = new RestRequest(id + string.Empty, HttpMethod.Get);
            restRequest.ContentType = ContentTypes.Json;
            restRequest.AddQueryString("dummy", "d");
            RestClientUtil.AddHeader(restRequest);
            var response = await restclient.SendAsync<YFileAsset>(restRequest);
            await RestClientUtil.CheckRestResponse(response);
            // Returns null when the server sends no asset body.
            if (response.Content != null) return response.Content;
            return null;
        }
        public async Task<List<YFileAsset>> GetFilesByOwner(string ownertype, int ownerid)
        {
            // Owner filters travel as query values: type "X" and id 3 give
            // Search?ownerType=X&ownerId=3.
            RestRequest restRequest = new RestRequest("Search", HttpMethod.Get);
            restRequest.ContentType = ContentTypes.Json;
            restRequest.AddQueryString("ownerType", ownertype);
            restRequest.AddQueryString("ownerId", ownerid + string.Empty);
            RestClientUtil.AddHeader(restRequest);
            var response = await restclient.SendAsync<List<YFileAsset>>(restRequest);
            await RestClientUtil.CheckRestResponse(response);
            if (response.Content != null) return response.Content;
            // An empty list instead of null lets callers loop over the result without a null
            // check.
            return new List<YFileAsset>();
        }
    }
}
