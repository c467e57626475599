// Stand-in for the Studio's common library (TorriMex.iBolt.Common and Torrimex.iBolt.Common): the
// Studio hands the component its own copy, which can't be had. Only what azurestorage uses;
// WPF is not rebuilt, StepWindowContainer is a plain WPF Window hosting the step's view.
using System;
using System.IO;
using System.Windows;
using Torrimex.iBolt.Common;

namespace TorriMex.iBolt.Common
{
    public enum DialogCloseResult { Cancel, OK }

    public static class Utils
    {
        /// <summary>
        /// The folder that holds the deployed connector folder AzureStorage: the running program's own.
        /// </summary>
        public static string GetAddOnAdaptorsFolderPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        }

        public static void ShowSuccessOrErrorMessage(string message, MessageBoxImages image)
        {
            Console.WriteLine(image + ": " + message);
        }
    }
}

namespace Torrimex.iBolt.Common
{
    public enum MessageBoxImages { Information, Error }

    public enum CommandType { }

    public delegate void SaveData();
    public delegate void CancelData();
    public delegate void CloseWindow();

    /// <summary>
    /// What the host's window uses of a step's view.
    /// </summary>
    public interface IiBGeneric
    {
        event CancelData onCancel;
        event CloseWindow onClose;
        string GetTitle();
        bool IsSaveValid(out string ctrlName, out string errorMessage);
        void SaveData();
    }

    public interface IVsCommandHandler
    {
        bool CanExec(CommandType command);
        void HandleCommand(CommandType command);
    }
}

namespace Torrimex.iBolt.Common.StudioError
{
    public class NavigateArgs
    {
    }
}

namespace Torrimex.iBolt.Common.Controls.Windows
{
    public class StepWindowContainer : Window
    {
        public StepWindowContainer(IiBGeneric view, string title)
        {
            Content = view;
            Title = title ?? view.GetTitle();
            SizeToContent = SizeToContent.WidthAndHeight;
            view.onClose += () =>
            {
                string ctrlName, errorMessage;
                if (view.IsSaveValid(out ctrlName, out errorMessage))
                {
                    view.SaveData();
                    DialogResult = true;
                }
            };
            view.onCancel += () => DialogResult = false;
        }
    }
}
