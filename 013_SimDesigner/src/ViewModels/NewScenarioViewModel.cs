/*
 * Backs the dialog that collects a scenario's settings, either for a new scenario or for editing
 * an existing one. The settings are name, scenario type, patient group, primary and extra
 * manikins, equipment, fetal presentation and position, reporter roles,
 * perfusion/pulse/airway/vocal-sound flags, the manual-parameter policy and the default language.
 * Changing the patient group rebuilds both manikin lists. That rebuild refreshes the fetal
 * presentations, which in turn refresh the fetal positions, and each stage resets a selection the
 * new choices no longer offer. The static LoadScenario copies a Scenario into a view model, and
 * CreateScenario and UpdateScenario write the collected values back into a Scenario. Ok only
 * validates the name, invokes the success callback and closes.
 */
using Caliburn.Micro;
using FeatureServices;
using Zalrevel.ManikinCapabilitiesHelper;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using LiquidTechnologies.Runtime;
using SimDesigner.DataModels;
using SimDesigner.Properties;
using SimDesigner.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using UnifiedTools;
using UnifiedTranslation;
using Application = SimDesigner.Resources.Application;

namespace SimDesigner.ViewModels
{
	/// <summary>
	/// Dialog view model with IDataErrorInfo validation for ScenarioName only. Enter and Escape are
	/// routed to Ok and Cancel.
	/// </summary>
	public class NewScenarioViewModel : ViewModelBase, IDataErrorInfo, IEnterKey, IEscapeKey
	{
		public bool IsEditing { get; private set; }

		/// <summary>
		/// Callback type invoked by Ok with this view model once validation passes.
		/// </summary>
		public delegate void OnNewScenarioSucceededEvent(NewScenarioViewModel viewModel);
		/// <summary>
		/// Stays null when the caller passes null, in which case Ok just closes.
		/// </summary>
		private OnNewScenarioSucceededEvent succeeded = null;

		/// <summary>
		/// A new command object is built on every read of the property. Both commands delegate to
		/// the static import/export routines.
		/// </summary>
		public ICommand ImportTextsCommand => new DelegateCommand(o =>
		{
			Areas.Scenario.ViewModels.ImportTextsViewModel.Import();
		});

		public ICommand ExportTextsCommand => new DelegateCommand(o =>
		{
			Areas.Scenario.ViewModels.ImportTextsViewModel.Export();
		});

		private bool isManikinDropdownOpen = false;
		/// <summary>
		/// Bound to the manikin drop-down. It is opened after load by Timer_Tick rather than at
		/// construction.
		/// </summary>
		public bool IsManikinDropdownOpen
		{
			get => this.isManikinDropdownOpen;
			set
			{
				if (this.isManikinDropdownOpen != value)
				{
					this.isManikinDropdownOpen = value;
					NotifyOfPropertyChange(() => this.IsManikinDropdownOpen);
				}
			}
		}

		/// <summary>
		/// Decides whether Timer_Tick opens the manikin drop-down once the view has loaded.
		/// </summary>
		public bool ExpandSelectedManikin { get; set; }

		
		/// <summary>
		/// Fills the manikin lists immediately, using the default PatientType, so that
		/// SelectedManikin is non-null before any binding reads it. Throws if the capability model
		/// has no group for that type. The title is only replaced when editing.
		/// </summary>
		public NewScenarioViewModel(OnNewScenarioSucceededEvent succeeded, bool isEditing = false, bool expandSelectedManikin = false)
		{
			this.IsEditing = isEditing;
			if (isEditing)
			{
				this.DisplayName = Localization.PatchScenarioToTheme(Application.NewScenarioViewModel_EditScenarioSettings);
			}
			// Holds a clone of the global settings, used only for the language display-name
			// lookups.
			this.settings = Globals.SettingsManager.Settings.Clone();
			this.succeeded = succeeded;
			this.UpdateManikinGroup();

			this.ExpandSelectedManikin = expandSelectedManikin;
		}

		#region Open combobox upon exit animation

		/// <summary>
		/// Defers opening the drop-down until after the view appears, by way of a one-shot timer.
		/// </summary>
		protected override void OnViewLoaded(object view)
		{
			base.OnViewLoaded(view);

			if (view != null)
			{
				// I've decided to let the animation finish before opening the drop down
				var timer = new DispatcherTimer
				{
					Interval = TimeSpan.FromMilliseconds(200),
				};
				timer.Tick += Timer_Tick;
				timer.Start();
			}
		}

		/// <summary>
		/// Stopping the timer first makes this run only once. The drop-down is then opened only if
		/// ExpandSelectedManikin was requested.
		/// </summary>
		private void Timer_Tick(object sender, EventArgs e)
		{
			(sender as DispatcherTimer).Stop();
			this.IsManikinDropdownOpen = this.ExpandSelectedManikin;
		}

		#endregion Open combobox upon exit animation

		#region Scenario type UI binding

		/// <summary>
		/// Starts from a resource default name and is checked by ValidateScenarioName through the
		/// indexer.
		/// </summary>
		private string scenarioName = Application.Scenario_DefaultScenarioName;
		public string ScenarioName
		{
			get => this.scenarioName;
			set
			{
				if (this.scenarioName == value)
				{
					return;
				}

				this.scenarioName = value;
				this.NotifyOfPropertyChange(() => this.ScenarioName);
			}
		}

		/// <summary>
		/// IsTaskTrainer and IsSimulatorBasedTraining are computed from this field, so the setter
		/// also raises their notifications.
		/// </summary>
		private ScenarioTypeEnum scenarioType;
		public ScenarioTypeEnum ScenarioType
		{
			get => this.scenarioType;
			set
			{
				if (this.scenarioType == value)
				{
					return;
				}

				this.scenarioType = value;
				this.NotifyOfPropertyChange(() => this.ScenarioType);
				this.NotifyOfPropertyChange(() => this.IsTaskTrainer);
				this.NotifyOfPropertyChange(() => this.IsSimulatorBasedTraining);
			}
		}

		public bool IsTaskTrainer => this.scenarioType == ScenarioTypeEnum.TaskTrainer;
		public bool IsSimulatorBasedTraining => this.scenarioType == ScenarioTypeEnum.SimulatorBasedTraining;
		
		#endregion Scenario type UI binding

		#region Group/manikin UI binding

		private PatientTypeEnum patientType;
		/// <summary>
		/// A change rebuilds both manikin lists before notifying, so bindings see the new group's
		/// first manikin as the primary.
		/// </summary>
		public PatientTypeEnum PatientType
		{
			get => this.patientType;
			set
			{
				if (this.patientType == value)
				{
					return;
				}

				this.patientType = value;
				this.UpdateManikinGroup();
				this.NotifyOfPropertyChange(() => this.PatientType);
			}
		}

		/// <summary>
		/// All values of the patient type enum, offered as the group choices.
		/// </summary>
		public static List<PatientTypeEnum> PatientTypeItems => Tools.GetNames<PatientTypeEnum>();

		private AdditionalManikin selectedManikin = null;
		/// <summary>
		/// The primary manikin is held apart from the IsSelected flags, which mark extras. value
		/// must be non-null because its Manikin is read in the loop. Within the group list, the
		/// entry matching the new primary is unmarked and the entry matching the old primary is
		/// marked. For example, old primary A and new primary B leave B unmarked and A marked as an
		/// extra. Entries in OtherManikins are not touched.
		/// </summary>
		public AdditionalManikin SelectedManikin
		{
			get => this.selectedManikin;
			set
			{
				if (this.selectedManikin == value)
				{
					return;
				}
				
				foreach(var m in this.additionalManikins)
				{
					// Deselect the newly selected manikin
					if(m.Manikin == value.Manikin)
					{
						m.IsSelected = false;
					}

					// Select the previously selected manikin
					if (m.Manikin == this.selectedManikin?.Manikin)
					{
						m.IsSelected = true;
					}
				}
				
				this.selectedManikin = value;
				NotifyOfPropertyChange(() => this.SelectedManikin);
				NotifyOfPropertyChange(() => this.AdditionalManikinsText);
				UpdateFetalPresentations(); // This could change which fetal positions are available
				// Only raises the notification; the visibility field itself is not changed here.
				NotifyOfPropertyChange(() => this.IsIngMarVisible); // toggle ingmar visibility
			}
		}
		/// <summary>
		/// Unmarks every extra in the group list, but not in OtherManikins, then refreshes the
		/// summary text and the fetal choices.
		/// </summary>
		private void ClearAdditionalManikinsSelection()
		{
			foreach (var m in this.additionalManikins)
			{
				// Deselect all
				m.IsSelected = false;
			}

			NotifyOfPropertyChange(() => this.AdditionalManikinsText);
			UpdateFetalPresentations(); // This could change which fetal positions are available
		}

