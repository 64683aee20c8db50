// Stand-in for the PortableRest client library (not served on NuGet here): only the members that
// 003_fenmeRen calls. It really sends each request with HttpClient and decodes the answer with Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace PortableRest
{
    /// <summary>
    /// Only Json is defined here, while the ContentTypes of PortableRest also has FormUrlEncoded
    /// and Xml.
    /// </summary>
    public enum ContentTypes
    {
        Json
    }

    public class RestRequest
    {
        readonly List<KeyValuePair<string, string>> query = new List<KeyValuePair<string, string>>();
        internal readonly Dictionary<string, string> Headers = new Dictionary<string, string>();
        internal object Body;

        public RestRequest(string resource, HttpMethod method)
        {
            Resource = resource;
            Method = method;
        }

        public string Resource { get; set; }
        public HttpMethod Method { get; set; }
        /// <summary>
        /// ContentType is stored but never read. SendAsync always writes the Body of a non-GET
        /// request as JSON, whereas PortableRest picks the body format from it.
        /// </summary>
        public ContentTypes ContentType { get; set; }

        public void AddQueryString(string key, object value)
        {
            query.Add(new KeyValuePair<string, string>(key, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)));
        }

        public void AddParameter(object value)
        {
            Body = value;
        }

        public void AddHeader(string key, string value)
        {
            Headers[key] = value;
        }

        internal string GetResourceWithQuery()
        {
            if (query.Count == 0)
                return Resource;
            return Resource + "?" + string.Join("&", query.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? "")));
        }
    }

    public class RestResponse<T> where T : class
    {
        public T Content { get; internal set; }
        public Exception Exception { get; internal set; }
        public HttpResponseMessage HttpResponseMessage { get; internal set; }
    }

    public class RestClient
    {
        static readonly HttpClient http = new HttpClient();
        string userAgent;

        public string BaseUrl { get; set; }

        public void SetUserAgent(string userAgent)
        {
            this.userAgent = userAgent;
        }

        public void SetUserAgent<T>(string displayName)
        {
            userAgent = displayName + " (" + typeof(T).Assembly.GetName().Name + ")";
        }

        public async Task<RestResponse<T>> SendAsync<T>(RestRequest restRequest) where T : class
        {
            var response = new RestResponse<T>();
            try
            {
                var message = new HttpRequestMessage(restRequest.Method, BaseUrl.TrimEnd('/') + "/" + restRequest.GetResourceWithQuery());
                if (userAgent != null)
                    message.Headers.TryAddWithoutValidation("User-Agent", userAgent);
                foreach (var header in restRequest.Headers)
                    message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                if (restRequest.Method != HttpMethod.Get && restRequest.Body != null)
                    message.Content = new StringContent(JsonConvert.SerializeObject(restRequest.Body), Encoding.UTF8, "application/json");
                response.HttpResponseMessage = await http.SendAsync(message).ConfigureAwait(false);
                var body = await response.HttpResponseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (response.HttpResponseMessage.IsSuccessStatusCode && body.Length > 0)
                    response.Content = typeof(T) == typeof(string) ? (T)(object)body : JsonConvert.DeserializeObject<T>(body);
            }
            catch (Exception e)
            {
                response.Exception = e;
            }
            return response;
        }
    }
}
