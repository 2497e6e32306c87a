/*
 * Syncs a device's scenario whitelist with a server and keeps an encrypted local copy of it.
 * WhitelistSyncer runs the sync in two phases. BeginSync queues one request for the whitelist.
 * Repeated PollSync calls then parse and validate the reply into a ManifestFile, ask the caller's
 * callbacks to confirm updates and downloads, and save the manifest and its timestamp. After that
 * they queue the whitelist upload plus each missing scenario and material file. ManifestFile reads
 * and writes the encrypted XML, checks device identity and timestamps, and sorts entries into
 * installed, patient-case, pending and updated lists. ZipHelper wraps password-protected archive
 * work and turns failures into the small exception types at the end, which ParseWhitelist and
 * PrepareWhitelistUpload map to Result codes.
 */
using Resources.Strings;

namespace Licensing
{
    #region Nested type: WhitelistSyncer

    /// <summary>
    /// Holds one sync session at a time. downloadQueue is the active queue, isFetchingWhitelist
    /// says which phase PollSync is in, and totalDownloads sizes the progress value for the second
    /// phase.
    /// </summary>
    internal sealed class WhitelistSyncer
    {
        #region Delegates

        /// <summary>
        /// Signature for WhitelistSynced subscribers; the syncer passes itself as p0 and the lists
        /// built by BuildSyncArgs as p1.
        /// </summary>
        public delegate void WhitelistSyncHandler(object p0, Simbox.Client.WhitelistSyncArgs p1);

        /// <summary>
        /// Signature for DownloadScenario subscribers; OnFileDownloaded passes the syncer as p0 and
        /// forwards the queue's event argument unchanged as p1.
        /// </summary>
        public delegate void FileDownloadHandler(object p0, Simbox.Client.FileDownloadEventArg p1);

        #endregion Delegates

        /// <summary>
        /// Asked by ConfirmUpdates whenever installed entries have a newer version; its answer
        /// decides whether those entries join the download list, stay out, or abort the sync.
        /// </summary>
        private Simbox.Client.SimboxManager.SyncUpdateCallback confirmUpdateCallback;

        /// <summary>
        /// Optional second prompt that lists every pending file name before anything is uploaded or
        /// saved; null skips the prompt entirely.
        /// </summary>
        private Simbox.Client.SimboxManager.SyncUpdateCallback confirmDownloadCallback;

        /// <summary>
        /// Queue of the current phase; null means no session is running, and PollSync then reports
        /// ConnectionFailed.
        /// </summary>
        private DownloadQueue downloadQueue;

        /// <summary>
        /// True from BeginSync until the whitelist reply has been handled successfully; it selects
        /// which branch of PollSync runs.
        /// </summary>
        private bool isFetchingWhitelist;

        /// <summary>
        /// Number of items queued in the second phase, whitelist upload included; used as the
        /// progress denominator.
        /// </summary>
        private int totalDownloads;

        private WhitelistSyncHandler whitelistSynced;


        #region Events

        public event WhitelistSyncHandler WhitelistSynced
        {
            // Lock-free subscribe: combine with the list read earlier and publish it with
            // CompareExchange, retrying if another thread changed the field between the read and
            // the swap.
            add
            {
                WhitelistSyncHandler handler;
                WhitelistSyncHandler current = whitelistSynced;
                do
                {
                    handler = current;
                    WhitelistSyncHandler combined = (WhitelistSyncHandler) System.Delegate.Combine(handler, value);
                    current = System.Threading.Interlocked.CompareExchange(ref whitelistSynced, combined, handler);
                } while ((object) current != handler);
            }
            // Lock-free unsubscribe using the same read, rebuild and CompareExchange retry loop as
            // add.
            remove
            {
                WhitelistSyncHandler handler;
                WhitelistSyncHandler current = whitelistSynced;
                do
                {
                    handler = current;
                    WhitelistSyncHandler removed = (WhitelistSyncHandler) System.Delegate.Remove(handler, value);
                    current = System.Threading.Interlocked.CompareExchange(ref whitelistSynced, removed, handler);
                } while ((object) current != handler);
            }
        }

        #endregion

        #region Private Data

        private FileDownloadHandler downloadScenario;

        #endregion

        #region Public

        /// <summary>
        /// Stores the callbacks, aborts any session still running and queues a single request whose
        /// URL is ConfigStartMarker followed by the device string. Nothing is read or parsed here;
        /// PollSync must be called repeatedly to drive the session forward.
        /// </summary>
        public void BeginSync(Simbox.Client.SimboxManager.SyncUpdateCallback confirmUpdate, Simbox.Client.SimboxManager.SyncUpdateCallback confirmDownload = null)
        {
            this.confirmUpdateCallback = confirmUpdate;
            this.confirmDownloadCallback = confirmDownload;
            // Aborting first keeps two queues from running at once when BeginSync is called again
            // mid-session.
            if (this.downloadQueue != null)
            {
                this.EndSession();
            }

            // turn on sync
            this.isFetchingWhitelist = true;
            // The first phase is a one-item queue whose key is the GetText4 string.
            var dataList = new System.Collections.Generic.List<DownloadQueue.QueuedDownload>();
            var request = new DownloadQueue.QueuedDownload();
            request.Request.Url = LicenseManager.ConfigStartMarker() + LicenseManager.GetInstance(null).GetDeviceString();
            request.Key = StringTable.GetText4();
            dataList.Add(request);
            this.downloadQueue = new DownloadQueue(dataList);
        }

