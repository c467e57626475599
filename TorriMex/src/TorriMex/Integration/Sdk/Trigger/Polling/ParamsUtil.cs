/*
 * Keeps a map of input arguments, each pairing an argument name with its type and runtime variable
 * name. addVariable registers only arguments whose direction marks them as input, and
 * getRelevantArgument looks them up by name.
 */
using System;
using System.Collections.Generic;

namespace TorriMex.Integration.Sdk.Trigger.Polling
{
    public class Argument
    {
        public string name { get; set; }

        public string type { get; set; }

        public string runtimeName { get; set; }
    }

    public class ParamsUtil
    {
        Dictionary<string, Argument> inArguments = new Dictionary<string, Argument>();
        private string projectKey { get; set; }


        public ParamsUtil()
        {

        }

        public ParamsUtil(string projectKey)
        {
            this.projectKey = projectKey;

        }

        public void addVariable(string argumentName, string type, string variableName, string direction)
        {
            Argument arg = new Argument();
            arg.name = argumentName;
            arg.runtimeName = variableName;
            arg.type = type;

            // A case-insensitive search for the letter i: "In" and "In_Out" match and are stored,
            // while "Out" does not match and is dropped; a null direction throws.
            if (direction.ToLower().IndexOf("i") >= 0)
            {
                addVariable(argumentName, arg);
            }
        }
        public void addVariable(string argumentName, Argument arg)
        {

            inArguments.Add(argumentName, arg);
        }

        /// <summary>
        /// A name that was never registered throws KeyNotFoundException.
        /// </summary>
        public Argument getRelevantArgument(string name)
        {
            return inArguments[name];
        }
    }

}
