using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace TorriMex.Integration.Sdk.Trigger
{
    internal class StateObjClass
    { // Used to hold parameters for calls to the timer callback.

        public int SomeValue;
        public bool TimerCanceled;
    }


    public class tester : IExternalTrigger
    {

        FlowLauncher flowLauncher;
        System.Threading.Timer TimerItem;
        StateObjClass StateObj;
        public tester()
        {
            // Runs on construction and writes into the machine's temporary folder.
            System.IO.File.WriteAllText(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "WriteText.txt"), "kk");

        }
        public void load(TriggerGeneralParams triggerConfiguration, FlowLauncher flowLauncher)
        {
            MessageBox.Show("1");
            this.flowLauncher = flowLauncher;

            StateObj = new StateObjClass();
            StateObj.TimerCanceled = false;
            StateObj.SomeValue = 1;
            MessageBox.Show("2");
            // First tick after 5000 ms, then every 5000 ms; the callback is also run once directly
            // below.
            TimerItem = new System.Threading.Timer(OnCallBack, StateObj, 5000, 5000);

            // Immediate first call on the loading thread, before the timer's first tick.
            OnCallBack(null);
        }

        /// <summary>
        /// Expects flowLauncher to be set by load; each response must hold string values under all
        /// three argument names or the casts and lookups throw.
        /// </summary>
        void OnCallBack(Object StateObj)
        {
            try
            {

                Dictionary<string, Object> argumentsToXpi = new Dictionary<string, Object>();
                argumentsToXpi.Add("Argument1", "Alex");
                argumentsToXpi.Add("Argument2", "Robin");
                argumentsToXpi.Add("Argument3", "Nb");
                MessageBox.Show("3");
                Response r = flowLauncher.invoke(argumentsToXpi);
                string s1 = (string)r.getData("Argument1").getValue();
                string s2 = (string)r.getData("Argument2").getValue();
                string s3 = (string)r.getData("Argument3").getValue();

                MessageBox.Show("Argument1=" + s1 + ";Argument2=" + s2 + ";Argument3=" + s3);
            }
            catch (Exception e)
            {
                // Shown rather than rethrown, as an exception left unhandled on the timer thread
                // would end the host process.
                MessageBox.Show(e.Message);
            }
        }

        public void unload()
        {
            TimerItem.Dispose();
        }

        public bool IsAlive()
        {
            return true;
        }

        public void enable()
        {
        }

        public void disable()
        {
        }
    }
}
