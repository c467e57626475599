using System;
using System.IO;
using Xunit;

public class RuntimeStepTests
{
    /// <summary>
    /// A fresh instance per test gives each test its own container. The "N" format is 32 lowercase
    /// hex digits with no hyphens, so the name is 33 characters, within Azure's rule of 3 to 63
    /// lowercase letters, digits and hyphens.
    /// </summary>
    readonly string container = "c" + Guid.NewGuid().ToString("N");
    readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

    /// <summary>
    /// Creates the container and uploads a.txt as blobName. Step arguments are joined with '|', in
    /// the order container, local folder, file, blob name.
    /// </summary>
    string ContainerWithBlob(string blobName)
    {
        Host.Step("CreateCloudBlobContainer", container);
        File.WriteAllText(Path.Combine(folder, "a.txt"), "content of a");
        // The success text names the local file, not the blob name it was stored under.
        Assert.Contains("operationSuccess = a.txt successfully uploaded\noperationSuccessLogical = True",
            Host.Step("UploadFromFile", container + "|" + folder + "|a.txt|" + blobName));
        return container;
    }

    [Fact]
    public void CreatesAContainer()
    {
        // The space before the newline is part of the expected message; the match is exact.
        Assert.Contains("operationSuccess = Container " + container + " successfully created \noperationSuccessLogical = True\nexit 0",
            Host.Step("CreateCloudBlobContainer", container));
    }

    [Fact]
    public void UploadsALocalFile()
    {
        ContainerWithBlob("docs/a.txt");
    }

    [Fact]
    public void DownloadsABlobToAFile()
    {
        ContainerWithBlob("docs/a.txt");
        string destination = Path.Combine(folder, "copy.txt");
        Assert.Contains("operationSuccessLogical = True", Host.Step("DownloadToFile", container + "|docs/a.txt|" + destination));
        Assert.Equal("content of a", File.ReadAllText(destination));
    }

    [Fact]
    public void ListsBlobsForEachContainerAndFolder()
    {
        ContainerWithBlob("docs/a.txt");
        Host.Step("UploadFromFile", container + "|" + folder + "|a.txt|other/b.txt");
        // Both container|folder arguments go into one operationSuccess. It holds full blob names,
        // each followed by a newline, plus one extra empty line at the end.
        Assert.Contains("operationSuccess = docs/a.txt\nother/b.txt\n\noperationSuccessLogical = True",
            Host.Step("GetBlobsList", container + "|docs", container + "|other"));
    }

    [Fact]
    public void DownloadsAFoldersBlobsIntoALocalFolder()
    {
        ContainerWithBlob("docs/a.txt");
        string local = Directory.CreateDirectory(Path.Combine(folder, "in")).FullName + "/";
        Assert.Contains("operationSuccess = a.txt.downloaded\n", Host.Step("DownloadBlobs", container + "|docs|" + local));
        Assert.Equal("content of a", File.ReadAllText(local + "a.txt.downloaded"));
        string withoutSeparator = Directory.CreateDirectory(Path.Combine(folder, "bare")).FullName;
        Host.Step("DownloadBlobs", container + "|docs|" + withoutSeparator);
        Assert.Equal("content of a", File.ReadAllText(Path.Combine(withoutSeparator, "a.txt.downloaded")));
    }

    [Fact]
    public void DeletesABlob()
    {
        ContainerWithBlob("docs/a.txt");
        Assert.Contains("operationSuccessLogical = True", Host.Step("DeleteBlobInContainer", container + "|docs/a.txt"));
        Assert.DoesNotContain("docs/a.txt", Host.Step("GetBlobsList", container + "|docs"));
    }

    [Fact]
    public void DeletesAContainer()
    {
        Host.Step("CreateCloudBlobContainer", container);
        Assert.Contains("operationSuccess = Container " + container + " deleted successfully\noperationSuccessLogical = True",
            Host.Step("DeleteContainer", container));
        // Creating the container again right after deleting it must succeed.
        Assert.Contains("operationSuccessLogical = True", Host.Step("CreateCloudBlobContainer", container));
    }

    [Fact]
    public void AFailedOperationReportsFalseAndCode669()
    {
        Host.Step("CreateCloudBlobContainer", container);
        // A failure still sets operationSuccessLogical to False. That value is printed before the
        // SDKException line, and the exit code is 1.
        Assert.Contains("operationSuccessLogical = False\nSDKException 669: The specified blob does not exist.\nexit 1",
            Host.Step("DeleteBlobInContainer", container + "|missing.txt"));
    }

    [Fact]
    public void SampleStepWritesAnOutPropertyAndIsRefusedAnInOne()
    {
        // The Out value starts with a space, hence two spaces after "=". The same property
        // declared In is refused.
        Assert.Contains("PhonePrefix =  new data from .net\nexit 0", Host.Run("step", "TorriMex.dll", "testStepDynamic1", "resource.settings", "PhonePrefix:Alpha:Out"));
        Assert.Contains("error: unable to update in argument.\nexit 1", Host.Run("step", "TorriMex.dll", "testStepDynamic1", "resource.settings", "PhonePrefix:Alpha:In"));
    }

    [Fact]
    public void SampleExternalTriggerStartsTenFlows()
    {
        string output = Host.Run("trigger", "TorriMex.dll", "TestExternalTrigger");
        for (int i = 0; i < 10; i++)
        {
            // Flows are numbered 0 to 9, so exactly ten start and none is numbered 10.
            Assert.Contains("flow started: Argument1=Alex_" + i + ", Argument2=Robin_" + i + "\n", output);
        }
        Assert.DoesNotContain("Alex_10", output);
    }

    [Fact]
    public void TesterTriggerIsCreatedWithoutAFixedFolder()
    {
        // Constructing tester writes "kk" to WriteText.txt in the temp folder, not in any fixed
        // folder.
        new TorriMex.Integration.Sdk.Trigger.tester();
        Assert.Equal("kk", File.ReadAllText(Path.Combine(Path.GetTempPath(), "WriteText.txt")));
    }

    [Fact]
    public void SamplePollingTriggerHandsBackNoPayload()
    {
        Assert.Contains("no payload\npolling interval 10, buffer limit 5, keep-alive interval 0\nexit 0", Host.Run("poll", "TorriMex.dll", "Class1"));
    }
}