		/// <summary>
		/// Rebuilds AdditionalManikins (candidates from the current patient group) and
		/// OtherManikins (every other simulator), then picks the group's first entry as primary and
		/// clears all extras. The filtered group must keep at least one manikin or First() throws.
		/// Both lists get fresh items, so earlier IsSelected flags are lost.
		/// </summary>
		private void UpdateManikinGroup()
		{
			var manikinCapabilities = DataModels.SimDesignerManikinCapabilitiesModel.get();
			var manikinGroup = manikinCapabilities.GetGroup(getAdultPartOfGeneric: true, PatientType.ToString());
			var allSimulators = Globals.Shell.ManikinManager.GetAllSimulators();
			
			// A missing group for the current PatientType is treated as fatal.
			if (manikinGroup == null)
			{
				throw new Exception("Unable to find manikin group");
			}

			// One manikin is always excluded. The newborn manikin is excluded unless its feature
			// is enabled. When enabled, it is moved to the front of the group list, which makes it
			// the default primary through First() below.
			var manikinBlackList = new List<ManikinNameEnum> { ManikinNameEnum.SimManBabyAdvanced};
			
			if (!FeaturesManager.IsEnabled(AppFeature.NewaAges))
			{
				manikinBlackList.Add(ManikinNameEnum.SimNewbAdvanced);
			}
			else
			{
				if (manikinGroup.Contains(ManikinNameEnum.SimNewbAdvanced))
				{
					manikinGroup.Remove(ManikinNameEnum.SimNewbAdvanced);
					manikinGroup.Insert(0, ManikinNameEnum.SimNewbAdvanced);
				}
			}

			this.additionalManikins.Clear();
			foreach(var manikin in manikinGroup)
			{
				if (!manikinBlackList.Contains(manikin))
				{
					// In theme mode a fixed set of SimMom variants is left out. The same set is
					// repeated for OtherManikins further down, so the two conditions must be
					// changed together.
					if (Globals.Shell.IsTheme)
					{
						if (
							ManikinNameEnum.SimMomAdvanced != manikin &&
							 ManikinNameEnum.SimMomAdvancedBreech != manikin &&
							 ManikinNameEnum.SimMomAdvancedCorpus != manikin &&
							 ManikinNameEnum.SimMomAdvancedEL != manikin &&
							 ManikinNameEnum.SimMomAdvancedFL != manikin &&
							 ManikinNameEnum.SimMomAdvancedOL != manikin &&
							 ManikinNameEnum.SimMomAdvancedTemp != manikin &&
							 ManikinNameEnum.SimMomEmbolismGroup != manikin &&
							 ManikinNameEnum.SimMomHemorrage != manikin &&
							 ManikinNameEnum.SimMomInverted != manikin &&
							 ManikinNameEnum.SimMomRetained != manikin &&
							 ManikinNameEnum.SimMomRupture != manikin &&
							 ManikinNameEnum.SimMomShoulderDystocia != manikin
						)
						{
							this.additionalManikins.Add(new AdditionalManikin() { Manikin = manikin, IsSelected = false });
						}
					}
					else
					{
						this.additionalManikins.Add(new AdditionalManikin() { Manikin = manikin, IsSelected = false });
					}
				}
			}

			// A simulator goes into OtherManikins only if its name matches no group member, it is
			// not excluded and it passes the theme filter.
			this.otherManikins.Clear();
			foreach (var manikin in allSimulators)
			{
				bool allAllowed = true;
				foreach(var m in manikinGroup)
				{
					// The "SimMomGroup" check sits inside the group loop, so it only takes effect
					// when the group has at least one member.
					if(manikin.ToString() == "SimMomGroup")
					{
						allAllowed = false;
						break;
					}

					// Remove from OtherManikins is present in AdditionalManikns
					if (m.ToString() == manikin.ToString())
					{
						allAllowed = false;
						break;
					}
				}
			
				if (allAllowed && !manikinBlackList.Contains(manikin))
				{
					if (Globals.Shell.IsTheme)
					{
						if (
							ManikinNameEnum.SimMomAdvanced != manikin &&
							 ManikinNameEnum.SimMomAdvancedBreech != manikin &&
							 ManikinNameEnum.SimMomAdvancedCorpus != manikin &&
							 ManikinNameEnum.SimMomAdvancedEL != manikin &&
							 ManikinNameEnum.SimMomAdvancedFL != manikin &&
							 ManikinNameEnum.SimMomAdvancedOL != manikin &&
							 ManikinNameEnum.SimMomAdvancedTemp != manikin &&
							 ManikinNameEnum.SimMomEmbolismGroup != manikin &&
							 ManikinNameEnum.SimMomHemorrage != manikin &&
							 ManikinNameEnum.SimMomInverted != manikin &&
							 ManikinNameEnum.SimMomRetained != manikin &&
							 ManikinNameEnum.SimMomRupture != manikin &&
							 ManikinNameEnum.SimMomShoulderDystocia != manikin
							)
						{
							this.otherManikins.Add(new AdditionalManikin() { Manikin = manikin, IsSelected = false });
						}
					}
					else
					{
						this.otherManikins.Add(new AdditionalManikin() { Manikin = manikin, IsSelected = false });
					}
				}
			}

			// Select the first item in the group
			this.SelectedManikin = this.additionalManikins.First();
			// Must follow the primary assignment: the setter marks the previous primary as an
			// extra, and this call clears that mark along with any other leftover flag.
			this.ClearAdditionalManikinsSelection();
			
			NotifyOfPropertyChange(() => this.AdditionalManikinsText);
			NotifyOfPropertyChange(() => this.HasMultipleManikinsInGroup);
			this.UpdateFetalPresentations(); // This could change which fetal positions are available
		}

		/// <summary>
		/// Manikins outside the patient group that can still be marked as allowed extras.
		/// </summary>
		private readonly ObservableCollection<AdditionalManikin> otherManikins = new ObservableCollection<AdditionalManikin>();
		public ObservableCollection<AdditionalManikin> OtherManikins => this.otherManikins;
		/// <summary>
		/// Manikins of the current patient group. The primary is chosen from these, and their
		/// IsSelected flags mark extras.
		/// </summary>
		private readonly ObservableCollection<AdditionalManikin> additionalManikins = new ObservableCollection<AdditionalManikin>();
		public ObservableCollection<AdditionalManikin> AdditionalManikins => this.additionalManikins;

		/// <summary>
		/// True when the group offers something besides the primary.
		/// </summary>
		public bool HasMultipleManikinsInGroup => this.additionalManikins.Count > 1;
		/// <summary>
		/// Lists the translated primary first, then the marked extras from the group list, then
		/// those from OtherManikins, joined by newlines. The primary is skipped if it is also
		/// marked. For example, primary X, group extra Y and other extra Z give "X", "Y" and "Z" on
		/// three lines.
		/// </summary>
		public string AdditionalManikinsText
		{
			get
			{
				var l = new List<string>();
				if (this.selectedManikin != null)
				{
					l.Add(Localization.TranslateEnum(this.selectedManikin.Manikin));
				}
				foreach (var m in this.additionalManikins)
				{
					if (m.IsSelected && m.Manikin != this.selectedManikin.Manikin)
					{
						l.Add(Localization.TranslateEnum(m.Manikin));
					}
				}

				foreach (var m in this.otherManikins)
				{
					if (m.IsSelected && m.Manikin != this.selectedManikin?.Manikin)
					{
						l.Add(Localization.TranslateEnum(m.Manikin));
					}
				}

				return string.Join(Environment.NewLine, l.ToArray());
			}
		}

		/// <summary>
		/// Shows the extras dialog modally. The result is applied in EditAdditionalManikinsClosed.
		/// </summary>
		public void EditAdditionalManikins()
		{
			var dialog = new AdditionalManikinsDialogViewModel(this.selectedManikin, this.additionalManikins.ToList(), this.PatientType, this.otherManikins.ToList());
			dialog.Closed = this.EditAdditionalManikinsClosed;
			Globals.WindowManager.ShowDialog(dialog);
		}

