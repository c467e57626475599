/*
 * Exported for MEF as an IStep, this test step overwrites the PhonePrefix property with a fixed
 * string.
 */
using TorriMex.Integration.Sdk.Step;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace XPI_SDK.Step.test
{
    [Export(typeof(IStep))]
    public class testStepDynamic1 : IStep
    {
        public testStepDynamic1()

        {
            s = "initialized";
        }

        string s;
        public void invoke(StepGeneralParams StepParams)
        {
            // Throws unless PhonePrefix exists and is an Alpha property with direction Out or
            // In_Out.
            StepParams.getUserProperty("PhonePrefix").setAlpha(" new data from .net");

        }

        public static void main(String[] args)
        {

            new testStepDynamic1().invoke(null);

        }

    }
}
