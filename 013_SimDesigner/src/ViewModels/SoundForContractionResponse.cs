/*
 * Lets the user pick the vocal sound played for contractions from the scenario's vocal files, or
 * no sound. The picker list holds the no-sound entry first, followed by Scenario.VocalSoundNames.
 * It is rebuilt at construction and after Add opens the resource browser. The choice is stored as
 * the response's string value, which is empty for no sound.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Caliburn.Micro;
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;
using Zalrevel.ScenarioFileLib;

namespace SimDesigner.ViewModels
{
	public class SoundForContractionResponse : AdditionalSymptomResponseBase
	{
		/// <summary>
		/// Set while the file list is rebuilt, so that selection changes raised by bindings during
		/// the rebuild are ignored and cannot overwrite the stored value.
		/// </summary>
		bool blockUpdates = false;

		string noSound = "No sound";
		string selectedVocal;

		ObservableCollection<string> files = new ObservableCollection<string>();

		public SoundForContractionResponse(Scenario scenario, string displayName, SingleValueResponseType responseData, DeleteResponseDelegate delete) : base(scenario.ManikinName, responseData, displayName, delete)
		{
			Scenario = scenario;
			// A null value becomes empty so that UpdateSelection maps it to the no-sound entry.
			if (Value == null)
			{
				Value = "";
			}

			UpdateFiles();
		}

		Scenario Scenario { get; set; }
		
		public override string ValueText
		{
			get
			{
				return StringValue;
			}
		}
		
		public override bool HasNumericComparison
		{
			get { return false; }
		}

		public override bool HasStringComparison
		{
			get { return true; }
		}

		void UpdateFiles()
		{
			blockUpdates = true;
			files.Clear();
			files.Add(noSound);
			foreach (string vocal in Scenario.VocalSoundNames)
			{
				files.Add(vocal);
			}

			blockUpdates = false;

			UpdateSelection();

			NotifyOfPropertyChange(() => Files);
			NotifyOfPropertyChange(() => SelectedVocal);
		}

		public ObservableCollection<string> Files
		{
			get
			{
				return files;
			}
		}
		
		public string Value
		{
			get
			{
				return StringValue;
			}
			set
			{
				if (blockUpdates)
				{
					return;
				}

				StringValue = value;
				NotifyOfPropertyChange(() => Value);
				NotifyOfPropertyChange(() => ValueText);
			}
		}

		public string SelectedVocal
		{
			get
			{
				if (blockUpdates)
				{
					return noSound;
				}
				return selectedVocal;
			}
			set
			{
				if (blockUpdates)
				{
					return;
				}

				if (value != selectedVocal)
				{
					selectedVocal = value;
					NotifyOfPropertyChange(() => SelectedVocal);

					// Choosing the no-sound entry or clearing the selection stores an empty value.
					if (selectedVocal == null || selectedVocal == noSound)
					{
						Value = "";
					}
					else
					{
						Value = selectedVocal;
					}
				}
			}
		}

		/// <summary>
		/// If the stored value is not among the files, the previous selection is left as it was.
		/// </summary>
		void UpdateSelection()
		{
			if (string.IsNullOrEmpty(Value))
			{
				selectedVocal = noSound;
				return;
			}

			foreach (string current in files)
			{
				if (current == Value)
				{
					selectedVocal = current;
					return;
				}
			}
		}

		public ICommand AddCommand
		{
			get
			{
				return new DelegateCommand(o => Add());
			}
		}
		
		public void Add()
		{
			ResourcesDialogViewModel.VocalSoundsBrowse(Scenario);
			UpdateFiles();
		}
	}
}
