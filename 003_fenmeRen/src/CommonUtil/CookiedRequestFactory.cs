using System;
using System.Net;
using System.Collections.Generic;

namespace fenmeRen.CommonUtil
{
    public class CookiedRequestFactory
    {

        /// <summary>
        /// One cookie container per server key, kept for the life of the process; the dictionary
        /// is locked, so concurrent first requests to a new server share one container.
        /// </summary>
        static Dictionary<string, CookieContainer> containers = new Dictionary<string, CookieContainer>();

        public static HttpWebRequest CreateHttpWebRequest(string url)
        {

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            Uri uri = new Uri(url);
            // The key joins scheme, host and port with no separator, so every request to the same
            // server shares one container and its session cookies.
            var serverKey = uri.Scheme + uri.Host + uri.Port;
            CookieContainer container;
            lock (containers)
            {
                if (!containers.TryGetValue(serverKey, out container))
                {
                    container = new CookieContainer();
                    containers[serverKey] = container;
                }
            }

            request.CookieContainer = container; // share the server's cookie container
            return request;
        }
    }
}
