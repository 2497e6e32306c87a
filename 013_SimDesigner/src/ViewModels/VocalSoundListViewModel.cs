/*
 * Lists the scenario's vocal sound file names, with Files exposing scenario.VocalSoundNames.
 * Update lets the user pick a replacement file, swaps the name in the list and rewrites every
 * vocal sound response that used the old name, all in one undo batch. open copies a stored sound
 * into the temp folder and launches it there. remove refuses files still in use or sounds of the
 * InfantManikin, and otherwise leaves deletion to the scenario.
 */
using Caliburn.Micro;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.ApplicationEvents;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows;
using System;
using File = System.IO.File;
using System.IO;
using Application = SimDesigner.Resources.Application;
using Path = System.IO.Path;

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// List of all vocal sounds defined for a scenario
    /// </summary>
    public class VocalSoundListViewModel : ViewModelBase, IEditViewable, IEditable
    {
        private readonly Scenario scenario;

        #region construction and destruction

        /// <summary>
        /// Constructor
        /// </summary>
        public VocalSoundListViewModel(Scenario scenario)
        {
            this.scenario = scenario;
            IsEditable = false;

            Globals.EventAggregator.SubscribeOnPublishedThread(this);
            // Files is read once here, so the handler is attached to the collection the scenario
            // returns at construction time.
            Files.CollectionChanged += (o, t) =>
			{
                NotifyOfPropertyChange(() => IsListEmpty); 
            };
        }


        /// <summary>
        /// Custom vocal files are not supported by the premature infant manikin
        /// </summary>
        public bool CanAddVocalSound
        {
            get
            {
                // Adding is only allowed when the manikin is not InfantManikin.
                return !(scenario.ManikinName == ManikinNameEnum.InfantManikin);
            }
        }

        /// <summary>
        /// Ok button is always enbled
        /// </summary>
        public bool IsOkEnabled
        {
            get { return true; }
        }
 

        /// <summary>
        /// Copy the content
        /// </summary>
        /// <param name="source"></param>
        /// <param name="nowrap"></param>
        public void CopyFrom(IEditViewable source, bool nowrap = false)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Clear to default
        /// </summary>
        public void Clear()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Create a copy
        /// </summary>
        /// <returns></returns>
        public IEditViewable Clone()
        {
            throw new System.NotSupportedException();
        }
        #endregion

		/// <summary>
		/// Detach
		/// </summary>
		public virtual void Detach()
		{
			Globals.EventAggregator.Unsubscribe(this);
		}
		#region properties

		/// <summary>
		/// The list is always valid
		/// </summary>
		public bool IsValid
        {
            get { return true; }
        }

		/// <summary>
		/// Am I editable
		/// </summary>
		public bool IsEditable { get; set; }

        /// <summary>
		/// List of files
		/// </summary>
        public ObservableCollection<string> Files
        {
            get { return scenario.VocalSoundNames; }
        }
        /// <summary>
		/// Is the vocal sounds list empty?
		/// </summary>
        public bool IsListEmpty
		{
			get { return Files.Count <= 0; }
		}

        #endregion


        /// <summary>
		/// Edit button clicked
		/// </summary>
		/// <param name="o"></param>
		public void Update(object o)
        {
            if (o != null && o is string)
            {
                var oldFileName = o as String;
                // Everything below runs inside the callback, which receives the newly chosen file
                // name.
                ResourcesDialogViewModel.VocalSoundsBrowse(Globals.Shell.GetScenario(), (string newFileName) =>
                {
                    Globals.EventAggregator.PublishOnCurrentThreadAsync(new ScenarioLoaded());
                    // The list swap and all response rewrites form one undo batch, so a single
                    // undo restores the old name everywhere.
                    using (UndoManager.CreateBatch("UpdateVocalSoundResponse"))
                    {
                        scenario.VocalSoundNames.Remove(oldFileName);
                        Files.Remove(oldFileName);
                        scenario.VocalSoundNames.Add(newFileName);
                        // Responses may name the file with or without its extension, e.g.
                        // "cough.wav" or "cough", and both forms are rewritten to the new name.
                        string oldFileNameNoExt = Path.GetFileNameWithoutExtension(oldFileName);
                        Globals.Shell.GetScenario().UpdateResponses(responses =>
                        {
                            if (responses.VocalSoundResponses != null)
                            {
                                foreach (var response in responses.VocalSoundResponses.VocalSoundResponseCol)
                                {
                                    if (oldFileName == response.FileName || oldFileNameNoExt == response.FileName)
                                    {
                                        response.FileName = newFileName;
                                    }
                                }
                            }
                            if (responses.SingleValueResponses != null)
                            {
                                // Single value responses are only rewritten when their Id is the
                                // vocal sound response id and their value matches the old name.
                                var vreId = Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnumToString(AllResponsesEnum.VocalSound);
                                foreach (var response in responses.SingleValueResponses.SingleValueResponseCol)
                                {
                                    if (vreId == response.Id &&
                                        (oldFileName == response.NewValue || oldFileNameNoExt == response.NewValue))
                                    {
                                        response.NewValue = newFileName;
                                    }
                                }
                            }
                        });
                    }
                });
            }
        }

		/// <summary>
		/// Open button
		/// </summary>
		/// <param name="o"></param>
		public void open(object o)
        {
            if (o != null && o is string)
            {
                var fileName = o as string;
                try
                {
                    System.IO.Stream strm = new MemoryStream();
                    // The file is copied from the Sounds store into Temp and launched from there;
                    // if the copy fails a message is shown, but the launch is still attempted.
                    Storage.ReadFile(fileName, ref strm, RootFolder.Sounds);
                    Storage.WriteFile(fileName, strm, RootFolder.Temp, "");
                }
                catch
                {
                    Globals.MessageBox(Application.VocalSoundListViewModel_TheVocalSoundFileCannotBeOpened, MessageBoxButton.OK);
                }
                Launch.Open(Path.Combine(Storage.GetFolderPath("", RootFolder.Temp), fileName));
            }
        }

		/// <summary>
		/// Remove button
		/// </summary>
		/// <param name="o"></param>
		public void remove(object o)
        {
            if (o != null && o is string)
            {
                var fileName = o as string;
                bool found = false;

                //  Is this VocalSound in use?
                foreach (var item in scenario.VocalSoundsInUse)
                {
                    // Usage is matched without regard to case.
                    if (item.ToLowerInvariant() == (fileName.ToLowerInvariant()))
                    {
                        found = true;
                        break;
                    }
                }

                // The in-use check runs first, so for an in-use file that message is shown even on
                // the InfantManikin.
                if (found)
                {
                    //  In use, cannot remove
                    Globals.MessageBox(Application.VocalSoundListViewModel_TheVocalSoundIsInUseCannotRemove, MessageBoxButton.OK);
                    return;
                }

                // The premature infant manikin's vocal sounds cannot be removed
                if (scenario.ManikinName == ManikinNameEnum.InfantManikin)
                {
                    Globals.MessageBox(Application.VocalSoundListViewModel_PrematureAnneVocalsCannotBeRemoved, MessageBoxButton.OK);
                    return;
                }

                // The scenario performs the removal; this view model does not touch the list
                // itself.
                scenario.RemoveVocalsoundResource(fileName);
            }
        }

        /// <summary>
        /// Add button
        /// </summary>
        public void Add()
        {
			// A null callback means a newly added file triggers no response rewriting.
			ResourcesDialogViewModel.VocalSoundsBrowse(Globals.Shell.GetScenario(), null);
        }
    }
}
