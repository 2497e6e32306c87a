/*
 * Shows a scenario's trend list and lets the user replace, edit, remove or add trends. Files is
 * the scenario's own Trends collection, so any change to it, from here or elsewhere, raises an
 * IsListEmpty notification through the handler attached in the constructor. Edit copies a trend
 * into the temp folder, runs the external trend editor on that copy, then writes the result back,
 * turning .cy8 trends into plain XML on the way in and encrypting them on the way out. Update
 * swaps a trend for one picked in the browse dialog as a single undo step and rewrites matching
 * response references. The instance subscribes to the event aggregator when built, and only Detach
 * unsubscribes it.
 */
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;
using LiquidTechnologies.Runtime;
using SimDesigner.ApplicationEvents;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using SimDesigner.Views;
using Simbox;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace SimDesigner.ViewModels
{
    public class TrendListViewModel : ViewModelBase, IEditViewable
    {
        private readonly Scenario scenario;

        public TrendListViewModel(Scenario scenario)
        {
            this.scenario = scenario;
            IsEditable = false;
            // This subscription stays active until Detach is called.
            Globals.EventAggregator.SubscribeOnPublishedThread(this);

            // The list binding needs IsListEmpty refreshed on every add or remove, because the
            // count is not stored anywhere else.
            Files.CollectionChanged += (o, t) =>
            {
                NotifyOfPropertyChange(() => IsListEmpty);
            };
        }

        #region IEditViewable implementation

        public bool IsOkEnabled
        {
            get { return true; }
        }

        public void CopyFrom(IEditViewable source, bool nowrap = false)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public IEditViewable Clone()
        {
            throw new NotSupportedException();
        }

        public virtual void Detach()
        {
            Globals.EventAggregator.Unsubscribe(this);
        }

        public bool IsValid => true;
        public bool IsEditable { get; set; }

        #endregion IEditViewable implementation

        public ObservableCollection<TrendType> Files
        {
            get { return scenario.Trends; }
        }

        public bool IsListEmpty
        {
            get { return Files.Count <= 0; }
        }

        /// <summary>
        /// Arguments that are null or not a TrendType are ignored. The callback receives h, the
        /// trend chosen in the browse dialog.
        /// </summary>
        public void Update(object o)
        {
            if (o != null && o is TrendType)
            {
                ResourcesDialogViewModel.TrendsBrowse(Globals.Shell.GetScenario(), (h) =>
                {
                    // The publish is not awaited, and the marshal delegate f => f() runs each
                    // handler directly on the publishing thread.
                    _ = Globals.EventAggregator.PublishAsync(new ScenarioLoaded(), (f) => f());

                    // Removing the old trend, adding the new one and rewriting response references
                    // happen in one batch, so a single undo restores the previous trend.
                    using (UndoManager.CreateBatch("UpdateTrend"))
                    {
                        scenario.Trends.Remove(o as TrendType);
                        Files.Remove(o as TrendType);
                        scenario.Trends.Add(h);

                        // also update the references in Responses to the possibly new trend file name
                        var fileName = (o as TrendType).FileName;
                        // For example, an old name "Pump.xml" matches response entries named
                        // "Pump.xml" or "Pump", and both become h.FileName. The comparison is
                        // case-sensitive.
                        var fileNameNoExt = Path.GetFileNameWithoutExtension(fileName);
                        Globals.Shell.GetScenario().UpdateResponses((responses) =>
                        {
                            if (responses.TrendResponse != null)
                            {
                                foreach (var trend in responses.TrendResponse.TrendCol)
                                {
                                    if (fileName == trend.FileName || fileNameNoExt == trend.FileName)
                                        trend.FileName = h.FileName;
                                }
                            }
                        });
                    }
                });
            }
        }

        public void Edit(object o)
        {
            if (o != null && o is TrendType)
            {
                var isSimStoreTrend = false;
                var originalFileName = (o as TrendType).FileName;
                var fileName = originalFileName;

                // The suffix check is case-sensitive, so only a lowercase ".cy8" name takes the
                // encrypted path.
                if (fileName.EndsWith(".cy8"))
                {
                    // Preprare the sim store specific trend
                    isSimStoreTrend = true;
                    // For example, "Pump.cy8" becomes "Pump". The temp copy and the editor use
                    // this name, while originalFileName keeps the encrypted name for writing back.
                    fileName = originalFileName.Replace(".cy8", "");
                }

                try
                {
                    Stream dataStream = null;
                    if (isSimStoreTrend)
                    {
                        // Read the encrypted trend and convert it to a plain XML that can be opened
                        // in the old way (TrendEditor)
                        var xml = Storage.ReadEncryptedFileAsXMLString(originalFileName, RootFolder.Trend);
                        dataStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml));
                        if (dataStream != null)
                            dataStream.Position = 0; // reset since the data has been copied in another way
                    }
                    else
                    {
                        Storage.ReadFile(fileName, ref dataStream, RootFolder.Trend);
                    }

                    // The editor works only on this temp copy, so the stored trend is unchanged
                    // until the editor finishes.
                    Storage.WriteFile(fileName, dataStream, RootFolder.Temp);
                }
                catch
                {
                    Globals.MessageBox(Application.TrendListViewModel_TheTrendCannotBeOpened);
                }

                if (Launch.CheckTrendEditor())
                {
                    var rootFolder = Storage.GetFolderPath("", RootFolder.Temp);
                    // ContinueWith without options runs however the editor task ended. The save
                    // work is marshalled to the UI dispatcher, and it is skipped when there is no
                    // current application.
                    Launch.LaunchTrendEditorAsync(Path.Combine(rootFolder, fileName), rootFolder, isSimStoreTrend)
                        .ContinueWith((t) =>
                        {
                            System.Windows.Application.Current?.Dispatcher?.Invoke(() =>
                            {
                                try
                                {
                                    Stream dataStream = new MemoryStream();
                                    // This reads back whatever the editor left in the temp file.
                                    Storage.ReadFile(fileName, ref dataStream, RootFolder.Temp);

                                    if (isSimStoreTrend)
                                    {
                                        using (var output = new MemoryStream())
                                        {
                                            // We must encrypt the contents, before writing it to the file
                                            dataStream.Position = 0;
                                            dataStream.CopyTo(output);
                                            using (var writer = new Crypt(output, Crypt.Direction.Encrypt))
                                                writer.FlushFinal();
                                            Storage.WriteEncryptedFile(originalFileName, output, RootFolder.Trend);
                                        }
                                    }
                                    else
                                    {
                                        Storage.WriteFile(fileName, dataStream, RootFolder.Trend);
                                    }

                                    // A failed cleanup is only logged, so a trend that was already
                                    // saved is not reported as a save failure.
                                    try
                                    {
                                        Storage.DeleteFile(fileName, RootFolder.Temp);
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.Error($"Error deleting temporary file '{fileName}': {ex}");
                                    }
                                }
                                catch
                                {
                                    Globals.MessageBox(Application.TrendListViewModel_TheTrendCantBeSaved);
                                }
                            });
                        });
                }
            }
        }

        /// <summary>
        /// The removal is refused while any trend in scenario.TrendsInUse has the same file name.
        /// </summary>
        public void Remove(object o)
        {
            if (o != null && o is TrendType)
            {
                var fileName = (o as TrendType).FileName;
                bool found = false;
                var trends = scenario.TrendsInUse;
                foreach (var item in trends)
                {
                    // Names are compared case-insensitively, so "PUMP.xml" counts as in use when
                    // "pump.xml" is referenced.
                    if (item.FileName.ToLowerInvariant() == fileName.ToLowerInvariant())
                    {
                        found = true;
                        break;
                    }
                }

                if (found)
                {
                    Globals.MessageBox(Application.TrendListViewModel_TheTrendIsInUseCannotRemove);
                    return;
                }

                scenario.Trends.Remove(o as TrendType);
                Files.Remove(o as TrendType);
            }
        }

        public void Add()
        {
            // Unlike Update, no completion callback is passed, so this method itself does not
            // change the list.
            ResourcesDialogViewModel.TrendsBrowse(Globals.Shell.GetScenario());
        }
    }

}
