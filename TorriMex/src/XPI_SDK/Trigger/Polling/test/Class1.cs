/*
 * Exported for MEF as an IPollingTrigger, this test implementation returns fixed answers: invoke
 * succeeds, getPayload offers one argument but returns false, onError returns false, and the
 * timing getters give 10, 5 and 0. The lifecycle methods do nothing.
 */
using TorriMex.Integration.Sdk.Trigger;
using TorriMex.Integration.Sdk.Trigger.Polling;
using System;
using System.Collections;
using System.ComponentModel.Composition;

namespace XPI_SDK.Trigger.Polling.test
{
    [Export(typeof(IPollingTrigger))]
    public class Class1 : IPollingTrigger
    {

        public static void main(object[] args)
        {

            Hashtable h = new Hashtable();

            h.Add("Arg1", "val1");
            h.Add("Arg2", "val2");

            object obj = h[0];

        }

        public void load(TriggerGeneralParams triggerGeneralParams)
        {
        }

        public bool invoke(TriggerGeneralParams invokeProperties)
        {

            return true;
        }

        /// <summary>
        /// The out Hashtable must be assigned on every path, so it is created and filled even
        /// though the result is false.
        /// </summary>
        public bool getPayload(out Hashtable outArguments)
        {
            outArguments = new Hashtable();
            outArguments.Add("Arg1", "val1");
            return false;
        }

        public void invokeDone()
        {
        }

        public bool onError(Exception e)
        {
            return false;
        }

        public int getPollingInterval()
        {
            return 10;
        }

        public int getBufferLimit()
        {
            return 5;
        }

        public int getKeepAliveInterval()
        {
            return 0;
        }

        public void unload()
        {
        }

        public void disable()
        {

        }

        public void enable()
        {

        }
    }
}
