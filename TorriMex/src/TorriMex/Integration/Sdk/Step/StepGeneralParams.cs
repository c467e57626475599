/*
 * Extends the shared parameters with step data and a map of named UserProperty arguments that a
 * step reads and writes.
 */
using System.Collections.Generic;

namespace TorriMex.Integration.Sdk.Step
{
    public class StepGeneralParams : GeneralParams
    {
        public long FSID { get; set; }
        public string PayloadFile { get; set; }
        public byte[] PayloadOBject { get; set; }//Unused. should be transparent to use

        public Dictionary<string, UserProperty> UserProperties { get; set; }



        public StepGeneralParams()
        {

        }

        public void addUserProperties(string key, UserProperty property)
        {

            if (UserProperties == null)
            {
                UserProperties = new Dictionary<string, UserProperty>();
            }
            UserProperties.Add(key, property);
        }

        /// <summary>
        /// Indexes the map directly, so a missing key throws KeyNotFoundException, and a call
        /// before any addUserProperties fails because the map is still null.
        /// </summary>
        public UserProperty getUserProperty(string key)
        {
            return UserProperties[key];

        }




    }
}