		/// <summary>
		/// Does nothing on cancel. Otherwise both lists are reset and each entry is remarked when
		/// the dialog's entry for the same manikin value is selected. Matching is by manikin value,
		/// not by object, and the primary is never marked.
		/// </summary>
		private void EditAdditionalManikinsClosed(object sender, bool canceled)
		{
			if (canceled)
			{
				return;
			}

			var viewModel = sender as AdditionalManikinsDialogViewModel;
			
			foreach (var m in this.additionalManikins)
			{
				m.IsSelected = false;
			}

			foreach (var m in viewModel.Manikins)
			{
				if (m.IsSelected)
				{
					foreach (var n in this.additionalManikins)
					{
						if (n.Manikin == m.Manikin && n.Manikin != this.SelectedManikin.Manikin)
						{
							n.IsSelected = true;
						}
					}
				}
			}


			foreach (var m in this.otherManikins)
			{
				m.IsSelected = false;
			}

			foreach (var m in viewModel.OtherManikins)
			{
				if (m.IsSelected)
				{
					foreach (var n in this.otherManikins)
					{
						if (n.Manikin == m.Manikin && n.Manikin != this.SelectedManikin.Manikin)
						{
							n.IsSelected = true;
						}
					}
				}
			}

			NotifyOfPropertyChange(() => this.AdditionalManikinsText);
			this.UpdateFetalPresentations(); // This could change which fetal positions are available
		}

		private bool isPatientMonitor = true;
		/// <summary>
		/// Turning the monitor off also turns the SpO2 probe off. Turning it back on does not
		/// restore the probe.
		/// </summary>
		public bool IsPatientMonitor
		{
			get => this.isPatientMonitor;
			set
			{
				if (this.isPatientMonitor == value)
				{
					return;
				}

				this.isPatientMonitor = value;
				if(!this.isPatientMonitor)
				{
					this.IsSpO2Probe = false; // clear sp02 probe
				}
				this.NotifyOfPropertyChange(() => this.IsPatientMonitor);
			}
		}

		private bool isSpO2Probe = false;
		public bool IsSpO2Probe
		{
			get => this.isSpO2Probe;
			set
			{
				if (this.isSpO2Probe == value)
				{
					return;
				}

				this.isSpO2Probe = value;
				this.NotifyOfPropertyChange(() => this.IsSpO2Probe);
			}
		}

		private bool isUltrasound = false;
		public bool IsUltrasound
		{
			get => this.isUltrasound;
			set
			{
				if (this.isUltrasound == value)
				{
					return;
				}

				this.isUltrasound = value;
				this.NotifyOfPropertyChange(() => this.IsUltrasound);
			}
		}

		private bool isIngMarLungs = false;
		public bool IsIngMarLungs
		{
			get => this.isIngMarLungs;
			set
			{
				if (this.isIngMarLungs == value)
				{
					return;
				}

				this.isIngMarLungs = value;
				this.NotifyOfPropertyChange(() => this.IsIngMarLungs);
			}
		}

		private bool isIngMarVisible = true;
		/// <summary>
		/// The setter notifies even when the value is unchanged.
		/// </summary>
		public bool IsIngMarVisible
		{
			get => this.isIngMarVisible;
			set
			{
				this.isIngMarVisible = value;
				this.NotifyOfPropertyChange(() => this.IsIngMarVisible);
			}
		}

		/// <summary>
		/// These strings are written into the equipment list by UpdateScenario and matched back by
		/// LoadScenario with Contains. Changing one would stop existing files from round-tripping.
		/// </summary>
		public const string ZalrevelEquipment_PatientMonitor = "PatientMonitor";
		private const string ZalrevelEquipment_SpO2Probe = "SpO2Probe";
		private const string ZalrevelEquipment_Ultrasound = "UltrasoundDevice";
		public const string ZalrevelEquipment_IngMar = "IngMar";

		/// <summary>
		/// Name of the user-defined variable that UpdateScenario looks up or creates for ultrasound
		/// case ids.
		/// </summary>
		private const string sonoSimCaseIdName = "SonoSimCaseId";

		public const string IngMarLungModelName = "ASL_5000_LungModel";

		/// <summary>
		/// Choices come back from the capability model typed as Enum and are cast to the concrete
		/// fetal enums when selected.
		/// </summary>
		private readonly ObservableCollection<Enum> fetalPresentations = new ObservableCollection<Enum>();
		private readonly ObservableCollection<Enum> fetalPositions = new ObservableCollection<Enum>();

		/// <summary>
		/// Asks the capability model which presentations the primary manikin supports. If the
		/// current selection is not among them, the first choice is selected; otherwise the
		/// selection is re-announced. With no primary, or with no choices returned, the selection
		/// is left unchanged. Positions are refreshed afterwards in every case, because they depend
		/// on the presentation.
		/// </summary>
		private void UpdateFetalPresentations()
		{
			// Update fetal presentations
			this.fetalPresentations.Clear();
			if (this.SelectedManikin != null)
			{
				var manikinCapabilities = DataModels.SimDesignerManikinCapabilitiesModel.get();
				var presentationValueItems = manikinCapabilities.GetEnumChoices(typeof(FetalPresentationEnum), id: AllResponsesEnum.FETAL_PRESENTATION_301, ManikinName: this.SelectedManikin.Manikin);
				foreach (var choice in presentationValueItems)
				{
					this.fetalPresentations.Add(choice);
				}

				NotifyOfPropertyChange(() => this.FetalPresentations);
				NotifyOfPropertyChange(() => this.ShowFetalPresentations);

				if (this.fetalPresentations.Count > 0 && !this.fetalPresentations.Contains(this.SelectedFetalPresentation))
				{
					// Goes through the setter, which refreshes positions too, so positions are
					// rebuilt twice on this path.
					this.SelectedFetalPresentation = (FetalPresentationEnum)this.fetalPresentations[0];
				}
				else
				{
					NotifyOfPropertyChange(() => this.SelectedFetalPresentation);
				}
			}

			UpdateFetalPositions();
		}
		public ObservableCollection<Enum> FetalPresentations => this.fetalPresentations;
		/// <summary>
		/// A single choice is not shown. UpdateScenario also passes this flag as the validity flag,
		/// so with exactly one presentation choice the stored presentation entry is removed.
		/// </summary>
		public bool ShowFetalPresentations => this.FetalPresentations.Count > 1;


		/// <summary>
		/// NotSet means no presentation is chosen. UpdateFetalConfig writes nothing for it.
		/// </summary>
		private FetalPresentationEnum selectedFetalPresentation = FetalPresentationEnum.NotSet;


		/// <summary>
		/// Values that the current manikin does not offer collapse to NotSet. Because of this,
		/// LoadScenario only keeps file values the chosen manikin supports.
		/// </summary>
		public FetalPresentationEnum SelectedFetalPresentation
		{
			get => this.selectedFetalPresentation;
			set
			{
				if (this.selectedFetalPresentation != value)
				{
					if(this.FetalPresentations.Contains(value))
					{
						this.selectedFetalPresentation = value;
					}
					else
					{
						this.selectedFetalPresentation = FetalPresentationEnum.NotSet;
					}
					this.NotifyOfPropertyChange(() => this.SelectedFetalPresentation);

					// This could change the avaliable fetal positions
					UpdateFetalPositions();
				}
			}
		}

		/// <summary>
		/// Position choices depend on the presentation. The callback answers the presentation
		/// dependency with the selected presentation as a string and answers any other dependency
		/// with an empty string. The list is cleared and notified even when there is no primary.
		/// </summary>
		private void UpdateFetalPositions()
		{
			// Update fetal positions
			this.fetalPositions.Clear();
			if (this.SelectedManikin != null)
			{
				var manikinCapabilities = DataModels.SimDesignerManikinCapabilitiesModel.get();
				var presentationValueItems = manikinCapabilities.GetEnumChoices(typeof(FetalPositionEnum), id: AllResponsesEnum.FETAL_POSITION_302, ManikinName: this.SelectedManikin.Manikin, getDependencyValue: d =>
				{
					if (d == AllResponsesEnum.FETAL_PRESENTATION_301)
					{
						return FetalPresentationEnumToString(this.SelectedFetalPresentation);
					}

					return "";
				});
				foreach (var choice in presentationValueItems)
				{
					this.fetalPositions.Add(choice);
				}
			}

			NotifyOfPropertyChange(() => this.FetalPositions);
			NotifyOfPropertyChange(() => this.ShowFetalPositions);

			// Same reset rule as for presentations: an unlisted selection is replaced by the first
			// choice.
			if (this.fetalPositions.Count > 0 && !this.fetalPositions.Contains(this.SelectedFetalPosition))
			{
				this.SelectedFetalPosition = (FetalPositionEnum)this.fetalPositions[0];
			}
			else
			{
				NotifyOfPropertyChange(() => this.SelectedFetalPosition);
			}
		}
		public ObservableCollection<Enum> FetalPositions => this.fetalPositions;
		/// <summary>
		/// More than one choice is needed to show the selector. UpdateScenario passes this flag as
		/// the position validity flag.
		/// </summary>
		public bool ShowFetalPositions => this.FetalPositions.Count > 1;

