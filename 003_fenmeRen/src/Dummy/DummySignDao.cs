/*
 * Requests a signature string from the host's API for a user, trade number and amount, sent as
 * query parameters with the session token header. An error status raises an exception from
 * CheckRestResponse, which this class lets propagate; a missing response or content yields an
 * empty string.
 */
using fenmeRen.Dao;
using fenmeRen.Utils;
using System;
using System.Threading.Tasks;
using PortableRest;
using System.Net.Http;

namespace fenmeRen.Dummy
{
    public class DummySignDao:ISignDao
    {
        RestClient restclient;
        public DummySignDao()
        {
            restclient = new RestClient();
            restclient.BaseUrl = fenmeRen.Config.AppConfig.HostURL + "/api/Costa/";
            restclient.SetUserAgent("ios");
        }
        public async Task<String> GetSign(Int32 userId, String outTradeNo, String amount)
        {
            RestRequest request = new RestRequest("brava", HttpMethod.Get);
            request.ContentType = ContentTypes.Json;
            // Concatenating with an empty string turns the number into text, e.g. 42 becomes "42".
            request.AddQueryString("userId", userId+"");
            request.AddQueryString("outTradeNo", outTradeNo);
            request.AddQueryString("amount", amount);
            RestClientUtil.AddHeader(request);
            RestResponse<String> response = await restclient.SendAsync<String>(request);
            await RestClientUtil.CheckRestResponse(response);

            if(response != null && response.Content != null){
                return ""+response.Content;
            }else {
                return "";
            }
        }
    }
}
