/*
 * Fetches tags over HTTP from the UserTag API under the configured host and builds a two-level
 * tree. GetRootTags requests the category list, then every tag through GetAllTags. It appends each
 * tag to the Leaftags of the category whose Id equals the tag's TagCategoryId, and returns the
 * category list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PortableRest;
using fenmeRen.Model;
using fenmeRen.Dao;
using Newtonsoft.Json;
using fenmeRen.Config;

namespace fenmeRen.Restful
{
    public class RestfulTagDao : ITagDao
    {
 
        RestClient restclient;
 
        public RestfulTagDao()
        {
            restclient = new RestClient { BaseUrl = AppConfig.HostURL + "/api/UserTag/" };
            restclient.SetUserAgent("ios");
        }
        public async Task<List<YTag>> GetRootTags()
        {
            RestRequest request = new RestRequest("category", System.Net.Http.HttpMethod.Get);
            // I need json response
            request.ContentType = ContentTypes.Json;

            RestResponse<List<YTag>> response = await restclient.SendAsync<List<YTag>>(request);
            List<YTag> allTags = await GetAllTags();
            // Example: with categories 3 and 5 and tags whose TagCategoryId is 3, 0 and 7,
            // category 3 gets one leaf and the other two tags are left out.
            Dictionary<int, YTag> categoryDict = new Dictionary<int, YTag>();
            foreach (YTag tag in response.Content)
            {
                // A repeated Id overwrites the earlier entry, so only the last category object
                // with that Id receives leaves.
                categoryDict[tag.Id] = tag;
            }

            foreach (YTag tag in allTags)
            {
                if (tag.TagCategoryId == 0)
                {
                    continue;
                }
                if (categoryDict.ContainsKey(tag.TagCategoryId))
                {
                    if (categoryDict[tag.TagCategoryId].Leaftags == null)
                    {
                        // Leaftags is created only when the first leaf arrives, so a category with
                        // no tags keeps a null list.
                        categoryDict[tag.TagCategoryId].Leaftags = new List<YTag>();
                    }
                    categoryDict[tag.TagCategoryId].Leaftags.Add(tag); 
                }
            }
          
            return response.Content;
        }
        public async Task<List<YTag>> GetAllTags()
        {
            RestRequest request = new RestRequest(string.Empty, System.Net.Http.HttpMethod.Get);
            // I need json response
            request.ContentType = ContentTypes.Json;
            request.AddQueryString("dummy", "");

            RestResponse<List<YTag>> response = await restclient.SendAsync<List<YTag>>(request);

            return response.Content;
        }
        public async Task<YTag> GetTagById(int id)
        {
            return null;
        }
        public async Task<List<YTag>> GetTagsStartswithName(string tag)
        {
            return null;
        }
    }
}
