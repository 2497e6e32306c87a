/*
 * Static helpers wrap Windows Forms dialogs: a save-file prompt that returns the chosen path, a
 * check that a save dialog can be created, and a Yes/No message box reduced to a bool. Each call
 * builds its own dialog, so the calls share no state.
 */
using System;
using System.Windows.Forms;

namespace CommonDialogsLib
{
    public class FileSaveDialog
    {
        public static string SaveFileDialog(string title, string path, string filename, string ext, string filter)
        {
            // Stays empty when the user cancels, so callers must read an empty result as no
            // selection.
            string savefilename = "";

            SaveFileDialog savefiledialog = new SaveFileDialog();
            savefiledialog.Title = title;
            savefiledialog.InitialDirectory = path;
            savefiledialog.FileName = filename;
            savefiledialog.Filter = filter;
            savefiledialog.DefaultExt = ext;

            if (savefiledialog.ShowDialog() == DialogResult.OK)
            {
                savefilename = savefiledialog.FileName;
            }

            return savefilename;
        }

        public static bool CanShowDialog()
        {
            bool candialog = false;

            // Any exception while creating the dialog is swallowed, leaving the result false.
            try
            {
                SaveFileDialog savefiledialog = new SaveFileDialog();
                candialog = (savefiledialog != null);
                savefiledialog.Dispose();
            }
            catch
            {
            }

            return candialog;
        }

        [STAThread]
        static void Main()
        {
        }
    }

    public class CommonMessageBox
    {
        public static bool Show(string title, string message)
        {
            // Only a Yes answer gives true; No gives false.
            return MessageBox.Show(null, message, title, MessageBoxButtons.YesNo) == DialogResult.Yes;
        }
    }
}
