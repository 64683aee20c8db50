/*
 * Consultant data access that calls the host's REST API through PortableRest: one client is rooted
 * at /api/Consultant/ and a second at /api/UserEducation/. Most methods follow the same order:
 * build a GET request, add headers with RestClientUtil.AddHeader, send it, await
 * RestClientUtil.CheckRestResponse, and only then read Content. Paged queries turn an item offset
 * and page size into a page index with integer division. Two static lists, samplelist and mylist,
 * are shared by every instance.
 */
using System;
using fenmeRen.Model;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using System.Threading.Tasks;
using fenmeRen.Config;
using fenmeRen.Utils;
using PortableRest;

namespace fenmeRen.Dao.Dummy
{
    public class DummyConsultantDao: IConsultantDao
    {
        /// <summary>
        /// Client for consultant endpoints; relative resource paths resolve under /api/Consultant/.
        /// </summary>
        private RestClient restclient;
        /// <summary>
        /// Used only by PopulateEducation, so its relative paths resolve under /api/UserEducation/.
        /// </summary>
        private RestClient educationRestClient;

        public DummyConsultantDao()
        {
            restclient = new RestClient { BaseUrl = AppConfig.HostURL + "/api/Consultant/" };
            restclient.SetUserAgent("ios");
            educationRestClient = new RestClient { BaseUrl = AppConfig.HostURL + "/api/UserEducation/" };
            educationRestClient.SetUserAgent("ios");
            // samplelist is static, so each new instance replaces the list that all instances
            // share.
            samplelist =  new List<YConsultant>();
        }
        #region consultant list

        /// <summary>
        /// Static and null until the first instance is constructed.
        /// </summary>
        public static  List<YConsultant> samplelist = null;


        public async Task<List<YConsultant>> QuerySampleConsultantsList(int userid,int from, int size)
        {
            RestRequest restRequest = new RestRequest("hotconsultants/", HttpMethod.Get);
            restRequest.ContentType = ContentTypes.Json;
            restRequest.AddQueryString("userId", userid+"");

            // Integer division turns the offset into a page index: from=0,size=10 gives 0; from=9
            // gives 1; from=10 also gives 1. A size of 0 throws DivideByZeroException.
            restRequest.AddQueryString("pageIndex", ((from + 1) / size) + "");
           restRequest.AddQueryString("pageSize",size);

            RestClientUtil.AddHeader(restRequest);


            RestResponse<List<YConsultant>> result = await restclient.SendAsync<List<YConsultant>>(restRequest);

            // Content is read only after this check has completed.
            await RestClientUtil.CheckRestResponse(result);

            // A missing body becomes an empty list, so callers can enumerate the result without a
            // null check.
            if (result.Content == null)
                return new List<YConsultant>();
            return result.Content;
        }
        #endregion
        #region consultant
        public async Task<YConsultant> GetConsultantById(int id)
        {
            // The id becomes the path segment, giving /api/Consultant/{id}.
            RestRequest restRequest = new RestRequest(id + "", HttpMethod.Get);
            restRequest.ContentType = ContentTypes.Json;
            restRequest.AddQueryString("dummy", string.Empty);

            RestClientUtil.AddHeader(restRequest);

            RestResponse<YConsultant> result = await restclient.SendAsync<YConsultant>(restRequest);

            await RestClientUtil.CheckRestResponse(result);

            // Unlike the list queries, a missing body yields null rather than an empty object.
            if (result.Content != null)
                return result.Content;
            else
                return null;
        }
        #endregion

        #region consultant mylist
        public async Task<List<YMyConsultant>> QueryMyConsultantsList(int myid)
        {
            RestRequest restRequest = new RestRequest("favorite/" + myid, HttpMethod.Get);
            restRequest.ContentType = ContentTypes.Json;

            RestClientUtil.AddHeader(restRequest);

            // The body is read as plain YConsultant records and each one is wrapped in a new
            // YMyConsultant below.
            RestResponse<List<YConsultant>> result = await restclient.SendAsync<List<YConsultant>>(restRequest);

            await RestClientUtil.CheckRestResponse(result);

            // With no body, the static mylist is returned; it has no initializer, so it is null
            // unless something has assigned it.
            if(result.Content != null)
            {
                List<YMyConsultant> newmylist = new List<YMyConsultant>();
                foreach (var c in result.Content)
                {
                    var yc = new YMyConsultant { TheConsultant = c };
                    newmylist.Add(yc);
                }
                return newmylist;
            }
            else
                return mylist;
        }

