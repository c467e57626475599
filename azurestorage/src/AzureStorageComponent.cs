/*
 * Plugs an Azure Storage step into the host studio. It is exported through MEF as an
 * IUserComponent, creates the step's MyData, and opens the MyView/MyViewModel dialog to edit that
 * data. Configure gives the view model the caller's object to keep and a clone to edit, shows the
 * view modally, and commits the clone only when the view closed with OK and a value differs.
 * ValidateResource tests a resource's account settings with a full round trip: it creates a
 * uniquely named container, uploads a small local file, downloads it again, then deletes the
 * container and both local files. The three schema methods each build a fixed schema description,
 * and GetSchema returns the XML one.
 */
using System;
using TorriMex.Integration.UserComponents;
using TorriMex.Integration.UserComponents.Collections;
using TorriMex.Integration.UserComponents.Interfaces;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Forms;
using Torrimex.iBolt.Common.Controls.Windows;
using System.Windows;
using TorriMex.iBolt.Common;
using System.IO;
using PercentageAttribute = TorriMex.Integration.UserComponents.Collections.PercentageAttribute;
using System.Xml.Serialization;
using Microsoft.Azure.Storage.Blob;
using com.torrimex.azurestorage;

/// <summary>
/// The MEF Export attribute lets the host discover this class as an IUserComponent.
/// </summary>
[Export(typeof(IUserComponent))]
public class AzureStorageComponent : IUserComponent
{

    /// <summary>
    /// Only Configure assigns this, and GetJSonSchemaConfiguration reads it, so that method depends
    /// on an earlier Configure call.
    /// </summary>
    private ISDKStudioUtils _utils;
    private bool _result = false;
    /// <summary>
    /// Holds the view model of the latest Configure call and is replaced on each call.
    /// </summary>
    MyViewModel myviewmodel = null;

    public AzureStorageComponent()
    {
    }

    public object CreateDataObject()
    {
        // Each call returns a fresh MyData whose four members are new, empty objects.
        return new MyData();
    }

    public bool? Configure(ref object dataObject, ISDKStudioUtils utils, IReadOnlyResourceConfiguration resourceData, object navigateTo, out bool configurationChanged)
    {
        this._utils = utils;
        // The view model keeps dataObject as its original and edits a clone, so the dialog can be
        // cancelled without touching the caller's object.
        myviewmodel = new MyViewModel((MyData)dataObject, utils, resourceData);

        configurationChanged = false;

        MyView view = new MyView { DataContext = myviewmodel };
        StepWindowContainer windowContainer = new StepWindowContainer(view, null) { Owner = System.Windows.Application.Current.MainWindow };
        // ShowDialog blocks until the window closes. Its return value is replaced below when the
        // view reports OK.
        bool? result = windowContainer.ShowDialog();
        // Only MyView.SaveData sets CloseResult to OK. Any other way of closing keeps the
        // ShowDialog result and leaves configurationChanged false.
        if (view.CloseResult == DialogCloseResult.OK)
        {
            result = true;
            // Edits reach the caller's object only through CommitChanges, and only when at least
            // one of the four values differs from the original.
            if (myviewmodel.DataWasChanged())
            {
                myviewmodel.CommitChanges();
                configurationChanged = true;
            }
        }
        _result = true;
        return result;
    }

    public SchemaInfo GetSchema()
    {
        return GetXMLSchemaConfiguration();
    }

    public ICheckerResult Check(ref object data, IReadOnlyResourceConfiguration resourceData)
    {
        return null;
    }

    public bool ValidateResource(IReadOnlyResourceConfiguration resourceData, out string errorMsg)
    {
       
        errorMsg = null;
        // All three values come from the resource's properties and are joined into the connection
        // string below, for example an account name, its key and an endpoint suffix such as
        // core.windows.net.
        string endpointSuffix = resourceData.GetPropertyValue("AzureEndpointSuffix");
        string accountName = resourceData.GetPropertyValue("AzureAccountName"); 
        string accountKey = resourceData.GetPropertyValue("AzureAccountKey");

        try
        {
            // Any exception from here to the end of the try block is turned into errorMsg and a
            // false return. That covers parsing, service calls and local file I/O.
            string connectionString = "DefaultEndpointsProtocol=https;AccountName=" + accountName + ";AccountKey=" + accountKey + ";EndpointSuffix=" + endpointSuffix;

            //use container name with guid to prevent any possible conflict
            string containerName = "magicxpiblobs" + Guid.NewGuid().ToString();

            // Retrieve storage account from connection string.
            Microsoft.Azure.Storage.CloudStorageAccount storageAccount;
            Microsoft.Azure.Storage.CloudStorageAccount.TryParse(connectionString, out storageAccount);

            // Create the blob client.  
            Microsoft.Azure.Storage.Blob.CloudBlobClient blobClient = storageAccount.CreateCloudBlobClient();

            // Retrieve a reference to a container.
            Microsoft.Azure.Storage.Blob.CloudBlobContainer container = blobClient.GetContainerReference(containerName);

            // Create the container
            container.Create();

            // The probe file goes into the AzureStorage subfolder of the add-on folder. It gets a
            // GUID name, and the blob gets the same name, so concurrent validations do not
            // collide.
            string localPath = Utils.GetAddOnAdaptorsFolderPath() + "\\AzureStorage";
            string fileName = "magicxpi_" + Guid.NewGuid().ToString() + ".txt";
            string sourceFile = Path.Combine(localPath, fileName);

            // WriteAllText creates or overwrites the file. It throws if the folder does not exist,
            // and that exception ends up in the catch.
            File.WriteAllText(sourceFile, "Magic xpi validate connection ");


            // Get a reference
            Microsoft.Azure.Storage.Blob.CloudBlockBlob blockBlob = container.GetBlockBlobReference(fileName);

            // Upload data from a file to the block blob
            blockBlob.UploadFromFile(sourceFile);

            // Define the path to the local file to download
            string destinationFile = sourceFile.Replace(".txt", "_DOWNLOADED.txt");

            // FileMode.Create overwrites any existing file of that name. The download only proves
            // that the blob can be read back, because its content is not compared.
            blockBlob.DownloadToFile(destinationFile, FileMode.Create);

            // Delete container if it exists
            if (container != null)
            {
                // Deleting the container also removes the uploaded blob inside it.
                container.DeleteIfExists();
            }

            // Delete file after upload
            File.Delete(sourceFile);
            File.Delete(destinationFile);

            // Success is shown to the user right here, while a failure is only returned through
            // errorMsg for the caller to report.
            Utils.ShowSuccessOrErrorMessage("Connection to Azure Storage was established successfully", Torrimex.iBolt.Common.MessageBoxImages.Information);
        }
        catch (Exception someEx)
        {
            // GetBaseException returns the innermost exception, so the message names the root
            // cause rather than a wrapper.
            errorMsg = "Connection to Azure Storage failed " + someEx.GetBaseException().Message;
            return false;
        }          
        return true;
    }