		private FetalPositionEnum selectedFetalPosition = FetalPositionEnum.NotSet;
		/// <summary>
		/// Unlisted values collapse to NotSet, as in the presentation setter.
		/// </summary>
		public FetalPositionEnum SelectedFetalPosition
		{
			get => this.selectedFetalPosition;
			set
			{
				if (this.selectedFetalPosition != value)
				{
					if (this.FetalPositions.Contains(value))
					{
						this.selectedFetalPosition = value;
					}
					else
					{
						this.selectedFetalPosition = FetalPositionEnum.NotSet;
					}
					this.NotifyOfPropertyChange(() => this.SelectedFetalPosition);
				}
			}
		}

		private bool useReporterRoles = false;
		/// <summary>
		/// Also set by the ReporterRoles setter, which makes it true only when at least one role
		/// exists.
		/// </summary>
		public bool UseReporterRoles
		{
			get => this.useReporterRoles;
			set
			{
				if (this.useReporterRoles == value)
				{
					return;
				}

				this.useReporterRoles = value;
				this.NotifyOfPropertyChange(() => this.UseReporterRoles);
			}
		}

		private string agt_Label = "AGT";
		/// <summary>
		/// Parsed into the anesthetic label enum by UpdateScenario. A string that parses to UNSET
		/// leaves the label absent from the file.
		/// </summary>
		public string AGT_Label
		{
			get => this.agt_Label;
			set
			{
				if (this.agt_Label == value)
				{
					return;
				}

				this.agt_Label = value;
				this.NotifyOfPropertyChange(() => this.AGT_Label);
			}
		}

		/// <summary>
		/// Scenario file set by LoadScenario and handed to the roles editor. It stays null for a
		/// new scenario.
		/// </summary>
		public ScenarioFile scenario = null;

		private ReporterRolesType reporterRoles = null;
		/// <summary>
		/// Stores a clone, so edits here do not touch the source scenario until UpdateScenario
		/// assigns it back. The setter raises no notification for ReporterRoles itself.
		/// </summary>
		public ReporterRolesType ReporterRoles
		{
			get => this.reporterRoles;
			set
			{
				if (value == null)
				{
					this.reporterRoles = null;
				}
				else
				{
					this.reporterRoles = (ReporterRolesType)value.Clone();
				}
				UseReporterRoles = this.reporterRoles != null && this.reporterRoles.ReporterRoleCol.Count > 0;
			}
		}

		/// <summary>
		/// Creates an empty roles object on first use. The editor receives this instance, so its
		/// edits land here. UseReporterRoles is not recomputed afterwards.
		/// </summary>
		public void EditRoles()
		{
			if (this.reporterRoles == null)
			{
				this.reporterRoles = new ReporterRolesType();
			}

			var vm = new ReporterRolesViewModel(this.reporterRoles, this.scenario);
			Globals.Shell.SourceEdit(vm);
		}

		private bool useWizard = false;
		public bool UseWizard
		{
			get => this.useWizard;
			set
			{
				if (this.useWizard == value)
				{
					return;
				}

				this.useWizard = value;
				this.NotifyOfPropertyChange(() => this.UseWizard);
			}
		}

		private bool useNewPulseLogic = true;
		public bool UseNewPulseLogic
		{
			get => this.useNewPulseLogic;
			set
			{
				if (this.useNewPulseLogic == value)
				{
					return;
				}

				this.useNewPulseLogic = value;
				this.NotifyOfPropertyChange(() => this.UseNewPulseLogic);
			}
		}

		private bool hasPerfusionStop = true;
		/// <summary>
		/// Turning perfusion stop on also clears the auto-conversion flag.
		/// </summary>
		public bool HasPerfusionStop
		{
			get => this.hasPerfusionStop;
			set
			{
				if (this.hasPerfusionStop == value)
				{
					return;
				}

				this.hasPerfusionStop = value;
				if (this.HasPerfusionStop)
				{
					// Clear auto conversion lock
					this.IsAutoConvertedScenario = false;
				}
				this.NotifyOfPropertyChange(() => this.HasPerfusionStop);
			}
		}

		/// <summary>
		/// True only when perfusion stop is on and the legacy variant is off. Setting true writes
		/// the legacy field directly, because its setter would otherwise switch perfusion off
		/// again. For example, perfusion and legacy both on reads as false; setting true keeps
		/// perfusion on and clears legacy. Setting false switches perfusion off and leaves legacy
		/// as it is.
		/// </summary>
		public bool HasNewPerfusionStop
		{
			get => this.HasPerfusionStop && !this.HasLegacyPerfusionStop;
			set
			{
				if (value != this.HasNewPerfusionStop)
				{
					this.HasPerfusionStop = value;
					if (value)
					{
						this.hasLegacyPerfusionStop = false;
					}

					this.NotifyOfPropertyChange(() => this.HasNewPerfusionStop);
					this.NotifyOfPropertyChange(() => this.HasLegacyPerfusionStop);
				}
			}
		}

		/// <summary>
		/// Mirrors the legacy conversion flag in LoadScenario and is cleared whenever perfusion
		/// stop is enabled.
		/// </summary>
		public bool IsAutoConvertedScenario { get; set; } = false;

		private bool hasLegacyPerfusionStop = false;
		/// <summary>
		/// Perfusion stop follows this flag: turning legacy on turns perfusion on, and turning it
		/// off turns perfusion off. Together with HasNewPerfusionStop this yields three states:
		/// none, new or legacy.
		/// </summary>
		public bool HasLegacyPerfusionStop
		{
			get => this.hasLegacyPerfusionStop;
			set
			{
				if (this.hasLegacyPerfusionStop == value)
				{
					return;
				}

				this.hasLegacyPerfusionStop = value;
				this.HasPerfusionStop = this.hasLegacyPerfusionStop;
				this.NotifyOfPropertyChange(() => this.HasLegacyPerfusionStop);
				this.NotifyOfPropertyChange(() => this.HasNewPerfusionStop);
			}
		}

		private bool hasAutoAirwayHandling = true;
		public bool HasAutoAirwayHandling
		{
			get => this.hasAutoAirwayHandling;
			set
			{
				if (this.hasAutoAirwayHandling == value)
				{
					return;
				}

				this.hasAutoAirwayHandling = value;
				this.NotifyOfPropertyChange(() => this.HasAutoAirwayHandling);
			}
		}

		private bool useVocalSoundLogic = true;
		/// <summary>
		/// This flag and the two below are independent booleans, all defaulting to true. Their
		/// setters notify even on equal values and enforce no exclusivity.
		/// </summary>
		public bool UseVocalSoundLogic
		{
			get => this.useVocalSoundLogic;
			set
			{
				this.useVocalSoundLogic = value;
				this.NotifyOfPropertyChange(() => this.UseVocalSoundLogic);
			}
		}

		private bool dontUseVocalSoundLogic = true;
		public bool DontUseVocalSoundLogic
		{
			get => this.dontUseVocalSoundLogic;
			set
			{
				this.dontUseVocalSoundLogic = value;
				this.NotifyOfPropertyChange(() => this.DontUseVocalSoundLogic);
			}
		}

		private bool letProfileDecideVocalSoundLogic = true;
		public bool LetProfileDecideVocalSoundLogic
		{
			get => this.letProfileDecideVocalSoundLogic;
			set
			{
				this.letProfileDecideVocalSoundLogic = value;
				this.NotifyOfPropertyChange(() => this.LetProfileDecideVocalSoundLogic);
			}
		}


		/// <summary>
		/// Tri-state policy behind three radio-style booleans. LoadScenario and UpdateScenario read
		/// and write it directly.
		/// </summary>
		protected YesNoMaybeEnum _manualParameterSettingAllowed = YesNoMaybeEnum.YES;

