/*
 * Edits a scenario's patient description, picture and fetal configuration by wrapping a
 * ScenarioPatient and a ScenarioInfo. Fetal presentation and position are not fields of their own.
 * They live as single-value responses in scenarioInfo.Configurations, matched by response id and
 * created the first time either is set. The choices offered for both are filtered by the
 * capabilities of the scenario's targeted manikin, and the position choices also depend on the
 * current presentation. Clone builds an independent instance over cloned data, and CopyFrom writes
 * another instance's values into this one and raises the change notifications that bindings need.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using Zalrevel.ManikinCapabilitiesHelper;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;
using UnifiedTools;
using FileAccess = System.IO.FileAccess;
using SharpZipLib = ICSharpCode.SharpZipLib.Zip;
using System.ComponentModel.DataAnnotations;
using System.IO;
using SimDesigner.Properties;
using static Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum;

namespace SimDesigner.ViewModels
{
    public class PatientDescriptionViewModel : ViewModelBase, IEditViewable, IEditable, IDataErrorInfo
    {
        private BitmapImage patientImage;
        private ScenarioPatient scenarioPatient;
        private ScenarioInfo scenarioInfo;
        private string error;

        public SexEnum UndefinedSex => SexEnum.UNSPECIFIED;
        public int UndefinedAge => 0;
        /// <summary>
        /// True only when both conditions hold: age equals 0 and it is hidden from the learner
        /// brief. For example, age 0 with ShowAgeInLearnerBrief set to true counts as defined.
        /// </summary>
        public bool IsAgeUndefined => ScenarioPatient.Age == UndefinedAge && ScenarioPatient.ShowAgeInLearnerBrief == false;
        public bool IsSexUndefined => ScenarioPatient.Sex == UndefinedSex && ScenarioPatient.ShowSexInLearnerBrief == false;

        public PatientDescriptionViewModel(ScenarioPatient scenarioPatient, ScenarioInfo scenarioInfo)
        {
            this.scenarioPatient = scenarioPatient;
            this.scenarioInfo = scenarioInfo;
        }

        public bool IsOkEnabled => true;

        public void Clear()
        {
            // Replaces both objects rather than resetting them, so anything still holding the old
            // references keeps the old data.
            scenarioPatient = new ScenarioPatient();
            scenarioInfo = new ScenarioInfo();
        }

        public void CopyFrom(IEditViewable source, bool nowrap = false)
        {
            var src = source as PatientDescriptionViewModel;
            // Values are copied into this instance's existing objects. No property setter runs,
            // which is why the notifications below are raised by hand.
            Tools.CopyProperties(src.scenarioPatient, scenarioPatient);
            Tools.CopyProperties(src.scenarioInfo, scenarioInfo);
            // The source's getters have already resolved any defaults (Breech, LOA), so those
            // resolved values are what get applied here.
            NewScenarioViewModel.UpdateFetalConfig(scenarioInfo, src.ShowFetalPresentation, src.FetalPresentation, src.ShowFetalPosition, src.FetalPosition);
            
            // update breath sounds and speech library in case the manikin defaults changed
            Globals.SettingsManager.Settings.FileLocations.ManikinGenderChanged(scenarioPatient.Sex.ToString());
            // Lets the settings react to the copied sex and age, in the same order as the
            // properties above.
            Globals.SettingsManager.Settings.FileLocations.ManikinAgeChanged((double)ScenarioPatient.Age);
            NotifyOfPropertyChange(() => ScenarioPatient);
            NotifyOfPropertyChange(() => ShowFetalPresentation);
            NotifyOfPropertyChange(() => FetalPresentation);
            NotifyOfPropertyChange(() => ShowFetalPosition);
            NotifyOfPropertyChange(() => FetalPosition);
            NotifyOfPropertyChange(() => IsAgeUndefined);
            NotifyOfPropertyChange(() => IsSexUndefined);
        }

        public IEditViewable Clone()
        {
            return new PatientDescriptionViewModel((ScenarioPatient)scenarioPatient.Clone(), (ScenarioInfo)scenarioInfo.Clone());
        }

        public virtual void Detach()
        {
        }

        public bool IsEditable => true;

        public void Browse()
        {
            // Only a single file can be picked.
            var dialog = new CustomOpenFileDialog(default(FileLocationEnum));
            dialog.Multiselect = false;

            // Show open file dialog box
            if (dialog.ShowDialog() == true)
            {
                Stream stream = null;
                try
                {
                    // If the picked file cannot be opened, the method returns and the picture
                    // stays unchanged.
                    stream = dialog.File.OpenRead();
                }
                catch (Exception)
                {
                    return;
                }

                // The stored name is fixed apart from the extension, for example "scan.PNG"
                // becomes "PatientImage.PNG". A later pick with the same extension therefore
                // reuses that name.
                string fileName = "PatientImage" + Path.GetExtension(Path.GetFileName(dialog.File.Name));
                // PictureFile changes only when the write into the patient folder returns Ok; any
                // other result leaves the previous picture in place.
                if (Storage.WriteFile(fileName, stream, RootFolder.Patient) == Result.Ok)
                {
                    // Copy the file to scenario folder to display the changed image when opening the file
                    Storage.CopyToFolder(fileName, RootFolder.Patient, RootFolder.Scenario);
                    scenarioPatient.PictureFile = fileName;
                }

                stream.Close();
            }
        }

        public void ResetPatientImage()
        {
            string picturePath = "";
            // Clearing sets an empty path; any image file already written to storage is left
            // alone.
            scenarioPatient.PictureFile = picturePath;
        }

        public bool IsValid
        {
            get
            {
                // Runs the data-annotation checks on every property of the patient (the final
                // true), and also requires Error to be empty.
                return Validator.TryValidateObject(scenarioPatient, new ValidationContext(scenarioPatient, null, null), null, true) && string.IsNullOrEmpty(Error);
            }
        }

        public List<SexEnum> SexItems { get { return Tools.GetNames<SexEnum>(); } }
        public List<AgeUnitEnum> AgeUnitItems { get { return Tools.GetNames<AgeUnitEnum>(); } }
        public List<HeightUnitEnum> HeightUnitItems { get { return Tools.GetNames<HeightUnitEnum>(); } }
        public List<WeightUnitEnum> WeightUnitItems { get { return Tools.GetNames<WeightUnitEnum>(); } }

        public List<Enum> FetalPresentationItems
        {
            get
            {
                // Choices are limited to what the targeted manikin supports.
                var manikinEnum = ManikinCapabilitiesModel.GetFilteredManikinEnumFromString(scenarioInfo.TargetedManikin);
                return SimDesignerManikinCapabilitiesModel.get().GetEnumChoices((FetalPresentationEnum.Other).GetType(), AllResponsesEnum.FetalPresentation, manikinEnum);
            }
        }

        public List<Enum> FetalPositionItems
        {
            get
            {
                var manikinEnum = ManikinCapabilitiesModel.GetFilteredManikinEnumFromString(scenarioInfo.TargetedManikin);
                // Position choices can depend on other responses. The callback supplies the
                // current presentation string when the dependency is FetalPresentation and an
                // empty string for any other dependency.
                return SimDesignerManikinCapabilitiesModel.get().GetEnumChoices((FetalPositionEnum.Other).GetType(), AllResponsesEnum.FetalPosition, manikinEnum, (dependsupon) => dependsupon != AllResponsesEnum.FetalPresentation ? "" : FetalPresentationEnumToString(FetalPresentation));
            }
        }

        public BitmapImage PatientImage
        {
            get { return patientImage; }
            set
            {
                patientImage = value;
                NotifyOfPropertyChange(() => PatientImage);
            }
        }

        public ScenarioPatient ScenarioPatient
        {
            get { return scenarioPatient; }
            set
            {
                scenarioPatient = value;
                NotifyOfPropertyChange(() => ScenarioPatient);
                NotifyOfPropertyChange(() => IsAgeUndefined);
                NotifyOfPropertyChange(() => IsSexUndefined);
            }
        }

        public ScenarioInfo ScenarioInfo
        {
            get { return scenarioInfo; }
            set
            {
                scenarioInfo = value;
                NotifyOfPropertyChange(() => ScenarioInfo);
            }
        }

        public bool ShowFetalPresentation
        {
            get
            {
                var manikinEnum = ManikinCapabilitiesModel.GetFilteredManikinEnumFromString(scenarioInfo.TargetedManikin);
                return SimDesignerManikinCapabilitiesModel.get().HasFeature(AllResponsesEnum.FetalPresentation, manikinEnum);
            }
        }
        public FetalPresentationEnum FetalPresentation
        {
            get
            {
                // Configurations may be null, and the response may be missing; in either case the
                // default of Breech is returned.
                var response = scenarioInfo.Configurations?.SingleValueResponseCol.FirstOrDefault(x => x.IdEnum() == AllResponsesEnum.FetalPresentation);
                if (response != null)
                    return FetalPresentationEnumFromString(response.NewValue);
                return FetalPresentationEnum.Breech;   // returning breech as default
            }
            set
            {
                // The configuration container and the response entry are created lazily on the
                // first set.
                if (scenarioInfo.Configurations == null)
                    scenarioInfo.Configurations = new SingleValueResponsesType();
                var response = scenarioInfo.Configurations.SingleValueResponseCol.FirstOrDefault(x => x.IdEnum() == AllResponsesEnum.FetalPresentation);
                if (response == null)
                {
                    response = new SingleValueResponseType { Id = AllResponsesEnumToString(AllResponsesEnum.FetalPresentation) };
                    scenarioInfo.Configurations.SingleValueResponseCol.Add(response);
                }
                // A value the manikin does not offer is stored as Breech instead.
                if (FetalPresentationItems.Contains(value))
                    response.NewValue = FetalPresentationEnumToString(value);
                else
                    response.NewValue = FetalPresentationEnumToString(FetalPresentationEnum.Breech);   // Default  

                NotifyOfPropertyChange(() => FetalPresentation);
                // Changing the presentation can change the position list and whether it is shown.
                NotifyOfPropertyChange(() => FetalPositionItems);
                NotifyOfPropertyChange(() => ShowFetalPosition);
                // Reassigning the position runs its setter against the new list, so a position no
                // longer offered is replaced with LOA.
                FetalPosition = FetalPosition; // refresh to update dependents
            }
        }

        /// <summary>
        /// Hidden when there is no real choice; for example, a list with a single entry hides the
        /// control.
        /// </summary>
        public bool ShowFetalPosition => FetalPositionItems.Count > 1;
        public FetalPositionEnum FetalPosition
        {
            get
            {
                // Missing configuration or response yields LOA.
                var response = scenarioInfo.Configurations?.SingleValueResponseCol.FirstOrDefault(x => x.IdEnum() == AllResponsesEnum.FetalPosition);
                if (response != null)
                    return FetalPositionEnumFromString(response.NewValue);
                return FetalPositionEnum.LOA;   // returning LOA as default
            }
            set
            {
                if (scenarioInfo.Configurations == null)
                    scenarioInfo.Configurations = new SingleValueResponsesType();
                var response = scenarioInfo.Configurations.SingleValueResponseCol.FirstOrDefault(x => x.IdEnum() == AllResponsesEnum.FetalPosition);
                if (response == null)
                {
                    response = new SingleValueResponseType { Id = AllResponsesEnumToString(AllResponsesEnum.FetalPosition) };
                    scenarioInfo.Configurations.SingleValueResponseCol.Add(response);
                }
                // Positions outside the current choices fall back to LOA.
                if (FetalPositionItems.Contains(value))
                    response.NewValue = FetalPositionEnumToString(value);
                else
                    response.NewValue = FetalPositionEnumToString(FetalPositionEnum.LOA);   // Default  

                NotifyOfPropertyChange(() => FetalPosition);
            }
        }

        public string Error
        {
            get => error;
            set => error = value;
        }

        public string this[string propertyName]
        {
            get
            {
                // Returns null for every property, so column-level validation adds no errors for
                // this view model.
                error = null;
                return error;
            }
        }
    }
}
