/*
 * Describes a project variable by key, name, scope and a one-letter type code, with one value slot
 * per type, and declares the Direction and XpiType enums that UserProperty uses to tag arguments.
 * The TYPE_ constants are the codes the type field is meant to hold, and which val field carries
 * the value depends on that code. Each enum member carries a Description attribute with its
 * display text.
 */
using TorriMex.Integration.Sdk.Common;
using System;
using System.ComponentModel;

namespace TorriMex.Integration.Sdk.Common
{
    public class Variable
    {
        public static String TYPE_ALPHA = "A";
        public static String TYPE_NUMERIC = "N";
        public static String TYPE_LOGIC = "L";
        public static String TYPE_DATE = "D";
        public static String TYPE_TIME = "T";
        public static String TYPE_BINARY = "B";

        public String projectKey { get; set; }
        public String name { get; set; }
        public String uniqueId { get; set; }
        public String type { get; set; }
        public BlobDataType blobDataType { get; set; }
        public String scope { get; set; }

        public String valAlpha { get; set; }
        public Double valNumeric { get; set; }
        public Boolean valLogic { get; set; }
        public String valDate { get; set; }
        public String valTime { get; set; }
        public Byte[] valBinary { get; set; }

        /// <summary>
        /// Sets only the four identifying fields, so uniqueId, the val fields and blobDataType keep
        /// their defaults, and blobDataType starts as UNKNOWN, the first enum member.
        /// </summary>
        public Variable(String name, String type, String project, String scope)
        {
            this.projectKey = project;
            this.name = name;
            this.type = type;
            this.scope = scope;

        }

        public enum BlobDataType
        {
            UNKNOWN, ANSI, UNICODE, UTF8, BINARY
        }


    }
}
namespace TorriMex.Integration.Sdk.Common
{
    public enum Direction
    {
        [Description("In")]
        In,
        [Description("Out")]
        Out,
        [Description("In_Out")]
        In_Out
    };

    public enum XpiType
    {
        [Description("Alpha")]
        Alpha,
        [Description("Numeric")]
        Numeric,
        [Description("Date")]
        Date,
        [Description("Time")]
        Time,
        [Description("Logical")]
        Logical,
        [Description("Blob")]
        Blob
    };
}