        /// <summary>
        /// Progress, status message, completed fails
        /// </summary>
        /// <returns>in progress</returns>
        public Simbox.Client.Result PollSync(out int progress, out string status, out System.Collections.Generic.List<string> failed)
        {
            // Out parameters get defaults before any early return, so callers always receive a
            // non-null failed list.
            progress = 0;
            status = StringTable.GetText4();
            failed = new System.Collections.Generic.List<string>();

            // Reached before BeginSync, after EndSession, or after the second phase has finished
            // and cleared the queue.
            if (null == this.downloadQueue)
            {
                Logger.WriteLine(StringTable.GetText212());
                return Simbox.Client.Result.ConnectionFailed;
            }

            int current;
            string message;
            // A true result is treated as the queue having finished, and its results are read.
            // False means it is still working, with current and message describing the item in
            // progress.
            var async = this.downloadQueue.TryGetNextRequest(out current, out message);

            if (this.isFetchingWhitelist)
            {
                if (!async)
                {
                    progress = 0;
                    status = StringTable.GetText4();
                }
                else
                {
                    var r = this.downloadQueue.GetResults();

                    // The first phase queued exactly one request, so any other result count is
                    // treated as corrupted data and ends the session.
                    if (r.Count != 1)
                    {
                        Logger.WriteLine(StringTable.GetText213());

                        this.EndSession();
                        return Simbox.Client.Result.CorruptedData;
                    }

                    if (r[0].Outcome == HttpDownloader.Result.Succeeded)
                    {
                        // NOTE: Parse whitelist

                        ManifestFile manifest;
                        // Parses, validates and classifies the reply; any failure code is logged
                        // and returned after the session ends.
                        var rr = this.ParseWhitelist(r[0].Data, out manifest);
                        if (rr != Simbox.Client.Result.Ok)
                        {
                            this.LogResult(rr);
                            this.EndSession();
                            return rr;
                        }

                        // Doesn't exist on the PC (including patients). Add all of them
                        var pending = manifest.GetPendingEntries();
                        // Pending holds missing scenarios and materials, and updated entries are
                        // appended only on a Yes answer. The two sets never overlap: pending
                        // requires a missing file while updated requires both files present, so no
                        // entry is queued twice.
                        var cont = this.ConfirmUpdates(manifest, ref pending);

                        if (!cont)
                        {
                            // Abort
                            this.EndSession();
                            return Simbox.Client.Result.Aborted;
                        }

                        // The download prompt sees the full pending list, accepted updates
                        // included, and runs only when something will actually be downloaded.
                        if (null != pending && pending.Count > 0 && null != confirmDownloadCallback)
                        {
                            var list = new System.Collections.Generic.List<string>();
                            foreach (ScenarioRecord t in pending)
                            {
                                list.Add(t.ScenarioFileName);
                            }

                            if (Simbox.Client.SyncAnswer.Cancel == confirmDownloadCallback(list))
                            {
                                this.EndSession();
                                return Simbox.Client.Result.Aborted;
                            }
                        }

                        // NOTE: Upload White List
                        DownloadQueue.QueuedDownload whitelistItem = new DownloadQueue.QueuedDownload();
                        // Writes the manifest and timestamp to disk and builds the upload request.
                        // This comes after both prompts have agreed, so a cancelled sync leaves
                        // the saved files as they were.
                        rr = this.PrepareWhitelistUpload(manifest, ref whitelistItem);
                        if (rr != Simbox.Client.Result.Ok)
                        {
                            this.LogResult(rr);
                            this.EndSession();
                            return rr;
                        }

                        // Raise event for SyncComplete
                        if (null != whitelistSynced)
                        {
                            // Subscribers see the installed entries and the chosen downloads
                            // before any download starts.
                            Simbox.Client.WhitelistSyncArgs args = this.BuildSyncArgs(ref manifest, ref pending);
                            whitelistSynced(this, args);
                        }

                        // Replaces the finished first-phase queue with the combined upload and
                        // download queue.
                        this.StartDownloads(pending, whitelistItem);

                        // Clearing the flag after the new queue exists makes the next PollSync
                        // report download progress instead of re-reading the whitelist.
                        this.isFetchingWhitelist = false;
                    }
                    else
                    {
                        // Failed first phase: log the outcome, end the session, and turn the
                        // status code plus any response body into a Result.
                        this.LogOutcome(r[0]);

                        if (null != r[0].Error)
                        {
                            Logger.LogException(r[0].Error);
                        }

                        // The message joins two table strings around the numeric HTTP status and
                        // appends the body decoded as UTF-8 when one was returned.
                        var str = StringTable.GetText214() + ((int)r[0].StatusCode) + StringTable.GetText215();
                        if (null != r[0].Data)
                        {
                            var ue = System.Text.Encoding.UTF8;
                            str += ue.GetString(r[0].Data);
                        }

                        Logger.WriteLine(str);

                        this.EndSession();

                        // Only a BadRequest is examined further. The message is lowercased before
                        // matching, but the table strings are used as given. Every other failure,
                        // including a BadRequest matching neither string, becomes NoConnection.
                        if (r[0].StatusCode == System.Net.HttpStatusCode.BadRequest)
                        {
                            if (str.ToLower().Contains(StringTable.GetText216()))
                            {
                                return Simbox.Client.Result.UnknownDevice;
                            }

                            if (str.ToLower().Contains(StringTable.GetText217()))
                            {
                                return Simbox.Client.Result.UnsupportedVersion;
                            }
                        }

                        return Simbox.Client.Result.NoConnection;
                    }
                }
            }
            else
            {
                if (!async)
                {
                    // Progress counts the current item as started and adds one to the total.
                    // Example: totalDownloads 4 and current 1 give 100 * 2 / 5 = 40.
                    progress = (int)(100.0 * (current + 1) / (this.totalDownloads + 1));
                    status = message;
                }
                else
                {
                    progress = 100;
                    status = StringTable.GetText4();

                    // Each failed item's key goes into failed, yet the overall result is still Ok,
                    // so callers must inspect failed themselves.
                    var r = this.downloadQueue.GetResults();

                    foreach (var i in r)
                    {
                        if (i.Outcome != HttpDownloader.Result.Succeeded)
                        {
                            failed.Add(i.Request.Key);

                            this.LogOutcome(i);
                        }
                    }

                    // Drops the finished queue without Abort; a further PollSync then returns
                    // ConnectionFailed until BeginSync runs again.
                    this.downloadQueue = null;

                    return Simbox.Client.Result.Ok;
                }
            }

            // Both phases fall through here while their queue is still running.
            return Simbox.Client.Result.SyncInProgress;
        }

        #endregion

        /// <summary>
        /// Builds the existing list from scenario entries followed by patient entries, the latter
        /// flagged as patient cases. Either list stays null rather than empty when it has nothing
        /// to hold. Both ref parameters are only read.
        /// </summary>
        private Simbox.Client.WhitelistSyncArgs BuildSyncArgs(ref ManifestFile manifest, ref System.Collections.Generic.List<ScenarioRecord> updates)
        {
            System.Collections.Generic.List<Simbox.Client.BasicScenarioInfo> existingScenarios = null;
            System.Collections.Generic.List<Simbox.Client.BasicScenarioInfo> updatedScenarios = null;
            System.Collections.Generic.List<ScenarioRecord> scenarioEntries = manifest.GetScenarioEntries();
            if (scenarioEntries.Count > 0)
            {
                existingScenarios = new System.Collections.Generic.List<Simbox.Client.BasicScenarioInfo>();
                foreach (ScenarioRecord use in scenarioEntries)
                {
                    existingScenarios.Add(this.ToBasicScenarioInfo(use, false));
                }
            }
            System.Collections.Generic.List<ScenarioRecord> patientEntries = manifest.GetPatientEntries();
            if (patientEntries.Count > 0)
            {
                if (existingScenarios == null)
                {
                    existingScenarios = new System.Collections.Generic.List<Simbox.Client.BasicScenarioInfo>();
                }
                foreach (ScenarioRecord patientEntry in patientEntries)
                {
                    existingScenarios.Add(this.ToBasicScenarioInfo(patientEntry, true));
                }
            }
            if (updates.Count > 0)
            {
                updatedScenarios = new System.Collections.Generic.List<Simbox.Client.BasicScenarioInfo>();
                foreach (ScenarioRecord current in updates)
                {
                    updatedScenarios.Add(this.ToBasicScenarioInfo(current, false));
                }
            }
            return new Simbox.Client.WhitelistSyncArgs(existingScenarios, updatedScenarios);
        }

