/*
 * Error shape read from a failed response's JSON body: numeric code and message.
 */
using System;

namespace fenmeRen.Utils
{
    public class RestResponseError
    {
        public RestResponseError()
        {

        }
        public Int32 Code{get;set;}
        public String Message { get; set; }
    }
}
