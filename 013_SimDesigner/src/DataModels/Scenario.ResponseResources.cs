/*
 * Keeps track of the scenario's resource files: handler packages, trend files, media, lab and
 * radiology files, vocal sounds, GUI layouts and the monitor layout. Each Load method copies files
 * from the scenario folder (or another source folder) into a working root for that kind of file.
 * It then registers each file with an Add method, which matches names case-insensitively. Trends,
 * media and handlers replace an existing entry, while vocal sounds and GUI layouts keep the first
 * one. Each Save method copies files back, either only those the scenario XML refers to or, when
 * IncludeUnusedResources is set, every listed file. Handler packages are zip archives whose folder
 * entries are unpacked into the matching working roots and registered like local files.
 */
using Caliburn.Micro;
using ICSharpCode.SharpZipLib.Zip;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using LiquidTechnologies.Runtime;
using Microsoft.Extensions.DependencyInjection;
using SimDesigner.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml.Linq;
using UnifiedTools;

namespace SimDesigner.DataModels
{
    public partial class Scenario
    {
        /// <summary>
        /// Returns the live dictionary rather than a copy, so callers that change the collections
        /// change the scenario's state directly.
        /// </summary>
        public Dictionary<string, ObservableCollection<string>> CustomResources
        {
            get { return customResources; }
        }

        #region Handlers
        /// <summary>
        /// Copies handler packages into the Handler root first, because the scan below lists files
        /// in Storage.HandlerRoot and not in the source folder. Each package found is then unpacked
        /// and registered. If the scan returns null or nothing, no handlers are added.
        /// </summary>
        private void LoadHandlers(RootFolder sourceFolder = RootFolder.Scenario)
        {
            CopyAllFilesFromScenarioFolder(sourceFolder, RootFolder.Handler); //copy all files from scenario root

            // merge resources from handlers...
            var handlerNames = Storage.GetFileNamesRecursive(FileLocationFilter.GetSuffices(FileSuffixEnum.HandlerFile), Storage.HandlerRoot);

            if (handlerNames != null && handlerNames.Count() > 0)
            {
                foreach (var handlerFile in handlerNames)
                {
                    var handlerName = Path.GetFileName(handlerFile);
                    // Only the bare file name is passed on, because ExtractHandlerResources reads
                    // the package by name from the Handler root.
                    MergeHandlerResources(handlerName);
                }
            }
        }

        /// <summary>
        /// Unpacks first and registers second, so the package's trends, sounds and media are
        /// already in the resource lists when the handler itself appears in Handlers.
        /// </summary>
        private void MergeHandlerResources(string handlerName)
        {
            ExtractHandlerResources(handlerName);
            AddHandlerResource(handlerName);
        }

        internal void AddHandlerResource(string handlerName)
        {
            var handlerType = new HandlerType { Name = handlerName };
            AddHandlerResource(handlerType);
        }

        /// <summary>
        /// At most one handler per name is kept: an existing entry whose name matches while
        /// ignoring case is removed, and the new one is added at the end. For example, adding
        /// "Cardiac.hdl" replaces an existing "CARDIAC.HDL". The break is needed because removing
        /// from the collection and then continuing the foreach would throw.
        /// </summary>
        internal void AddHandlerResource(HandlerType handlerType)
        {
            foreach (var handler in Handlers)
            {
                if (handler.Name.ToLowerInvariant() == handlerType.Name.ToLowerInvariant())
                {
                    Handlers.Remove(handler);
                    break;
                }
            }
            Handlers.Add(handlerType);
        }

