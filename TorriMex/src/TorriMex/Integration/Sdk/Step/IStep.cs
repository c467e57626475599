/*
 * Contract for a step, whose invoke receives its parameters and may update their user properties
 * in place.
 */
namespace TorriMex.Integration.Sdk.Step 
{
    public interface IStep
    {
        void invoke(StepGeneralParams StepParams);
    }
}