    public void InvokeResourceHelper(string helperId, IResourceConfiguration resourceData)
    {
        System.Windows.Forms.MessageBox.Show("Define your configuration dialogs and update the Resource if required");
    }

    /// <summary>
    /// The name, description, UTF-16 encoding and recursion depth are fixed. Only the add-on folder
    /// part of the SDK.xsd path varies with the installation.
    /// </summary>
    public SchemaInfo GetXMLSchemaConfiguration()
    {
        XMLSchemaInfo xMLSchemaInfo = new XMLSchemaInfo();
        xMLSchemaInfo.SchemaName = "AzureStorageMethods";
        xMLSchemaInfo.AlwayCreateNodes = true;
        xMLSchemaInfo.AppendData = false;
        xMLSchemaInfo.Description = "AzureStorage";
        xMLSchemaInfo.RecursionDepth = 3;
        xMLSchemaInfo.XMLEncoding = "Unicode(UTF-16)";
        xMLSchemaInfo.XMLValidation = false;
        xMLSchemaInfo.XSDSchemaFilePath = TorriMex.iBolt.Common.Utils.GetAddOnAdaptorsFolderPath() + "\\AzureStorage\\schema\\SDK.xsd";
        return xMLSchemaInfo;
    }

    /// <summary>
    /// Builds the schema path from the ConnectorPath system property read through _utils, which
    /// only Configure assigns.
    /// </summary>
    public SchemaInfo GetJSonSchemaConfiguration()
    {
        JSonSchemaInfo jSonSchemaInfo = new JSonSchemaInfo
        {
            SchemaName = "JSON_Schema_Name",
            AlwayCreateNodes = true,
            Description = "MyTestJSon",
            JSonEncoding = "Ansi",
            JSonSchemaFilePath = _utils.GetSystemProperty("ConnectorPath") + "\\schema\\jsonSchema.json",
        };
        return jSonSchemaInfo;
    }

    /// <summary>
    /// Describes a comma-delimited flat file with a header line and eight fields. Each entry gives
    /// a name, data type, picture and length; for example, Age_N is numeric with picture 3.1 in a
    /// 10-character field.
    /// </summary>
    public SchemaInfo GetFFSchemaConfiguration()
    {
        FlatFileSchemaInfo flatFileSchemaInfo = new FlatFileSchemaInfo();
        flatFileSchemaInfo.SchemaName = "FF_Schema_Name";
        flatFileSchemaInfo.CreateHeaderLine = true;
        flatFileSchemaInfo.DelimitedPositional = 1;
        flatFileSchemaInfo.Delimiter = ",";
        flatFileSchemaInfo.Lines = new List<FlatFileRecordArguments>() { new FlatFileRecordArguments() { Name = "FirstName_A", Type = DataType.Alpha, Picture = "20", Lenght = 30 },
                                                                         new FlatFileRecordArguments() { Name = "Last_Name_A", Type = DataType.Alpha, Picture = "20", Lenght = 30 },
                                                                         new FlatFileRecordArguments() { Name = "BirthDay_D", Type = DataType.DateTime, Picture = "DD/MM/YYYY", Lenght = 20 },
                                                                         new FlatFileRecordArguments() { Name = "Age_N", Type = DataType.Numeric, Picture = "3.1", Lenght = 10 },
                                                                         new FlatFileRecordArguments() { Name = "PhoneNo_A", Type = DataType.Alpha, Picture = "30", Lenght = 32 },
                                                                         new FlatFileRecordArguments() { Name = "eMail_A", Type = DataType.Alpha, Picture = "30", Lenght = 32},
                                                                         new FlatFileRecordArguments() { Name = "ModifiedDay_D", Type = DataType.DateTime, Picture = "YYYY/MM/DD", Lenght = 20 },
                                                                         new FlatFileRecordArguments() { Name = "ModifiedTime_T", Type = DataType.DateTime, Picture = "HH:MM:SS", Lenght = 20 }
        };
        return flatFileSchemaInfo;
    }        

}
