/*
 * Implements the question-and-answer data access interface by calling a REST service over HTTP.
 * One RestClient, built in the constructor with the QA base URL and an ios user agent, is shared
 * by every method. Each method follows the same sequence: build a RestRequest for a resource name,
 * add query parameters or a JSON body, let RestClientUtil add headers, send it, await
 * RestClientUtil's response check, and then read the deserialized content. The list methods turn
 * the caller's item offset and page size into a server page number. The create methods write the
 * id returned by the server back into the object they were given.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using fenmeRen.Dao;
using fenmeRen.Model;
using System.Net.Http;
using PortableRest;
using fenmeRen.Config;

namespace fenmeRen.Restful
{
    public class RestfulQuestionDao : IQuestionDao
    {
        /// <summary>
        /// Shared by all calls and configured only in the constructor, so a change to its base URL
        /// or user agent affects every request made through this instance.
        /// </summary>
        private RestClient restclient;
        public RestfulQuestionDao()
        {
            restclient = new RestClient();
            // Request resource names are relative to this base, so the hot list, for example, is
            // requested from HostURL followed by /api/QA/hot.
            restclient.BaseUrl = AppConfig.HostURL + "/api/QA/";
            restclient.SetUserAgent<string>("ios");
        }

        /// <summary>
        /// Returns the deserialized list as the server sent it; nothing here replaces a null
        /// Content with an empty list.
        /// </summary>
        public async Task<List<YQuestion>> GetHotQuestions(int userId, int ifrom, int isize)
        {
            List<YQuestion> questions = null;

            RestRequest request = new RestRequest("hot", HttpMethod.Get);
            request.ContentType = ContentTypes.Json;
            request.AddQueryString("userId", userId + string.Empty);
            // Integer division turns the offset into a page number: ifrom 19 with isize 10 gives
            // (19+1)/10 = 2, and ifrom 9 gives 1. An isize of 0 throws DivideByZeroException
            // before anything is sent.
            request.AddQueryString("ifrom", (ifrom + 1) / isize + string.Empty);//服务端页数不是从0开始
            request.AddQueryString("isize", isize + string.Empty);

            Utils.RestClientUtil.AddHeader(request);
            RestResponse<List<YQuestion>> response = await restclient.SendAsync<List<YQuestion>>(request);
            // Awaited before Content is read, so whatever this check does with a failed response
            // happens before the list is returned.
            await Utils.RestClientUtil.CheckRestResponse(response);
            questions = response.Content;
            return questions;
        }

        /// <summary>
        /// Same request shape and paging arithmetic as GetHotQuestions; only the resource name
        /// differs.
        /// </summary>
        public async Task<List<YQuestion>> GetRecommendedQuestions(int userId, int ifrom, int isize)
        {
            List<YQuestion> questions = null;

            RestRequest request = new RestRequest("recommended", HttpMethod.Get);
            request.ContentType = ContentTypes.Json;
            request.AddQueryString("userId", userId + string.Empty);
            request.AddQueryString("ifrom", (ifrom + 1) / isize + string.Empty);//服务端页数不是从0开始
            request.AddQueryString("isize", isize + string.Empty);

            Utils.RestClientUtil.AddHeader(request);

            RestResponse<List<YQuestion>> response = await restclient.SendAsync<List<YQuestion>>(request);
            await Utils.RestClientUtil.CheckRestResponse(response);
            questions = response.Content;
            return questions;
        }

        /// <summary>
        /// Same pattern as the other list queries, against the latest resource.
        /// </summary>
        public async Task<List<YQuestion>> GetLatestQuestions(int userId, int ifrom, int isize)
        {
            List<YQuestion> questions = null;

            RestRequest request = new RestRequest("latest", HttpMethod.Get);
            request.ContentType = ContentTypes.Json;
            request.AddQueryString("userId", userId + string.Empty);
            request.AddQueryString("ifrom", (ifrom + 1) / isize + string.Empty);//服务端页数不是从0开始
            request.AddQueryString("isize", isize + string.Empty);

            Utils.RestClientUtil.AddHeader(request);
            RestResponse<List<YQuestion>> response = await restclient.SendAsync<List<YQuestion>>(request);
            await Utils.RestClientUtil.CheckRestResponse(response);
            questions = response.Content;
            return questions;
        }

        public async Task<List<YQuestion>> GetMyQuestions(int userId, int ifrom, int isize)
        {
            List<YQuestion> questions = null;

            // The userId parameter selects whose questions are listed; paging works as in the
            // other list queries.
            RestRequest request = new RestRequest("myquestion", HttpMethod.Get);
            request.ContentType = ContentTypes.Json;
            request.AddQueryString("userId", userId + string.Empty);
            request.AddQueryString("ifrom", (ifrom + 1) / isize + string.Empty);//服务端页数不是从0开始
            request.AddQueryString("isize", isize + string.Empty);

            Utils.RestClientUtil.AddHeader(request);
            RestResponse<List<YQuestion>> response = await restclient.SendAsync<List<YQuestion>>(request);
            await Utils.RestClientUtil.CheckRestResponse(response);
            questions = response.Content;
            return questions;
        }

        public async Task<List<YQuestion>> GetPaidQuestions(int userId, int ifrom, int isize)
        {
            List<YQuestion> questions = null;

            // The paid list is fetched from the reward resource, not from a resource named after
            // the method.
            RestRequest request = new RestRequest("reward", HttpMethod.Get);
            request.ContentType = ContentTypes.Json;
            request.AddQueryString("userId", userId + string.Empty);
            request.AddQueryString("ifrom", (ifrom + 1) / isize + string.Empty);//服务端页数不是从0开始
            request.AddQueryString("isize", isize + string.Empty);

            Utils.RestClientUtil.AddHeader(request);
            RestResponse<List<YQuestion>> response = await restclient.SendAsync<List<YQuestion>>(request);
            await Utils.RestClientUtil.CheckRestResponse(response);
            questions = response.Content;
            return questions;
        }

        public async Task<List<YQuestion>> SearchQuestions(int userId, string tag, int ifrom, int isize)
        {
            List<YQuestion> questions = null;

            // The tag argument is sent as the keyword parameter, alongside the same userId and
            // paging parameters the other list queries use.
            RestRequest request = new RestRequest("Search", HttpMethod.Get);
            request.ContentType = ContentTypes.Json;
            request.AddQueryString("userId", userId + string.Empty);
            request.AddQueryString("keyword", tag );
            request.AddQueryString("ifrom", (ifrom + 1) / isize + string.Empty);//服务端页数不是从0开始
            request.AddQueryString("isize", isize + string.Empty);

            Utils.RestClientUtil.AddHeader(request);
            RestResponse<List<YQuestion>> response = await restclient.SendAsync<List<YQuestion>>(request);
            await Utils.RestClientUtil.CheckRestResponse(response);
            questions = response.Content;
            return questions;
        }

       


        public async Task<YQuestion> CreateQuestion(YQuestion qc)
        {
            // An empty resource name posts straight to the base URL.
            RestRequest request = new RestRequest(string.Empty, HttpMethod.Post);
            request.ContentType = ContentTypes.Json;
            // The whole question object becomes the request body, sent with the JSON content type
            // set above.
            request.AddParameter(qc);
           
            Utils.RestClientUtil.AddHeader(request);
            // The body is read untyped here and parsed as an integer id below.
            RestResponse<object> response = await restclient.SendAsync<object>(request);
            await Utils.RestClientUtil.CheckRestResponse(response);

            // int.Parse throws FormatException if the body text is not an integer, and a
            // NullReferenceException is thrown if Content is null. On success the caller's own
            // object is updated and returned, not a copy.
            int id = int.Parse(response.Content.ToString());
            qc.Id = id;
            return qc;
        }

        public async Task<YAnswer> CreateAnswer(YAnswer answer)
        {
            RestRequest request = new RestRequest("answer", HttpMethod.Post);
            request.ContentType = ContentTypes.Json;
            // Same as CreateQuestion but posts to the answer resource; the passed answer receives
            // the returned id.
            request.AddParameter(answer);

            Utils.RestClientUtil.AddHeader(request);
            RestResponse<object> response = await restclient.SendAsync<object>(request);
            await Utils.RestClientUtil.CheckRestResponse(response);

            int id = int.Parse(response.Content.ToString());
            answer.Id = id;
            return answer;
        }

        public async Task<List<YAnswer>> GetMyAnswers(int meid, int ifrom, int isize)
        {
            List<YAnswer> answers = null;

            RestRequest request = new RestRequest("getmyanswers", HttpMethod.Get);
            request.ContentType = ContentTypes.Json;
            // The meid argument is sent under the name userId.
            request.AddQueryString("userId", meid + string.Empty);
            // This endpoint names its paging parameters pageIndex and pageSize instead of ifrom
            // and isize, but the page number is computed the same way.
            request.AddQueryString("pageIndex", (ifrom + 1) / isize + string.Empty);//服务端页数不是从0开始
            request.AddQueryString("pageSize", isize + string.Empty);

            Utils.RestClientUtil.AddHeader(request);
            RestResponse<List<YAnswer>> response = await restclient.SendAsync<List<YAnswer>>(request);
            await Utils.RestClientUtil.CheckRestResponse(response);
            answers = response.Content;
            return answers;
        }

        public async Task<YQuestion> GetQuestion(int id)
        {
            // The id itself is the resource path, so id 42 requests HostURL/api/QA/42.
            RestRequest request = new RestRequest(id + string.Empty, HttpMethod.Get);
            request.ContentType = ContentTypes.Json;
            request.AddQueryString("dummy", "d");

            Utils.RestClientUtil.AddHeader(request);
            RestResponse<YQuestion> response = await restclient.SendAsync<YQuestion>(request);
            await Utils.RestClientUtil.CheckRestResponse(response);

            return response.Content;
        }

        /// <summary>
        /// Not paged: every answer the server returns for the question comes back in one list, and
        /// the user id is sent along with the question id.
        /// </summary>
        public async Task<List<YAnswer>> GetAnswers4Question(int userid,int id)
        {
            RestRequest request = new RestRequest("getanswers", HttpMethod.Get);
            request.ContentType = ContentTypes.Json;
            request.AddQueryString("questionId", id + string.Empty);
            request.AddQueryString("userId", userid + string.Empty);

            Utils.RestClientUtil.AddHeader(request);
            RestResponse<List<YAnswer>> response = await restclient.SendAsync<List<YAnswer>>(request);
            await Utils.RestClientUtil.CheckRestResponse(response);

            return response.Content;
        }

        /// <summary>
        /// The like and unlike calls are GET requests whose effect is chosen by the resource name.
        /// Their response content is discarded, so only the awaited check on the response affects
        /// the caller.
        /// </summary>
        public async Task ILikeQuestion(int userid, int id)
        {
            RestRequest request = new RestRequest("likequestion", HttpMethod.Get);
            request.ContentType = ContentTypes.Json;
            request.AddQueryString("userId", userid + string.Empty);
            request.AddQueryString("questionId", id + string.Empty);

            Utils.RestClientUtil.AddHeader(request);
            RestResponse<object> response = await restclient.SendAsync<object>(request);
            await Utils.RestClientUtil.CheckRestResponse(response);
        }

        public async Task ILikeAnswer(int userid, int id)
        {
            // Answers are identified by an answerId parameter where the question calls use
            // questionId.
            RestRequest request = new RestRequest("likeanswer", HttpMethod.Get);
            request.ContentType = ContentTypes.Json;
            request.AddQueryString("userId", userid + string.Empty);
            request.AddQueryString("answerId", id + string.Empty);

            Utils.RestClientUtil.AddHeader(request);
            RestResponse<object> response = await restclient.SendAsync<object>(request);
            await Utils.RestClientUtil.CheckRestResponse(response);
        }

        public async Task IDisLikeQuestion(int userid, int id)
        {
            // Same parameters as ILikeQuestion, sent to the unlikequestion resource.
            RestRequest request = new RestRequest("unlikequestion", HttpMethod.Get);
            request.ContentType = ContentTypes.Json;
            request.AddQueryString("userId", userid + string.Empty);
            request.AddQueryString("questionId", id + string.Empty);

            Utils.RestClientUtil.AddHeader(request);
            RestResponse<object> response = await restclient.SendAsync<object>(request);
            await Utils.RestClientUtil.CheckRestResponse(response);
        }

        public async Task IDisLikeAnswer(int userid, int id)
        {
            // Same parameters as ILikeAnswer, sent to the unlikeanswer resource.
            RestRequest request = new RestRequest("unlikeanswer", HttpMethod.Get);
            request.ContentType = ContentTypes.Json;
            request.AddQueryString("userId", userid + string.Empty);
            request.AddQueryString("answerId", id + string.Empty);

            Utils.RestClientUtil.AddHeader(request);
            RestResponse<object> response = await restclient.SendAsync<object>(request);
            await Utils.RestClientUtil.CheckRestResponse(response);
        }
    }
}
