/*
 * Code-behind for the configuration dialog. It casts its DataContext to MyViewModel, forwards the
 * picker button clicks to it, and implements the host's dialog interfaces. SaveData commits the
 * view model's changes and records CloseResult OK, which AzureStorageComponent.Configure reads
 * after the window closes. The Cancel and OK handlers only raise the onCancel and onClose events
 * for whatever has subscribed to them.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TorriMex.iBolt.Common;
using Torrimex.iBolt.Common;
using Torrimex.iBolt.Common.StudioError;

namespace com.torrimex.azurestorage
{
    /// <summary>
    /// Interaction logic for MyView.xaml
    /// </summary>
    public partial class MyView : UserControl, IiBGeneric, IVsCommandHandler
    {
        /// <summary>
        /// Keeps its default value until SaveData sets it to OK.
        /// </summary>
        public DialogCloseResult CloseResult { get; private set; }

        public MyView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Works only after DataContext holds a MyViewModel, as Configure arranges before showing
        /// the window. A null DataContext yields null, and any other type makes the cast throw.
        /// </summary>
        private MyViewModel ViewModel { get { return (MyViewModel)DataContext; } }

        public NavigateArgs ErrorToNavigate { get; set; }
        public List<NavigateArgs> NavigateArgsErrorsCollection { get; set; }
        public event SaveData onSave;
        public event CancelData onCancel;
        public event CloseWindow onClose;

        /// <summary>
        /// Reports every command as not executable.
        /// </summary>
        public bool CanExec(CommandType command)
        {
            return false;
        }

        public string GetHelpKey()
        {
            return string.Empty;
        }

        public string GetTitle()
        {
            return "Configuration";
        }

        public void HandleCommand(CommandType command)
        {
        }

        public bool IsDirty()
        {
            return this.ViewModel.DataWasChanged();
        }

        /// <summary>
        /// Validation passes whenever CheckDetails returns true. errorMessage stays empty and
        /// ctrlName is a fixed value.
        /// </summary>
        public bool IsSaveValid(out string ctrlName, out string errorMessage)
        {
            ctrlName = "NC";
            errorMessage = string.Empty;
            return this.ViewModel.CheckDetails();
        }

        public void NavigateToError()
        {
        }

        /// <summary>
        /// Commits only when some value differs, but marks the dialog as accepted even when nothing
        /// changed.
        /// </summary>
        public void SaveData()
        {
            if (this.ViewModel.DataWasChanged())
            {
                this.ViewModel.CommitChanges();
            }
            this.CloseResult = DialogCloseResult.OK;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // The event is raised only when a handler is attached. With no subscriber the click
            // does nothing.
            if (this.onCancel != null) this.onCancel();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            if (this.onClose != null) this.onClose();
        }

        /// <summary>
        /// Wired from the XAML. The view model opens the variable picker and stores the choice.
        /// </summary>
        private void setOperationSuccess(object sender, RoutedEventArgs e)
        {
            ViewModel.editOperationSuccess(sender);
        }

        private void setOperationSuccessLogical(object sender, RoutedEventArgs e)
        {
            ViewModel.editOperationSuccessLogical(sender);
        }
    }
}