        /// <summary>
        /// Returns true only when the server sends a non-null body. Any exception raised while
        /// sending or checking is caught and reported as false.
        /// </summary>
        public  async Task<bool> RemoveConsultantFromMyList(int meid, YConsultant yc)
        {
            RestRequest restRequest = new RestRequest("RemoveFavoriteConsultant", HttpMethod.Get);
            restRequest.ContentType = ContentTypes.Json;
            restRequest.AddQueryString("userId", meid + "");
            restRequest.AddQueryString("consultantId", yc.Id + "");
            
            RestClientUtil.AddHeader(restRequest);


            try
            {
                RestResponse<object> result = await restclient.SendAsync<object>(restRequest);

                await RestClientUtil.CheckRestResponse(result);

                if (result.Content != null)
                    return true;
                else
                    return false;
            }
            catch(Exception e)
            {
                return false;
            }
        }
        #endregion
        #region consultant search

        /// <summary>
        /// Keyword search that uses the same offset-to-page-index formula as
        /// QuerySampleConsultantsList.
        /// </summary>
        public async Task<List<YConsultant>> QueryConsultantsList(string text, int from, int size)
        {
            RestRequest restRequest = new RestRequest("Search", HttpMethod.Get);
            restRequest.ContentType = ContentTypes.Json;
            restRequest.AddQueryString("keyword", text);

            restRequest.AddQueryString("pageIndex", ((from + 1) / size) + "");
            restRequest.AddQueryString("pageSize", size);

            RestClientUtil.AddHeader(restRequest);


            RestResponse<List<YConsultant>> result = await restclient.SendAsync<List<YConsultant>>(restRequest);

            await RestClientUtil.CheckRestResponse(result);

            if (result.Content != null)
                return result.Content;
            return new List<YConsultant>();
        }
        #endregion

        #region available consultant

        public async Task<List<YConsultant>> GetAvailableConsultants(int from, int size)
        {
            RestRequest restRequest = new RestRequest("available", HttpMethod.Get);
            restRequest.ContentType = ContentTypes.Json;
            // Despite its name, ifrom carries the page index, not the raw offset, and isize
            // carries the page size.
            restRequest.AddQueryString("ifrom",(((from + 1) / size)) +"");
            restRequest.AddQueryString("isize",size + "");


            RestClientUtil.AddHeader(restRequest);
            // Any exception from sending or checking is swallowed, and execution falls through to
            // the empty list below.
            try
            {
                RestResponse<List<YConsultant>> result = await restclient.SendAsync<List<YConsultant>>(restRequest);
                await RestClientUtil.CheckRestResponse(result);

                if (result.Content != null)
                    return result.Content;
            }catch(Exception e)
            {
            }

            return new List<YConsultant>();
        }
        #endregion
        #region favorite
        /// <summary>
        /// Returns true whenever CheckRestResponse completes without throwing. The response body is
        /// never inspected.
        /// </summary>
        public async Task<bool> AddConsultant2MyList(int meid,YConsultant consultant)
        {
            RestRequest restRequest = new RestRequest("AddFavoriteConsultant", HttpMethod.Get);
            restRequest.ContentType = ContentTypes.Json;
            restRequest.AddQueryString("userId", meid );
            restRequest.AddQueryString("consultantId", consultant.Id + "");

            RestClientUtil.AddHeader(restRequest);


            RestResponse<object> result = await restclient.SendAsync<object>(restRequest);

            await RestClientUtil.CheckRestResponse(result);

            return true;
        }
        #endregion

