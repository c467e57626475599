/*
 * Runs one Azure blob storage step for the integration host. It reads the payload and the account
 * settings, builds a storage connection string and passes both, with the separate account values,
 * to Operation.GetOperation. The text that call returns is written as UTF-8 bytes into the
 * "operationSuccess" blob property, and "operationSuccessLogical" is set true. Any exception sets
 * that flag false when it was already fetched, then surfaces as SDKException 669 carrying the
 * original message.
 */
using System.ComponentModel.Composition;
using TorriMex.Integration.Sdk.Step;
using XPI_SDK;
using System;
using System.Text;
using TorriMex.Integration.Sdk;
using log4net;
using System.Reflection;
using com.torrimex.microsoftazurestorage;


/// <summary>
/// The MEF Export attribute lets the host discover this class through composition as an IStep.
/// </summary>
[Export(typeof(IStep))]
public class AzureStorageStep : IStep
{
    private static readonly ILog logazurestorage = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private string _projectName = "";
    private string _storageConnectionString = "";
    public AzureStorageStep()
    {

    }
        public void invoke(StepGeneralParams stepParams)
    {
        string AzureEndpointSuffix = "";
        string AzureAccountName = "";
        string AzureAccountKey = "";
        
        // The project name is used only in log lines.
        _projectName = stepParams.EnviromentSettings["PROJECT_NAME"];
        logazurestorage.Info("Start project " + _projectName);
        byte[] output = null;
        String returnvalue = "";
        UserProperty outputFieldLogical = null;
        try
        {
            byte[] payload = stepParams.PayloadOBject;

            // The payload is decoded as UTF-16 (Encoding.Unicode) only for logging; Operation
            // receives the raw bytes unchanged.
            string payloadText = System.Text.Encoding.Unicode.GetString(stepParams.PayloadOBject);

            logazurestorage.Info("AzureStorage payload \n" + payloadText);

            // A missing resource key leaves its out variable null, and concatenating null adds
            // nothing, so that segment of the connection string and URLs ends up empty.
            stepParams.ResourceObject.TryGetValue("AzureEndpointSuffix", out AzureEndpointSuffix);
            stepParams.ResourceObject.TryGetValue("AzureAccountName", out AzureAccountName);
            stepParams.ResourceObject.TryGetValue("AzureAccountKey", out AzureAccountKey);

            // With account "acct", key "k" and suffix "core.windows.net" this yields
            // "DefaultEndpointsProtocol=https;AccountName=acct;AccountKey=k;EndpointSuffix=core.windows.net".
            _storageConnectionString = "DefaultEndpointsProtocol=https;AccountName=" + AzureAccountName + ";AccountKey=" + AzureAccountKey + ";EndpointSuffix=" + AzureEndpointSuffix;

            logazurestorage.Info("AzureAccountName " + AzureAccountName);
            
            logazurestorage.Info("Azure infos https://" + AzureAccountName + ".blob." + AzureEndpointSuffix + "/testmagicxpi");

            UserProperty outputField = stepParams.getUserProperty("operationSuccess");
            // Fetched before the operation runs so the catch block can set it false; if the
            // failure occurs earlier it is still null and only the SDKException is thrown.
            outputFieldLogical = stepParams.getUserProperty("operationSuccessLogical");

            returnvalue = Operation.GetOperation(payload, _storageConnectionString, AzureEndpointSuffix, AzureAccountName, AzureAccountKey);

            // The result is encoded as UTF-8, although the incoming payload was read as UTF-16.
            output = UTF8Encoding.UTF8.GetBytes(returnvalue);

            outputFieldLogical.setLogical(true);
            outputField.setBlob(output);

            logazurestorage.Info("AzureStorage response " + returnvalue);
        }
        catch (Exception e)
        {
            if (outputFieldLogical != null) outputFieldLogical.setLogical(false);
            // Only the message is carried over; the original exception type and stack trace are
            // not kept.
            throw new SDKException(669, e.Message);
        }

    }
}
