/*
 * Dialog model for entering a multimedia URL under a caption and label. It implements
 * IDataErrorInfo: the indexer validates MultimediaUrl, records which properties currently fail so
 * HasErrors can report them, and returns a message for the binding to show.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Caliburn.Micro;
using static Zalrevel.ScenarioFileLib.Enumerations;


namespace SimDesigner.ViewModels
{
    public class MediaEditTextDialogViewModel : DialogViewModelBase, IDataErrorInfo
    {
        public MediaEditTextDialogViewModel(string caption, string label, string multimediaUrl)
        {
            this.multimediaUrl = multimediaUrl;
            DisplayName = caption;
            this.label = label;
        }

        public string Label {  get{ return label;}}
        
        public string MultimediaUrl {  get => multimediaUrl;
            set
            {
                if (multimediaUrl == value)
                    return;
                
                multimediaUrl = value;
                NotifyOfPropertyChange(() => MultimediaUrl);
                // IsOkEnabled depends on the URL, so it is refreshed with every change.
                NotifyOfPropertyChange(() => IsOkEnabled);
            }
        }
        
        public string Error
        {
            get => error;
            set => error = value;
        }

        public bool HasErrors
        {
            get { return propertiesWithErrors.Count > 0; }
        }

        public string this[string propertyName]
        {
            get
            {
                string result = null;

                if (propertyName == Tools.PropertyName(() => MultimediaUrl))
                {
                    result = ValidateMediaFileName();
                }
                else
                    throw new Exception("Validation not implemented for this property: " + propertyName);

                var hasError = propertiesWithErrors.Contains(propertyName);

                // Keeps propertiesWithErrors in step with the latest result: a passing property is
                // removed and a newly failing one added, so HasErrors reflects every validated
                // property.
                if ((result == null) & hasError)
                    propertiesWithErrors.Remove(propertyName);
                else if ((result != null) & !hasError)
                    propertiesWithErrors.Add(propertyName);

                NotifyOfPropertyChange(() => HasErrors);

                return result;
            }
        }

        private string ValidateMediaFileName()
        {
            // Blank input and text that is not an absolute URI get the same paste-URL message; a
            // bare file name, for instance, makes the Uri constructor throw UriFormatException and
            // fails.
            if (string.IsNullOrWhiteSpace(MultimediaUrl))
                return  Resources.Application.EventAppearanceViewModel_PasteURL;  
            
            try
            {
                uri = new Uri(MultimediaUrl);
            }
            catch (UriFormatException)
            {
                return  Resources.Application.EventAppearanceViewModel_PasteURL;  
            }
            return null;
        }
        
        /// <summary>
        /// Only checks that the text is not blank, independent of the validation result.
        /// </summary>
        public bool IsOkEnabled => !string.IsNullOrWhiteSpace(multimediaUrl);
        
        private string label;
        private string error;
        private Uri uri;
        private string multimediaUrl = "";
        private List<string> propertiesWithErrors = new List<string>();

    }
}
