/*
 * Holds settings shared by step and trigger parameters as two string maps plus vendor and license
 * flags, and each add method creates its map on first use.
 */
using System.Collections.Generic;

namespace TorriMex.Integration.Sdk
{
    public class GeneralParams
    {
        public Dictionary<string, string> EnviromentSettings { get; set; }
        public Dictionary<string, string> ResourceObject { get; set; }
        public string vendorString { get; set; }
        public bool isProductionLicense { get; set; }
        public bool isUserKeyValid { get; set; }

        public GeneralParams()
        {
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate or null key, so adding the same key twice fails
        /// rather than overwriting the earlier value.
        /// </summary>
        public void addResourceObject(string key, string value)
        {

            if (ResourceObject == null)
            {
                ResourceObject = new Dictionary<string, string>();
            }
            ResourceObject.Add(key, value);
        }

        public void addEnviromentSettings(string key, string value)
        {
            if (EnviromentSettings == null)
            {
                EnviromentSettings = new Dictionary<string, string>();
            }
            EnviromentSettings.Add(key, value);
        }
    }
}
