/*
 * Exception for failed REST calls that keeps a numeric error code with the message, given directly
 * or taken from a RestResponseError.
 */
using System;

namespace fenmeRen.Utils
{
    public class SolnenexRestException:Exception
    {
        public SolnenexRestException(Int32 code,String message):base(message)
        {
            Code = code;
        }
        public SolnenexRestException(RestResponseError rerror) : base(rerror.Message)
        {
            Code = rerror.Code;
        }

        public Int32 Code { get; set; }
    }
}
