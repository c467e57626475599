/*
 * Adds a service string map and a map of UserProperty configurations to the shared parameters, and
 * the constructor creates both maps.
 */
using System.Collections.Generic;

namespace TorriMex.Integration.Sdk.Trigger
{
    public class TriggerGeneralParams : GeneralParams
    {
        public Dictionary<string, string> ServiceObject { get; set; }

        public Dictionary<string, UserProperty> Configurations { get; set; }

        public TriggerGeneralParams()
        {
            ServiceObject = new Dictionary<string, string>();
            Configurations = new Dictionary<string, UserProperty>();

        }

        public void addConfiguration(string argumentName, UserProperty value)
        {
            // Removing first makes this an overwrite: Remove ignores a missing key, so Add never
            // meets a duplicate.
            Configurations.Remove(argumentName);
            Configurations.Add(argumentName, value);
        }

        public void addServiceObject(string key, string value)
        {

            // Unlike addConfiguration, a repeated key throws here.
            ServiceObject.Add(key, value);
        }

    }



}