        /// <summary>
        /// Copies the shared fields, then fills names and paths from either ToPatientCaseInfo or
        /// ToScenarioInfo. Display names use the GetText218 format with the name, the guid and the
        /// extension of the checksum string; a null checksum uses the GetText4 string instead.
        /// Patient cases always report no material, while scenarios report material when
        /// MaterialChecksum is non-empty.
        /// </summary>
        private Simbox.Client.BasicScenarioInfo ToBasicScenarioInfo(ScenarioRecord entry, bool isPatientCase)
        {
            Simbox.Client.BasicScenarioInfo basicScenarioInfo = new Simbox.Client.BasicScenarioInfo();
            basicScenarioInfo.isPatientCase = isPatientCase;
            basicScenarioInfo.guid = entry.Guid;
            basicScenarioInfo.group = entry.Group;
            basicScenarioInfo.licenseId = entry.Sku;
            basicScenarioInfo.revision = entry.Version;
            basicScenarioInfo.sku = entry.PatientCaseId;
            if (basicScenarioInfo.isPatientCase)
            {
                Simbox.Client.PatientCaseInfo patientCaseInfo = entry.ToPatientCaseInfo();
                basicScenarioInfo.patientcaseId = patientCaseInfo.id;
                basicScenarioInfo.scenarioName = string.Format(StringTable.GetText218(), patientCaseInfo.name, patientCaseInfo.guid, System.IO.Path.GetExtension((entry.ScenarioChecksum == null) ? StringTable.GetText4() : entry.ScenarioChecksum));
                basicScenarioInfo.scenarioZipName = entry.ScenarioChecksum;
                basicScenarioInfo.scenarioFilenameOnDisk = patientCaseInfo.scenarioFilenameOnDisk;
                basicScenarioInfo.practice = patientCaseInfo.practice;
                basicScenarioInfo.expired = patientCaseInfo.expired;
                basicScenarioInfo.expireInfo = patientCaseInfo.expireInfo;
                basicScenarioInfo.hasMaterial = false;
            }
            else
            {
                Simbox.Client.ScenarioInfo scenarioInfo = entry.ToScenarioInfo();
                basicScenarioInfo.scenarioName = string.Format(StringTable.GetText218(), scenarioInfo.name, scenarioInfo.guid, System.IO.Path.GetExtension((entry.ScenarioChecksum == null) ? StringTable.GetText4() : entry.ScenarioChecksum));
                basicScenarioInfo.scenarioZipName = entry.ScenarioChecksum;
                basicScenarioInfo.scenarioFilenameOnDisk = scenarioInfo.scenarioFilenameOnDisk;
                basicScenarioInfo.materialName = string.Format(StringTable.GetText218(), System.IO.Path.GetFileNameWithoutExtension(entry.MaterialFileName), entry.Guid, System.IO.Path.GetExtension((entry.MaterialChecksum == null) ? StringTable.GetText4() : entry.MaterialChecksum));
                basicScenarioInfo.materialZipName = entry.MaterialChecksum;
                basicScenarioInfo.hasMaterial = (!string.IsNullOrEmpty(basicScenarioInfo.materialZipName));
                basicScenarioInfo.materialFilenameOnDisk = scenarioInfo.materialFilenameOnDisk;
                basicScenarioInfo.practice = scenarioInfo.practice;
                basicScenarioInfo.expired = scenarioInfo.expired;
                basicScenarioInfo.expireInfo = scenarioInfo.expireInfo;
            }
            return basicScenarioInfo;
        }

        /// <summary>
        /// Aborts and drops the active queue; a second call finds the field null and returns at
        /// once. Every error and abort path in PollSync ends here.
        /// </summary>
        public void EndSession()
        {
            if (null == this.downloadQueue)
            {
                return;
            }

            this.downloadQueue.Abort();
            this.downloadQueue = null;
        }

        /// <summary>
        /// Decrypts the reply into a fresh manifest, then validates timestamps and device, resolves
        /// local files and checks revisions, in that order. Each known exception type maps to its
        /// own Result. Anything else, such as a non-numeric timestamp failing Convert.ToInt64,
        /// becomes Unknown. On failure PollSync ignores the out manifest.
        /// </summary>
        private Simbox.Client.Result ParseWhitelist(byte[] data, out ManifestFile manifest)
        {
            manifest = null;

            try
            {
                // The null instance name leads to LicenseManager.GetInstance(null), the same
                // instance the syncer uses elsewhere.
                manifest = new ManifestFile(null);
                manifest.ReadFromStream(new System.IO.MemoryStream(data));

                manifest.ValidateManifest();
                manifest.ResolveEntries();
                manifest.CheckEntries();
            }
            catch (ManifestMissingException)
            {
                return Simbox.Client.Result.WhiteListNotFound;
            }
            catch (CorruptedDataException)
            {
                return Simbox.Client.Result.CorruptedData;
            }
            catch (DeviceIdException)
            {
                return Simbox.Client.Result.DeviceIDError;
            }
            catch (ValidationException)
            {
                return Simbox.Client.Result.ValidationError;
            }
            catch (ExpiredException)
            {
                return Simbox.Client.Result.ExpiredError;
            }
            catch (ClockSkewException)
            {
                return Simbox.Client.Result.ClockError;
            }
            catch
            {
                return Simbox.Client.Result.Unknown;
            }

            return Simbox.Client.Result.Ok;
        }

