/*
 * Holds the step's configuration: two optional output variables, one Blob and one Logical, each
 * paired with a flag saying whether it is used. The view model edits a Clone of this object and
 * writes it back with CopyFrom.
 */
using TorriMex.Integration.UserComponents;
using TorriMex.Integration.UserComponents.Collections;
using TorriMex.Integration.UserComponents.Interfaces;
using System.Xml.Serialization;

namespace com.torrimex.azurestorage
{
    //the actual components attributes for this UC
    public class MyData
    {
        /// <summary>
        /// Ids 1 to 4 number the properties. The view model reads the flags at Ids 2 and 4 to
        /// decide whether the variables at Ids 1 and 3 are in use.
        /// </summary>
        [Id(1)]
        [PrimitiveDataTypes(DataType.Blob)]
        [DisplayPropertyName("Operation Success")]
        [AllowEmptyExpression]
        [Out]
        public Variable operationSuccess { get; set; }

        [Id(2)]
        [PrimitiveDataTypes(DataType.Logical)]
        [DisplayPropertyName("Use Operation Success")]        
        public Logical useOperationSuccess { get; set; }

        [Id(3)]
        [PrimitiveDataTypes(DataType.Logical)]
        [DisplayPropertyName("Operation Success Logical")]
        [AllowEmptyExpression]
        [Out]
        public Variable operationSuccessLogical { get; set; }

        [Id(4)]
        [PrimitiveDataTypes(DataType.Logical)]
        [DisplayPropertyName("Use Operation Success Logical")]
        public Logical useOperationSuccessLogical { get; set; }

        /// <summary>
        /// Every member starts as a new, empty object, so none is null after construction. Clone
        /// relies on this when it calls the setters.
        /// </summary>
        public MyData()
        {
            this.operationSuccess = new Variable();
            this.useOperationSuccess = new Logical();

            this.operationSuccessLogical = new Variable();
            this.useOperationSuccessLogical = new Logical();
        }

        public MyData Clone()
        {
            // The clone gets its own four member objects holding the same values, so edits to it
            // leave the original untouched.
            MyData clone = new MyData();
            clone.operationSuccess.SetValue(operationSuccess.GetValue());
            clone.useOperationSuccess.SetLogical(useOperationSuccess.GetLogical());
            clone.operationSuccessLogical.SetValue(operationSuccessLogical.GetValue());
            clone.useOperationSuccessLogical.SetLogical(useOperationSuccessLogical.GetLogical());
            return clone;
        }

        /// <summary>
        /// Copies member references, not values. Afterwards this object and WorkData share the same
        /// four objects, so a later edit through either one is seen by both.
        /// </summary>
        public virtual void CopyFrom(MyData WorkData)
        {
            operationSuccess = WorkData.operationSuccess;
            useOperationSuccess = WorkData.useOperationSuccess;

            operationSuccessLogical = WorkData.operationSuccessLogical;
            useOperationSuccessLogical = WorkData.useOperationSuccessLogical;
        }
    }
}
