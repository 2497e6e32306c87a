/*
 * Defines the entries shown in InfoListBox. Each holds a description, which ToString returns for
 * display, an Action run on double-click, and a RefreshView that rebuilds the description from the
 * referenced ScenEdit. The base class does nothing in either hook, while the patient and monitor
 * subclasses open the matching editor and rebuild their own text.
 */
using System;

namespace SimMan
{
    public class InfoItem
    {
        protected ScenEdit MainApp;

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        
        protected string _description = string.Empty;

        public InfoItem(ScenEdit _ref, string _desc)
        {
            MainApp = _ref;
            _description = _desc;
        }

        public virtual void Action()
        {
        }

        /// <summary>
        /// Refresh the info item. See comments in InfoListBox class.
        /// This implementation does nothing
        /// </summary>
        public virtual void RefreshView()
        {
        }

        public override String ToString()
        {
            return _description;
        }
    }

    public class PatientInfoItem : InfoItem
    {
        public PatientInfoItem(ScenEdit _ref, string _desc)
            : base(_ref, _desc)
        {
        }

        public override void Action()
        {
            MainApp.EditPatientDescription();
        }

        public override void RefreshView()
        {
            // Rebuilds the text from scratch so repeated refreshes do not pile up; the name is
            // appended only when a patient description exists.
            Description = Params.resTranslate("Patient") + ": ";
            if (MainApp.patientDescStruct != null)
            {
                Description += MainApp.patientDescStruct.name;
            }
        }
    }
    
    public class MonitorInfoItem : InfoItem
    {
        public MonitorInfoItem(ScenEdit _ref, string _desc)
            : base(_ref, _desc)
        {
        }

        public override void Action()
        {
            MainApp.EditMonitorLayout();
        }

        public override void RefreshView()
        {
            Description = Params.resTranslate("Monitor") + ": " + MainApp.monitorLayoutDescription;
        }
    
    }
}
