// Stand-in for the Studio SDK's user-component contracts. The Studio, the host program that loads
// azurestorage, hands the component its own SDK assembly, which can't be had; this holds only
// what the component uses.
using System;
using System.Collections.Generic;

namespace TorriMex.Integration.UserComponents.Interfaces
{
    public interface IUserComponent
    {
        object CreateDataObject();
        bool? Configure(ref object dataObject, ISDKStudioUtils utils, IReadOnlyResourceConfiguration resourceData, object navigateTo, out bool configurationChanged);
        SchemaInfo GetSchema();
        ICheckerResult Check(ref object data, IReadOnlyResourceConfiguration resourceData);
        bool ValidateResource(IReadOnlyResourceConfiguration resourceData, out string errorMsg);
        void InvokeResourceHelper(string helperId, IResourceConfiguration resourceData);
    }

    public interface ISDKStudioUtils
    {
        string GetSystemProperty(string name);
        Variable OpenVariablePicklist(Variable initialValue, VariableFilter filter, DataType dataType);
    }

    public interface IReadOnlyResourceConfiguration
    {
        string GetPropertyValue(string name);
    }

    public interface IResourceConfiguration : IReadOnlyResourceConfiguration
    {
    }

    public interface ICheckerResult
    {
    }
}

namespace TorriMex.Integration.UserComponents.Collections
{
    public class PercentageAttribute : Attribute
    {
    }
}

namespace TorriMex.Integration.UserComponents
{
    public enum DataType { Alpha, Numeric, Logical, DateTime, Blob }

    [Flags]
    public enum VariableFilter { Integer = 1, Local = 2 }

    /// <summary>
    /// A step property bound to a variable, held by its name.
    /// </summary>
    public class Variable
    {
        private string value;
        public string GetValue() { return value; }
        public void SetValue(string value) { this.value = value; }
    }

    public class Logical
    {
        private bool value;
        public bool GetLogical() { return value; }
        public void SetLogical(bool value) { this.value = value; }
    }

    public class SchemaInfo
    {
        public string SchemaName { get; set; }
        public string Description { get; set; }
        public bool AlwayCreateNodes { get; set; }
    }

    public class XMLSchemaInfo : SchemaInfo
    {
        public bool AppendData { get; set; }
        public int RecursionDepth { get; set; }
        public string XMLEncoding { get; set; }
        public bool XMLValidation { get; set; }
        public string XSDSchemaFilePath { get; set; }
    }

    public class JSonSchemaInfo : SchemaInfo
    {
        public string JSonEncoding { get; set; }
        public string JSonSchemaFilePath { get; set; }
    }

    public class FlatFileSchemaInfo : SchemaInfo
    {
        public bool CreateHeaderLine { get; set; }
        public int DelimitedPositional { get; set; }
        public string Delimiter { get; set; }
        public List<FlatFileRecordArguments> Lines { get; set; }
    }

    public class FlatFileRecordArguments
    {
        public string Name { get; set; }
        public DataType Type { get; set; }
        public string Picture { get; set; }
        public int Lenght { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class IdAttribute : Attribute
    {
        public IdAttribute(int id) { Id = id; }
        public int Id { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class PrimitiveDataTypesAttribute : Attribute
    {
        public PrimitiveDataTypesAttribute(DataType dataType) { DataType = dataType; }
        public DataType DataType { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class DisplayPropertyNameAttribute : Attribute
    {
        public DisplayPropertyNameAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class AllowEmptyExpressionAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class OutAttribute : Attribute
    {
    }
}