        #region education
        /// <summary>
        /// Fetches the user's education records, orders them by end date, and copies the first
        /// record into the US* fields and the second into the CN* fields. Fields whose record is
        /// absent keep their previous values, and extra records beyond two are ignored.
        /// </summary>
        public async Task PopulateEducation(YUser user)
        {

            // This request goes through educationRestClient, so "Search" resolves under
            // /api/UserEducation/ rather than /api/Consultant/.
            RestRequest restRequest = new RestRequest("Search", HttpMethod.Get);
            restRequest.ContentType = ContentTypes.Json;
            restRequest.AddQueryString("userId", user.Id+"");

            RestClientUtil.AddHeader(restRequest);


            RestResponse<List<YUserEducation>> result = await educationRestClient.SendAsync<List<YUserEducation>>(restRequest);

            await RestClientUtil.CheckRestResponse(result);

            if (result.Content != null)
            {
                // Later end dates sort first and a record with no end date after those with one;
                // records with equal end dates compare equal.
                result.Content.Sort((YUserEducation t, YUserEducation m) =>
                {
                    return Nullable.Compare(m.EndDate, t.EndDate);
                });
                var edus = result.Content;
                // Example: records ending 2019, none and 2015 sort as 2019, 2015, none. The 2019
                // record fills the US* fields and the 2015 record fills the CN* fields.
                if (edus.Count >= 1)
                {
                    user.USSchoolId = edus[0].SchoolId;
                    user.USMajorId = edus[0].MajorId;
                    user.USEducationId = edus[0].Id;
                    user.USUniversity = edus[0].SchoolName;
                    user.USMajor = edus[0].MajorName;
                    user.USDegree = edus[0].Degree;
                    user.USStudyStart = edus[0].StartDate;
                    user.USStudyEnd = edus[0].EndDate;
                    user.USEduTypeId = edus[0].EduTypeId;
                    user.USUniversityAddress = edus[0].Address;
                }

                // Only reached with at least two records, so edus[1] exists here.
                if (edus.Count >= 2)
                {
                    user.CNSchoolId = edus[1].SchoolId;
                    user.CNMajorId = edus[1].MajorId;
                    user.CNEducationId = edus[1].Id;
                    user.CNUniversity = edus[1].SchoolName;
                    user.CNMajor = edus[1].MajorName;
                    user.CNDegree = edus[1].Degree;
                    user.CNStudyStart = edus[1].StartDate;
                    user.CNStudyEnd = edus[1].EndDate;
                    user.CNEduTypeId = edus[1].EduTypeId;
                    user.CNUniversityAddress = edus[1].Address;
                }
            }

        }
        #endregion
        /// <summary>
        /// The body is converted to text and parsed as an int. A null body throws
        /// NullReferenceException, and non-integer text throws FormatException.
        /// </summary>
        public async Task<int> GetOnlineStatus(int cid)
        {


            RestRequest restRequest = new RestRequest("onlinestatus", HttpMethod.Get);
            restRequest.ContentType = ContentTypes.Json;
            restRequest.AddQueryString("userId", cid);

            RestClientUtil.AddHeader(restRequest);


            RestResponse<object> result = await restclient.SendAsync<object>(restRequest);

            await RestClientUtil.CheckRestResponse(result);

            return int.Parse(result.Content.ToString());
        }
        #region save consultant

        /// <summary>
        /// POSTs the serialized consultant to the base URL itself. Success is judged directly from
        /// the HTTP status code. On failure, the thrown message carries the transport exception's
        /// message when there is one.
        /// </summary>
        public async Task<bool> SaveConsultant(YConsultant yc)
        {
            RestRequest restRequest = new RestRequest("", HttpMethod.Post);
            restRequest.ContentType = ContentTypes.Json;

            restRequest.AddParameter(yc);


            RestResponse<object> result = await restclient.SendAsync<object>(restRequest);

            if (!result.HttpResponseMessage.IsSuccessStatusCode)
                throw new Exception("Failed:" + (result.Exception == null ? string.Empty : result.Exception.Message));

            return true;
        }
        #endregion

        /// <summary>
        /// Static fallback returned by QueryMyConsultantsList when the server sends no body.
        /// </summary>
        public static List<YMyConsultant> mylist;
    }
}