        /// <summary>
        /// Returns false only on Cancel; with no updated entries the callback is never invoked. The
        /// prompt shows file names without directories. Yes appends the updated entries to pending,
        /// and any other answer keeps them out but lets the sync continue.
        /// </summary>
        private bool ConfirmUpdates(ManifestFile manifest, ref System.Collections.Generic.List<ScenarioRecord> pending)
        {
            var list = manifest.GetUpdatedEntries();
            if (list.Count > 0)
            {
                // Show message to user to give a go ahead
                System.Collections.Generic.List<string> fileNames = new System.Collections.Generic.List<string>();
                foreach (ScenarioRecord use in list)
                {
                    fileNames.Add(System.IO.Path.GetFileName(use.ScenarioFileName));
                }

                Simbox.Client.SyncAnswer syncAnswer = this.confirmUpdateCallback(fileNames);
                if (syncAnswer == Simbox.Client.SyncAnswer.Cancel)
                {
                    return false;
                }

                if (syncAnswer == Simbox.Client.SyncAnswer.Yes)
                {
                    foreach (ScenarioRecord use2 in list)
                    {
                        pending.Add(use2);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Order: save the manifest file, build the encrypted upload body, then record the
        /// timestamp that ValidateManifest compares against next time. AccessDeniedException maps
        /// to AccessDenied, ConnectionException to NoConnection, and anything else to Unknown.
        /// </summary>
        private Simbox.Client.Result PrepareWhitelistUpload(ManifestFile manifest, ref DownloadQueue.QueuedDownload item)
        {
            try
            {
                manifest.SaveDefault();
                manifest.WriteToItem(ref item);
                manifest.SaveTimestamp();
            }
            catch (AccessDeniedException)
            {
                return Simbox.Client.Result.AccessDenied;
            }
            catch (ConnectionException)
            {
                return Simbox.Client.Result.NoConnection;
            }
            catch
            {
                return Simbox.Client.Result.Unknown;
            }

            return Simbox.Client.Result.Ok;
        }

        /// <summary>
        /// Item order is the whitelist upload, then for each entry its scenario and, when named,
        /// its material. Example: two entries, one with material, give 1 + 2 + 1 = 4 items, so
        /// totalDownloads becomes 4.
        /// </summary>
        private void StartDownloads(System.Collections.Generic.List<ScenarioRecord> entries, DownloadQueue.QueuedDownload whitelistItem)
        {
            var data = new System.Collections.Generic.List<DownloadQueue.QueuedDownload>();

            // NOTE: Add white list to the data array
            data.Add(whitelistItem);

            if (null != entries)
            {
                foreach (ScenarioRecord use in entries)
                {
                    // Scenario files go to the path from GetDataFilePath and materials to the one
                    // from GetBackupFilePath, both keyed by the entry's guid.
                    string str = LicenseManager.GetInstance(null).GetDataFilePath(use.ScenarioFileName, use.Guid);

                    var scenarioItem = new DownloadQueue.QueuedDownload();
                    scenarioItem.Request.Url = use.ScenarioTitle;
                    scenarioItem.Key = use.ScenarioFileName;
                    scenarioItem.FilePath = str;
                    data.Add(scenarioItem);

                    // The material item is skipped when MaterialFileName equals the GetText4
                    // string.
                    if (use.MaterialFileName != StringTable.GetText4())
                    {
                        string str2 = LicenseManager.GetInstance(null).GetBackupFilePath(use.MaterialFileName, use.Guid);

                        var materialItem = new DownloadQueue.QueuedDownload();
                        materialItem.Request.Url = use.MaterialTitle;
                        materialItem.Key = use.MaterialFileName;
                        materialItem.FilePath = str2;
                        data.Add(materialItem);
                    }
                }
            }

            this.totalDownloads = data.Count;
            this.downloadQueue = new DownloadQueue(data);
            // Subscribing after construction routes each finished file through OnFileDownloaded to
            // DownloadScenario subscribers.
            this.downloadQueue.AddFileDownloaded(new DownloadQueue.FileDownloadedHandler(this.OnFileDownloaded));
        }

        /// <summary>
        /// Raised for every file the second-phase queue reports as downloaded; it uses the same
        /// lock-free add and remove as WhitelistSynced.
        /// </summary>
        public event FileDownloadHandler DownloadScenario
        {
            add
            {
                FileDownloadHandler handler;
                FileDownloadHandler current = downloadScenario;
                do
                {
                    handler = current;
                    FileDownloadHandler combined = (FileDownloadHandler) System.Delegate.Combine(handler, value);
                    current = System.Threading.Interlocked.CompareExchange(ref downloadScenario, combined, handler);
                } while ((object) current != handler);
            }
            remove
            {
                FileDownloadHandler handler;
                FileDownloadHandler current = downloadScenario;
                do
                {
                    handler = current;
                    FileDownloadHandler removed = (FileDownloadHandler) System.Delegate.Remove(handler, value);
                    current = System.Threading.Interlocked.CompareExchange(ref downloadScenario, removed, handler);
                } while ((object) current != handler);
            }
        }

        public void AddWhitelistSynced(WhitelistSyncHandler handler) { WhitelistSynced += handler; }

        /// <summary>
        /// The FileDownloadHandler overloads attach to and detach from DownloadScenario, not
        /// WhitelistSynced.
        /// </summary>
        public void AddWhitelistSynced(FileDownloadHandler handler) { DownloadScenario += handler; }

        public void RemoveWhitelistSynced(WhitelistSyncHandler handler) { WhitelistSynced -= handler; }

        public void RemoveWhitelistSynced(FileDownloadHandler handler) { DownloadScenario -= handler; }

        /// <summary>
        /// Forwards the queue's event with the syncer as sender, so subscribers never see the queue
        /// itself.
        /// </summary>
        private void OnFileDownloaded(object sender, Simbox.Client.FileDownloadEventArg args)
        {
            if (null != downloadScenario)
            {
                downloadScenario(this, args);
            }
        }

        /// <summary>
        /// During the first phase the request key is replaced in the log by the GetText221 string;
        /// the error detail is logged only when present.
        /// </summary>
        private void LogOutcome(DownloadQueue.DownloadOutcome outcome)
        {
            Logger.WriteLine(StringTable.GetText219() + outcome.Outcome);
            Logger.WriteLine(StringTable.GetText220() + (this.isFetchingWhitelist ? StringTable.GetText221() : outcome.Request.Key));

            if (null != outcome.Error)
            {
                Logger.WriteLine(StringTable.GetText222());
                Logger.LogException(outcome.Error);
            }
        }

        private void LogResult(Simbox.Client.Result result)
        {
            Logger.WriteLine(StringTable.GetText223() + result);
        }
    }
    #endregion

    #region Nested type: ZipHelper

    /// <summary>
    /// Static helpers for password-protected archives. Each method that opens, writes or extracts
    /// an archive takes the password from Simbox.Util.GetZipPassword, and each translates selected
    /// failures into this file's exception types.
    /// </summary>
    internal sealed class ZipHelper
    {
        #region Public

        /// <summary>
        /// When targetDir equals the GetText4 string, a new temporary folder is created and
        /// returned through the ref parameter, and the caller then holds that folder.
        /// AccessDeniedException from folder creation passes through; every other failure, a wrong
        /// password or bad path included, becomes CorruptedDataException.
        /// </summary>
        public static void ExtractArchive(string zipFile, ref string targetDir)
        {
            try
            {
                if (targetDir == StringTable.GetText4())
                {
                    // Create temporary dir
                    targetDir = CreateTempFolder();
                }

                var fz = new ICSharpCode.SharpZipLib.Zip.FastZip();
                fz.Password = Simbox.Util.GetZipPassword();
                // The third argument is SharpZipLib's file filter for choosing which entries are
                // extracted.
                fz.ExtractZip(zipFile, targetDir, StringTable.GetText4());
            }
            catch (AccessDeniedException)
            {
                throw;
            }
            catch
            {
                throw new CorruptedDataException();
            }
        }

        /// <summary>
        /// Looks up the entry by exact, case-sensitive name, and a missing entry counts as
        /// corrupted data. The returned stream reads from zipFile, so the archive must stay open
        /// until the stream is finished. Exceptions other than the three caught types pass through
        /// unchanged.
        /// </summary>
        public static System.IO.Stream OpenEntryStream(ICSharpCode.SharpZipLib.Zip.ZipFile zipFile, string entryName)
        {
            try
            {
                var eid = zipFile.FindEntry(entryName, false);
                if (eid < 0)
                {
                    throw new CorruptedDataException();
                }

                return zipFile.GetInputStream((long)eid);
            }
            catch (System.IO.FileNotFoundException)
            {
                throw new FileMissingException();
            }
            catch (System.Security.SecurityException)
            {
                throw new AccessDeniedException();
            }
            catch (CorruptedDataException)
            {
                throw;
            }
        }

        /// <summary>
        /// The caller owns the returned ZipFile and must close it. A missing file becomes
        /// FileMissingException and a security failure AccessDeniedException; anything else is
        /// rethrown as is.
        /// </summary>
        public static ICSharpCode.SharpZipLib.Zip.ZipFile OpenZip(string fileName)
        {
            try
            {
                var ZF = new ICSharpCode.SharpZipLib.Zip.ZipFile(fileName);
                ZF.Password = Simbox.Util.GetZipPassword();

                return ZF;
            }
            catch (System.IO.FileNotFoundException)
            {
                throw new FileMissingException();
            }
            catch (System.Security.SecurityException)
            {
                throw new AccessDeniedException();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Create mode truncates an existing file. IsStreamOwner makes disposing the zip stream
        /// close the file too, so the caller disposes only the returned stream. Level 3 on
        /// SharpZipLib's 0 to 9 scale favours speed over size. Security and IO errors both surface
        /// as AccessDeniedException.
        /// </summary>
        public static ICSharpCode.SharpZipLib.Zip.ZipOutputStream CreateZipStream(string fileName)
        {
            try
            {
                ICSharpCode.SharpZipLib.Zip.ZipOutputStream ZOS =
                    new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write));

                ZOS.Password = Simbox.Util.GetZipPassword();
                ZOS.IsStreamOwner = true;
                ZOS.SetLevel(3);

                return ZOS;
            }
            catch (System.Security.SecurityException)
            {
                throw new AccessDeniedException();
            }
            catch (System.IO.IOException)
            {
                throw new AccessDeniedException();
            }
        }

        /// <summary>
        /// Same extraction as ExtractArchive into an existing directory, but with no temporary
        /// folder and no pass-through: every failure becomes CorruptedDataException.
        /// </summary>
        public static void ExtractArchiveTo(string zipFile, string targetDir)
        {
            try
            {
                var fz = new ICSharpCode.SharpZipLib.Zip.FastZip();
                fz.Password = Simbox.Util.GetZipPassword();
                fz.ExtractZip(zipFile, targetDir, StringTable.GetText4());
            }
            catch
            {
                throw new CorruptedDataException();
            }
        }

        /// <summary>
        /// Zips sourceDir recursively into zipFile; any failure is logged and reported as
        /// AccessDeniedException.
        /// </summary>
        public static void CompressDirectory(string zipFile, string sourceDir)
        {
            try
            {
                var fz = new ICSharpCode.SharpZipLib.Zip.FastZip();
                fz.Password = Simbox.Util.GetZipPassword();
                fz.CreateZip(zipFile, sourceDir, true, StringTable.GetText4());
            }
            catch (System.Exception ex)
            {
                Logger.LogException(ex);

                throw new AccessDeniedException();
            }
        }

        /// <summary>
        /// Builds names from the temp directory, the GetText224 string and a fresh GUID, retrying
        /// until no directory or file already uses the name, then creates it. Any exception, for
        /// example from an unwritable temp directory, is logged and becomes AccessDeniedException.
        /// </summary>
        public static string CreateTempFolder()
        {
            string tempRoot = LicenseManager.GetTempDirectory();
            string folder = StringTable.GetText4();

            try
            {
                var found = false;
                while (!found)
                {
                    folder = tempRoot + StringTable.GetText224() + System.Guid.NewGuid();

                    if (!System.IO.Directory.Exists(folder) && !System.IO.File.Exists(folder))
                    {
                        System.IO.Directory.CreateDirectory(folder);
                        found = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.LogException(ex);

                throw new AccessDeniedException();
            }

            return folder;
        }

        /// <summary>
        /// Deletes recursively; failures such as a file still open inside are logged and rethrown
        /// as AccessDeniedException.
        /// </summary>
        public static void DeleteFolder(string folder)
        {
            try
            {
                System.IO.Directory.Delete(folder, true);
            }
            catch (System.Exception ex)
            {
                Logger.LogException(ex);

                throw new AccessDeniedException();
            }
        }

        /// <summary>
        /// Single clock source for ManifestFile's timestamp checks.
        /// </summary>
        public static System.DateTime GetUtcNow()
        {
            return System.DateTime.UtcNow;
        }

        #endregion
    }

    #endregion

    #region Nested type: ManifestFile

    /// <summary>
    /// In-memory form of the whitelist: an issue timestamp, the device it was issued for, and its
    /// scenario records. It reads and writes encrypted XML, keeps a separate encrypted timestamp
    /// file for rollback checks, and classifies entries by what exists on disk.
    /// </summary>
    internal sealed class ManifestFile
    {
        #region Public

        /// <summary>
        /// Issue time, stored as Unix time in the XML and compared both against the clock and
        /// against the saved timestamp file.
        /// </summary>
        public System.DateTime Timestamp;

        public string DeviceId;

        public System.Collections.Generic.List<ScenarioRecord> Entries;

        /// <summary>
        /// Passed to LicenseManager.GetInstance and to each ScenarioRecord, so all paths come from
        /// the same instance.
        /// </summary>
        private string instanceName;

        public ManifestFile(string instanceName = null)
        {
            this.Entries = new System.Collections.Generic.List<ScenarioRecord>();
            this.instanceName = instanceName;
        }

        private LicenseManager GetLicenseManager()
        {
            return LicenseManager.GetInstance(this.instanceName);
        }

        /// <summary>
        /// Turns the queue item into an upload. URL, key, method and content type come from
        /// configuration and the string table. The body is encrypted XML with a root element, a
        /// device element, and one element per entry carrying only its Sku. The XmlWriter is
        /// disposed before FlushFinal so all its bytes reach the cipher before the final block is
        /// written.
        /// </summary>
        public void WriteToItem(ref DownloadQueue.QueuedDownload item)
        {
            item.Request.Url = LicenseManager.ConfigEndMarker();
            item.Key = StringTable.GetText225();
            item.Request.Method = StringTable.GetText226();
            item.Request.ContentType = StringTable.GetText227();
            item.Request.Body = new System.IO.MemoryStream();
            using (var crypt = new Simbox.Crypt(item.Request.Body, Simbox.Crypt.Direction.Encrypt))
            {
                // Create XML Writer
                using (var xW = System.Xml.XmlWriter.Create(crypt, Simbox.Util.DefaultXmlWriterSettings))
                {
                    // Write user info
                    xW.WriteStartElement(StringTable.GetText228());
                    xW.WriteAttributeString(StringTable.GetText229(), StringTable.GetText230());

                    // Device
                    xW.WriteStartElement(StringTable.GetText231());
                    xW.WriteAttributeString(StringTable.GetText204(), this.DeviceId);
                    xW.WriteEndElement();

                    foreach (ScenarioRecord use in this.Entries)
                    {
                        xW.WriteStartElement(StringTable.GetText156());
                        xW.WriteAttributeString(StringTable.GetText160(), use.Sku);
                        xW.WriteEndElement();
                    }

                    xW.WriteEndElement();
                }
                crypt.FlushFinal();
            }
        }

        /// <summary>
        /// Writes to the path returned by GetErrorLogPath, which LoadDefault and ExistsOnDisk also
        /// use.
        /// </summary>
        public void SaveDefault()
        {
            SaveToFile(this.GetLicenseManager().GetErrorLogPath());
        }

        /// <summary>
        /// Layout: a root element with the Unix timestamp, the device element, then a container of
        /// entries written by each record's WriteXml. File.Create overwrites an existing file, and
        /// any failure becomes AccessDeniedException.
        /// </summary>
        public void SaveToFile(string fileName)
        {
            try
            {
                using (var stream = System.IO.File.Create(fileName))
                {
                    using (var crypt = new Simbox.Crypt(stream, Simbox.Crypt.Direction.Encrypt))
                    {
                        // Create XML Writer
                        using (var xW = System.Xml.XmlWriter.Create(crypt, Simbox.Util.DefaultXmlWriterSettings))
                        {
                            // Start doc
                            xW.WriteStartElement(StringTable.GetText232());
                            xW.WriteAttributeString(StringTable.GetText233(), Simbox.Util.DateTimeToUnixTime(this.Timestamp).ToString());

                            // Device
                            xW.WriteStartElement(StringTable.GetText231());
                            xW.WriteAttributeString(StringTable.GetText204(), this.DeviceId);
                            xW.WriteEndElement();

                            // Write sessions info
                            xW.WriteStartElement(StringTable.GetText234());
                            foreach (ScenarioRecord use in this.Entries)
                            {
                                use.WriteXml(xW);
                            }
                            xW.WriteEndElement();

                            // End doc
                            xW.WriteEndElement();
                        }

                        crypt.FlushFinal();
                    }
                }
            }
            catch
            {
                throw new AccessDeniedException();
            }
        }

        public void LoadDefault()
        {
            LoadFromFile(this.GetLicenseManager().GetErrorLogPath());
        }

        public bool ExistsOnDisk
        {
            get { return System.IO.File.Exists(this.GetLicenseManager().GetErrorLogPath()); }
        }

        /// <summary>
        /// A missing file and CorruptedDataException keep their types. Every other failure,
        /// including a malformed timestamp, is logged and turned into FileMissingException.
        /// </summary>
        public void LoadFromFile(string fileName)
        {
            try
            {
                if (!System.IO.File.Exists(fileName))
                {
                    Logger.WriteLine(StringTable.GetText235() + fileName);
                    throw new ManifestMissingException();
                }

                using (System.IO.Stream stream = System.IO.File.OpenRead(fileName))
                {
                    ReadFromStream(stream);
                }
            }
            catch (System.Exception e)
            {
                Logger.WriteLine(StringTable.GetText236() + e.Message);

                if (e is CorruptedDataException || e is ManifestMissingException)
                {
                    throw;
                }
                else
                {
                    throw new FileMissingException();
                }
            }
        }

        /// <summary>
        /// Replaces Entries with what the stream holds. The reader scans every element regardless
        /// of nesting and reacts to three names: the root sets Timestamp, the device element sets
        /// DeviceId, and each entry element becomes a ScenarioRecord. Afterwards a missing root
        /// means no manifest and a missing device means corrupted data, with the root checked
        /// first.
        /// </summary>
        public void ReadFromStream(System.IO.Stream input)
        {
            try
            {
                using (var crypt = new Simbox.Crypt(input, Simbox.Crypt.Direction.Decrypt))
                {
                    // Create XML Reader
                    using (var XR = new System.Xml.XmlTextReader(crypt))
                    {
                        // A null resolver stops the reader from fetching external resources the
                        // document refers to.
                        XR.XmlResolver = null;
                        // Clearing first means a failed read leaves only the entries parsed before
                        // the failure.
                        this.Entries.Clear();

                        bool rootNodeFound = false;
                        bool deviceNodeFound = false;
                        while (XR.Read())
                        {
                            if (XR.NodeType == System.Xml.XmlNodeType.Element && XR.Name == StringTable.GetText232())
                            {
                                string time = XR.GetAttribute(StringTable.GetText233());
                                // A missing timestamp, or one equal to the GetText4 string, is
                                // corruption; a non-numeric one throws from Convert.ToInt64
                                // instead.
                                if (null == time || time == StringTable.GetText4())
                                {
                                    throw new CorruptedDataException();
                                }

                                this.Timestamp = Simbox.Util.UnixTimeToDateTime(System.Convert.ToInt64(time));
                                rootNodeFound = true;
                            }
                            else if (XR.NodeType == System.Xml.XmlNodeType.Element && XR.Name == StringTable.GetText231())
                            {
                                string device = XR.GetAttribute(StringTable.GetText204());
                                if (null == device || device == StringTable.GetText4())
                                {
                                    throw new CorruptedDataException();
                                }

                                this.DeviceId = device;
                                deviceNodeFound = true;
                            }
                            else if (XR.NodeType == System.Xml.XmlNodeType.Element && XR.Name == StringTable.GetText156())
                            {
                                var record = new ScenarioRecord(this.instanceName);
                                record.ReadXml(XR);

                                this.Entries.Add(record);
                            }
                        }

                        if (false == rootNodeFound)
                        {
                            throw new ManifestMissingException();
                        }
                        else if (false == deviceNodeFound)
                        {
                            throw new CorruptedDataException();
                        }
                    }

                    // Jump Start end
                    if (false == crypt.FlushFinal())
                    {
                        throw new CorruptedDataException();
                    }
                }
            }
            catch (System.Exception e)
            {
                // ManifestMissingException is logged and rethrown as a new instance; everything
                // else is logged and rethrown unchanged.
                if (e is ManifestMissingException)
                {
                    Logger.WriteLine(StringTable.GetText237());
                    throw new ManifestMissingException();
                }
                Logger.WriteLine(StringTable.GetText238());

                throw;
            }
        }

        /// <summary>
        /// Hands each record the data directory and the log directory. ParseWhitelist calls this
        /// before the entries are sorted into the lists below, which read ScenarioPath and
        /// MaterialPath.
        /// </summary>
        public void ResolveEntries()
        {
            var dir = GetLicenseManager().GetDataDirectory();
            var sureToInstallZip = GetLicenseManager().GetLogDirectory();
            foreach (ScenarioRecord item in this.Entries)
            {
                item.ResolveFiles(dir, sureToInstallZip);
            }
        }

        /// <summary>
        /// An exception from any ValidateRevision stops the loop and reaches ParseWhitelist's
        /// mapping to a Result.
        /// </summary>
        public void CheckEntries()
        {
            foreach (var item in this.Entries)
            {
                item.ValidateRevision();
            }
        }

        /// <summary>
        /// Installed scenarios: not an archive, ScenarioPath set, and either no material named or
        /// MaterialPath set. Example: an entry with a scenario path and a material name but no
        /// material path is left out here and appears in GetPendingEntries.
        /// </summary>
        public System.Collections.Generic.List<Simbox.Client.ScenarioInfo> GetScenarioInfos()
        {
            var SIList = new System.Collections.Generic.List<Simbox.Client.ScenarioInfo>();
            foreach (ScenarioRecord item in this.Entries)
            {
                if (false == item.IsScenarioArchive && false == string.IsNullOrEmpty(item.ScenarioPath))
                {
                    // Scenario is extracted to disk (need to pass material if needed)
                    if (string.IsNullOrEmpty(item.MaterialFileName) || false == string.IsNullOrEmpty(item.MaterialPath))
                    {
                        SIList.Add(item.ToScenarioInfo());
                    }
                }
            }

            return SIList;
        }

        /// <summary>
        /// Same filter as GetScenarioInfos, but returns the records themselves for BuildSyncArgs.
        /// </summary>
        public System.Collections.Generic.List<ScenarioRecord> GetScenarioEntries()
        {
            var SIList = new System.Collections.Generic.List<ScenarioRecord>();
            foreach (ScenarioRecord item in this.Entries)
            {
                if (false == item.IsScenarioArchive && false == string.IsNullOrEmpty(item.ScenarioPath))
                {
                    // Scenario is extracted to disk (need to pass material if needed)
                    if (string.IsNullOrEmpty(item.MaterialFileName) || false == string.IsNullOrEmpty(item.MaterialPath))
                    {
                        SIList.Add(item);
                    }
                }
            }

            return SIList;
        }

        /// <summary>
        /// Patient cases are archive entries that have a ScenarioPath.
        /// </summary>
        public System.Collections.Generic.List<Simbox.Client.PatientCaseInfo> GetPatientCaseInfos()
        {
            var PCIList = new System.Collections.Generic.List<Simbox.Client.PatientCaseInfo>();
            foreach (ScenarioRecord item in this.Entries)
            {
                if (item.IsScenarioArchive && false == string.IsNullOrEmpty(item.ScenarioPath))
                {
                    PCIList.Add(item.ToPatientCaseInfo());
                }
            }

            return PCIList;
        }

        /// <summary>
        /// Same filter as GetPatientCaseInfos, returning the records themselves.
        /// </summary>
        public System.Collections.Generic.List<ScenarioRecord> GetPatientEntries()
        {
            var PCIList = new System.Collections.Generic.List<ScenarioRecord>();
            foreach (ScenarioRecord item in this.Entries)
            {
                if (item.IsScenarioArchive && false == string.IsNullOrEmpty(item.ScenarioPath))
                {
                    PCIList.Add(item);
                }
            }

            return PCIList;
        }

        /// <summary>
        /// Entries needing a download: no ScenarioPath at all, or a named material with no
        /// MaterialPath. Version is ignored here; newer versions of installed files come from
        /// GetUpdatedEntries.
        /// </summary>
        public System.Collections.Generic.List<ScenarioRecord> GetPendingEntries()
        {
            var IList = new System.Collections.Generic.List<ScenarioRecord>();
            foreach (ScenarioRecord item in this.Entries)
            {
                if (string.IsNullOrEmpty(item.ScenarioPath))
                {
                    // Need to download zip
                    IList.Add(item);
                }
                else if (false == string.IsNullOrEmpty(item.MaterialFileName) && string.IsNullOrEmpty(item.MaterialPath))
                {
                    // Need to download material
                    // NOTE: Revision not taken into account
                    IList.Add(item);
                }
            }

            return IList;
        }

        /// <summary>
        /// True when any entry is pending or updated. Example: files present with Version 3 and
        /// Revision 2 give true, though GetPendingEntries would not list that entry.
        /// </summary>
        public bool HasPendingChanges()
        {
            bool rv = false;
            foreach (ScenarioRecord item in this.Entries)
            {
                if (string.IsNullOrEmpty(item.ScenarioPath))
                {
                    // Need to download zip
                    rv = true;
                }
                else if (false == string.IsNullOrEmpty(item.MaterialFileName) && string.IsNullOrEmpty(item.MaterialPath))
                {
                    // Need to download material
                    rv = true;
                }
                else if (item.Version > item.Revision)
                {
                    // NOTE: Revision now taken into account
                    rv = true;
                }
            }

            return rv;
        }

        /// <summary>
        /// Installed entries whose Version is greater than Revision, patient cases included because
        /// the archive flag is not checked.
        /// </summary>
        public System.Collections.Generic.List<ScenarioRecord> GetUpdatedEntries()
        {
            var IList = new System.Collections.Generic.List<ScenarioRecord>();
            foreach (ScenarioRecord item in this.Entries)
            {
                if (false == string.IsNullOrEmpty(item.ScenarioPath))
                {
                    if (string.IsNullOrEmpty(item.MaterialFileName) || false == string.IsNullOrEmpty(item.MaterialPath))
                    {
                        if (item.Version > item.Revision)
                        {
                            IList.Add(item);
                        }
                    }
                }
            }

            return IList;
        }

        /// <summary>
        /// Returns the first entry whose Guid is exactly equal; no match throws
        /// EntryNotFoundException instead of returning null.
        /// </summary>
        public ScenarioRecord FindEntryById(string guid)
        {
            foreach (ScenarioRecord item in this.Entries)
            {
                if (item.Guid == guid)
                {
                    return item;
                }
            }

            throw new EntryNotFoundException();
        }

        /// <summary>
        /// Rejects a Timestamp more than one hour away from now in either direction. Example: 90
        /// minutes old gives 1.5 and throws; 50 minutes ahead gives 0.83 and passes.
        /// </summary>
        public void CheckClockSkew()
        {
            if (System.Math.Abs((ZipHelper.GetUtcNow() - this.Timestamp).TotalHours) > 1.0)
            {
                throw new ClockSkewException();
            }
        }

        /// <summary>
        /// Stores Timestamp alone in the encrypted file at GetLicenseFilePath; ValidateManifest and
        /// VerifyIntegrity read it back through ReadTimestamp.
        /// </summary>
        public void SaveTimestamp()
        {
            try
            {
                using (var stream = System.IO.File.Create(this.GetLicenseManager().GetLicenseFilePath()))
                {
                    using (var crypt = new Simbox.Crypt(stream, Simbox.Crypt.Direction.Encrypt))
                    {
                        // Create XML Writer
                        using (var xW = System.Xml.XmlWriter.Create(crypt, Simbox.Util.DefaultXmlWriterSettings))
                        {
                            // Start doc
                            xW.WriteStartElement(StringTable.GetText239());
                            xW.WriteAttributeString(StringTable.GetText233(), Simbox.Util.DateTimeToUnixTime(this.Timestamp).ToString());

                            // End doc
                            xW.WriteEndElement();
                        }

                        crypt.FlushFinal();
                    }
                }
            }
            catch
            {
                throw new AccessDeniedException();
            }
        }

        /// <summary>
        /// lastDate starts at tick zero. Any failure, whether a missing file, bad XML, an absent or
        /// empty attribute, or a false FlushFinal, is logged and reported as ValidationException.
        /// </summary>
        private void ReadTimestamp(out System.DateTime lastDate)
        {
            lastDate = new System.DateTime(0);

            try
            {
                using (System.IO.Stream stream = System.IO.File.OpenRead(this.GetLicenseManager().GetLicenseFilePath()))
                {
                    using (var crypt = new Simbox.Crypt(stream, Simbox.Crypt.Direction.Decrypt))
                    {
                        // Create XML Reader
                        var XR = new System.Xml.XmlTextReader(crypt);
                        XR.XmlResolver = null;

                        bool rootNodeFound = false;
                        while (XR.Read())
                        {
                            if (XR.NodeType == System.Xml.XmlNodeType.Element && XR.Name == StringTable.GetText239())
                            {
                                string time = XR.GetAttribute(StringTable.GetText233());
                                if (null == time || time == StringTable.GetText4())
                                {
                                    throw new ValidationException();
                                }

                                lastDate = Simbox.Util.UnixTimeToDateTime(System.Convert.ToInt64(time));
                                rootNodeFound = true;
                            }
                        }

                        if (false == rootNodeFound)
                        {
                            throw new ValidationException();
                        }

                        // Jump Start end
                        if (false == crypt.FlushFinal())
                        {
                            throw new ValidationException();
                        }
                    }
                }
            }
            catch
            {
                Logger.WriteLine(StringTable.GetText240());
                throw new ValidationException();
            }
        }

        /// <summary>
        /// Checks in order: device match, no rollback against the saved timestamp, age of at most
        /// 24 hours, and no more than one hour in the future. A missing or unreadable timestamp
        /// file skips only the rollback check. Example: saved 10:00 and manifest 09:00 throws
        /// ValidationException, a manifest issued 25 hours ago throws ExpiredException, and one
        /// issued 90 minutes ahead gives -1.5 and throws ClockSkewException.
        /// </summary>
        public void ValidateManifest()
        {
            System.DateTime newDate = new System.DateTime(0);
            System.DateTime current = ZipHelper.GetUtcNow();

            // Read the last clock date
            bool dateRead = true;
            try
            {
                ReadTimestamp(out newDate);
            }
            catch
            {
                dateRead = false;
            }

            // Check device ID
            if (false == GetLicenseManager().IsMatchingDevice(this.DeviceId))
            {
                throw new DeviceIdException();
            }

            // Check if the Date go backward
            if (dateRead)
            {
                // An equal timestamp passes, so the same whitelist can be validated again.
                if (this.Timestamp < newDate)
                {
                    throw new ValidationException();
                }
            }

            // Check if the whitelist exceeds expiration (24 hours from now)
            if ((current - this.Timestamp).TotalHours > 24.0)
            {
                throw new ExpiredException();
            }

            // Check if the Date is in the future
            if ((current - this.Timestamp).TotalHours < -1.0)
            {
                throw new ClockSkewException();
            }
        }

        /// <summary>
        /// Stricter check of a loaded manifest: the timestamp file must be readable, the device
        /// must match, and Timestamp must equal the saved value exactly. There is no 24-hour expiry
        /// here; only a Timestamp more than one hour ahead of the clock is rejected.
        /// </summary>
        public void VerifyIntegrity()
        {
            // Read the last clock date
            System.DateTime lastClockDate = ZipHelper.GetUtcNow();

            System.DateTime newDate;
            ReadTimestamp(out newDate);

            // Check device ID
            if (false == GetLicenseManager().IsMatchingDevice(this.DeviceId))
            {
                throw new DeviceIdException();
            }

            // Check if the Date go backward
            if (this.Timestamp != newDate)
            {
                throw new ValidationException();
            }

            // Check if the clock has been set back
            if ((lastClockDate - this.Timestamp).TotalHours < -1.0)
            {
                throw new ClockSkewException();
            }
        }

        #endregion
    }

    #endregion

    #region Nested type: ConnectionException

    /// <summary>
    /// Caught by PrepareWhitelistUpload and reported as NoConnection.
    /// </summary>
    internal sealed class ConnectionException : System.Exception
    {
    }

    #endregion

    #region Nested type: SyncFailedException

    internal sealed class SyncFailedException : System.Exception
    {
    }

    #endregion

    #region Nested type: CorruptedDataException

    /// <summary>
    /// Thrown for unreadable manifests and archives; ParseWhitelist maps it to CorruptedData.
    /// </summary>
    internal sealed class CorruptedDataException : System.Exception
    {
    }

    #endregion

    #region Nested type: FileMissingException

    /// <summary>
    /// Thrown by LoadFromFile, OpenZip and OpenEntryStream when a file is missing or cannot be
    /// read.
    /// </summary>
    internal sealed class FileMissingException : System.Exception
    {
    }

    #endregion

    #region Nested type: AccessDeniedException

    /// <summary>
    /// Raised by the save and zip helpers; PrepareWhitelistUpload maps it to AccessDenied, and
    /// ExtractArchive lets it pass through.
    /// </summary>
    internal sealed class AccessDeniedException : System.Exception
    {
    }

    #endregion

    #region Nested type: ClockSkewException

    /// <summary>
    /// Thrown by ValidateManifest, VerifyIntegrity and CheckClockSkew; ParseWhitelist maps it to
    /// ClockError.
    /// </summary>
    internal sealed class ClockSkewException : System.Exception
    {
    }

    #endregion

    #region Nested type: ValidationException

    /// <summary>
    /// Signals a rollback or an unreadable timestamp file; ParseWhitelist maps it to
    /// ValidationError.
    /// </summary>
    internal sealed class ValidationException : System.Exception
    {
    }

    #endregion

    #region Nested type: DeviceIdException

    /// <summary>
    /// Thrown when the manifest's device does not match; ParseWhitelist maps it to DeviceIDError.
    /// </summary>
    internal sealed class DeviceIdException : System.Exception
    {
    }

    #endregion

    #region Nested type: ExpiredException

    /// <summary>
    /// Thrown for a manifest older than 24 hours; ParseWhitelist maps it to ExpiredError.
    /// </summary>
    internal sealed class ExpiredException : System.Exception
    {
    }

    #endregion

    #region Nested type: TransferFailedException

    internal sealed class TransferFailedException : System.Exception
    {
    }

    #endregion

    #region Nested type: DecodeFailedException

    internal sealed class DecodeFailedException : System.Exception
    {
    }

    #endregion

    #region Nested type: EntryNotFoundException

    /// <summary>
    /// Thrown by FindEntryById when no entry has the requested guid.
    /// </summary>
    internal sealed class EntryNotFoundException : System.Exception
    {
    }

    #endregion

    #region Nested type: SyncCancelledException

    internal sealed class SyncCancelledException : System.Exception
    {
    }

    #endregion

    #region Nested type: QuotaExceededException

    internal sealed class QuotaExceededException : System.Exception
    {
    }

    #endregion

    #region Nested type: LicenseInvalidException

    internal sealed class LicenseInvalidException : System.Exception
    {
    }

    #endregion

    #region Nested type: ManifestMissingException

    /// <summary>
    /// Thrown when a manifest file or its root element is absent; ParseWhitelist maps it to
    /// WhiteListNotFound.
    /// </summary>
    internal sealed class ManifestMissingException : System.Exception
    {
    }

    #endregion
}
