using System.IO;
using System.Xml;
using System.Xml.Schema;
using com.torrimex.azurestorage;
using TorriMex.Host;
using TorriMex.Integration.UserComponents;
using TorriMex.Integration.UserComponents.Interfaces;
using Xunit;

public class StudioComponentTests
{
    [Fact]
    public void ValidatesTheResourceOnlyWithTheAccountKey()
    {
        // The default settings must validate; a different account key must fail with the
        // authentication message.
        Assert.Contains("ValidateResource: True\nexit 0", Host.Run("validate", "azurestorage.dll", "AzureStorageComponent"));
        Assert.Contains("ValidateResource: False: Connection to Azure Storage failed Server failed to authenticate",
            Host.Run("validate", "azurestorage.dll", "AzureStorageComponent", "AzureAccountKey=d3Jvbmcga2V5"));
    }

    [Fact]
    public void SchemaLoadsAndTheSamplePayloadsConformToIt()
    {
        IUserComponent component = PluginLoader.Load<IUserComponent>(Path.Combine(Host.Folder, "azurestorage.dll"), "AzureStorageComponent");
        XmlReaderSettings settings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
        settings.Schemas = Program.LoadSchema(((XMLSchemaInfo)component.GetSchema()).XSDSchemaFilePath);
        string[] payloads = Directory.GetFiles(Path.Combine(Host.Folder, "examples"), "*.xml");
        // Exactly seven sample payloads are expected, so adding or removing an example file breaks
        // this count.
        Assert.Equal(7, payloads.Length);
        foreach (string payload in payloads)
        {
            using (XmlReader reader = XmlReader.Create(payload, settings))
            {
                // Reading to the end runs validation. With no ValidationEventHandler set, a schema
                // error throws XmlSchemaValidationException.
                while (reader.Read()) { }
            }
        }
        Assert.Throws<XmlSchemaValidationException>(() =>
        {
            // An empty DeleteContainer element must be rejected by the schema.
            using (XmlReader reader = XmlReader.Create(new StringReader("<AzureStorageMethods><DeleteContainer /></AzureStorageMethods>"), settings))
            {
                while (reader.Read()) { }
            }
        });
    }

    [Fact]
    public void ConfigureDialogChangesTheStepDataOnlyOnCommit()
    {
        MyData data = new MyData();
        MyViewModel viewModel = new MyViewModel(data, new StudioUtils(), new ResourceConfiguration(new string[0]));
        // "SuccessBlob" is fed through standard input and later becomes the variable's value.
        System.Console.SetIn(new StringReader("SuccessBlob\n"));
        Assert.False(viewModel.DataWasChanged());
        viewModel.OperationSuccess = OperationSuccessEnum.Variable;
        viewModel.editOperationSuccess(null);

        // The edit only marks the view model as changed; the data object stays untouched until
        // CommitChanges.
        Assert.False(data.useOperationSuccess.GetLogical());
        Assert.Null(data.operationSuccess.GetValue());
        Assert.True(viewModel.DataWasChanged());
        viewModel.CommitChanges();
        Assert.True(data.useOperationSuccess.GetLogical());
        Assert.Equal("SuccessBlob", data.operationSuccess.GetValue());
    }
}
