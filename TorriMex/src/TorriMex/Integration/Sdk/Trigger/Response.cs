/*
 * Abstract result of a flow launch that subclasses fill with named UserProperty results plus a
 * fault reason and description.
 */
using System;
using System.Collections.Generic;

namespace TorriMex.Integration.Sdk.Trigger
{
    public abstract class Response
    {

        /// <summary>
        /// Unless a subclass sets it, this stays NONE, the first enum member.
        /// </summary>
        protected FaultReason _faultReason;
        protected string _faultDescription;
        protected Dictionary<string, UserProperty> _responseDictionary =
                    new Dictionary<string, UserProperty>();

        public Response()
        {

        }

        /// <summary>
        /// A missing key throws KeyNotFoundException instead of returning null.
        /// </summary>
        public UserProperty getData(String key)
        {
            return _responseDictionary[key];
        }

        public String getFaultDescription()
        {
            return _faultDescription;
        }

        public FaultReason getFaultReason()
        {
            return _faultReason;
        }
    }
}
