/*
 * Reads and creates transactions through a REST service under the host's /api/Transaction/ path,
 * and keeps a static in-memory list of the user's transactions. The list query replaces that
 * cache, and the consultant query filters it, fetching only when the cache is empty. Applying a
 * transaction adds it to the cache and hands it to the user DAO. Purchase and Alipay calls send
 * their values as query strings and read the server's reply as an integer.
 */
using fenmeRen.Config;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using fenmeRen.Model;
using System.Net.Http;
using Microsoft.AspNet.SignalR.Client;
using fenmeRen.Utils;
using fenmeRen.Dao;
using PortableRest;

namespace fenmeRen.Dummy
{
    public class DummyTransactionDao:ITransactionDao
    {
        RestClient restclient;

        public DummyTransactionDao()
        {
        
            restclient = new RestClient { BaseUrl = AppConfig.HostURL + "/api/Transaction/" };
            restclient.SetUserAgent("ios");
          
        }

        /// <summary>
        /// Static, so every instance shares it: the list query replaces it and
        /// ApplyTransactionToMyAccount appends to it.
        /// </summary>
        static List<YTransaction> transactions = new List<YTransaction>();
       

        public async Task<List<YTransaction>> QueryMyTransactionsWithPaging(int myid, int from,int size)
        {
            RestRequest restRequest = new RestRequest("mytran", HttpMethod.Get);
            restRequest.ContentType = ContentTypes.Json;
            restRequest.AddQueryString("userId", myid);
            RestClientUtil.AddHeader(restRequest);
            var result = await restclient.SendAsync<List<YTransaction>>(restRequest);
            await RestClientUtil.CheckRestResponse(result);
            if (result.Content != null)
            {
                // Storing the fetched list lets the consultant query filter it without another
                // request; a null Content leaves the old cache untouched and returns an empty
                // list.
                transactions = result.Content;
                return transactions;
            }
            else return new List<YTransaction>();

         
        }

        public async Task<List<YTransaction>> QueryMyTransactionsWithConsultantIdWithPaging(int meid, int consultantid,int from,int size)
        {
            // The cache is static and starts as an empty list, so the list is fetched while the
            // cache holds nothing.
            if(transactions==null || transactions.Count==0)await QueryMyTransactionsWithPaging(meid,from,size);

            // FindAll returns a new list holding only that consultant's entries, empty when none
            // match.
            if (transactions != null)
                return transactions.FindAll(t => t.ConsultantId == consultantid);
            else return new List<YTransaction>();
        }

        public YTransaction ApplyTransactionToMyAccount(int meid, YTransaction tran)
        {
            // The id is 100 plus the cache size before adding, so with 3 cached entries the new
            // transaction gets 103.
            tran.Id = 100+transactions.Count;
            transactions.Add(tran);
            DaoFactory.GetUserDao().ApplyTransactionToMyAccount(meid, tran);
            return tran;
          
        }
        public async Task<YTransaction> GetTransactionById(int id)
        {
            // The id, turned into a string, is the resource segment, so id 7 asks for the resource
            // named 7 under the base URL.
            RestRequest restRequest = new RestRequest(id + string.Empty, HttpMethod.Get);
            restRequest.ContentType = ContentTypes.Json;
            restRequest.AddQueryString("dummy", "id");

            var result = await restclient.SendAsync<YTransaction>(restRequest);
           
            return result.Content;
        }
        public async Task<int> CreatePurchaseTransactionWithToken(int  meid, string token,float chargeAmount,float accountAmount)
        {
            RestRequest restRequest = new RestRequest("paywithtoken",HttpMethod.Get);
            restRequest.ContentType = ContentTypes.Json;
            restRequest.AddQueryString("userId",meid+string.Empty);
            restRequest.AddQueryString("token", token);
            restRequest.AddQueryString("chargeAmount", chargeAmount + string.Empty);
            restRequest.AddQueryString("accountAmount", accountAmount + string.Empty);

            RestClientUtil.AddHeader(restRequest);

            var response= await restclient.SendAsync<object>(restRequest);
            await RestClientUtil.CheckRestResponse(response);
            // The reply is compared as text; any other value goes to int.Parse, so "42" yields 42
            // and non-numeric text throws a FormatException.
            if (response.Content.ToString() == "0") return 0;
            else return int.Parse(response.Content.ToString());

        }
        public async Task<int> CreateAlipayTransaction(int meid, string outTradeNo, float chargeAmount, float accountAmount)
        {
            RestRequest restRequest = new RestRequest("alipay",HttpMethod.Get);
            restRequest.ContentType = ContentTypes.Json;
            restRequest.AddQueryString("userId", meid + string.Empty);
            restRequest.AddQueryString("chargeAmount", chargeAmount + string.Empty);
            restRequest.AddQueryString("outTradeNo", outTradeNo);
            restRequest.AddQueryString("accountAmount", accountAmount + string.Empty);

            RestClientUtil.AddHeader(restRequest);

            var response = await restclient.SendAsync<object>(restRequest);
            await RestClientUtil.CheckRestResponse(response);
            // Same reply handling as the token purchase: "0" maps to 0, and anything else must
            // parse as an integer.
            if (response.Content.ToString() == "0") return 0;
            else return int.Parse(response.Content.ToString());
        }



    }
}