		/// <summary>
		/// Writing false is ignored, so a radio button being unchecked cannot clear the state.
		/// Writing true stores the value and notifies all three properties.
		/// </summary>
		public bool ManualParameterSettingAllowed_Yes
		{
			get
			{
				return this._manualParameterSettingAllowed.Equals(YesNoMaybeEnum.YES);
			}
			set
			{
				if (!value)
				{
					return;
				}
				this._manualParameterSettingAllowed = YesNoMaybeEnum.YES;
				this.NotifyOfPropertyChange(() => this.ManualParameterSettingAllowed_Yes);
				this.NotifyOfPropertyChange(() => this.ManualParameterSettingAllowed_No);
				this.NotifyOfPropertyChange(() => this.ManualParameterSettingAllowed_Maybe);
			}
		}
		public bool ManualParameterSettingAllowed_No
		{
			get
			{
				return this._manualParameterSettingAllowed.Equals(YesNoMaybeEnum.No);
			}
			set
			{
				if (!value)
				{
					return;
				}
				this._manualParameterSettingAllowed = YesNoMaybeEnum.No;
				this.NotifyOfPropertyChange(() => this.ManualParameterSettingAllowed_No);
				this.NotifyOfPropertyChange(() => this.ManualParameterSettingAllowed_Yes);
				this.NotifyOfPropertyChange(() => this.ManualParameterSettingAllowed_Maybe);
			}
		}
		public bool ManualParameterSettingAllowed_Maybe
		{
			get
			{
				return this._manualParameterSettingAllowed.Equals(YesNoMaybeEnum.Maybe);
			}
			set
			{
				if (!value)
				{
					return;
				}
				this._manualParameterSettingAllowed = YesNoMaybeEnum.Maybe;
				this.NotifyOfPropertyChange(() => this.ManualParameterSettingAllowed_Maybe);
				this.NotifyOfPropertyChange(() => this.ManualParameterSettingAllowed_Yes);
				this.NotifyOfPropertyChange(() => this.ManualParameterSettingAllowed_No);
			}
		}
		#endregion Group/manikin UI binding


		#region Translation UI Binding

		/// <summary>
		/// Settings clone made in the constructor. It supplies the language list and the
		/// code/display-name mapping.
		/// </summary>
		DataModels.Settings settings;
		public string[] LanguageItems => this.settings.LanguageDisplayNames;
		private string language = "en";
		/// <summary>
		/// Holds a language code, defaulting to "en". The setter notifies only LanguageDisplayName,
		/// which is the bound form.
		/// </summary>
		public string Language {
			get {
				return this.language;
			}
			set
			{
				this.language = value;
				this.NotifyOfPropertyChange(() => this.LanguageDisplayName);
			}
		}

		/// <summary>
		/// Converts between the stored code and the display name shown in the language list.
		/// </summary>
		public string LanguageDisplayName
		{
			get
			{
				return this.settings.getDisplayNameForLanguage(this.language);
			}
			set 
			{
				this.language = this.settings.getLanguageFromDisplayName(value);
				this.NotifyOfPropertyChange(() => this.LanguageDisplayName);
			}
		}

		#endregion
		
		#region Save

		/// <summary>
		/// Guards against Ok or Cancel running twice, for example when Enter and Escape both
		/// arrive. Reset when validation fails so the user can retry.
		/// </summary>
		private bool done = false;

		/// <summary>
		/// Only checks the validation state. HasErrors reflects just those properties the binding
		/// has already queried through the indexer. Nothing is written to a scenario here.
		/// </summary>
		private bool Save()
		{
			if (this.HasErrors)
			{
				Globals.MessageBox(Application.EventLibraryCreateNewEventViewModel_PleaseCorrectTheErrorsBeforeSaving, MessageBoxButton.OK);
				return false;
			}

			Console.WriteLine($"SelectedManikin: {SelectedManikin}");

			return true;
		}

		/// <summary>
		/// The flag is set before validation and cleared again on failure. The callback runs before
		/// the close is requested.
		/// </summary>
		public void Ok()
		{
			if (this.done)
			{
				return;
			}
			this.done = true;
			if (!Save())
			{
				this.done = false;
				return;
			}
			if (this.succeeded != null)
			{
				this.succeeded(this);
			}
			this.TryCloseAsync(null);
		}

		#endregion


		/// <summary>
		/// Closes without invoking the success callback, so no scenario is created or changed.
		/// </summary>
		public void Cancel()
		{
			if (this.done)
			{
				return;
			}
			this.done = true;
			this.TryCloseAsync(null);
		}

		/// <summary>
		/// Toggles the global theme mode and retitles the window. It rebuilds the manikin lists
		/// because theme mode filters out a set of manikins, so the current primary and extras are
		/// reset.
		/// </summary>
		public void SwitchMode()
		{
			Globals.Shell.IsTheme = !Globals.Shell.IsTheme;
			this.DisplayName = Localization.PatchScenarioToTheme(Application.WindowTitle_NewScenarioViewModel);
			this.NotifyOfPropertyChange(() => this.DummyText);
			this.UpdateManikinGroup();
		}
		
		/// <summary>
		/// Always empty. SwitchMode raises its change notification.
		/// </summary>
		public string DummyText => "";

		/// <summary>
		/// Object-level error is always null; only per-property errors are reported.
		/// </summary>
		public string Error => null;
		public bool HasErrors => this.propertiesWithErrors.Count > 0;
		private readonly List<string> propertiesWithErrors = new List<string>();

		/// <summary>
		/// Only ScenarioName is validated, and any other property name throws, so data-error
		/// validation may be bound on ScenarioName alone. As a side effect each query updates the
		/// error set and re-announces HasErrors.
		/// </summary>
		public string this[string propertyName]
		{
			get
			{
				string msg = null;
				if (propertyName == Tools.PropertyName(() => this.ScenarioName))
				{
					msg = this.ValidateScenarioName();
				}
				else
				{
					throw new Exception("Validation not implemented for this property: " + propertyName);
				}

				var hasErrorNow = this.propertiesWithErrors.Contains(propertyName);
				if (msg == null && hasErrorNow)
				{
					// going from has error to no error
					this.propertiesWithErrors.Remove(propertyName);
				}
				else if (msg != null && !hasErrorNow)
				{
					// going from no error to has error
					this.propertiesWithErrors.Add(propertyName);
				}

				this.NotifyOfPropertyChange(() => this.HasErrors);
				return msg;
			}
		}
		/// <summary>
		/// Returns null when the name is acceptable. Otherwise it returns the message for a blank
		/// name or for characters that are not valid in a file name, checked in that order.
		/// </summary>
		private string ValidateScenarioName()
		{
			if (String.IsNullOrWhiteSpace(this.scenarioName))
			{
				return Application.EventLibraryCreateNewEventViewModel_TheEventNameCantBeEmpty;
			}

			if (!Storage.FileNameIsValid(this.ScenarioName))
			{
				return Localization.Translate(Application.NewScenarioViewModel_AFileNAmeCantContainTheFollowingCharacters);
			}

			return null;
		}

		/// <summary>
		/// Builds a blank scenario for the chosen primary manikin and fills it through
		/// UpdateScenario. Passing true for the new-scenario flag skips the compatibility check.
		/// </summary>
		public static Scenario CreateScenario(NewScenarioViewModel vm)
		{
			var scenario = new Scenario();
			scenario.LoadBlankScenario(vm.SelectedManikin.Manikin, false, true);
			UpdateScenario(vm, scenario, true);

			scenario.SetChangeData();
			return scenario;
		}

