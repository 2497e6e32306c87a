/*
 * Edits the media responses of one response set in a dialog. SetResponses takes the set, and Wrap
 * wraps each of its media responses, then every media file of the scenario, into MediaResponse
 * view models sorted into lab, other and radiology lists that the view binds to. The add commands
 * open file or URL browsers and append the picked media to the matching list. CopyTo writes every
 * entry whose Transfer flag is set back into the held set and gives the destination a clone of the
 * result, so SetResponses must run before CopyTo.
 */
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace SimDesigner.ViewModels {
    public class MediaFilesDialogViewModel : DialogViewModelBase, IResponseDialog {
        /// <summary>
        /// Scenario whose media file list is shown next to the responses and passed to the browse
        /// dialogs.
        /// </summary>
        private readonly Scenario scenario;
        /// <summary>
        /// Response set given to SetResponses; CopyTo rewrites its media collection in place before
        /// cloning it.
        /// </summary>
        private ResponsesType allResponses;

        private ObservableCollection<MediaResponse> labResponses = new ObservableCollection<MediaResponse>();
        private ObservableCollection<MediaResponse> otherResponses = new ObservableCollection<MediaResponse>();
        private ObservableCollection<MediaResponse> radiologyResponses = new ObservableCollection<MediaResponse>();

        /// <summary>
        /// Starting text of the external URL prompt, also exposed read-only as MultimediaUrl.
        /// </summary>
        private string multimediaUrl = "";

        public MediaFilesDialogViewModel(Scenario scenario) {
            this.scenario = scenario;
        }

        public void SetResponses(ResponsesType src, int index) {
            // The field is assigned before the null check, so a call with null still replaces the
            // earlier set before throwing.
            allResponses = src;
            if (allResponses == null)
                throw new ArgumentException("ResponsesType must not be null");
            // Any index other than -1 is rejected before Wrap runs.
            if (index != -1)
                throw new ArgumentException("index must be -1");

            Wrap();
        }

        /// <summary>
        /// Wraps one media response and files it under its media type; isScenarioResource marks
        /// entries that come from the scenario's file list rather than from the response set.
        /// </summary>
        private void AddMediaResponse(List<string> alreadyAddedIds, MediaResponseType response,bool isScenarioResource) {
            var responseVm = new MediaResponse(response, null, null);
            // Only scenario files are skipped as duplicates: a scenario file whose UniqueId
            // matches an entry already added is dropped, while responses from the set are all kept
            // even if they repeat.
            if (isScenarioResource&&alreadyAddedIds.Contains(responseVm.UniqueId))
                return;

            alreadyAddedIds.Add(responseVm.UniqueId);

            // Scenario files start unchecked, so CopyTo writes them into the responses only if the
            // user ticks Transfer.
            if (isScenarioResource)
                responseVm.Transfer = false;

            // A media type other than these three is not listed, though its id was already
            // recorded.
            if (responseVm.MediaType == MediaTypeEnum.LAB)
                labResponses.Add(responseVm);
            else if (responseVm.MediaType == MediaTypeEnum.OTHER)
                otherResponses.Add(responseVm);
            else if (responseVm.MediaType == MediaTypeEnum.RADIOLOGY)
                radiologyResponses.Add(responseVm);
        }

        /// <summary>
        /// The set's own responses are added before the scenario files, so when both share a
        /// UniqueId the checked entry from the set is kept and the scenario copy is skipped.
        /// </summary>
        private void Wrap() {
            labResponses.Clear();
            otherResponses.Clear();
            radiologyResponses.Clear();
            var alreadyAddedIds = new List<string>();
            if(allResponses.MediaResponses!=null)
                foreach (MediaResponseType media in allResponses.MediaResponses.MediaResponseCol) {
                    AddMediaResponse(alreadyAddedIds, media, false);
                }
            

            if (scenario.MediaFiles!=null) {
                foreach (MediaResponseType media in scenario.MediaFiles) {
                    AddMediaResponse(alreadyAddedIds, media, true);
                }
            }           
        }

        /// <summary>
        /// Example: with two checked lab entries and one unchecked radiology entry, the held
        /// collection is rebuilt with the two lab responses and dst gets a clone of it; with
        /// nothing checked, both the held set and dst end up with MediaResponses null.
        /// </summary>
        public void CopyTo(ResponsesType dst) {
            if (dst == null)
                throw new ArgumentException("ResponsesType must not be null");
            // Merges the lists in lab, other, radiology order, which becomes the order written
            // back whatever the original order was.
            var allResponses = new List<MediaResponse>();
            allResponses.AddRange(labResponses);
            allResponses.AddRange(otherResponses);
            allResponses.AddRange(radiologyResponses);
            

            // Clearing first drops the responses whose Transfer was unticked; the container is
            // created below only if something is kept.
            if (this.allResponses.MediaResponses!=null)
                this.allResponses.MediaResponses.MediaResponseCol.Clear();

            foreach (MediaResponse mediaResponse in allResponses) {
                if(mediaResponse.Transfer) {
                    if (this.allResponses.MediaResponses==null)
                        this.allResponses.MediaResponses = new MediaResponsesType();
                    this.allResponses.MediaResponses.MediaResponseCol.Add(mediaResponse.Response);
                }
            }

            // An empty container is replaced by null so neither the held set nor dst carries an
            // empty media block.
            if (this.allResponses.MediaResponses != null && this.allResponses.MediaResponses.MediaResponseCol.Count==0)
                this.allResponses.MediaResponses = null;

            if(this.allResponses.MediaResponses == null)
                dst.MediaResponses = null;
            else
                dst.MediaResponses = (MediaResponsesType)(this.allResponses.MediaResponses.Clone());
        }

        public ObservableCollection<MediaResponse> LabResponses {
            get => labResponses;
            set {
                labResponses = value;
                NotifyOfPropertyChange(() => LabResponses);
            }
        }

        public ObservableCollection<MediaResponse> OtherResponses {
            get => otherResponses;
            set {
                otherResponses = value;
                NotifyOfPropertyChange(() => OtherResponses);
            }
        }

        public ObservableCollection<MediaResponse> RadiologyResponses {
            get => radiologyResponses;
            set {
                radiologyResponses = value;
                NotifyOfPropertyChange(() => RadiologyResponses);
            }
        }

        /// <summary>
        /// Opens the scenario media browser for mediaType; the callback sorts the picked media by
        /// its own MediaType, not by the requested one, and adds it with Transfer on and no
        /// duplicate check.
        /// </summary>
        private void AddMediaFile(Zalrevel.ScenarioFileLib.Enumerations.MediaTypeEnum mediaType) {
            ResourcesDialogViewModel.MediaFilesBrowse(scenario, mediaType, new Action<MediaResponseType>((media) => {
                if (media.MediaType == MediaTypeEnum.LAB) {
                    LabResponses.Add(new MediaResponse(media, null, null));
                } else if (media.MediaType == MediaTypeEnum.OTHER) {
                    OtherResponses.Add(new MediaResponse(media, null, null));
                } else if (media.MediaType == MediaTypeEnum.RADIOLOGY) {
                    RadiologyResponses.Add(new MediaResponse(media, null, null));
                }                

            }));
        }

        private void AddExternalMediaFile(Zalrevel.ScenarioFileLib.Enumerations.MediaTypeEnum mediaType) {
            // The URL prompt is shown first, and its view model, holding whatever was entered, is
            // then handed to the external media browser.
            var mediaUrl=new MediaEditTextDialogViewModel("External Media","URL:",multimediaUrl);
            Globals.WindowManager.ShowDialog(mediaUrl,null );

            ResourcesDialogViewModel.ExternalMediaFilesBrowse(scenario, mediaType,mediaUrl , new Action<MediaResponseType>((media) => {
                if (media.MediaType == MediaTypeEnum.LAB) {
                    LabResponses.Add(new MediaResponse(media, null, null));
                } else if (media.MediaType == MediaTypeEnum.OTHER) {
                    OtherResponses.Add(new MediaResponse(media, null, null));
                } else if (media.MediaType == MediaTypeEnum.RADIOLOGY) {
                    RadiologyResponses.Add(new MediaResponse(media, null, null));
                }

            }));
        }

        /// <summary>
        /// Each read of these command properties builds a new DelegateCommand; only the other
        /// category has an external URL command.
        /// </summary>
        public ICommand AddLabFileCommand =>
              new DelegateCommand((a) => {
                  AddMediaFile(MediaTypeEnum.LAB);
              });

        public ICommand AddRadiologyFileCommand =>
            new DelegateCommand((a) => {
                AddMediaFile(MediaTypeEnum.RADIOLOGY);
            });

        public ICommand AddOtherFileCommand =>
                new DelegateCommand((a) => {
                    AddMediaFile(MediaTypeEnum.OTHER);
                });

        public ICommand AddOtherExternalFileCommand =>
                new DelegateCommand((a) => {
                    AddExternalMediaFile(MediaTypeEnum.OTHER);
                });

        public string MultimediaUrl { get => multimediaUrl;  }
    }
}
