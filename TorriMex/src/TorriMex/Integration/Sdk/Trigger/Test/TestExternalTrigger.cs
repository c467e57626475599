/*
 * Exported for MEF as an IExternalTrigger, this test trigger launches ten flows synchronously
 * inside load and passes two numbered string arguments each time, for example Alex_3 and Robin_3
 * on the fourth pass.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading;

namespace TorriMex.Integration.Sdk.Trigger.Test
{
    [Export(typeof(IExternalTrigger))]
    public class TestExternalTrigger : IExternalTrigger
    {

        public void load(TriggerGeneralParams triggerConfiguration, FlowLauncher flowLauncher)
        {
            Thread.Sleep(10);
            Dictionary<string, Object> d = new Dictionary<string, Object>();
            for (int i = 0; i < 10; i++)
            {
                d.Add("Argument1", "Alex_" + i);
                d.Add("Argument2", "Robin_" + i);
                flowLauncher.invoke(d);
                Thread.Sleep(10);
                // Clearing is needed because the next pass adds the same keys, which
                // Dictionary.Add would reject.
                d.Clear();
            }
        }

        public void unload()
        {

        }

        public void enable()
        {
        }

        public void disable()
        {
        }
    }
}
