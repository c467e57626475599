/*
 * Abstract base for the object a trigger uses to start a flow. The constructor stores the
 * trigger's identifiers, buffer size, sync mode and timing settings in protected fields for
 * subclasses. Subclasses supply invoke, variable registration and the timeout. TestExternalTrigger
 * calls invoke with a map of argument names to values.
 */
using System.Collections.Generic;

namespace TorriMex.Integration.Sdk.Trigger
{
    public abstract class FlowLauncher
    {
        protected string _projectKey;
        protected int _serverId;
        protected int _bpId;
        protected int _flowId;
        protected long _triggerId;
        protected int _triggerTypeId;

        protected int _bufferSize;

        protected int _syncMode;

        protected string _stepName;
        protected int _pollingInterval;
        protected int _keepaliveInterval;

        protected int _triggerSubId;

        public FlowLauncher(string projectKey, int serverId, int triggerTypeId,
                int bpId, int flowId, long triggerId, string stepName, int bufferSize,
                int pollingInterval, int keepaliveInterval, int syncMode, int triggerSubId)
        {
            this._projectKey = projectKey;
            this._serverId = serverId;
            this._triggerTypeId = triggerTypeId;
            this._bpId = bpId;
            this._flowId = flowId;
            this._triggerId = triggerId;
            this._stepName = stepName;
            this._bufferSize = bufferSize;
            this._pollingInterval = pollingInterval;
            this._keepaliveInterval = keepaliveInterval;
            this._triggerSubId = triggerSubId;
            this._syncMode = syncMode;
        }

        /// <summary>
        /// Takes argument values keyed by argument name, and the returned Response exposes results
        /// through getData and any failure through its fault reason and description.
        /// </summary>
        public abstract Response invoke(Dictionary<string, object> argumentsToXpi);

        public abstract void addVariable(string argumentName, string type, string variableName, string direction);

        public abstract void setTimeOut(int timeOut);
        public abstract int getTimeOut();
    }
}
