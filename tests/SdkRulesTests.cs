using System;
using System.Collections.Generic;
using TorriMex.Integration.Sdk;
using TorriMex.Integration.Sdk.Common;
using TorriMex.Integration.Sdk.Trigger;
using TorriMex.Integration.Sdk.Trigger.Polling;
using Xunit;

public class SdkRulesTests
{
    [Fact]
    public void UserPropertySettersCheckTypeThenDirection()
    {
        // The type is checked before the direction: a Numeric In property given setAlpha fails
        // with a message naming the type.
        Exception mismatch = Assert.Throws<Exception>(() => new UserProperty(XpiType.Numeric, Direction.In, 1.0).setAlpha("x"));
        Assert.Contains("Numeric", mismatch.Message);
        // A matching type still throws when the direction is In.
        Assert.Throws<Exception>(() => new UserProperty(XpiType.Alpha, Direction.In, "a").setAlpha("x"));

        // Out and In_Out properties accept a value, and getValue returns it.
        UserProperty output = new UserProperty(XpiType.Logical, Direction.Out, false);
        output.setLogical(true);
        UserProperty inOut = new UserProperty(XpiType.Blob, Direction.In_Out, new byte[0]);
        inOut.setBlob(new byte[] { 1 });
        Assert.Equal(true, output.getValue());
        Assert.Equal(new byte[] { 1 }, inOut.getValue());
    }

    [Fact]
    public void GeneralParamsRefuseARepeatedKey()
    {
        GeneralParams generalParams = new GeneralParams();
        generalParams.addResourceObject("AzureAccountName", "a");
        generalParams.addEnviromentSettings("PROJECT_NAME", "p");
        // A repeated key throws in both the resource and the environment collections; the first
        // value is kept.
        Assert.Throws<ArgumentException>(() => generalParams.addResourceObject("AzureAccountName", "b"));
        Assert.Throws<ArgumentException>(() => generalParams.addEnviromentSettings("PROJECT_NAME", "q"));
    }

    [Fact]
    public void TriggerParamsOverwriteConfigurationsButNotServiceObjects()
    {
        TriggerGeneralParams triggerParams = new TriggerGeneralParams();
        triggerParams.addConfiguration("Interval", new UserProperty(XpiType.Numeric, Direction.In, 1.0));
        // Configurations take the last value for a key, while service objects refuse a repeat.
        triggerParams.addConfiguration("Interval", new UserProperty(XpiType.Numeric, Direction.In, 2.0));
        Assert.Equal(2.0, triggerParams.Configurations["Interval"].getValue());

        triggerParams.addServiceObject("Url", "a");
        Assert.Throws<ArgumentException>(() => triggerParams.addServiceObject("Url", "b"));
    }

    [Fact]
    public void ParamsUtilRegistersOnlyInDirections()
    {
        ParamsUtil paramsUtil = new ParamsUtil("project");
        // Only In and In_Out variables can be looked up. An Out variable throws
        // KeyNotFoundException just like an unknown name.
        paramsUtil.addVariable("A", "Alpha", "C.A", "In");
        paramsUtil.addVariable("B", "Alpha", "C.B", "In_Out");
        paramsUtil.addVariable("C", "Alpha", "C.C", "Out");
        Assert.Equal("C.A", paramsUtil.getRelevantArgument("A").runtimeName);
        Assert.Equal("C.B", paramsUtil.getRelevantArgument("B").runtimeName);
        Assert.Throws<KeyNotFoundException>(() => paramsUtil.getRelevantArgument("C"));
        Assert.Throws<KeyNotFoundException>(() => paramsUtil.getRelevantArgument("Unknown"));
    }
}
