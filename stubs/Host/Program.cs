// Stand-in for the TorriMex integration server and Studio, the host programs that load this
// connector's plug-ins; neither can be had. It does their part and no more.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using log4net.Config;
using TorriMex.Integration.Sdk;
using TorriMex.Integration.Sdk.Common;
using TorriMex.Integration.Sdk.Step;
using TorriMex.Integration.Sdk.Trigger;
using TorriMex.Integration.Sdk.Trigger.Polling;
using TorriMex.Integration.UserComponents;
using TorriMex.Integration.UserComponents.Interfaces;
using Variable = TorriMex.Integration.UserComponents.Variable;
using XPI_SDK;

namespace TorriMex.Host
{
    public static class Program
    {
        const string Usage = @"usage: TorriMexHost.exe COMMAND ASSEMBLY CLASS [ARGUMENTS]
  server:
    step ASSEMBLY CLASS PAYLOAD [NAME:XPITYPE:DIRECTION[:VALUE]]...
    trigger ASSEMBLY CLASS
    poll ASSEMBLY CLASS
  Studio (Name=value arguments replace resource settings):
    validate|schema|check|helper|configure ASSEMBLY CLASS [Name=value]...";

        static Program()
        {
            BasicConfigurator.Configure();
        }

        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            try
            {
                switch (args[0])
                {
                    case "step": return Step(args);
                    case "trigger": return Trigger(args);
                    case "poll": return Poll(args);
                    case "validate": case "schema": case "check": case "helper": case "configure":
                        return Studio(args);
                }
                Console.Error.WriteLine(Usage);
                return 2;
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
                return 1;
            }
        }

        static int Step(string[] args)
        {
            IStep step = PluginLoader.Load<IStep>(args[1], args[2]);
            StepGeneralParams stepParams = new StepGeneralParams();
            stepParams.addEnviromentSettings("PROJECT_NAME", Path.GetFileNameWithoutExtension(args[1]));
            foreach (var setting in new ResourceConfiguration(new string[0]).Properties)
            {
                stepParams.addResourceObject(setting.Key, setting.Value);
            }
            stepParams.PayloadOBject = File.ReadAllBytes(args[3]);
            foreach (string property in args.Skip(4))
            {
                string[] parts = property.Split(new[] { ':' }, 4);
                stepParams.addUserProperties(parts[0], new UserProperty((XpiType)Enum.Parse(typeof(XpiType), parts[1]),
                    (Direction)Enum.Parse(typeof(Direction), parts[2]), parts.Length > 3 ? parts[3] : null));
            }
            try
            {
                step.invoke(stepParams);
            }
            catch (SDKException e)
            {
                PrintUserProperties(stepParams);
                Console.WriteLine("SDKException " + e.code + ": " + e.Message);
                return 1;
            }
            PrintUserProperties(stepParams);
            return 0;
        }

        static void PrintUserProperties(StepGeneralParams stepParams)
        {
            foreach (var property in stepParams.UserProperties ?? new System.Collections.Generic.Dictionary<string, UserProperty>())
            {
                object value = property.Value.getValue();
                byte[] blob = value as byte[];
                Console.WriteLine(property.Key + " = " + (blob != null ? Encoding.UTF8.GetString(blob) : value));
            }
        }

        static int Trigger(string[] args)
        {
            IExternalTrigger trigger = PluginLoader.Load<IExternalTrigger>(args[1], args[2]);
            trigger.load(new TriggerGeneralParams(), new ConsoleFlowLauncher(Path.GetFileNameWithoutExtension(args[1])));
            trigger.unload();
            return 0;
        }

        static int Poll(string[] args)
        {
            IPollingTrigger trigger = PluginLoader.Load<IPollingTrigger>(args[1], args[2]);
            TriggerGeneralParams triggerParams = new TriggerGeneralParams();
            trigger.load(triggerParams);
            trigger.invoke(triggerParams);
            Hashtable payload;
            if (trigger.getPayload(out payload))
            {
                foreach (DictionaryEntry entry in payload)
                {
                    Console.WriteLine("payload " + entry.Key + " = " + entry.Value);
                }
            }
            else
            {
                Console.WriteLine("no payload");
            }
            trigger.invokeDone();
            Console.WriteLine("polling interval " + trigger.getPollingInterval() + ", buffer limit " + trigger.getBufferLimit()
                + ", keep-alive interval " + trigger.getKeepAliveInterval());
            trigger.unload();
            return 0;
        }

        static int Studio(string[] args)
        {
            IUserComponent component = PluginLoader.Load<IUserComponent>(args[1], args[2]);
            ResourceConfiguration resource = new ResourceConfiguration(args.Skip(3));
            switch (args[0])
            {
                case "validate":
                    string errorMsg;
                    bool valid = component.ValidateResource(resource, out errorMsg);
                    Console.WriteLine("ValidateResource: " + valid + (errorMsg != null ? ": " + errorMsg : ""));
                    return valid ? 0 : 1;
                case "schema":
                    SchemaInfo schema = component.GetSchema();
                    foreach (var property in schema.GetType().GetProperties())
                    {
                        Console.WriteLine(property.Name + " = " + property.GetValue(schema));
                    }
                    Console.WriteLine("XSD loads as a schema: " + LoadSchema(((XMLSchemaInfo)schema).XSDSchemaFilePath).IsCompiled);
                    return 0;
                case "check":
                    object data = component.CreateDataObject();
                    ICheckerResult result = component.Check(ref data, resource);
                    Console.WriteLine("Check: " + (result == null ? "nothing to report" : result.ToString()));
                    return 0;
                case "helper":
                    component.InvokeResourceHelper(null, resource);
                    return 0;
                default:
                    return Configure(component, resource);
            }
        }

        public static XmlSchemaSet LoadSchema(string path)
        {
            XmlSchemaSet schemas = new XmlSchemaSet();
            using (XmlReader reader = XmlReader.Create(File.OpenRead(path)))
            {
                schemas.Add(null, reader);
            }
            schemas.Compile();
            return schemas;
        }

        /// <summary>
        /// The Studio is a WPF application: its main window owns the step's dialog.
        /// </summary>
        static int Configure(IUserComponent component, ResourceConfiguration resource)
        {
            new System.Windows.Application();
            new System.Windows.Window { Title = "Studio" }.Show();
            object data = component.CreateDataObject();
            bool configurationChanged;
            bool? result = component.Configure(ref data, new StudioUtils(), resource, null, out configurationChanged);
            foreach (var property in data.GetType().GetProperties())
            {
                object value = property.GetValue(data);
                Console.WriteLine(property.Name + " = " + (value is Variable ? ((Variable)value).GetValue() : (object)((Logical)value).GetLogical()));
            }
            Console.WriteLine("Configure: " + result + ", configurationChanged: " + configurationChanged);
            return 0;
        }
    }
}