		/// <summary>
		/// Writes or removes the two fetal entries in the configurations collection. Presentation
		/// is written when it is set and valid. Position is written only when presentation is
		/// written and position is not NotSet. Entries that are not written are removed, other
		/// entries are kept, and an empty collection is set to null.
		/// </summary>
		public static void UpdateFetalConfig
		(
			ScenarioInfo scenarioInfo,
			bool fetalPresentationIsValid, FetalPresentationEnum fetalPresentation,
			bool fetalPositionIsValid, FetalPositionEnum fetalPosition
		)
		{
			bool hasFetalPresentation = fetalPresentation != FetalPresentationEnum.NotSet && fetalPresentationIsValid;
			bool hasFetalPosition = hasFetalPresentation && fetalPosition != FetalPositionEnum.NotSet;

			if (hasFetalPresentation)
			{
				if (scenarioInfo.Configurations == null)
				{
					scenarioInfo.Configurations = new SingleValueResponsesType();
				}

				if (hasFetalPresentation)
				{
					var presentation = scenarioInfo.Configurations.SingleValueResponseCol.FirstOrDefault(x => x.IdEnum() == AllResponsesEnum.FETAL_PRESENTATION_301);
					if (presentation == null)
					{
						presentation = new SingleValueResponseType() { Id = AllResponsesEnumToString(AllResponsesEnum.FETAL_PRESENTATION_301) };
						scenarioInfo.Configurations.SingleValueResponseCol.Add(presentation);
					}
					presentation.NewValue = FetalPresentationEnumToString(fetalPresentation);
				}

				// Example: presentation valid with position NotSet writes the presentation and
				// then removes any old position entry in the clean-up block below.
				if (hasFetalPosition)
				{
					var position = scenarioInfo.Configurations.SingleValueResponseCol.FirstOrDefault(x => x.IdEnum() == AllResponsesEnum.FETAL_POSITION_302);
					if (position == null)
					{
						position = new SingleValueResponseType() { Id = AllResponsesEnumToString(AllResponsesEnum.FETAL_POSITION_302) };
						scenarioInfo.Configurations.SingleValueResponseCol.Add(position);
					}
					// A set position that is flagged invalid (one choice or none offered) is
					// stored as LeftAnteriorDorsal instead.
					if (fetalPositionIsValid)
					{
						position.NewValue = FetalPositionEnumToString(fetalPosition);
					}
					else
					{
						position.NewValue = FetalPositionEnumToString(FetalPositionEnum.LeftAnteriorDorsal);
					}
				}
			}

			// clear out this node if it's empty
			if (scenarioInfo.Configurations != null)
			{
				if (!hasFetalPresentation)
				{
					var presentation = scenarioInfo.Configurations.SingleValueResponseCol.FirstOrDefault(x => x.IdEnum() == AllResponsesEnum.FETAL_PRESENTATION_301);
					if (presentation != null)
					{
						scenarioInfo.Configurations.SingleValueResponseCol.Remove(presentation);
					}
				}

				if (!hasFetalPosition)
				{
					var position = scenarioInfo.Configurations.SingleValueResponseCol.FirstOrDefault(x => x.IdEnum() == AllResponsesEnum.FETAL_POSITION_302);
					if (position != null)
					{
						scenarioInfo.Configurations.SingleValueResponseCol.Remove(position);
					}
				}

				// Dropping the empty collection keeps the configurations node out of the file.
				if (scenarioInfo.Configurations.SingleValueResponseCol.Count == 0)
				{
					scenarioInfo.Configurations = null;
				}
			}
		}