        /// <summary>
        /// Reads the package into a memory stream and walks its zip entries. Each file entry is
        /// routed by its directory name: trends, vocalsounds, labs, medias and radiologies are
        /// written to the matching root and registered. The sound presets file is instead loaded
        /// directly. Entries at the archive root, in nested folders such as "x/trends", or in any
        /// other folder are skipped, because Path.GetDirectoryName must equal the folder name
        /// exactly.
        /// </summary>
        internal void ExtractHandlerResources(string handlerName)
        {
            Stream handlerFileStream = new MemoryStream();
            Storage.ReadFile(handlerName, ref handlerFileStream, RootFolder.Handler);

            using (var zf = new ZipFile(handlerFileStream))
            {
                // The archive password is set only for SimstoreScenario packages; other packages
                // are opened without one.
                if (SimstoreScenario)
                {
                    zf.Password = Simbox.Util.GetZipPassword();
                }
                // With IsStreamOwner off, disposing the ZipFile leaves handlerFileStream open.
                zf.IsStreamOwner = false;

                foreach (ZipEntry zipEntry in zf)
                {
                    if ((zipEntry != null) && (!zipEntry.IsDirectory))
                    {
                        var fileName = Path.GetFileName(zipEntry.Name);
                        // The suffix starts at the first dot, so "a.b.csv" gives ".b.csv"; a name
                        // with no dot gives an empty suffix.
                        var suffix = fileName.IndexOf('.') < 0 ? string.Empty : fileName.Substring(fileName.IndexOf('.'));
                        var fileFolder = Path.GetDirectoryName(zipEntry.Name);

                        Stream memoryStream = new MemoryStream();
                        try
                        {
                            // The name is compared ignoring case with SoundPresetsFileName, so the
                            // presets file is recognised in any folder of the archive.
                            if (fileName.ToLowerInvariant() == SoundPresetsFileName.ToLowerInvariant())
                            {
                                try
                                {
                                    // XML with Unicode first
                                    TryLoadSoundPresetsFromStream(ManikinName, zf.GetInputStream(zipEntry), Encoding.Unicode, true);
                                    // This continue skips the folder routing below, so the presets
                                    // file is never also written to a resource root. The finally
                                    // block still closes the unused memory stream.
                                    continue;
                                }
                                catch (Exception)
                                {
                                    TryLoadSoundPresetsFromStream(ManikinName, zf.GetInputStream(zipEntry), Encoding.UTF8, true);
                                    continue;
                                }
                            }
                            else
                            {
                                // Every other entry is buffered fully in memory before it is
                                // routed. An entry that matches none of the folders below is read
                                // and then discarded.
                                zf.GetInputStream(zipEntry).CopyTo(memoryStream);
                            }

                            if (fileFolder.ToLowerInvariant() == "trends".ToLowerInvariant())
                            {
                                Storage.WriteFile(fileName, memoryStream, RootFolder.Trend);
                                // The trend length is taken from the same buffer that was just
                                // written, so the registered TrendType gets the length of the
                                // extracted file.
                                var trendLength = DataModelHelpers.GetTrendLength_Seconds(memoryStream);
                                AddTrendResource(fileName, trendLength);
                                continue;
                            }
                            if (fileFolder.ToLowerInvariant() == "vocalsounds".ToLowerInvariant())
                            {
                                Storage.WriteFile(fileName, memoryStream, RootFolder.Sounds);
                                AddVocalsoundResource(fileName);
                                continue;
                            }
                            if (fileFolder.ToLowerInvariant() == "labs".ToLowerInvariant())
                            {
                                Storage.WriteFile(fileName, memoryStream, RootFolder.Lab);
                                AddMediaResource(fileName, MediaTypeEnum.LAB);
                                continue;
                            }
                            if (fileFolder.ToLowerInvariant() == "medias".ToLowerInvariant())
                            {
                                Storage.WriteFile(fileName, memoryStream, RootFolder.Media);
                                AddMediaResource(fileName, MediaTypeEnum.MEDIA);
                                continue;
                            }
                            if (fileFolder.ToLowerInvariant() == "radiologies".ToLowerInvariant())
                            {
                                Storage.WriteFile(fileName, memoryStream, RootFolder.Radiology);
                                AddMediaResource(fileName, MediaTypeEnum.RADIOLOGY);
                                continue;
                            }
                        }
                        finally
                        {
                            memoryStream?.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saving to the scenario root first rewrites every handler package. Each one is copied to
        /// Temp, read back from there and passed to ResourcesDialogViewModel.RewriteHandler, whose
        /// ok result is not checked. After that, handler files are copied to rootFolder: either
        /// those named by the Name attribute of Handler elements, or every entry in Handlers when
        /// IncludeUnusedResources is set.
        /// </summary>
        private void SaveHandlers(RootFolder rootFolder)
        {
            if (rootFolder == RootFolder.Scenario)
            {
                var handlerNames = Storage.GetFileNamesRecursive(FileLocationFilter.GetSuffices(FileSuffixEnum.HandlerFile), Storage.HandlerRoot);
                if (handlerNames != null && handlerNames.Count() > 0)
                {
                    foreach (var handlerFile in handlerNames)
                    {
                        Stream tmpHandlerFileStream = null;
                        // Copying to Temp first gives the rewrite a separate stream to read from
                        // while the file in the Handler root is being replaced.
                        Storage.CopyToFolder(handlerFile, RootFolder.Handler, RootFolder.Temp, "", "");

                        Storage.ReadFile(handlerFile, ref tmpHandlerFileStream, RootFolder.Temp);
                        var fileToCreate = new FileInfo(handlerFile);

                        bool ok;
                        ResourcesDialogViewModel.RewriteHandler(handlerFile, fileToCreate, tmpHandlerFileStream, false, out ok);
                    }
                }

            }

            if (!IncludeUnusedResources)
            {
                var xpath0 = $@"//{"Handler"}";
                CopyFilesToZipFolder(xpath0, "Name", RootFolder.Handler, rootFolder);
            }
            else
            {
                foreach (var handler in Handlers)
                {
                    Storage.CopyToFolder(handler.Name, RootFolder.Handler, rootFolder, "", Storage.GetRelativePath(RootFolder.Handler));
                }
            }
        }

        /// <summary>
        /// Writes the current ScenarioInfo into every handler package. Each package is unpacked
        /// into HandlerEditor, its ScenarioInfo.xml is overwritten, and it is zipped again into its
        /// stream and written back under the same name. The ScenarioInfo XML is built only once, on
        /// the first handler, so with no handlers nothing is serialised.
        /// </summary>
        public void CopyScenarioInfoToHandlers()
        {
            Stream scenarioInfoStream = null;
            foreach (var handler in Handlers)
            {
                if (scenarioInfoStream == null)
                {
                    scenarioInfoStream = ToXmlStream(ScenarioInfo);
                }
                // HandlerEditor is emptied for every handler so that files from the previous
                // package are not zipped into this one.
                Storage.CleanupFiles(RootFolder.HandlerEditor);

                Stream tmpHandlerFileStream = null;
                // A handler whose file cannot be read is skipped without error, and its package
                // keeps its old ScenarioInfo.xml.
                if (Storage.ReadFile(handler.Name, ref tmpHandlerFileStream, RootFolder.Handler) == Result.Ok)
                {
                    Storage.UnzipScenario(tmpHandlerFileStream, RootFolder.HandlerEditor);

                    Storage.WriteFile("ScenarioInfo.xml", scenarioInfoStream, RootFolder.HandlerEditor);

                    Storage.ZipScenario(tmpHandlerFileStream, RootFolder.HandlerEditor, SimstoreScenario);
                    Storage.WriteFile(handler.Name, tmpHandlerFileStream, RootFolder.Handler);
                }
            }
        }

        /// <summary>
        /// Builds a list of each handler paired with its parsed scenario. The scenario XML is read
        /// straight from the package, from entry "Scenario.xml.cy8" for SimstoreScenario and
        /// "Scenario.xml" otherwise. Handlers whose file cannot be read, or whose entry text comes
        /// back empty, are left out of the result, so the list can be shorter than Handlers.
        /// </summary>
        public List<KeyValuePair<HandlerType, ScenarioFile>> GetHandlersContents()
        {
            List<KeyValuePair<HandlerType, ScenarioFile>> handlerData = new List<KeyValuePair<HandlerType, ScenarioFile>>();
            foreach (var handler in Handlers)
            {
                Stream tmpHandlerFileStream = null;
                if (Storage.ReadFile(handler.Name, ref tmpHandlerFileStream, RootFolder.Handler) == Result.Ok)
                {
                    string scenarioFileTxt = Storage.ReadFileAsXMLStringDirectFromZipFile(SimstoreScenario ? "Scenario.xml.cy8" : "Scenario.xml", tmpHandlerFileStream);
                    if (scenarioFileTxt != string.Empty)
                    {
                        var handlerScenario = new ScenarioFile();
                        handlerScenario.FromXml(scenarioFileTxt);
                        // The key is the result of Clone() cast with as, so it would be null if
                        // Clone returned something other than a HandlerType.
                        handlerData.Add(new KeyValuePair<HandlerType, ScenarioFile>(handler.Clone() as HandlerType, handlerScenario));
                    }
                }
            }
            return handlerData;
        }
        #endregion

        #region Trends
        public ObservableCollection<TrendType> Trends
        {
            get { return trends; }
        }

        /// <summary>
        /// Delegates to the shared ResponsesInUse helper with the trend selector, so only trends
        /// the scenario's responses refer to are returned.
        /// </summary>
        public IEnumerable<TrendType> TrendsInUse
        {
            get { return ResponsesInUse(Tools.ResponseSelectTrends); }
        }

        /// <summary>
        /// Registers trends in two passes. The first pass covers every trend file already in the
        /// Trend root after the copy. The second covers every file named by a FileName attribute of
        /// a Trend element, brought over by CopyFilesFromZipFolder through the callback. A file
        /// found in both passes is registered twice, and the second TrendType replaces the first
        /// because AddTrendResource matches on file name.
        /// </summary>
        private void LoadTrends(RootFolder sourceFolder = RootFolder.Scenario)
        {
            CopyAllFilesFromScenarioFolder(sourceFolder, RootFolder.Trend); //copy all files from scenario root

            var resourceNames = Storage.GetFileNamesRecursive(FileLocationFilter.GetSuffices(FileSuffixEnum.TRD), Storage.TrendRoot);

            if (resourceNames != null && resourceNames.Count() > 0)
            {
                foreach (var resourceFile in resourceNames)
                {
                    var fileName = Path.GetFileName(resourceFile);
                    Stream fileStream = null;
                    // Files that cannot be read are not registered, because their length cannot be
                    // measured.
                    if (Storage.ReadFile(fileName, ref fileStream, RootFolder.Trend) == Result.Ok)
                    {
                        AddTrendResource(fileName, DataModelHelpers.GetTrendLength_Seconds(fileStream));
                    }
                }
            }

            var xpath = @"//Trend";
            CopyFilesFromZipFolder(xpath, "FileName", RootFolder.Trend, sourceFolder, null, (fileName) =>
            {
                Stream fileStream = null;
                try
                {
                    if (Storage.ReadFile(fileName, ref fileStream, RootFolder.Trend) == Result.Ok)
                    {
                        AddTrendResource(fileName, DataModelHelpers.GetTrendLength_Seconds(fileStream));
                    }
                }
                finally
                {
                    fileStream?.Close();
                }
            });
        }

        /// <summary>
        /// New trends start switched ON with zero delay, offset and duration. Only the measured
        /// length and the file name come from the caller.
        /// </summary>
        internal void AddTrendResource(string fileName, uint trendLength)
        {
            var trendType = new TrendType
            {
                NewState = OnOffEnum.ON,
                Delay_Seconds = 0,
                Offset_Seconds = 0,
                Duration_Seconds = 0,
                TrendLength_Seconds = trendLength,
                FileName = fileName,
            };
            AddTrendResource(trendType);
        }

        /// <summary>
        /// Keeps one trend per file name, ignoring case. A later add with the same name replaces
        /// the earlier entry and moves it to the end of Trends.
        /// </summary>
        internal void AddTrendResource(TrendType trendType)
        {
            foreach (var trend in Trends)
            {
                if (trend.FileName.ToLowerInvariant() == trendType.FileName.ToLowerInvariant())
                {
                    Trends.Remove(trend);
                    break;
                }
            }
            Trends.Add(trendType);
        }

        /// <summary>
        /// When unused resources are excluded, only files named by a FileName attribute of a Trend
        /// element are copied. Otherwise every entry in Trends is copied into the trend subfolder
        /// of the destination.
        /// </summary>
        private void SaveTrends(RootFolder destinationFolder = RootFolder.Scenario)
        {
            if (!IncludeUnusedResources)
            {
                var xpath0 = $@"//{"Trend"}";
                CopyFilesToZipFolder(xpath0, "FileName", RootFolder.Trend, destinationFolder);
            }
            else
            {
                foreach (var pair in Trends)
                {
                    Storage.CopyToFolder(pair.FileName, RootFolder.Trend, destinationFolder, "", Storage.GetRelativePath(RootFolder.Trend));
                }
            }
        }
        #endregion

        #region Media files
        public ObservableCollection<MediaResponseType> MediaFiles
        {
            get { return mediaFiles; }
        }

        public IEnumerable<MediaResponseType> MediaFilesInUse
        {
            get { return ResponsesInUse(Tools.ResponseSelectMediaFiles); }
        }

        /// <summary>
        /// Runs the same copy-then-register step for the Media, Lab and Radiology roots. The type
        /// of each registered file depends only on which root it sits in. All three passes share
        /// one suffix list, built by splitting the media-file filter on semicolons.
        /// </summary>
        private void LoadMediaFiles(RootFolder sourceFolder = RootFolder.Scenario)
        {
            var allSuffices = FileLocationFilter.GetSuffices(FileSuffixEnum.MediaFile).Split(';').ToList();
            CopyAllFilesFromScenarioFolder(sourceFolder, RootFolder.Media); //copy all files from scenario root
            MergeMediaResource(Storage.MediaRoot, MediaTypeEnum.MEDIA, ref allSuffices);

            CopyAllFilesFromScenarioFolder(sourceFolder, RootFolder.Lab); //copy all files from scenario root
            MergeMediaResource(Storage.LabRoot, MediaTypeEnum.LAB, ref allSuffices);

            CopyAllFilesFromScenarioFolder(sourceFolder, RootFolder.Radiology); //copy all files from scenario root
            MergeMediaResource(Storage.RadiologyRoot, MediaTypeEnum.RADIOLOGY, ref allSuffices);
        }

        /// <summary>
        /// Lists every file under sourceFolder and registers only those whose extension is in the
        /// list. The check lowercases the extension and adds a leading asterisk, so "Chest.PNG" is
        /// tested as "*.png" and matches only if the filter holds that lowercase form. Files with
        /// other extensions are ignored. The list is passed by ref but never changed here.
        /// </summary>
        private void MergeMediaResource(string sourceFolder, MediaTypeEnum mediaType, ref List<string> suffices)
        {
            var resourceNames = Storage.GetFileNamesRecursive("*", sourceFolder);
            if (resourceNames != null && resourceNames.Count() > 0)
            {
                foreach (var resourceFile in resourceNames)
                {
                    var fileName = Path.GetFileName(resourceFile);
                    bool isSuffix = suffices.Contains("*" + Path.GetExtension(fileName).ToLower());
                    if (isSuffix)
                    {
                        AddMediaResource(fileName, mediaType);
                    }
                }
            }
        }

        /// <summary>
        /// Works in the opposite direction to CopyAllFilesFromScenarioFolder. It lists the files
        /// under tmpRoot's relative path inside sourceFolder and copies each into the Scenario
        /// root. When that copy reports failure, it copies the file from tmpRoot to sourceFolder
        /// instead.
        /// </summary>
        private static void CopyAllFilesToScenarioFolder(RootFolder sourceFolder, RootFolder tmpRoot, string pattern = "*")
        {
            var filteredFiles = Storage.GetFileNamesRecursive(pattern, Storage.GetFolderPath(Storage.GetRelativePath(tmpRoot), sourceFolder));
            if (filteredFiles == null)
            {
                return;
            }
            foreach (var resourceFile in filteredFiles)
            {
                var fileName = Path.GetFileName(resourceFile);
                bool success = Storage.CopyToFolder(fileName, sourceFolder, RootFolder.Scenario, Storage.GetRelativePath(tmpRoot), "");
                if (!success)
                {
                    Storage.CopyToFolder(fileName, tmpRoot, sourceFolder);
                }
            }
        }

        /// <summary>
        /// Lists the files under tmpRoot's relative path in the Scenario root and copies each into
        /// tmpRoot. It tries up to three calls until one succeeds: first with that relative path as
        /// source subfolder, then with no subfolders, and finally with the file's own directory
        /// under the scenario root as source and a destination subfolder derived from it. A null
        /// listing means nothing is copied.
        /// </summary>
        private static void CopyAllFilesFromScenarioFolder(RootFolder sourceFolder, RootFolder tmpRoot, string pattern = "*")
        {
            var filteredFiles = Storage.GetFileNamesRecursive(pattern, Storage.GetFolderPath(Storage.GetRelativePath(tmpRoot), RootFolder.Scenario));
            if (filteredFiles == null)
            {
                return;
            }
            foreach (var resourceFile in filteredFiles)
            {
                var fileName = Path.GetFileName(resourceFile);
                bool success = Storage.CopyToFolder(fileName, sourceFolder, tmpRoot, Storage.GetRelativePath(tmpRoot), "");
                if (!success)
                {
                    success = Storage.CopyToFolder(fileName, sourceFolder, tmpRoot);
                }
                if (!success)
                {
                    // string.Replace removes every occurrence of the root path and of the relative
                    // path, not only a leading one. A folder whose name contains either text
                    // elsewhere is shortened there too.
                    var dstFolderAll = Path.GetDirectoryName(resourceFile).Replace(Storage.GetFolderPath(string.Empty, RootFolder.Scenario), "");
                    var toReplace = Storage.GetRelativePath(tmpRoot);
                    var newDstFolder = string.IsNullOrEmpty(toReplace) ? dstFolderAll : dstFolderAll.Replace(toReplace, "");
                    // start of string should not be a '\'
                    if (newDstFolder.Length > 0 && newDstFolder[0] == '\\')
                    {
                        newDstFolder = newDstFolder.Substring(1);
                    }
                    Storage.CopyToFolder(fileName, sourceFolder, tmpRoot, dstFolderAll, newDstFolder);
                }
            }
        }

        /// <summary>
        /// Builds a MediaResponseType whose display text is the file name, with zero delay. It then
        /// applies the response's hidden default XML values before registering it, so entries from
        /// Load and from handler packages start out alike.
        /// </summary>
        internal void AddMediaResource(string fileName, MediaTypeEnum mediaType)
        {
            var mediaResponseType = new MediaResponseType
            {
                DisplayName = Localization.CreateDefaultTranslatableStringType(fileName),
                Delay_Seconds = 0,
                FileName = fileName,
                MediaType = mediaType,
            };
            MediaResponse.AdjustHiddenDefaultXMLEntries(mediaResponseType);
            AddMediaResource(mediaResponseType);
        }

        /// <summary>
        /// One media entry is kept per file name, ignoring case, regardless of media type. A lab
        /// file and a media file with the same name therefore replace each other in MediaFiles.
        /// </summary>
        internal void AddMediaResource(MediaResponseType mediaResponseType)
        {
            foreach (var mediaFile in MediaFiles)
            {
                if (mediaFile.FileName.ToLowerInvariant() == mediaResponseType.FileName.ToLowerInvariant())
                {
                    MediaFiles.Remove(mediaFile);
                    break;
                }
            }
            MediaFiles.Add(mediaResponseType);
        }

        /// <summary>
        /// When unused resources are excluded, files are collected from the MediaResponse FileName
        /// attribute and the MediaFileName attribute of InputDialog, IntEvent, DoubleEvent,
        /// StringEvent and EnumEvent elements. Each set is tried against all three roots, because a
        /// referenced name does not say which root holds it. When unused resources are included,
        /// each MediaFiles entry is copied only from the root that matches its MediaType.
        /// </summary>
        private void SaveMediaFiles(RootFolder destinationFolder = RootFolder.Scenario)
        {
            if (!IncludeUnusedResources)
            {
                var xpath0 = $@"//{"MediaResponse"}";
                CopyFilesToZipFolder(xpath0, "FileName", RootFolder.Media, destinationFolder);
                CopyFilesToZipFolder(xpath0, "FileName", RootFolder.Lab, destinationFolder);
                CopyFilesToZipFolder(xpath0, "FileName", RootFolder.Radiology, destinationFolder);

                xpath0 = $@"//{"InputDialog"}";
                CopyFilesToZipFolder(xpath0, "MediaFileName", RootFolder.Media, destinationFolder);
                CopyFilesToZipFolder(xpath0, "MediaFileName", RootFolder.Lab, destinationFolder);
                CopyFilesToZipFolder(xpath0, "MediaFileName", RootFolder.Radiology, destinationFolder);

                xpath0 = $@"//{"IntEvent"}";
                CopyFilesToZipFolder(xpath0, "MediaFileName", RootFolder.Media, destinationFolder);
                CopyFilesToZipFolder(xpath0, "MediaFileName", RootFolder.Lab, destinationFolder);
                CopyFilesToZipFolder(xpath0, "MediaFileName", RootFolder.Radiology, destinationFolder);

                xpath0 = $@"//{"DoubleEvent"}";
                CopyFilesToZipFolder(xpath0, "MediaFileName", RootFolder.Media, destinationFolder);
                CopyFilesToZipFolder(xpath0, "MediaFileName", RootFolder.Lab, destinationFolder);
                CopyFilesToZipFolder(xpath0, "MediaFileName", RootFolder.Radiology, destinationFolder);

                xpath0 = $@"//{"StringEvent"}";
                CopyFilesToZipFolder(xpath0, "MediaFileName", RootFolder.Media, destinationFolder);
                CopyFilesToZipFolder(xpath0, "MediaFileName", RootFolder.Lab, destinationFolder);
                CopyFilesToZipFolder(xpath0, "MediaFileName", RootFolder.Radiology, destinationFolder);

                xpath0 = $@"//{"EnumEvent"}";
                CopyFilesToZipFolder(xpath0, "MediaFileName", RootFolder.Media, destinationFolder);
                CopyFilesToZipFolder(xpath0, "MediaFileName", RootFolder.Lab, destinationFolder);
                CopyFilesToZipFolder(xpath0, "MediaFileName", RootFolder.Radiology, destinationFolder);
            }
            else
            {
                foreach (var mediaFile in MediaFiles)
                {
                    if (mediaFile.MediaType == MediaTypeEnum.MEDIA)
                    {
                        Storage.CopyToFolder(mediaFile.FileName, RootFolder.Media, destinationFolder, "", Storage.GetRelativePath(RootFolder.Media));
                    }
                    if (mediaFile.MediaType == MediaTypeEnum.LAB)
                    {
                        Storage.CopyToFolder(mediaFile.FileName, RootFolder.Lab, destinationFolder, "", Storage.GetRelativePath(RootFolder.Lab));
                    }
                    if (mediaFile.MediaType == MediaTypeEnum.RADIOLOGY)
                    {
                        Storage.CopyToFolder(mediaFile.FileName, RootFolder.Radiology, destinationFolder, "", Storage.GetRelativePath(RootFolder.Radiology));
                    }
                }
            }
        }

        #endregion

        #region Vocalsounds
        public ObservableCollection<string> VocalSoundNames
        {
            get { return vocalSoundNames; }
        }

        /// <summary>
        /// Combines three kinds of reference across all event views: vocal sound responses with a
        /// file name, single-value responses whose Id equals the vocal sound response id, and
        /// single-value conditions testing that id. From the last two the string value is taken as
        /// the file name. Empty values are dropped. Union removes only exact duplicates, so
        /// "Cough.wav" and "cough.wav" would both appear. The query is deferred and is evaluated
        /// again each time it is enumerated.
        /// </summary>
        public IEnumerable<string> VocalSoundsInUse
        {
            get
            {
                IEnumerable<string> list = Enumerable.Empty<string>();
                string responseId = Enumerations.AllResponsesEnumToString(AllResponsesEnum.VocalSoundResponse);
                scenarioFile.EventViews.ForEach(ev => {
                    list = list.Union(Tools.FindResponsesInUse<VocalSoundResponseType>(ev, Tools.ResponseSelectVocalSounds)
                                            .Where(r => !string.IsNullOrEmpty(r.FileName))
                                            .Select(r => r.FileName));

                    list = list.Union(Tools.FindResponsesInUse<SingleValueResponseType>(ev, Tools.ResponseSelectSingleValueResponses)
                                            .Where(r => r.Id.Equals(responseId, StringComparison.InvariantCultureIgnoreCase) &&
                                                        !string.IsNullOrEmpty(r.NewValue))
                                            .Select(r => r.NewValue));

                    list = list.Union(Tools.FindConditionsInUse<SingleValueConditionType>(ev, Tools.ConditionSelectParamValue)
                                            .Where(r => r.IdToTest.Equals(responseId, StringComparison.InvariantCultureIgnoreCase) &&
                                                        !string.IsNullOrEmpty(r.StringValue))
                                            .Select(c => c.StringValue));
                });
                return list;
            }
        }
        
        /// <summary>
        /// Only the sounds the scenario refers to are loaded. Each name from VocalSoundsInUse is
        /// copied into the Sounds root and registered only if it can then be read there, so missing
        /// files stay out of VocalSoundNames.
        /// </summary>
        private void LoadVocalSounds(RootFolder sourceFolder = RootFolder.Scenario)
        {
            CopyFilesFromZipFolder(VocalSoundsInUse, RootFolder.Sounds, sourceFolder, null, 
                                         (fileName) =>
                                         {
                                             Stream vocalsoundStream = null;
                                             try
                                             {
                                                 if (Storage.ReadFile(fileName, ref vocalsoundStream, RootFolder.Sounds) == Result.Ok)
                                                 {
                                                     AddVocalsoundResource(fileName);
                                                 }
                                             }
                                             finally
                                             {
                                                 vocalsoundStream?.Close();
                                             }
                                         });
        }

        /// <summary>
        /// Unlike trends and media, a duplicate name, ignoring case, is ignored rather than
        /// replacing the existing entry. The first spelling that was added is kept.
        /// </summary>
        internal void AddVocalsoundResource(string vocalsoundName)
        {
            foreach (string vocalSoundName in vocalSoundNames)
            {
                if (vocalsoundName.ToLowerInvariant() == vocalSoundName.ToLowerInvariant())
                {
                    return;
                }
            }
            vocalSoundNames.Add(vocalsoundName);
        }

        /// <summary>
        /// Removes the first name that matches while ignoring case. The return right after Remove
        /// is needed, because continuing the foreach over the changed collection would throw. An
        /// unknown name is a no-op.
        /// </summary>
        internal void RemoveVocalsoundResource(string vocalsoundName)
        {
            foreach (string vocalSoundName in vocalSoundNames)
            {
                if (vocalSoundName.ToLowerInvariant() == vocalsoundName.ToLowerInvariant())
                {
                    vocalSoundNames.Remove(vocalSoundName);
                    return;
                }
            }
        }

        /// <summary>
        /// Saves either the in-use sounds or every registered name into the destination's sounds
        /// subfolder, depending on IncludeUnusedResources.
        /// </summary>
        private void SaveVocalSounds(RootFolder destinationFolder = RootFolder.Scenario)
        {
            if (!IncludeUnusedResources)
            {
                CopyFilesToZipFolder(VocalSoundsInUse, RootFolder.Sounds, destinationFolder);
            }
            else
            {
                foreach (var mediaName in vocalSoundNames)
                {
                    Storage.CopyToFolder(mediaName, RootFolder.Sounds, destinationFolder, "", Storage.GetRelativePath(RootFolder.Sounds));
                }
            }
        }
        #endregion

        #region GUI layouts
        public ObservableCollection<string> GUILayouts
        {
            get { return gUILayouts; }
        }

        /// <summary>
        /// The layout names are listed from sourceFolder's GUILayouts path, not from the working
        /// root they were just copied into. Only files present in the source folder are registered.
        /// A null listing leaves GUILayouts unchanged.
        /// </summary>
        private void LoadGUILayouts(RootFolder sourceFolder = RootFolder.Scenario)
        {
            CopyAllFilesFromScenarioFolder(sourceFolder, RootFolder.GUILayouts); //copy all files from scenario root
            var layoutRoot = Storage.GetFolderPath(string.Empty, sourceFolder);
            layoutRoot = Path.Combine(layoutRoot, Storage.GetRelativePath(RootFolder.GUILayouts));
            var resourceNames = Storage.GetFileNamesRecursive("*.*", layoutRoot);
            if (resourceNames != null)
            {
                foreach (var resourceFile in resourceNames)
                {
                    var layoutName = Path.GetFileName(resourceFile);
                    AddGUILayoutResource(layoutName);
                }
            }
        }

        /// <summary>
        /// Duplicate names that differ only in case are ignored, and the first spelling stays.
        /// </summary>
        internal void AddGUILayoutResource(string layoutName)
        {
            foreach (string gUILayoutName in GUILayouts)
            {
                if (gUILayoutName.ToLowerInvariant() == layoutName.ToLowerInvariant())
                {
                    return;
                }
            }
            GUILayouts.Add(layoutName);
        }

        /// <summary>
        /// Removes the first name that matches while ignoring case and returns at once, so the
        /// foreach never continues over the changed collection.
        /// </summary>
        internal void RemoveGUILayoutResource(string layoutName)
        {
            foreach (string gUILayoutName in GUILayouts)
            {
                if (gUILayoutName.ToLowerInvariant() == layoutName.ToLowerInvariant())
                {
                    GUILayouts.Remove(gUILayoutName);
                    return;
                }
            }
        }

        /// <summary>
        /// Every registered layout is copied, because GUI layouts are not filtered by
        /// IncludeUnusedResources.
        /// </summary>
        private void SaveGUILayouts(RootFolder destinationFolder = RootFolder.Scenario)
        {
            foreach (var gUILayout in GUILayouts)
            {
                Storage.CopyToFolder(gUILayout, RootFolder.GUILayouts, destinationFolder, "", Storage.GetRelativePath(RootFolder.GUILayouts));
            }
        }
        #endregion

        #region Monitor layouts
        public ObservableCollection<string> MonitorLayouts
        {
            get { return monitorLayouts; }
        }
        /// <summary>
        /// Reads the MonitorLayout attribute from the root element of the serialised scenario. If
        /// the attribute is absent, or reading it throws, the result is an empty string. The
        /// GetXRoot call sits outside the try, so failures while parsing still propagate.
        /// </summary>
        private string GetMonitorLayoutName()
        {
            string layoutName = string.Empty;
            var sf = GetXRoot(scenarioFile.ToXml());
            try
            {
                XAttribute mlxa = sf.Root.Attribute("MonitorLayout");
                if (mlxa != null) { layoutName = mlxa.Value; }
            }
            catch
            { }
            return layoutName;
        }
        /// <summary>
        /// Copies the layout file into the MonitorLayout root and then refreshes the stored name.
        /// StoreLayoutName reads from that root, so the copy must come first.
        /// </summary>
        private void LoadMonitorLayout(RootFolder sourceFolder = RootFolder.Scenario)
        {
            Storage.CopyToFolder(MonitorLayoutFilename, sourceFolder, RootFolder.MonitorLayout);
            StoreLayoutName();
        }

        private void SaveMonitorLayout(RootFolder destinationFolder = RootFolder.Scenario)
        {
            Storage.CopyToFolder(MonitorLayoutFilename, RootFolder.MonitorLayout, destinationFolder);
        }

        /// <summary>
        /// MonitorLayouts ends up holding at most one name. When a name is found, it is also
        /// written to ScenarioFile.MonitorLayout, but IsValidMonitorLayout is not set to true. When
        /// no name is found, for example because the layout file is missing, the list stays empty,
        /// IsValidMonitorLayout is set to false and MonitorLayout keeps its old value.
        /// </summary>
        public void StoreLayoutName()
        {
            var layoutName = GetLayoutName();
            MonitorLayouts.Clear();
            if (layoutName != null)
            {
                MonitorLayouts.Add(layoutName);
                ScenarioFile.MonitorLayout = layoutName;
                return;
            }
            ScenarioFile.IsValidMonitorLayout = false;
        }

        /// <summary>
        /// Deletes the file and clears every place the layout is recorded, so StoreLayoutName
        /// afterwards finds nothing and leaves the layout marked invalid.
        /// </summary>
        public void RemoveLayout()
        {
            Storage.DeleteFile(MonitorLayoutFilename, RootFolder.MonitorLayout);
            MonitorLayouts.Clear();
            ScenarioFile.MonitorLayout = "";
            ScenarioFile.IsValidMonitorLayout = false;
        }

        /// <summary>
        /// Returns the whole layout file read as UTF-8, or an empty string when the file cannot be
        /// read. Callers cannot tell a missing file from an empty one.
        /// </summary>
        public string GetLayoutData()
        {
            Stream layoutFileStream = null;
            if (Storage.ReadFile(MonitorLayoutFilename, ref layoutFileStream, RootFolder.MonitorLayout) == Result.Ok)
            {
                StreamReader str = new StreamReader(layoutFileStream, System.Text.Encoding.UTF8);
                var rc = str.ReadToEnd();
                str.Close();
                return rc;
            }
            return "";
        }

        /// <summary>
        /// The first line decides the class: the first entry of LayoutClasses it starts with gives
        /// the translated name "MonitorLayoutClass_" plus that entry. The remaining lines are then
        /// scanned for the first one starting with LayoutNameTag, and its text overrides the class
        /// name. Empty data returns null. The first line itself is never checked for the tag.
        /// </summary>
        public string GetLayoutName()
        {
            string LayoutName = null;
            StringReader strReader = new StringReader(GetLayoutData());
            string line;
            if ((line = strReader.ReadLine()) != null)
            {
                foreach (var cls in LayoutClasses)
                {
                    if (line.StartsWith(cls))
                    {
                        LayoutName = Localization.Translate($"MonitorLayoutClass_{cls}");
                        break;
                    }
                }

                while ((line = strReader.ReadLine()) != null)
                {
                    if (line.StartsWith(LayoutNameTag))
                    {
                        // Group 1 captures everything after the tag and any tabs or line-break
                        // characters that follow it. For a line made of the tag, a tab and "ICU
                        // A", the name is "ICU A".
                        Match m = Regex.Match(line, string.Format("{0}[\r\n\t]*(.*)", LayoutNameTag));
                        if (m.Success && (m.Groups.Count == 2))
                        {
                            LayoutName = m.Groups[1].ToString();
                        }
                        // The scan stops at the first line with the tag even when the match fails,
                        // and in that case the class name, or null, is returned.
                        break;
                    }
                }
            }
            strReader.Close();

            return LayoutName;
        }
        #endregion

        /// <summary>
        /// Looks up the user-defined variable whose Name.PrimitiveValue exactly equals
        /// "ASL_5000_LungModel", matching case. If none exists, it creates and adds a string
        /// variable with an empty initial value that does not count as a significant change for
        /// logging.
        /// </summary>
        public Zalrevel.ScenarioFileLib.VariableDefinitionType GetOrCreateIngMarVariable()
        {
            VariableDefinitionType ingMarVariableDefinition = null;
            foreach (VariableDefinitionType variableDefinitionType in UserDefinedVariables)
            {
                if (variableDefinitionType.Name.PrimitiveValue == "ASL_5000_LungModel")
                {
                    ingMarVariableDefinition = variableDefinitionType;
                    break;
                }
            }

            if (ingMarVariableDefinition == null)
            {
                ingMarVariableDefinition = new VariableDefinitionType
                {
                    Name = Localization.CreateDefaultTranslatableStringType("ASL_5000_LungModel"),
                    Type = VariableTypeEnum.string_,
                    IsValidSignificantChangeForLogging = false,
                    InitialValue = string.Empty
                };
                AddUserDefinedVariable(ingMarVariableDefinition);
            }
            // AllowedValues is replaced on every call, even for an existing variable. Any allowed
            // values it held are dropped, and the list is left with a single empty-string entry.
            ingMarVariableDefinition.AllowedValues = new AllowedValuesType();
            ingMarVariableDefinition.AllowedValues.AllowedValueCol.Add(string.Empty);
            return ingMarVariableDefinition;
        }
    }
}
