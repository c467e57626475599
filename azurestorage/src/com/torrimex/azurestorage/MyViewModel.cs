/*
 * View model for the configuration dialog. It keeps the caller's MyData as OriginalData and edits
 * a clone held in WorkData. Bound properties read and write WorkData and raise PropertyChanged,
 * and nothing reaches OriginalData until CommitChanges. Each of the two outputs is exposed three
 * ways: a None/Variable choice mapped onto its logical flag, a derived visibility flag, and the
 * variable name, which the edit methods fill in from the studio's variable picker.
 */
using System;
using System.ComponentModel;
using TorriMex.Integration.UserComponents;
using TorriMex.Integration.UserComponents.Interfaces;

namespace com.torrimex.azurestorage
{
    /// <summary>
    /// None maps to a false use flag and Variable to true. The two enums are mapped the same way
    /// for their two outputs.
    /// </summary>
    public enum OperationSuccessEnum
    {
        None,
        Variable
    }

    public enum OperationSuccessEnumLogical
    {
        None,
        Variable
    }

    public class MyViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected MyData WorkData { get; private set; }
        protected MyData OriginalData { get; private set; }
        protected ISDKStudioUtils Utils { get; private set; }

        /// <summary>
        /// Derived entirely from the flag in WorkData, so the property has no field of its own.
        /// </summary>
        public OperationSuccessEnum OperationSuccess
        {
            get
            {
                if (!WorkData.useOperationSuccess.GetLogical())
                    return OperationSuccessEnum.None;
                else
                    return OperationSuccessEnum.Variable;
            }
            set
            {
                // The order matters: the flag is stored first so that the assignment below, whose
                // getter reads this property, reports the new state. For example, setting Variable
                // makes NeedOperationSuccessVariable read true.
                WorkData.useOperationSuccess.SetLogical(value == OperationSuccessEnum.Variable);                
                NeedOperationSuccessVariable = WorkData.useOperationSuccess.GetLogical();

                OnPropertyChanged("OperationSuccess");
            }
        }

        /// <summary>
        /// The setter ignores its value and only raises change notification. The getter always
        /// derives its result from OperationSuccess.
        /// </summary>
        public Boolean NeedOperationSuccessVariable
        {
            get
            {
                return OperationSuccess == OperationSuccessEnum.Variable;
            }
            set
            {
                OnPropertyChanged("NeedOperationSuccessVariable");
            }
        }

        /// <summary>
        /// Holds the chosen variable's name as text in WorkData.
        /// </summary>
        public string OperationSuccessVariable
        {
            get
            {
                return WorkData.operationSuccess.GetValue();
            }
            set
            {
                WorkData.operationSuccess.SetValue(value);
                OnPropertyChanged("OperationSuccessVariable");
            }
        }

        public OperationSuccessEnumLogical OperationSuccessLogical
        {
            get
            {
                if (!WorkData.useOperationSuccessLogical.GetLogical())
                    return OperationSuccessEnumLogical.None;
                else
                    return OperationSuccessEnumLogical.Variable;
            }
            set
            {
                // Uses the same store-then-notify order as OperationSuccess.
                WorkData.useOperationSuccessLogical.SetLogical(value == OperationSuccessEnumLogical.Variable);
                NeedOperationSuccessVariableLogical = WorkData.useOperationSuccessLogical.GetLogical();

                OnPropertyChanged("OperationSuccessLogical");
            }
        }

        public Boolean NeedOperationSuccessVariableLogical
        {
            get
            {
                return OperationSuccessLogical == OperationSuccessEnumLogical.Variable;
            }
            set
            {
                OnPropertyChanged("NeedOperationSuccessVariableLogical");
            }
        }

        public string OperationSuccessVariableLogical
        {
            get
            {
                return WorkData.operationSuccessLogical.GetValue();
            }
            set
            {
                WorkData.operationSuccessLogical.SetValue(value);
                OnPropertyChanged("OperationSuccessVariableLogical");
            }
        }

        

        String resourceName;
        public string ResourceName
        {
            get
            {
                return resourceName;
            }
            set
            {
                this.resourceName = value;
                OnPropertyChanged("ResourceName");
            }
        }

        private bool isDesign;
        public bool IsDesign
        {
            get
            {
                return this.isDesign;
            }
            set
            {
                this.isDesign = value;
                OnPropertyChanged("IsDesign");
            }
        }

        public MyViewModel(MyData model, ISDKStudioUtils utils, IReadOnlyResourceConfiguration resourceData)
        {
            this.Utils = utils;
            OriginalData = model;
            // Bound edits go to this separate clone, so model stays unchanged until CommitChanges.
            WorkData = model.Clone();


            // Compares with the exact string "True", so any other value, casing included, makes
            // IsDesign false.
            IsDesign = this.Utils.GetSystemProperty("IsStudioInDesignMode") == "True";
        }


        protected void OnPropertyChanged(String propertyName)
        {
            // The event is raised only when a handler is attached. With no subscriber the
            // notification is dropped.
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); 
        }


        /// <summary>
        /// The result depends only on current values. For example, switching OperationSuccess to
        /// Variable and back to None leaves the flag false again, so no change is reported.
        /// </summary>
        public bool DataWasChanged()
        {
            // Compares the working copy's four values with the original's.
            return WorkData.operationSuccess.GetValue() != OriginalData.operationSuccess.GetValue()
                || WorkData.useOperationSuccess.GetLogical() != OriginalData.useOperationSuccess.GetLogical()
                || WorkData.operationSuccessLogical.GetValue() != OriginalData.operationSuccessLogical.GetValue()
                || WorkData.useOperationSuccessLogical.GetLogical() != OriginalData.useOperationSuccessLogical.GetLogical();
        }


        /// <summary>
        /// Through MyData.CopyFrom, OriginalData takes WorkData's member objects themselves, so
        /// later edits through WorkData also appear in OriginalData.
        /// </summary>
        public virtual void CommitChanges()
        {
            OriginalData.CopyFrom(WorkData);
        }

        /// <summary>
        /// Always reports the details as valid, so MyView.IsSaveValid never blocks a save.
        /// </summary>
        internal bool CheckDetails()
        {
            return true;
        }

        /// <summary>
        /// The current name seeds the picker, which is limited by the Integer and Local filters and
        /// the Blob type. The chosen name is stored through the property setter so the bound field
        /// updates.
        /// </summary>
        internal void editOperationSuccess(object p)
        {
            Variable initialValue = new Variable();
            initialValue.SetValue(OperationSuccessVariable);
            Variable selectedVariable = Utils.OpenVariablePicklist(initialValue, VariableFilter.Integer | VariableFilter.Local, DataType.Blob);
            OperationSuccessVariable = selectedVariable.GetValue();
        }

        /// <summary>
        /// Works like editOperationSuccess, except that it asks the picker for a Logical variable.
        /// </summary>
        internal void editOperationSuccessLogical(object p)
        {
            Variable initialValue = new Variable();
            initialValue.SetValue(OperationSuccessVariableLogical);
            Variable selectedVariable = Utils.OpenVariablePicklist(initialValue, VariableFilter.Integer | VariableFilter.Local, DataType.Logical);
            OperationSuccessVariableLogical = selectedVariable.GetValue();
        }
    }
}
