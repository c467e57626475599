/*
 * Exception carrying a numeric code and description, while the wrapping constructor leaves code at
 * zero and description null.
 */
using System;

namespace XPI_SDK
{
    public class SDKException : Exception
    {
        public int code { set; get; }
        public string description { set; get; }

        public SDKException(int code, string description)
            : base(description)
        {
            this.code = code;
            this.description = description;
        }

        public SDKException(string message, Exception e)
        : base(message, e)
        {

        }

    }
    
}
