using System;
using System.IO;
using System.Linq;
using TorriMex.Host;

/// <summary>
/// Runs the host stand-in as its commands do, from the test's output folder, and returns what it printed.
/// </summary>
static class Host
{
    public static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

    public static string Run(params string[] args)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Environment.CurrentDirectory = Folder;
            output.WriteLine("exit " + Program.Main(args));
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// Runs the Azure storage step on a payload holding one operation; each input's values are separated by '|'.
    /// </summary>
    public static string Step(string operation, params string[] inputs)
    {
        string payload = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        File.WriteAllText(payload, "<AzureStorageMethods><" + operation + ">"
            + string.Concat(inputs.Select(i => "<Input>" + string.Concat(i.Split('|').Select(v => "<v>" + v + "</v>")) + "</Input>"))
            + "</" + operation + "></AzureStorageMethods>");
        return Run("step", "microsoftazurestorage.dll", "AzureStorageStep", payload, "operationSuccess:Blob:Out", "operationSuccessLogical:Logical:Out");
    }
}
