/*
 * Lifecycle of an event-driven trigger, which gets its configuration and a FlowLauncher in load,
 * plus the fault reasons a response can report.
 */
namespace TorriMex.Integration.Sdk.Trigger
{
    public enum FaultReason
    {
        NONE, TIMEOUT, MAX_INSTANCE, UNKNOWN
    }
    public interface IExternalTrigger
    {
        void load(TriggerGeneralParams triggerConfiguration, FlowLauncher flowLauncher);
        void unload();
        void enable();
        void disable();
    }

}
