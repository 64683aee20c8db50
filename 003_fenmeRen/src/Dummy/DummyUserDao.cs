/*
 * Implements the user data-access interface by sending PortableRest requests to three endpoints
 * under the configured host: user, user tag and user education. Most methods build a JSON request,
 * add auth headers through RestClientUtil.AddHeader where the endpoint needs them, await
 * SendAsync, and then return the deserialized content or fall back to searching the local users
 * list. GetMyAccount caches the fetched account in a field that ApplyTransactionToMyAccount later
 * changes in place, so it has to run first. Password retrieval by email and the transaction list
 * are built locally, without any request.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using PortableRest;
using fenmeRen.Config;
using fenmeRen.Controller;
using fenmeRen.Dao;
using fenmeRen.Model;
using fenmeRen.Utils;


namespace fenmeRen.Dummy
{

	public class DummyUserDao : IUserDao
	{

		/// <summary>
		/// Client for the /api/user/ endpoints, used by login, search, lookup by id, registration,
		/// account, password reset and profile changes.
		/// </summary>
		RestClient restclient;

		RestClient userTagRestClient;
		RestClient educationRestClient;

		/// <summary>
		/// Searched when a response has no content. List.Find returns null when nothing matches, so
		/// these fallbacks yield null unless entries exist.
		/// </summary>
		List<YUser> users = new List<YUser>();

		/// <summary>
		/// Null until GetMyAccount completes. ApplyTransactionToMyAccount dereferences it, so
		/// calling that method earlier throws NullReferenceException.
		/// </summary>
		YAccount myaccount;


		HttpClientHandler httpClientHandler;

		public DummyUserDao()
		{
			restclient = new RestClient { BaseUrl = AppConfig.HostURL + "/api/user/" };
			restclient.SetUserAgent("ios");

			userTagRestClient = new RestClient { BaseUrl = AppConfig.HostURL + "/api/usertag/" };
			userTagRestClient.SetUserAgent("ios");

			educationRestClient = new RestClient { BaseUrl = AppConfig.HostURL + "/api/UserEducation/" };
			educationRestClient.SetUserAgent("ios");

			httpClientHandler = new HttpClientHandler();
			httpClientHandler.CookieContainer = new CookieContainer();
		}

		public async Task<YUser> LoginUser(string login, string password)
		{
			// The credentials travel as a JSON body wrapped in a YUser.
			RestRequest request = new RestRequest("login", HttpMethod.Post);
			request.ContentType = ContentTypes.Json;

			request.AddParameter(new YUser { LoginName = login, Password = password });

			var restResponse = await restclient.SendAsync<YUser>(request);
			// The response is checked before its content is read, so a failing status surfaces
			// from here rather than as a null result.
			await RestClientUtil.CheckRestResponse(restResponse);

			if (restResponse.Content != null)
			{
				return restResponse.Content;
			}
            else
            {
                return users.Find(t=>t.LoginName==login);
            }
		}


		public async Task<YUser> QueryUserByLogin(string login)
		{
			RestRequest request = new RestRequest("Search", HttpMethod.Get);
			request.ContentType = ContentTypes.Json;

			request.AddQueryString("loginName", login);
			var restResponse = await restclient.SendAsync<YUser>(request);

			if (restResponse.Content != null)
				return restResponse.Content;
            else
            {
                return users.Find(t=>t.LoginName==login);
            }
		}


		public async Task<YUser> QueryUserById(int id)
		{
			// The id becomes the relative path, so id 42 requests "42" under the user base URL.
			RestRequest request = new RestRequest(id + "", HttpMethod.Get);
			request.ContentType = ContentTypes.Json;

			request.AddQueryString("loginName", id);
			var restResponse = await restclient.SendAsync<YUser>(request);

			// A NullReferenceException captured by the send yields null outright, without
			// consulting the users list.
			if (restResponse.Exception is NullReferenceException)
			{
				return null;
			}
            else
			if (restResponse.Content != null)
				return restResponse.Content;
			else
			{
				return users.Find(t => t.Id == id);
			}
        }

        /// <summary>
        /// The server answers with the new id as its body. A value of -1 signals failure, and the
        /// reason comes in the "error" response header.
        /// </summary>
        public async Task<YUser> RegisterUser(YUser user)
		{
			RestRequest request = new RestRequest(string.Empty, HttpMethod.Post);
			request.ContentType = ContentTypes.Json;

			request.AddParameter(user);

			var restResponse = await restclient.SendAsync<object>(request);

			// In this case the user is returned unchanged, so its Id keeps whatever value it had
			// on entry.
			if (restResponse.Exception is NullReferenceException)
			{
				return user;
			}

			await RestClientUtil.CheckRestResponse(restResponse);

			int userid;
			// The body is parsed as text, so "17" sets the user's Id to 17. Non-numeric content
			// makes int.Parse throw FormatException.
			userid = int.Parse(restResponse.Content.ToString());

			if(userid == -1)
			{
				// Only the first value of the header becomes the exception message.
				// HttpHeaders.GetValues throws InvalidOperationException when the header is
				// absent.
				var errorValues = restResponse.HttpResponseMessage.Headers.GetValues("error");
				if (errorValues != null)
				{
					var errors = errorValues.GetEnumerator();
					errors.MoveNext();
					throw new Exception(errors.Current);
				}
			}

			user.Id = userid;

			return user;

		}


		public bool RetrievePasswordByEmail(string email)
		{
			if (email == "a@a.com")
            {
				throw new Exception("Cannot find account that matches the email");
			}
			return true;
		}

        public async Task<YAccount> GetMyAccount(int meid)
        {
			{
				RestRequest request = new RestRequest("solnenexAccount", HttpMethod.Get);
				request.ContentType = ContentTypes.Json;
				request.AddQueryString("userId", meid);
				RestClientUtil.AddHeader(request);

				var restResponse = await restclient.SendAsync<YAccount>(request);

                // Cached so that later balance updates act on this same object.
                myaccount = restResponse.Content;
                return myaccount;
            }
        }

		public List<YTransaction> GetMyTransactions(int from, int size)
		{
			var trans = new List<YTransaction>();

			// When from is 10 or more, one item fewer is produced, so from 10 with size 5 returns
			// 4 transactions.
			if (from >= 10)
				size -= 1;

			for (int i=0;i<size;i++)
			{
				// Each generated entry is a deduction of amount 1 with type 4, a numbered
				// description and DateTime's default date.
				var tr = new YTransaction();

				tr.Amount = 1;
				tr.DeductAddType = "deduct";
				tr.Description = "Charged with consultant service" + i;
				tr.TransactionType = 4;
				tr.TransactionDate = default(DateTime);

				trans.Add(tr);
			}

			return trans;
		}

		public async Task<int> ResetPassword(string forEmail)
		{
			RestRequest request = new RestRequest("RequestPasswordReset", HttpMethod.Get);
			request.ContentType = ContentTypes.Json;

			request.AddQueryString("loginName", forEmail);

			var restResponse = await restclient.SendAsync<object>(request);

            // -1000 marks a missing response or empty body. Otherwise the server's integer body is
            // returned as is.
            if(restResponse == null || restResponse.Content == null)
            {
				return -1000;
            }
            else
            {
				return int.Parse(restResponse.Content.ToString());
			}

			
		}

		public void Logoff()
		{
			
		}

        public async Task<YUser> ChangeProfile(YUser u)
        {
            RestRequest request = new RestRequest(string.Empty, HttpMethod.Put);
            request.ContentType = ContentTypes.Json;
            request.AddParameter(u);

			RestClientUtil.AddHeader(request);

			// The response body is ignored, and the same object that was passed in is returned.
			var restResponse = await restclient.SendAsync<object>(request);

            if (restResponse.Exception is NullReferenceException)
			{
				return u;
			}

			await RestClientUtil.CheckRestResponse(restResponse);

			return u;
        }

        public void ApplyTransactionToMyAccount(int meid, YTransaction tran)
		{
			// Only "add" increases the balance. Any other DeductAddType value, including null,
			// subtracts the amount.
			if (tran.DeductAddType == "add")
			{
				myaccount.CurrentBalance += tran.Amount;
			}
			else
			{
				myaccount.CurrentBalance -= tran.Amount;
			}
			myaccount.LastUpdatedDtUtc = DateTime.UtcNow;

            // Asks the front end to refresh the view registered as "accountui" so the new balance
            // shows.
            FrontEndEventManager.GetInstance().RegisterRefreshUIView("accountui");
		}

        /// <summary>
        /// Returns the deserialized tag list, which is null when the response has no content. No
        /// fallback applies here.
        /// </summary>
        public async Task<List<YTag>> GetMyTags(int meid)
        {
			RestRequest request = new RestRequest("GetTags", HttpMethod.Get);
			request.ContentType = ContentTypes.Json;
			request.AddQueryString("userId", meid);
			RestClientUtil.AddHeader(request);

			var restResponse = await userTagRestClient.SendAsync<List<YTag>>(request);

			return restResponse.Content;
		}

        public async Task AddMyTags(int meid, List<int> tagids)
        {
			RestRequest request = new RestRequest("AddTags", HttpMethod.Post);
			request.ContentType = ContentTypes.Json;
            
			request.AddQueryString("userId", meid);
			
            // Adds one tagIds query parameter per id in list order, so an empty list sends only
            // userId.
            for(int i=0;i<tagids.Count;i++)
            {
                request.AddQueryString("tagIds",tagids[i]);
			}
			RestClientUtil.AddHeader(request);

            var restResponse = await userTagRestClient.SendAsync<object>(request);
		}

        public async Task RemoveMyTags(int meid, List<int> tagids)
        {
			RestRequest request = new RestRequest("RemoveTags", HttpMethod.Delete);
			request.ContentType = ContentTypes.Json;

			request.AddQueryString("userId", meid);

			for (int i = 0; i < tagids.Count; i++)
			{
				request.AddQueryString("tagIds", tagids[i]);
			}
            RestClientUtil.AddHeader(request);
			var restResponse = await userTagRestClient.SendAsync<object>(request);
		}

        public async Task updateEducation(YUserEducation ue)
        {
			RestRequest request = null;

			// An Id of 0 marks an education record not yet stored, so it is created with POST. Any
			// other Id is updated with PUT.
			if (ue.Id == 0)
			{
				request = new RestRequest(string.Empty, HttpMethod.Post);
				request.ContentType = ContentTypes.Json;
			}
			else
			{
				request = new RestRequest(string.Empty, HttpMethod.Put);
				request.ContentType = ContentTypes.Json;
			}
			request.AddParameter(ue);

			RestClientUtil.AddHeader(request);


			var restResponse = await educationRestClient.SendAsync<object>(request);
			await RestClientUtil.CheckRestResponse(restResponse);
		}

        public async Task updateEducationFromUser(YUser user)
        {
			YUserEducation education = null;
			// The US record is sent only when a university name is present, and its fields are
			// copied from the US-prefixed user properties.
			if (!string.IsNullOrEmpty(user.USUniversity))
			{
				education = new YUserEducation();
				education.Id = user.USEducationId;
				education.MajorId = user.USMajorId;
				education.SchoolId = user.USSchoolId;
				education.Degree = user.USDegree;
				education.EduTypeId = user.USEduTypeId;
				education.EndDate = user.USStudyEnd;
				education.StartDate = user.USStudyStart;
				education.UserId = user.Id;
				education.SchoolName = user.USUniversity;
				education.MajorName = user.USMajor;
				education.Address = user.USUniversityAddress;
				await this.updateEducation(education);
			}

			// The CN record follows the same rule after the US one. The two requests are awaited
			// in sequence, so an exception from the US update means the CN update is never sent.
			if (!string.IsNullOrEmpty(user.CNUniversity))
			{
				education = new YUserEducation();
				education.Id = user.CNEducationId;
				education.MajorId = user.CNMajorId;
				education.SchoolId = user.CNSchoolId;
				education.Degree = user.CNDegree;
				education.EduTypeId = user.CNEduTypeId;
				education.EndDate = user.CNStudyEnd;
				education.StartDate = user.CNStudyStart;
				education.UserId = user.Id;
				education.SchoolName = user.CNUniversity;
				education.MajorName = user.CNMajor;
				education.Address = user.CNUniversityAddress;
				await this.updateEducation(education);
			}
		}
	}

}
