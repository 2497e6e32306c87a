using System.Windows;

namespace SimDesigner
{
    /// <summary>
    /// The messages shown while resource files are added to a scenario.
    /// </summary>
    public static class Dialogs
    {
        /// <summary>A resource of that file name is already in the scenario; it is not added again.</summary>
        public static void ShowResourceAlreadyExistsDialog(string fileName)
        {
            Globals.MessageBox(string.Format(Resources.Application.ResourcesDialog_ResourceAlreadyExists, fileName),
                Resources.Application.ResourcesDialog_ResourceAlreadyExistsTitle, MessageBoxButton.OK);
        }

        /// <summary>The audio file could not be converted to the format the simulators play; it is skipped.</summary>
        public static void ShowAudioCouldNotBeConvertedDialog(string fileName)
        {
            Globals.MessageBox(string.Format(Resources.Application.ResourcesDialog_AudioCanNotBeConverted, fileName),
                Resources.Application.ResourcesDialog_AudioCanNotBeConvertedTitle, MessageBoxButton.OK);
        }
    }
}