		/// <summary>
		/// Copies the view model's values into the scenario, rebuilding the allowed manikins,
		/// equipment, fetal config, supported devices and flags. It then checks compatibility (when
		/// editing), refreshes settings thresholds, adds default voices for one manikin, localizes
		/// initial-state frame names and reinitializes the event library.
		/// </summary>
		public static void UpdateScenario(NewScenarioViewModel vm, Scenario scenario, bool calledFromNewScenario = false)
		{
			
			scenario.ScenarioName = vm.ScenarioName;

			// Allowed manikins
			var newSimModelValue = vm.SelectedManikin.Manikin.ToString();
			// A fresh list is built, so extras from the previous save do not survive.
			scenario.ScenarioInfo.AllowedManikins = new NameListType();
			foreach (var m in vm.AdditionalManikins)
			{
				if (m.IsSelected)
				{
					scenario.ScenarioInfo.AllowedManikins.NameCol.Add(m.Manikin.ToString());
				}
			}
			foreach (var m in vm.OtherManikins)
			{
				if (m.IsSelected)
				{
					scenario.ScenarioInfo.AllowedManikins.NameCol.Add(m.Manikin.ToString());
				}
			}

			var oldSimModelValue = scenario.ManikinName;
			scenario.ManikinName = (ManikinNameEnum)Enum.Parse(typeof(ManikinNameEnum), newSimModelValue, true);
			// When the primary manikin changes, the existing sound presets are replaced by that
			// manikin's defaults.
			if (scenario.ManikinName != oldSimModelValue)
			{
				var defaultSoundPresets = Scenario.LoadAndReturnDefaultSoundPresets(scenario.ManikinName);
				scenario.SoundPresets.Clear();
				foreach(var p in defaultSoundPresets)
				{
					scenario.SoundPresets.Add(p);
				}
			}
			// Removes the primary from the allowed list in case it was marked as an extra.
			if (scenario.ScenarioInfo.AllowedManikins.NameCol.Contains(newSimModelValue))
			{
				scenario.ScenarioInfo.AllowedManikins.NameCol.Remove(newSimModelValue);
			}
			// Rebuilt from scratch, so equipment that is no longer ticked is dropped.
			scenario.ScenarioInfo.ZalrevelEquipment = new ZalrevelEquipmentType();
			if (vm.IsPatientMonitor)
			{
				scenario.ScenarioInfo.ZalrevelEquipment.ZalrevelEquipmentNeededCol.Add(ZalrevelEquipment_PatientMonitor);
			}

			// The Show flags act as validity flags: with one choice or none, the fetal entries are
			// removed or defaulted.
			NewScenarioViewModel.UpdateFetalConfig(scenario.ScenarioInfo, vm.ShowFetalPresentations, vm.SelectedFetalPresentation, vm.ShowFetalPositions, vm.SelectedFetalPosition);

			if (vm.IsSpO2Probe)
			{
				scenario.ScenarioInfo.ZalrevelEquipment.ZalrevelEquipmentNeededCol.Add(ZalrevelEquipment_SpO2Probe);
			}

			if (vm.UseReporterRoles)
			{
				scenario.ScenarioInfo.ReporterRoles = vm.ReporterRoles;
			}
			else
			{
				scenario.ScenarioInfo.ReporterRoles = null;
			}

			// The ultrasound entry is added before the case file is read, so it is kept even if
			// reading fails or no cases match.
			if (vm.IsUltrasound)
			{
				scenario.ScenarioInfo.ZalrevelEquipment.ZalrevelEquipmentNeededCol.Add(ZalrevelEquipment_Ultrasound);

				Stream data = new MemoryStream();
				// Expected shape: "simulator_types" is an array of objects mapping a type name to
				// an array of manikin names, and "modules" is an array of objects whose "cases"
				// each carry a simulator type and a case id.
				Result err = Storage.ReadFile("SonoSimCaseIds.json", ref data, RootFolder.CustomEvents);
				if (err == Result.Ok)
				{
					var json = JToken.Parse(new StreamReader(data).ReadToEnd());
					var simulator_types = json["simulator_types"];

					// Index simulator_types
					var simulator_types_dict = new Dictionary<string, List<string>>();
					// The same type key appearing in several objects accumulates one merged list.
					foreach(var outerObject in (JArray)simulator_types)
					{
						foreach(var pair in (JObject)outerObject)
						{
							foreach(string zalrevelCaseId in (JArray)pair.Value)
							{
								if (!simulator_types_dict.ContainsKey(pair.Key))
								{
									simulator_types_dict[pair.Key] = new List<string>();
								}
								simulator_types_dict[pair.Key].Add(zalrevelCaseId);
							}
						}
					}

					// Compile allowed case ids for this manikin
					var allowedCaseIds = new List<string>();
					// Example: with types [{"T1":["A"]}], a case of type "T1" is allowed when the
					// primary's name is "A". Cases of unlisted types are skipped.
					foreach (JToken module in (JArray)json["modules"])
					{
						foreach (JToken caseEntry in (JArray)module["cases"])
						{
							string simulatorType = (string)caseEntry["simulator_type"];
							if (simulator_types_dict.ContainsKey(simulatorType) && simulator_types_dict[simulatorType].Contains(newSimModelValue))
							{
								string caseId = (string)caseEntry["zalrevel_case_id"];
								allowedCaseIds.Add(caseId);
							}
						}
					}

					// With no matching cases, only a message is shown and any existing case-id
					// variable is left untouched.
					if (allowedCaseIds.Count == 0)
					{
						Globals.MessageBox("This simulator doesn't support SonoSim.", MessageBoxButton.OK);
					}
					else
					{
						// Looks up the case-id variable by name and creates it, starting at the
						// first allowed id, if absent.
						VariableDefinitionType sonoSimCaseIdVariable = null;
						foreach (var variableDefinition in scenario.UserDefinedVariables)
						{
							if (variableDefinition.Name.PrimitiveValue == NewScenarioViewModel.sonoSimCaseIdName)
							{
								sonoSimCaseIdVariable = variableDefinition;
								break;
							}
						}

						if (sonoSimCaseIdVariable == null)
						{
							sonoSimCaseIdVariable = new VariableDefinitionType
							{
								Name = Localization.CreateDefaultTranslatableStringType(NewScenarioViewModel.sonoSimCaseIdName),
								Type = VariableTypeEnum.string_,
								SignificantChangeForLogging = -1.0,
								InitialValue = allowedCaseIds[0]
							};
							scenario.AddUserDefinedVariable(sonoSimCaseIdVariable);
						}

						// Rebuild the variables allowed values
						sonoSimCaseIdVariable.AllowedValues = new AllowedValuesType();
						foreach (string caseId in allowedCaseIds)
						{
							sonoSimCaseIdVariable.AllowedValues.AllowedValueCol.Add(caseId);
						}

						// Set the initial variable to a valid value
						if (!sonoSimCaseIdVariable.AllowedValues.AllowedValueCol.Contains(sonoSimCaseIdVariable.InitialValue))
						{
							sonoSimCaseIdVariable.InitialValue = allowedCaseIds[0];
						}
					}
				}
				else
				{
					Globals.MessageBox("Try to re-install the SimDesigner.", "Missing the SonoSim case description file!", MessageBoxButton.OK);
				}

			}
			if (vm.IsIngMarLungs)
			{
				scenario.ScenarioInfo.ZalrevelEquipment.ZalrevelEquipmentNeededCol.Add(ZalrevelEquipment_IngMar);

				// The returned variable is discarded; the call only makes sure the variable
				// exists.
				_ = scenario.GetOrCreateIngMarVariable();
			}

			// Both device names are always written, replacing any earlier list.
			scenario.ScenarioInfo.SupportedDevices = new NameListType();
			scenario.ScenarioInfo.SupportedDevices.NameCol.Add(Params.SupportedDevices_PC);
			scenario.ScenarioInfo.SupportedDevices.NameCol.Add(Params.SupportedDevices_SimPad);
			// YES is stored by marking the field absent. LoadScenario maps an absent field back to
			// YES.
			if (vm.ManualParameterSettingAllowed_Yes)
			{
				// Default value when optional
				scenario.ScenarioInfo.IsValidManualParameterSettingsAllowed = false;
			}
			else
			{
				scenario.ScenarioInfo.ManualParameterSettingsAllowed = vm._manualParameterSettingAllowed;
			}

			var anestethicLabel = AnestethicLabelEnumFromString(vm.AGT_Label);
			// An unrecognized or UNSET label marks the field absent instead of storing UNSET.
			if (anestethicLabel != AnestethicLabelEnum.UNSET) {
				scenario.ScenarioInfo.AnestethicLabel = anestethicLabel;
			} else {
				scenario.ScenarioInfo.IsValidAnestethicLabel = false;
			}

			// Also updates the translator's global label.
			Translator.AGT_LabelUsed = vm.AGT_Label;
			scenario.ScenarioType = vm.ScenarioType;
			scenario.HasPerfusionStop = vm.HasPerfusionStop;
			scenario.UseNewPulseLogic = vm.UseNewPulseLogic;
			scenario.UsingStrictLegacyConversion = vm.HasLegacyPerfusionStop;
			scenario.HasAutoAirwayHandling = vm.HasAutoAirwayHandling;

			scenario.UseVocalSoundLogic = vm.UseVocalSoundLogic;
			scenario.DontUseVocalSoundLogic = vm.DontUseVocalSoundLogic;
			scenario.LetProfileDecideVocalSoundLogic = vm.LetProfileDecideVocalSoundLogic;
			// The language is applied only when editing; new scenarios keep the blank scenario's
			// default language. An invalid culture name is still stored in the scenario, while the
			// forced-locale exception is swallowed.
			if (vm.IsEditing && vm.Language != null && vm.Language != "")
			{
				scenario.ScenarioInfo.DefaultLanguage = vm.Language;
				try
				{
					Globals.SettingsManager.Settings.FileLocations.ForcedLocale = new CultureInfo(scenario.ScenarioInfo.DefaultLanguage);
				}
				catch { }
			}

			// Runs after every ScenarioInfo field above has been assigned, so the copy sees the
			// final values.
			scenario.CopyScenarioInfoToHandlers();

			var alreadyConverted = false;
			var message = "";
			// New scenarios skip the check and count as already converted.
			if (!calledFromNewScenario)
			{
				DataModelHelpers.CheckScenarioCompatibility(ref alreadyConverted, ref message, scenario);
			}
			else
			{
				alreadyConverted = true;
			}
			// The compatibility message and the current check appear only when auto conversion is
			// off and the scenario is not yet converted.
			if (!Globals.Shell.AutoConversion && !alreadyConverted)
			{
				DataModelHelpers.ShowCompatibilityCheckMessageBox(CompatibilityCheckLevelEnum.Scenario, true);
				Globals.Shell.CheckCurrentCompatibility(Globals.Shell.GetScenario().ManikinName);
			}


			// Always Update age thresholds and make sure that the settings file reflect the new thresholds.
			var c = ManikinCapabilitiesModel.get();
			Globals.SettingsManager.Settings.FileLocations.SetAgeThresholds(c.AgeThresholdGeriatric_Years, c.AgeThresholdAdult_Years, c.AgeThresholdChild_Years);
			// TargetedManikin is compared and passed as a string.
			Globals.SettingsManager.Settings.FileLocations.ManikinTypeChanged(scenario.ScenarioInfo.TargetedManikin);
			Globals.SettingsManager.Settings.FileLocations.ManikinGenderChanged(scenario.ScenarioPatient.Sex.ToString());
			Globals.SettingsManager.Settings.FileLocations.ManikinAgeChanged(scenario.ScenarioPatient.Age);

			// Add default NeoAmii voices
			if (scenario.ScenarioInfo.TargetedManikin == ManikinNameEnum.SimMomInverted.ToString())
			{
				// File names are matched case-insensitively inside the presets folder, which is
				// created if missing. Paths for files not found stay at the default names and are
				// dropped by the existence checks. Sounds are added only if at least one file
				// exists.
				var vocalSoundFiles = new List<FileInfo>();
				var neoAmiiPresetsFolder = Globals.SettingsManager.Settings.FileLocations.GetPath(FileLocationEnum.NeoAmiiPresetsFolder, createIfNotExist: true);
				var contentFile = Path.Combine(neoAmiiPresetsFolder, "content.wav");
				var gruntFile = Path.Combine(neoAmiiPresetsFolder, "grunt.wav");
				var weakcryFile = Path.Combine(neoAmiiPresetsFolder, "weakcry.wav");

				foreach (var f in Directory.EnumerateFiles(neoAmiiPresetsFolder))
				{
					if (Path.GetFileName(f).ToLowerInvariant() == "content.wav")
					{
						contentFile = Path.Combine(neoAmiiPresetsFolder, Path.GetFileName(f));
					}
					if (Path.GetFileName(f).ToLowerInvariant() == "grunt.wav")
					{
						gruntFile = Path.Combine(neoAmiiPresetsFolder, Path.GetFileName(f));
					}
					if (Path.GetFileName(f).ToLowerInvariant() == "weakcry.wav")
					{
						weakcryFile = Path.Combine(neoAmiiPresetsFolder, Path.GetFileName(f));
					}
				}

				if (File.Exists(contentFile))
				{
					vocalSoundFiles.Add(new FileInfo(contentFile));
				}
				if (File.Exists(gruntFile))
				{
					vocalSoundFiles.Add(new FileInfo(gruntFile));
				}
				if (File.Exists(weakcryFile))
				{
					vocalSoundFiles.Add(new FileInfo(weakcryFile));
				}
				if (vocalSoundFiles.Count > 0)
				{
					SimDesigner.Tools.AddVocalSound(scenario, vocalSoundFiles);
				}
			}

			try
			{
				// If the default language is not a valid culture, this throws and the whole
				// renaming pass is skipped.
				Localization.EventAndResponseCulture = new CultureInfo(scenario.ScenarioInfo.DefaultLanguage);
				// This is a hack to make sure we set the name of Initial state to DefaultLanguage.
				if (scenario != null && scenario.ScenarioFile != null && scenario.ScenarioFile.EventViews != null)
				{
					foreach (EventViewType ev in scenario.ScenarioFile.EventViews.EventViewCol)
					{
						if (ev.Frames != null)
						{
							foreach (ExecutionElementType fee in ev.Frames.ExecutionElementCol)
							{
								try
								{
									// Only frames named "Initial state" with an empty or "en"
									// language tag are renamed into the default language. A
									// failure on one frame is swallowed and the loop moves on to
									// the next.
									if (fee.DisplayName != null && (fee.DisplayName.Lang == "" || fee.DisplayName.Lang == "en"))
									{
										if (fee.DisplayName.Lang != scenario.ScenarioInfo.DefaultLanguage &&
											fee.DisplayName.PrimitiveValue.Equals("Initial state", StringComparison.OrdinalIgnoreCase))
										{
											fee.DisplayName.Lang = scenario.ScenarioInfo.DefaultLanguage;
											fee.DisplayName.PrimitiveValue = Translator.TranslatePresentation("Initial state", new CultureInfo(scenario.ScenarioInfo.DefaultLanguage));
										}
									}
								}
								catch { }
							}
						}
					}
				}
			}
			catch { }

			// The library re-initialization runs between PushIgnore and PopIgnore on the undo
			// manager.
			UndoManagerAccess.UndoManager.PushIgnore();
			Globals.EventLibraryViewModel.Initialize();
			UndoManagerAccess.UndoManager.PopIgnore();

			// Set to 6 in theme mode and to 1 otherwise.
			scenario.ScenarioInfo.MinimumExecuterVersion = (uint)(Globals.Shell.IsTheme ? 6 : 1);
		}

