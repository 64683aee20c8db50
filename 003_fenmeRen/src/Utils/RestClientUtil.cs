/*
 * Shared helpers for REST calls: one attaches the signed-in user's credentials to a request, the
 * other turns an error HTTP response into a SolnenexRestException. Callers add the header before
 * sending and check the response after awaiting it.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using PortableRest;
using Newtonsoft.Json;
using fenmeRen.Controller;

namespace fenmeRen.Utils
{
    public class RestClientUtil
    {
        public RestClientUtil()
        {

        }
        public static void AddHeader(RestRequest rrequest)
        {
            if (SessionController.GetInstance().CurrentUser != null)
            {
                // Joins login name and password with "&", then Base64-encodes the UTF-8 bytes;
                // e.g. login "a" and password "b" give "a&b", sent as "YSZi".
                String token = SessionController.GetInstance().CurrentUser.LoginName+"&"+SessionController.GetInstance().Password;
                token = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(token));
                rrequest.AddHeader("token", token);
            }
        }
        public static async Task CheckRestResponse<T>(RestResponse<T> rresponse) where T : class
        {
            if (!rresponse.HttpResponseMessage.IsSuccessStatusCode)//when return error,process error first
            {
                String error = await rresponse.HttpResponseMessage.Content.ReadAsStringAsync();
                try
                {
                    // If the body deserializes to null, as an empty body does, the status code and
                    // reason phrase are used instead.
                    RestResponseError rerror = JsonConvert.DeserializeObject<RestResponseError>(error) ?? new RestResponseError { Code = (int)rresponse.HttpResponseMessage.StatusCode, Message = rresponse.HttpResponseMessage.ReasonPhrase };
                    throw new SolnenexRestException(rerror);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }


    }
}
