/*
 * Holds application-wide singletons as static members: the window manager, event aggregator,
 * settings, event library, selection stack, UI state, an internal clipboard and a shared color
 * list. Static fields initialize in textual order, so the private instance is built first, and its
 * constructor fills the session ID and color table before the later managers receive that
 * instance. MessageBox wrappers route every dialog through one method that skips display in batch
 * mode and attaches the active window as owner when there is one. Cleanup deletes the folder tied
 * to the session ID.
 */
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using SimDesigner.DataModels;
using SimDesigner.ViewModels;
using SimDesigner.Views;
using System;
using System.Collections.Generic;
using System.Windows;

namespace SimDesigner
{
    /// <summary>
    /// Exposes two of the static members through instance properties, so code that needs an object
    /// rather than a static class can reach them.
    /// </summary>
    public class GlobalsProvider
    {
        public UIState UIState => Globals.UIState;
        public SettingsManager SettingsManager => Globals.SettingsManager;
    }

    public class Globals
    {
        /// <summary>
        /// Must stay above the other static fields, which are initialized after it and receive it.
        /// colorTable and simDesignerSessionID have no initializers, so the constructor's
        /// assignments are kept; adding an initializer to either would overwrite them.
        /// </summary>
        static Globals instance = new Globals();

        Globals()
        {
            simDesignerSessionID = Storage.GetSessionID();

            // colors only for scenario
            colorTable = new List<String>();
            colorTable.Add("#FFcd2e4c");
            colorTable.Add("#FF6c9839");
            colorTable.Add("#FF0e8397");
            colorTable.Add("#FFe2ae26");
            colorTable.Add("#FFc8cd1b");
            colorTable.Add("#FF33aeb3");
            colorTable.Add("#FF5361ac");
            colorTable.Add("#FF9e5eaa");
            colorTable.Add("#FF5f5560");
            colorTable.Add("#FFd3d3d3");
            colorTable.Add("#FF808080");
        }

        #region Destructor
        /// <summary>
        /// Removes the session folder identified by the ID obtained in the constructor.
        /// </summary>
        internal static void Cleanup()
        {
            Storage.RemoveSessionFolder(simDesignerSessionID);
        }
        #endregion

        #region Managers
        static IWindowManagerEx windowManager = new WindowManagerEx();
        public static IWindowManagerEx WindowManager => windowManager;

        public static bool IsPrinting = false;

        public static MessageBoxResult MessageBox(string message, string caption, MessageBoxButton button)
        {
            // In batch mode no dialog appears and OK is returned whatever buttons were asked for.
            // HasShell is checked first because Shell is null until the shell exists.
            if (HasShell && Shell.batchMode)
            {
                return MessageBoxResult.OK;
            }
            // With an active window the box is owned by it; otherwise it is shown without an
            // owner.
            if (WindowManagerEx.GetActiveWindow() != null)
            {
                return (MessageBoxResult)System.Windows.MessageBox.Show(WindowManagerEx.GetActiveWindow(), message, caption, (System.Windows.MessageBoxButton)button);
            }
            else
            {
                return (MessageBoxResult)System.Windows.MessageBox.Show(message, caption, (System.Windows.MessageBoxButton)button);
            }
        }

        /// <summary>
        /// For callers that name the WPF button and result types: the same box.
        /// </summary>
        public static System.Windows.MessageBoxResult MessageBox(string message, string caption, System.Windows.MessageBoxButton button)
        {
            return (System.Windows.MessageBoxResult)MessageBox(message, caption, (MessageBoxButton)button);
        }

        public static System.Windows.MessageBoxResult MessageBox(string message, System.Windows.MessageBoxButton button)
        {
            return (System.Windows.MessageBoxResult)MessageBox(message, (MessageBoxButton)button);
        }

        /// <summary>
        /// Uses the shell window title resource as the caption, then defers to the three-argument
        /// overload.
        /// </summary>
        public static MessageBoxResult MessageBox(string message, MessageBoxButton button = MessageBoxButton.OK)
        {
            if (HasShell && Shell.batchMode)
            {
                return MessageBoxResult.OK;
            }
            return MessageBox(message, SimDesigner.Resources.Application.WindowTitle_ShellViewModel, button);
        }

        static IEventAggregator eventAggregator = new EventAggregator();
        public static IEventAggregator EventAggregator => eventAggregator;

        /// <summary>
        /// Declared after instance, so it receives the already constructed object, as do the two
        /// managers below.
        /// </summary>
        static SettingsManager settingsManager = new SettingsManager(instance);
        public static SettingsManager SettingsManager => settingsManager;

        static EventLibrary eventLibrary = new EventLibrary(instance);
        public static EventLibrary EventLibrary => eventLibrary;

        static EventLibraryViewModel eventLibraryViewModel = new EventLibraryViewModel(instance);
        public static EventLibraryViewModel EventLibraryViewModel => eventLibraryViewModel;

        /// <summary>
        /// Calls get() on every read instead of caching the result here.
        /// </summary>
        public static SimDesignerManikinCapabilitiesModel ManikinCapabilities => SimDesignerManikinCapabilitiesModel.get();


        #endregion

        #region Models

        // Selection
        static SelectionStack selectionStack = new SelectionStack();
        public static SelectionStack SelectionStack => selectionStack;
        #endregion

        #region UI state
        static UIState uiState = new UIState();
        public static UIState UIState => uiState;
        #endregion


        #region Internal Variables
        static String simDesignerSessionID;
        public static String SimDesignerSessionID => simDesignerSessionID;
        #endregion

        public static ShellViewModel Shell => ShellViewModel.shell;

        // Returns whether the shell has been initialized yet.
        public static bool HasShell => ShellViewModel.shell != null;

        /// <summary>
        /// Data holds the copied items, and State records whether they came from a copy or a cut.
        /// </summary>
        public class InternalClipboard
        {
            public enum CopyCutState { Copy, Cut };

            public IList<Object> Data { get; set; }
            public CopyCutState State;
        }

        static InternalClipboard clipboard = new InternalClipboard();
        public static InternalClipboard Clipboard => clipboard;


        // table de couleur
        // mis ici pour éviter la création de ces couleurs à chq fois
        static List<String> colorTable;
        /// <summary>
        /// Returns the shared list itself, so changes made by a caller are seen everywhere.
        /// </summary>
        public static List<String> ColorTable => colorTable;
    }


}
