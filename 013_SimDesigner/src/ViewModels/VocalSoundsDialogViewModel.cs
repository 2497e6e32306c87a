/*
 * Runs the vocal sound part of a response dialog. SetResponses keeps the given response set and
 * calls Wrap, which turns its vocal sound entries into VocalSoundResponse view models and reads
 * the clear-queue and stop entries into the dialog's flags. Wrap also adds each scenario sound
 * file not already present as an unchanged entry. The user edits those wrappers, and Ok rebuilds
 * the response collection from the flags and from every wrapper whose state is not NoChange. The
 * wrappers hold the same response objects as the collection, so edits land in them directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Caliburn.Micro;
using SimDesigner.DataModels;
using SimDesigner.ViewModels;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class VocalSoundsDialogViewModel : DialogViewModelBase, IResponseDialog
    {
        private ObservableCollection<VocalSoundResponse> vocalSoundResponses = new ObservableCollection<VocalSoundResponse>();
        private readonly Scenario scenario;
        /// <summary>
        /// Tracks the entry last set to play immediately; only AddVocalSoundResponse and
        /// VocalSound_PropertyChanged update it.
        /// </summary>
        private VocalSoundResponse activeSound;
        Zalrevel.ScenarioFileLib.ResponsesType allResponses;
        private bool stopSound;
        private UInt32 delayStop_Seconds;
        private bool clearQueue;

        public VocalSoundsDialogViewModel(Scenario scenario)
        {
            this.scenario = scenario;
        }
        
        

        /// <summary>
        /// Only the whole-set form is supported: index must be -1, and the source must be non-null
        /// before Wrap reads it.
        /// </summary>
        public void SetResponses(ResponsesType src, int index)
        {
            this.allResponses = src;
            if(this.allResponses == null)
            {
                throw new ArgumentException("ResponsesType must not be null");
            }
            if(index != -1)
            {
                throw new ArgumentException("index must be -1");
            }
            this.Wrap();
        }
        /// <summary>
        /// Entries without a valid, non-empty file name are skipped, which also drops stop and
        /// clear-queue entries that carry no file. Scenario resources are added once per UniqueId
        /// and set to NoChange before the handler is attached, so that change does not touch
        /// activeSound. Existing responses are always added, and the last one becomes the active
        /// sound.
        /// </summary>
        private void AddVocalSoundResponse(List<string> alreadyAddedIds, VocalSoundResponseType response, bool isScenarioResource)
        {
            if (response.IsValidFileName == false || String.IsNullOrEmpty(response.FileName))
            {
                return;
            }

            VocalSoundResponse added = new VocalSoundResponse(response, null, null);
            if (isScenarioResource == true)
            {
                if(alreadyAddedIds.Contains( added.UniqueId ))
                {
                    return; 
                }
                added.NewState = NewVocalStateEnum.NoChange;
            }
            else
            {
                this.activeSound = added; 
            }
            alreadyAddedIds.Add(added.UniqueId);
            added.PropertyChanged += VocalSound_PropertyChanged;
            this.vocalSoundResponses.Add(added);

        }
        /// <summary>
        /// Wraps a bare file name as a single play with no delay and no interval.
        /// </summary>
        private void AddVocalSoundResponse(List<string> alreadyAddedIds, string fileName, bool isScenarioResource)
        {
            if (String.IsNullOrEmpty(fileName))
            {
                return;
            }
            VocalSoundResponseType response = new VocalSoundResponseType();
            response.Delay_Seconds = 0;
            response.FileName = fileName;
            response.Repeat = 1;
            response.Interval_Seconds = 0;
            AddVocalSoundResponse(alreadyAddedIds, response, isScenarioResource);
        }

        /// <summary>
        /// Keeps activeSound in step with the entries. Switching one to Immediately makes it
        /// active, and switching the active one to NoChange clears it.
        /// </summary>
        private void VocalSound_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "NewState")
            {
                VocalSoundResponse changedSoundResponse = sender as VocalSoundResponse;
                if (changedSoundResponse.NewState == NewVocalStateEnum.Immediately)
                {
                    this.activeSound = changedSoundResponse;  
                }
                else if (changedSoundResponse.NewState == NewVocalStateEnum.NoChange)
                {
                    // Since this vocal sound will not be changed it is no longer active
                    if (changedSoundResponse == this.activeSound)
                    {
                        this.activeSound = null; 
                    }
                }
  
            }
        }

        /// <summary>
        /// Existing responses are added before the scenario's sound files, so a file already used
        /// by a response is not listed a second time.
        /// </summary>
        private void Wrap()
        {
            this.vocalSoundResponses.Clear();

            var alreadyAddedIds = new List<string>();

            if (this.allResponses.VocalSoundResponses != null && this.allResponses.VocalSoundResponses.VocalSoundResponseCol.Count > 0)
            {
                foreach (VocalSoundResponseType response in this.allResponses.VocalSoundResponses.VocalSoundResponseCol)
                {
                    if(response.IsValidClearQueue == true && response.ClearQueue == true)
                    {
                        this.clearQueue = true;
                    }
                    else if(response.Repeat == 0)
                    {
                        this.stopSound = true;
                        if (response.IsValidDelay_Seconds == true)
                        {
                            this.DelayStop_Seconds = response.Delay_Seconds; 
                        }
                    }
                    
                    this.AddVocalSoundResponse(alreadyAddedIds, response, false);
                }
            }
            if (this.scenario.VocalSoundNames != null)
            {
                foreach (String fileName in this.scenario.VocalSoundNames)
                {
                    this.AddVocalSoundResponse(alreadyAddedIds, fileName, true);
                }
            }
        }

        /// <summary>
        /// Copies a clone of the vocal sound responses into dst, or null when the collection is
        /// missing or empty.
        /// </summary>
        public void CopyTo(ResponsesType dst)
        {
            if (dst == null)
            {
                throw new ArgumentException("ResponsesType must not be null");
            }
            if (this.allResponses.VocalSoundResponses == null || this.allResponses.VocalSoundResponses.VocalSoundResponseCol.Count == 0)
            {
                dst.VocalSoundResponses = null;
            }
            else
            {
                
                dst.VocalSoundResponses = (VocalSoundResponsesType)this.allResponses.VocalSoundResponses.Clone();
            }
        }

        public ObservableCollection<VocalSoundResponse> VocalSoundResponses
        {
            get { return this.vocalSoundResponses; }
            set
            {
                this.vocalSoundResponses = value;
                NotifyOfPropertyChange(() => VocalSoundResponses);
            }
        }

        /// <summary>
        /// The browsed file becomes a single play with no delay, so its state is not NoChange and
        /// Ok writes it out. It is neither subscribed to the state handler nor added to the
        /// duplicate list.
        /// </summary>
        private void AddVocalSoundFile()
        {
            ResourcesDialogViewModel.VocalSoundsBrowse(this.scenario, new Action<string>(t =>
            {
                VocalSoundResponseType response = new VocalSoundResponseType();
                response.Delay_Seconds = 0;
                response.FileName = t;
                response.Repeat = 1;
                response.Interval_Seconds = 0;
                VocalSoundResponse added = new VocalSoundResponse(response, null, null);
                this.VocalSoundResponses.Add(added);
            }));

        }

        public bool StopSound
        {
            get { return this.stopSound;  }
            set
            {
                this.stopSound = value;
                NotifyOfPropertyChange(() => StopSound);
            }
        }

        public UInt32 DelayStop_Seconds
        {
            get { return this.delayStop_Seconds;  }
            set
            {
                if (this.delayStop_Seconds == value)
                {
                    return; 
                }
                this.delayStop_Seconds = value;
                NotifyOfPropertyChange(() => this.DelayStop_Seconds);
            }
        }
        public bool ClearQueue
        {
            get { return this.clearQueue; }
            set
            {
                this.clearQueue = value;
                NotifyOfPropertyChange(() => ClearQueue);
            }
        }

        public ICommand AddVocalSoundFileCommand
        {
            get { return new DelegateCommand( p =>
            {
                this.AddVocalSoundFile();
            }); }
        }
        /// <summary>
        /// Hides the base Ok. The collection is cleared and refilled in a fixed order: the
        /// clear-queue entry first, then the stop entry (which carries its delay only when above
        /// zero), then each wrapper not set to NoChange. An empty result sets the collection to
        /// null before the base Ok runs.
        /// </summary>
        public new void Ok()
        {
            if(this.allResponses.VocalSoundResponses == null)
            {
                this.allResponses.VocalSoundResponses = new VocalSoundResponsesType();
            }
            this.allResponses.VocalSoundResponses.VocalSoundResponseCol.Clear();

            if (this.ClearQueue == true)
            {
                this.allResponses.VocalSoundResponses.VocalSoundResponseCol.Add(new VocalSoundResponseType()
                {
                    ClearQueue = true
                });
            }

            if ( this.stopSound)
            {
                if (this.DelayStop_Seconds > 0)
                {
                    this.allResponses.VocalSoundResponses.VocalSoundResponseCol.Add(new VocalSoundResponseType()
                    {
                        Repeat = 0,
                        Delay_Seconds = DelayStop_Seconds
                    });
                }
                else
                {
                     this.allResponses.VocalSoundResponses.VocalSoundResponseCol.Add(new VocalSoundResponseType()
                     {
                         Repeat = 0,
                     });
                }
            }
            foreach (VocalSoundResponse svr in this.vocalSoundResponses)
            {
                if (svr.NewState != NewVocalStateEnum.NoChange)
                {
                    this.allResponses.VocalSoundResponses.VocalSoundResponseCol.Add(svr.Response);
                }
            }
            if (this.allResponses.VocalSoundResponses.VocalSoundResponseCol.Count == 0)
            {
                this.allResponses.VocalSoundResponses = null;
            }

            base.Ok();
        }

        /// <summary>
        /// Adding sound files is disabled for one manikin model.
        /// </summary>
        public bool CanAddVocalSounds
        {
            get
            {
                return !(this.scenario.ManikinName == ManikinNameEnum.HeartAssessmentAndTraining_int);
            }
        }
    }
}
