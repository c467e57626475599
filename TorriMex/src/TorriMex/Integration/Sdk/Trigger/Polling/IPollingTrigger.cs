/*
 * Contract for a polled trigger: besides load, unload, enable and disable, it answers invoke and
 * onError with a flag, hands out arguments through getPayload's Hashtable, and reports polling,
 * buffer and keep-alive values.
 */
using System;
using System.Collections;

namespace TorriMex.Integration.Sdk.Trigger.Polling
{
    public interface IPollingTrigger
    {

        void load(TriggerGeneralParams triggerGeneralParams);

        bool invoke(TriggerGeneralParams invokeProperties);



        bool getPayload(out Hashtable outArguments);

        void invokeDone();

        bool onError(Exception e);

        int getPollingInterval();

        int getBufferLimit();

        int getKeepAliveInterval();

        void unload();

        void disable();

        void enable();
    }
}