		/// <summary>
		/// Returns the first patient type whose group contains the manikin. SimPad, if found in no
		/// group, counts as Adult. Any other unmatched manikin throws.
		/// </summary>
		private static PatientTypeEnum GetGroup(ManikinNameEnum manikin)
		{
			var manikinCapabilities = DataModels.SimDesignerManikinCapabilitiesModel.get();
			foreach (var group in Tools.GetNames<PatientTypeEnum>())
			{
				var g = manikinCapabilities.GetGroup(group.ToString());
				if (g.Contains(manikin))
				{
					return group;
				}
			}

			if (manikin == ManikinNameEnum.SimPad)
			{
				return PatientTypeEnum.Adult;
			}
			throw new Exception("Unable to find manikin in any group");
		}

		/// <summary>
		/// Order matters. The patient type is set first, which rebuilds the lists and picks a
		/// default primary. Then the stored primary is found, the extras are cleared and re-marked,
		/// and fetal values are applied last so the setters check them against that manikin's
		/// choices. If the stored primary is not in the group list, for example because theme mode
		/// filters it out, the group's first manikin remains primary.
		/// </summary>
		public static void LoadScenario(NewScenarioViewModel vm, Scenario scenario)
		{
			vm.ScenarioName = scenario.ScenarioName;

			var g = GetGroup(scenario.ManikinName);
			vm.PatientType = g;

			foreach (var m in vm.AdditionalManikins)
			{
				if (m.Manikin == scenario.ManikinName)
				{
					vm.SelectedManikin = m;
					// This mark on the primary is undone by the clearing call that follows.
					vm.SelectedManikin.IsSelected = true;
					break;
				}
			}

			vm.ClearAdditionalManikinsSelection();

			// Select additional manikins, which are the manikins other than the selected manikin. This might be simable or otherwise
			if (scenario.ScenarioInfo.AllowedManikins != null)
			{
				foreach (string m in scenario.ScenarioInfo.AllowedManikins.NameCol)
				{
					ManikinNameEnum result;
					// A name that fails to parse is accepted only if it equals one of four fixed
					// strings; anything else throws.
					if (!Enum.TryParse(m, out result))
					{
						if (m.Equals("SimMom"))
						{
							result = ManikinNameEnum.SimMom;
						}
						else if (m.Equals("SimBaby"))
						{
							result = ManikinNameEnum.SimBaby;
						}
						else if (m.Equals("SimMan"))
						{
							result = ManikinNameEnum.SimMan;
						}
						else if (m.Equals("ALS"))
						{
							result = ManikinNameEnum.ALS;
						}
						else
						{
							throw new Exception("Unable to parse manikin string");
						}
					}
					// An allowed name equal to the primary is skipped. Otherwise the first
					// matching entry in each list is marked.
					if (result != vm.SelectedManikin.Manikin)
					{
						foreach (var m2 in vm.AdditionalManikins)
						{
							if (m2.Manikin == result)
							{
								m2.IsSelected = true;
								break;
							}
						}

						foreach(var m2 in vm.OtherManikins)
						{
							if (m2.Manikin == result)
							{
								m2.IsSelected = true;
								break;
							}
						}
					}
				}
			}

			// Get Fetal info
			if (scenario.ScenarioInfo.Configurations != null)
			{
				foreach (SingleValueResponseType svr in scenario.ScenarioInfo.Configurations.SingleValueResponseCol)
				{
					if (svr.IdEnum() == AllResponsesEnum.FETAL_PRESENTATION_301)
					{
						// Presentation is applied before position, because the position choices
						// depend on it.
						vm.SelectedFetalPresentation = FetalPresentationEnumFromString(svr.NewValue);
					}
					else if (svr.IdEnum() == AllResponsesEnum.FETAL_POSITION_302)
					{
						vm.SelectedFetalPosition = FetalPositionEnumFromString(svr.NewValue);
					}
				}
			}

			// The setter clones the roles and derives UseReporterRoles.
			vm.ReporterRoles = scenario.ScenarioInfo.ReporterRoles;

			// An absent label is shown as the string for UNSET.
			if (scenario.ScenarioInfo.IsValidAnestethicLabel) {
				vm.AGT_Label = Zalrevel.ScenarioFileLib.Enumerations.AnestethicLabelEnumToString(scenario.ScenarioInfo.AnestethicLabel);
			} else {
				vm.AGT_Label = Zalrevel.ScenarioFileLib.Enumerations.AnestethicLabelEnumToString(AnestethicLabelEnum.UNSET);
			}

			Translator.AGT_LabelUsed = vm.AGT_Label;

			vm.scenario = scenario.ScenarioFile;

			// An absent field means YES, mirroring UpdateScenario.
			if (scenario.ScenarioInfo.IsValidManualParameterSettingsAllowed)
			{
				vm._manualParameterSettingAllowed = scenario.ScenarioInfo.ManualParameterSettingsAllowed;
			}
			else
			{
				vm._manualParameterSettingAllowed = YesNoMaybeEnum.YES;	// Default value when optional
			}

			var zalrevelEquipment = scenario.ScenarioInfo.ZalrevelEquipment;
			// Without an equipment node the flags keep their defaults (monitor on, others off).
			// The probe is set before the monitor, so a file listing the probe but not the monitor
			// ends with the probe off: the monitor setter clears it.
			if (zalrevelEquipment != null)
			{
				vm.IsSpO2Probe = zalrevelEquipment.ZalrevelEquipmentNeededCol.Contains(ZalrevelEquipment_SpO2Probe);
				vm.IsUltrasound = zalrevelEquipment.ZalrevelEquipmentNeededCol.Contains(ZalrevelEquipment_Ultrasound);
				vm.IsPatientMonitor = zalrevelEquipment.ZalrevelEquipmentNeededCol.Contains(ZalrevelEquipment_PatientMonitor);
				vm.IsIngMarLungs = zalrevelEquipment.ZalrevelEquipmentNeededCol.Contains(ZalrevelEquipment_IngMar);
			}

			vm.ScenarioType = scenario.ScenarioType;
			// Enabling perfusion stop clears the auto-conversion flag, but the assignment below
			// sets it again from the file.
			vm.HasPerfusionStop = scenario.HasPerfusionStop;
			vm.UseNewPulseLogic = scenario.UseNewPulseLogic;
			vm.HasAutoAirwayHandling = scenario.HasAutoAirwayHandling;

			vm.UseVocalSoundLogic = scenario.UseVocalSoundLogic;
			vm.DontUseVocalSoundLogic = scenario.DontUseVocalSoundLogic;
			vm.LetProfileDecideVocalSoundLogic = scenario.LetProfileDecideVocalSoundLogic;
			// Writes the legacy field directly so its setter does not force HasPerfusionStop to
			// follow.
			vm.IsAutoConvertedScenario = vm.hasLegacyPerfusionStop = scenario.UsingStrictLegacyConversion;

			// An empty or missing language leaves the default "en". An invalid culture is stored
			// but does not change the forced locale.
			if (scenario.ScenarioInfo.DefaultLanguage != null && scenario.ScenarioInfo.DefaultLanguage != "")
			{
				vm.Language = scenario.ScenarioInfo.DefaultLanguage;
				try
				{
					Globals.SettingsManager.Settings.FileLocations.ForcedLocale = new CultureInfo(scenario.ScenarioInfo.DefaultLanguage);
				}
				catch { }
			}
		}

		/// <summary>
		/// Enter acts as Ok; the done flag makes a second trigger a no-op.
		/// </summary>
		public void OnEnterKey()
		{
			Ok();
		}

		/// <summary>
		/// Escape acts as Cancel and closes without the callback.
		/// </summary>
		public void OnEscapeKey()
		{
			Cancel();
		}
	}
}
