using Licensing;
using Resources.Strings;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;

namespace Simbox.Client
{
    /// <summary>
    /// Used to access the SimStore system.
    /// </summary>
    public class SimboxManager
    {
        #region Public Properties

        /// <summary>
        /// Callback when the white list is updated.
        /// </summary>
        public delegate void WhitelistUpdated(object sender, WhitelistSyncArgs e);

        /// <summary>
        /// Callback when a file is downloaded, providing progress information.
        /// It is passed the number of files that are to be updated, the number of files that have been updated, the name of the current file.
        /// </summary>
        public delegate void FileDownloaded(object sender, FileDownloadEventArg e);

        /// <summary>
        /// Occurs when the white list is updated.
        /// </summary>
        public static event WhitelistUpdated OnWhitelistUpdated;

        /// <summary>
        /// Occurs when a file is downloaded.
        /// </summary>
        public static event FileDownloaded OnFileDownloaded;

        #endregion Public Properties

        private static List<PatientCaseInfo> patientCaseList = null;

        private static WhitelistSyncer sync;

        /// <summary>
        /// Call this after a sync or an import so that any requests for data started before that
        /// don't occur with data invalidated by the sync or import.
        /// Currently, the only data that could be flushed this way is the patient case list.
        /// </summary>
        public static void InvalidatePatientCaseCache()
        {
            // Only clears the cache; the list is rebuilt lazily by the next lookup.
            patientCaseList = null;
        }

        /// <summary>
        /// Rebuilds the cached patient case list from the default manifest. On any failure the
        /// cache becomes an empty list rather than null. Lookups then report every case as
        /// unlicensed, and the manifest is not retried until InvalidatePatientCaseCache is called.
        /// </summary>
        private static void _updatePatientCaseInfoList()
        {
            // Cleared first so that a failure partway through never leaves the previous list in
            // place.
            patientCaseList = null;

            try
            {
                ManifestFile ss = new ManifestFile(null);
                ss.LoadDefault();
                ss.VerifyIntegrity();
                ss.ResolveEntries();

                var listInfos = ss.GetPatientCaseInfos();

                // Run before the list is published, so readers of patientCaseList never see
                // entries without ids.
                _HackTheIdFieldsFromPatientCaseFiles(listInfos);

                patientCaseList = listInfos;
            }
            catch
            {
                patientCaseList = new List<PatientCaseInfo>();
            }
        }

        /// <summary>
        /// Fills pc.id for each case by reading it out of the case file itself. The id is first
        /// reset to GetText4, so a file that cannot be read ends up with that value rather than
        /// keeping a stale id. Failures are swallowed per file, so one bad file does not stop the
        /// rest of the list.
        /// </summary>
        private static void _HackTheIdFieldsFromPatientCaseFiles(List<PatientCaseInfo> listInfos)
        {
            SetIntlStringProcessing();

            for (int i = 0; i < listInfos.Count; ++i)
            {
                PatientCaseInfo pc = listInfos[i];

                pc.id = StringTable.GetText4();

                // Attempt to get the ID from within the file.
                try
                {
                    // Only archives that pass the full zip check try the current, encrypted entry.
                    // Everything else goes straight to the older plain-XML entry below.
                    bool isZip = ValidateZipFormat(pc.scenarioFilenameOnDisk);
                    using (ZipFile zf = new ZipFile(pc.scenarioFilenameOnDisk, null))
                    {
                        zf.Password = Util.GetZipPassword();
                        // The file is opened by path, so the ZipFile owns the stream and closes it
                        // when disposed.
                        zf.IsStreamOwner = true;

                        // Attempt to decrypt as the current file version
                        if (isZip)
                        {
                            try
                            {
                                using (Stream ins = ZipHelper.OpenEntryStream(zf, StringTable.GetText202()))
                                using (Crypt cr = new Crypt(ins, Crypt.Direction.Decrypt))
                                {
                                    byte[] head = new byte[16];
                                    int len = 0;
                                    while (len < head.Length)
                                    {
                                        int n = cr.Read(head, len, head.Length - len);
                                        if (n == 0) { throw new CorruptedDataException(); }
                                        len += n;
                                    }
                                    // pc.guid must be a parseable GUID string. If it is null or
                                    // malformed, this throws, the inner catch swallows it, and the
                                    // old-format entry is tried instead.
                                    if (new Guid(pc.guid) != new Guid(head)) { throw new CorruptedDataException(); }
                                    using (XmlTextReader xr = new XmlTextReader(cr))
                                    {
                                        xr.XmlResolver = null;
                                        // The whole document is scanned and each matching element
                                        // overwrites pc.id, so if the element appears more than
                                        // once, the last one wins.
                                        while (xr.Read())
                                        {
                                            if (xr.NodeType == XmlNodeType.Element &&
                                                xr.Name == StringTable.GetText203())
                                            {
                                                pc.id = xr.GetAttribute(StringTable.GetText204());
                                            }
                                        }
                                    }

                                    // An id read from a stream that then fails FlushFinal is still
                                    // left in pc.id. The exception only skips the old-format
                                    // fallback below, because that fallback runs only when the id
                                    // is empty.
                                    if (!cr.FlushFinal())
                                    {
                                        Logger.WriteLine(String.Format(StringTable.GetText200(), pc.scenarioFilenameOnDisk));
                                        throw new CorruptedDataException();
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }

                        // if we didn't get an ID, try the old file version
                        if (String.IsNullOrEmpty(pc.id))
                        {
                            using (Stream ins = ZipHelper.OpenEntryStream(zf, StringTable.GetText205()))
                            using (XmlTextReader xr = new XmlTextReader(ins))
                            {
                                xr.XmlResolver = null;
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element &&
                                        xr.Name == StringTable.GetText203())
                                    {
                                        pc.id = xr.GetAttribute(StringTable.GetText204());
                                    }
                                }
                            }
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Given the ID of a patient case, return the license status.
        /// </summary>
        /// <returns>Whether the patient case may be used.</returns>
        public static bool CheckPatientCaseLicense(string id)
        {
            // Builds the cache lazily on first use. The cache is a plain static field with no
            // locking.
            if (patientCaseList == null)
                _updatePatientCaseInfoList();

            foreach (PatientCaseInfo pc in patientCaseList)
            {
                if (pc.id == id)
                {
                    // The first case whose id matches decides the result. Practice cases are
                    // always allowed, and other cases only while not expired. An unknown id, or an
                    // empty cache after a failed load, gives false.
                    return pc.practice || !pc.expired;
                }
            }

            return false;
        }

        /// <summary>
        /// This should only be used in a stream/Edit onlyscenario to get the patient case id to pass to the INSERT server as the Case ID.
        /// It does not deal any license info.
        /// </summary>
        public static bool LoadPatientCaseInfoFromFile(String path, out PatientCaseInfo info)
        {
            info = null;
            if (!path.EndsWith(StringTable.GetText174()))
            {
                return false;
            }

            if (!File.Exists(path))
            {
                return false;
            }
            try
            {
                PatientCaseInfo pci = new PatientCaseInfo();
                ScenarioInfo si;
                if (ValidateZipFormat(path) && LoadHeaderDirect(path, out si) == Result.Ok)
                {                   
                    pci.practice =  si.practice;
                    pci.guid = si.guid;
                }
                pci.scenarioFilenameOnDisk = path;
                List<PatientCaseInfo> listInfos = new List<PatientCaseInfo> { pci };
                // Reuses the list-based id extraction on a one-element list; this call does not
                // touch the shared cache.
                _HackTheIdFieldsFromPatientCaseFiles(listInfos);               
                info = pci;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Given the ID of a CPM course (use CheckPatientCaseLicense() to determine an ID), return
        /// information about the case.
        /// </summary>
        public static PatientCaseInfo GetPatientCase(string id)
        {
            if (patientCaseList == null)
                _updatePatientCaseInfoList();

            foreach (PatientCaseInfo pc in patientCaseList)
            {
                if (pc.id == id)
                {
                    return pc;
                }
            }

            return null;
        }

        /// <summary>
        /// Determine whether the SimStore client is being used in a server environment.
        /// </summary>
        public static bool IsRunningOnServer
        {
            get { return LicenseManager.IsLicensed(); }
            set { LicenseManager.SetLicensed(value); }
        }

        /// <summary>
        /// Access the folder that scenarios will be stored in.
        /// </summary>
        public static string ScenarioFolder
        {
            get { return LicenseManager.GetInstance(null).GetDataDirectory(); }
        }

        /// <summary>
        /// Access the folder that supporting materials will be stored in.
        /// </summary>
        public static string SupportMaterialFolder
        {
            get { return LicenseManager.GetInstance(null).GetLogDirectory(); }
        }

        /// <summary>
        /// Initialize the Device Id.
        /// </summary>
        /// <param name="productName">The name of the product in use.</param>
        /// <param name="productVersion">The product version.</param>
        public static void InitDeviceId(string productName, double productVersion)
        {
            LicenseManager.GetInstance(null).Activate(productName, productVersion);
        }

        /// <summary>
        /// Has the Device ID been set?
        /// </summary>
        /// <param name="productName">Check whether the device Id has been set for the specified product.</param>
        public static bool HasDeviceId(string productName)
        {
            return LicenseManager.IsHardwareAvailable(productName);
        }

        /// <summary>
        /// Returns the Device Id.
        /// </summary>
        /// <returns>The unique Device Id, which is guaranteed to be the same each time this method is called, but wil differ
        /// depending on when the app is installed on a machine.</returns>
        public static string DeviceId()
        {
            return LicenseManager.GetInstance(null).GetDeviceString();
        }

        /// <summary>
        /// Get the Hardware id.  No attempt will be made to cache this: a call to the hardware id will always check the current hardware.
        /// </summary>
        public static string HardwareId()
        {
            return LicenseManager.GetInstance(null).GetHardwareIdString();
        }

        /// <summary>
        /// Create the security hash hardware Id for use with the external licensing service for product keys.
        /// Since you may need to up-version the hash approach, this will remember the previously computed things.
        /// Additionally, some people (eg Timed programs) will need to keep Sim store Ids arounds.
        ///
        /// @param keys	List of previous ids (first is most recent).\n
        /// @param legacySimStoreIdList Previously computed sim store ids.
        /// </summary>
        public static void CreateExternalLicensingHardwareId(List<string> keys, List<string> legacySimStoreIdList = null)
        {
            LicenseManager.GetInstance(null).RegisterExternalIds(keys, legacySimStoreIdList);
        }

        /// <summary>
        /// Gets the hardware id for product keys (licensed products outside SIMBOX)
        /// Gets an ordered list where the most recently computed objects should be in [0], older versions of the hash descend after that.
        /// </summary>
        public static List<string> GetExternalLicensingHardwareIds()
        {
            return LicenseManager.GetInstance(null).GetHardwareIdList();
        }

        /// <summary>
        /// Return a dictionary of (hardwareid:simStoreId) for where clause SELECT q WHERE hardwareid='%s'
        /// </summary>
        public static Dictionary<string, string> GetLegacySimStoreIds()
        {
            return LicenseManager.GetInstance(null).hashedIds;
        }


        /// <summary>
        /// Gets the product name from a course/scenario file.
        /// </summary>
        /// <param name="filename">The full path to the scenario file.</param>
        /// <returns>The product name, as it appears in the header.</returns>
        public static string GetProductName(string filename)
        {
            SetIntlStringProcessing();

            string ext = Path.GetExtension(filename).ToLowerInvariant();
            object cookie;
            string script;
            ZipFile zip = null;
            Match match;

            // For GetText183 files, the product name comes from a regex over the GetText190 entry,
            // after the scenario is loaded with the whitelist overridden. Some captured names are
            // then mapped to canonical ones. If the load fails, the entry is absent, or nothing
            // matches, the result is null.
            if (ext == StringTable.GetText183())
            {
                if (LoadScenarioDirect(filename, false, out cookie, out script, out zip, true) != Result.Ok || zip == null)
                    return null;
                try
                {
                    ZipEntry entry = zip.GetEntry(StringTable.GetText190());
                    if (entry == null)
                        return null;

                    string text;
                    using (Stream ins = zip.GetInputStream(entry))
                    using (StreamReader reader = new StreamReader(ins))
                    {
                        text = reader.ReadToEnd();
                    }

                    match = Regex.Match(text, StringTable.GetText191());
                    if (match.Success)
                    {
                        string name = match.Groups[1].ToString();
                        if (name == StringTable.GetText0())
                            name = StringTable.GetText1();
                        if (name == StringTable.GetText192() || name == StringTable.GetText193())
                            name = StringTable.GetText93();
                        return name;
                    }
                    return null;
                }
                finally
                {
                    // Runs on every exit from the block, including the early null returns, so the
                    // zip opened by LoadScenarioDirect is never left open.
                    zip.Close();
                }
            }
            else if (ext == StringTable.GetText184())
            {
                try
                {
                    // The load result is ignored. If it fails, script keeps its GetText4 default,
                    // the regex finds no match, and the method returns null.
                    LoadScenarioDirect(filename, false, out cookie, out script, out zip, true);
                }
                finally
                {
                    if (zip != null)
                    {
                        zip.Close();
                        zip = null;
                    }
                }

                // The zip is already closed at this point; the script text was decrypted into
                // memory, so it remains usable.
                match = Regex.Match(script, StringTable.GetText194(), RegexOptions.Multiline);
                if (match.Success)
                {
                    if (match.Groups[1].ToString() == StringTable.GetText195())
                        return StringTable.GetText88();
                    return StringTable.GetText89();
                }
                return null;
            }
            else if (ext == StringTable.GetText185())
                return StringTable.GetText90();
            else if (ext == StringTable.GetText186())
                return StringTable.GetText91();
            else if (ext == StringTable.GetText187())
                return StringTable.GetText1();
            else if (ext == StringTable.GetText188())
                return StringTable.GetText92();
            else if (ext == StringTable.GetText189())
                return StringTable.GetText93();
            else
                return null;
        }

        /// <summary>
        /// Given a list of scenarios or patient cases.
        /// Get all the required license ids.
        /// </summary>
        public static List<ScenarioInfo> GetScenarios()
        {
            List<ScenarioInfo> ret = new List<ScenarioInfo>();
            try
            {
                ManifestFile ss = new ManifestFile(null);

                ss.LoadDefault();                
                ss.VerifyIntegrity();
                ss.ResolveEntries();

                ret = ss.GetScenarioInfos();                
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Determines whether a file appears to be a scenario or patient case as controlled by SimStore.
        /// It is a slow check on things like zip files: after the first 4 bytes it opens the zip and loos at its manifest.
        /// Suppresses all errors and just returns false.
        /// </summary>
        public static bool IsSimStoreScenario(string scenarioFilename)
        {
            string ext = Path.GetExtension(scenarioFilename).ToLower();
            // An empty extension, or one of the four excluded extensions, is never SimStore
            // content.
            if (ext == "" || ext == StringTable.GetText196() || ext == StringTable.GetText197() || ext == StringTable.GetText198() || ext == StringTable.GetText199())
                return false;

            // GetText174 files are accepted on the zip signature alone. All other extensions must
            // also contain the GetText176 entry, which makes them slower to check because the
            // archive has to be opened.
            if (ext == StringTable.GetText174())
            {
                bool retVal = false;
                try
                {
                    using (FileStream fs = File.OpenRead(scenarioFilename))
                    {
                        retVal = ValidateZipFormat(fs);
                    }
                }
                catch (Exception e)
                {
                    Logger.LogException(e);
                }
                return retVal;
            }

            return ValidateZipFormat(scenarioFilename);
        }

        /// <summary>
        /// Returns the header information from a course or patient case.  The validation scheme on the XML in the header will detect corruption
        /// so this can serve as a full check whether the file is available for use.
        /// </summary>
        public static Result LoadHeaderDirect(string scenarioFilename, out ScenarioInfo info)
        {
            // info is always non-null on return, but it is only populated when the result is Ok.
            info = new ScenarioInfo();
            if (!IsSimStoreScenario(scenarioFilename))
                return Result.NotSimStore;
            try
            {
                Scenario.ScenarioHeader head = ScenarioRecord.ReadHeader(scenarioFilename);

                info.guid = head.guid.ToString();
                info.practice = head.practice;
            }
            catch
            {
                return Result.CorruptedData;
            }
            return Result.Ok;
        }

        /// <summary>
        /// Given the root folder for a SimStore course/scenario, return information for the scenario.
        /// </summary>
        /// <param name="folder">The root folder for the SimStore scenario.</param>
        /// <param name="info">The scenario information.</param>
        public static Result LoadScenarioInfo(string folder, out ScenarioInfo info)
        {
            info = null;
            try
            {
                ManifestFile ss = new ManifestFile(null);

                ss.LoadDefault();
                ss.VerifyIntegrity();

                Scenario.ScenarioHeader head = LoadHeader(folder);

                // If the manifest has no entry for the header's GUID, the EntryNotFoundException
                // handler below reports Result.NoLicense.
                ScenarioRecord scenario = ss.FindEntryById(head.guid.ToString());
                string scenFolder = LicenseManager.GetInstance(null).GetDataDirectory();
                string spFolder = LicenseManager.GetInstance(null).GetLogDirectory();
                scenario.ResolveFiles(scenFolder, spFolder);
                info = scenario.ToScenarioInfo();
            }
            catch (ManifestMissingException)
            {
                return Result.WhiteListNotFound;
            }
            catch (FileMissingException)
            {
                return Result.FileNotFound;
            }
            catch (CorruptedDataException)
            {
                return Result.CorruptedData;
            }
            catch (ValidationException)
            {
                return Result.ValidationError;
            }
            catch (DeviceIdException)
            {
                return Result.DeviceIDError;
            }
            catch (ClockSkewException)
            {
                return Result.ClockError;
            }
            catch (AccessDeniedException)
            {
                return Result.AccessDenied;
            }
            catch (EntryNotFoundException)
            {
                return Result.NoLicense;
            }
            catch
            {
                return Result.Unknown;
            }
            return Result.Ok;
        }

        /// <summary>
        /// Checks whether a SimStore zip archive is valid for outputting for the current user.  This does NOT unzip the file or throw
        /// exceptions should the zip have problems: instead it peeks at the header for the required license id, then
        /// checks with SimStore (accessing the SIMBOX subsystem if necessary) to determine whether it is licensed (either
        /// through an old license with an unlimited license or through a subscription with the annual subscription service).
        /// </summary>
        /// <param name="scenarioFilename">The full path to the zip file.</param>
        /// <returns>A result, with "Ok" signifying that an attempt to export the scenario is allowable.</returns>
        public static Result CheckLicense(string scenarioFilename)
        {
            string productName = null;
            if (!IsSimStoreScenario(scenarioFilename))
                return Result.NotSimStore;
            // Read before the try block. GetProductName opens and closes the archive itself and
            // swallows nothing, so an exception here escapes CheckLicense rather than being mapped
            // to a Result.
            productName = GetProductName(scenarioFilename);
            try
            {
                ScenarioInfo info;
                if (LoadHeaderDirect(scenarioFilename, out info) != Result.Ok)
                    return Result.NotSimStore;
                // Practice content and licensed machines return Ok without any manifest lookup,
                // and without needing a product name.
                if (info.practice || LicenseManager.IsLicensed())
                {

                    return Result.Ok;
                }

                try
                {
                    if (productName == null || productName.Length == 0)
                        throw new EntryNotFoundException();
                    if (LicenseManager.IsHardwareAvailable(productName) == false)
                        throw new EntryNotFoundException();

                    ManifestFile ss = new ManifestFile(productName);
                    ss.LoadDefault();
                    ss.VerifyIntegrity();
                    if (ss.FindEntryById(info.guid.ToString()).IsStale())
                        throw new ExpiredException();
                }
                catch (Exception e)
                {
                    // Only these four exception types trigger the fallback. ExpiredException,
                    // ClockSkewException and the others go straight to the outer handlers.
                    if (e is FileMissingException || e is EntryNotFoundException || e is DeviceIdException || e is ManifestMissingException)
                    {
                        if (productName != StringTable.GetText9())
                        {
                            ManifestFile ss = new ManifestFile(StringTable.GetText9());
                            ss.LoadDefault();
                            ss.VerifyIntegrity();
                            if (ss.FindEntryById(info.guid.ToString()).IsStale())
                            {
                                throw new ExpiredException();
                            }
                        }
                        else
                            throw e;
                    }
                    else
                        throw e;
                }
            }
            catch (ManifestMissingException)
            {
                return Result.WhiteListNotFound;
            }
            catch (FileMissingException)
            {
                return Result.FileNotFound;
            }
            catch (CorruptedDataException)
            {
                return Result.CorruptedData;
            }
            catch (ValidationException)
            {
                return Result.ValidationError;
            }
            catch (DeviceIdException)
            {
                return Result.DeviceIDError;
            }
            catch (ClockSkewException)
            {
                return Result.ClockError;
            }
            catch (EntryNotFoundException)
            {
                return Result.NoLicense;
            }
            catch (ExpiredException)
            {
                return Result.ExpiredError;
            }
            catch
            {
                return Result.Unknown;
            }
            return Result.Ok;
        }

        /// <summary>
        /// Unzip a scenario, checking licensing.  The caller will have to call RemoveScenario() on the
        /// "folder" returned from this method.  The "folder" will disappear if there is ever an error: basically
        /// if you get anything other than 'Ok' as the returned value, don't expect the 'folder' path to be valid.
        /// </summary>
        /// <param name="scenarioFilename">The full path to the scenario.</param>
        /// <param name="folder">The folder to unzip and decode the scenario to.</param>
        public static Result UnzipScenario(string scenarioFilename, ref string folder)
        {
            if (!IsSimStoreScenario(scenarioFilename))
                return Result.NotSimStore;

            // Set only while the folder holds extracted content that has not yet passed the
            // whitelist check. The finally block deletes the folder whenever this is still true:
            // on expiry or on any exception thrown after extraction.
            bool lockedScenario = false;
            try
            {
                ScenarioInfo info;
                if (LoadHeaderDirect(scenarioFilename, out info) != Result.Ok)
                    return Result.NotSimStore;
                // Practice content, or a machine licensed through LicenseManager, is extracted
                // without consulting the manifest.
                if (info.practice || LicenseManager.IsLicensed())
                {
                    ZipHelper.ExtractArchive(scenarioFilename, ref folder);
                }
                else
                {
                    ManifestFile ss = new ManifestFile(null);
                    ss.LoadDefault();
                    ss.VerifyIntegrity();
                    // Extraction happens before the staleness test. The flag set next ensures the
                    // extracted files are removed if the test throws or reports the entry as
                    // stale.
                    ZipHelper.ExtractArchive(scenarioFilename, ref folder);
                    lockedScenario = true;
                    if (ss.FindEntryById(info.guid.ToString()).IsStale())
                    {
                        throw new ExpiredException();
                    }
                    else
                        lockedScenario = false;
                }
            }
            catch (ManifestMissingException)
            {
                return Result.WhiteListNotFound;
            }
            catch (FileMissingException)
            {
                return Result.FileNotFound;
            }
            catch (CorruptedDataException)
            {
                return Result.CorruptedData;
            }
            catch (ValidationException)
            {
                return Result.ValidationError;
            }
            catch (DeviceIdException)
            {
                return Result.DeviceIDError;
            }
            catch (ClockSkewException)
            {
                return Result.ClockError;
            }
            catch (AccessDeniedException)
            {
                return Result.AccessDenied;
            }
            catch (EntryNotFoundException)
            {
                return Result.NoLicense;
            }
            catch (SyncCancelledException)
            {
                return Result.IsLocked;
            }
            catch (ExpiredException)
            {
                return Result.ExpiredError;
            }
            catch (LicenseInvalidException)
            {
                return Result.SyncRequired;
            }
            catch
            {
                return Result.Unknown;
            }
            finally
            {
                if (lockedScenario)
                    SimboxManager.RemoveScenario(folder);
            }
            return Result.Ok;
        }

        /// <summary>
        /// Decrypts the payload file that sits alongside the header in an unzipped scenario folder.
        /// The header GUID must match the payload's GUID prefix.
        /// </summary>
        public static Result LoadScenario(string folder, out byte[] script)
        {
            script = null;
            try
            {
                Scenario.ScenarioHeader head = LoadHeader(folder);
                script = _DecryptContents(folder, head.guid);
            }
            catch (FileMissingException)
            {
                return Result.FileNotFound;
            }
            catch (CorruptedDataException)
            {
                return Result.CorruptedData;
            }
            catch
            {
                return Result.Unknown;
            }
            return Result.Ok;
        }

        /// <summary>
        /// Unzips course data into memory and returns the script and the ZipFile in an open state.  This lets you manage content access yourself.
        /// You need to properly dispose of the ZipFile, which makes access to the script data unavailible.
        /// </summary>
        /// <param name="scenarioFilename">The full path to the scenario.</param>
        /// <param name="forEdit">An explicit load for edit access, which makes sure that the scenario is authored for edit in the special RoomCap tool.</param>
        /// <param name="cookie">A private memento object used to facilitate saving an edited scenario with SaveScenarioDirect()</param>
        /// <param name="script">The script/scripts that was decrypted.</param>
        /// <param name="zip">The open ZipFile.</param>
        public static Result LoadScenarioDirect(string scenarioFilename, bool forEdit, out object cookie, out string script, out ZipFile zip, bool overrideWhitelist = false)
        {
            string dummyString;
            return LoadScenarioDirect(scenarioFilename, forEdit, out cookie, out script, out zip, overrideWhitelist, out dummyString);
        }

      
        /// <summary>
        /// Unzips course data into memory and returns the script and the ZipFile in an open state.  This lets you manage content access yourself.
        /// You need to properly dispose of the ZipFile, which makes access to the script data unavailible.
        /// </summary>
        /// <param name="scenarioFilename">The full path to the scenario.</param>
        /// <param name="forEdit">An explicit load for edit access, which makes sure that the scenario is authored for edit in the special RoomCap tool.</param>
        /// <param name="cookie">A private memento object used to facilitate saving an edited scenario with SaveScenarioDirect()</param>
        /// <param name="script">The script/scripts that was decrypted.</param>
        /// <param name="zip">The open ZipFile.</param>
        /// <param name="overrideWhitelist">Ignores the existing whitelist and assumes as though a LicenseError has just happend and the new produce key has been entered.  For Render: Use OverrideWhiteList to pretend to the SD that it's okay to use a case</param>
        /// <param name="guid">OUT variable that passes the guid of the case loaded back to the caller of this function.</param>
        public static Result LoadScenarioDirect(string scenarioFilename, bool forEdit, out object cookie, out string script, out ZipFile zip, bool overrideWhitelist, out string guid)
        {
            guid = null;
            cookie = null;
            script = StringTable.GetText4();
            zip = null;
            try
            {
                Scenario.ScenarioHeader head = ScenarioRecord.ReadHeader(scenarioFilename);
                // A load for edit is refused with Result.IsLocked when the header is not marked
                // tweakable.
                if (forEdit && !head.tweakable)
                {
                    throw new SyncCancelledException();
                }
                // Practice content and overrideWhitelist both skip the manifest, so the staleness
                // check only applies to licensed, non-overridden content.
                if (!head.practice && !overrideWhitelist)
                {
                    ManifestFile ss = new ManifestFile(null);
                    ss.LoadDefault();
                    ss.VerifyIntegrity();
                    if (ss.FindEntryById(head.guid.ToString()).IsStale())
                    {
                        throw new ExpiredException();
                    }
                }
                // The script is decrypted before the zip is opened, so a decryption failure never
                // leaves an open ZipFile behind for the caller.
                script = DecryptScenarioScriptDirect(scenarioFilename, head.guid);
                zip = ZipHelper.OpenZip(scenarioFilename);
                cookie = head;

                //so we can pass it back to the caller
                guid = head.guid.ToString();
            }
            catch (ManifestMissingException)
            {
                return Result.WhiteListNotFound;
            }
            catch (FileMissingException)
            {
                return Result.FileNotFound;
            }
            catch (CorruptedDataException)
            {
                return Result.CorruptedData;
            }
            catch (ValidationException)
            {
                return Result.ValidationError;
            }
            catch (DeviceIdException)
            {
                return Result.DeviceIDError;
            }
            catch (ClockSkewException)
            {
                return Result.ClockError;
            }
            catch (AccessDeniedException)
            {
                return Result.AccessDenied;
            }
            catch (EntryNotFoundException)
            {
                return Result.NoLicense;
            }
            catch (SyncCancelledException)
            {
                return Result.IsLocked;
            }
            catch (ExpiredException)
            {
                return Result.ExpiredError;
            }
            catch (LicenseInvalidException)
            {
                return Result.SyncRequired;
            }
            catch
            {
                return Result.Unknown;
            }
            return Result.Ok;
        }

        /// <summary>
        /// Loads just the ini header that is not encrypted from the course.
        /// </summary>
        public static Result LoadCommentDirect(string scenarioFilename, out string comment)
        {
            comment = StringTable.GetText4();
            try
            {
                comment = ScenarioRecord.ReadEntryText(scenarioFilename);
            }
            catch
            {
                return Result.CorruptedData;
            }
            return Result.Ok;
        }

        /// <summary>
        /// Saves an encrypted scenario from what was loaded from a call to LoadScenarioDirect(), with new contents.
        /// </summary>
        /// <param name="cookie">Memento returned as part of a LoadScenarioDirect().</param>
        /// <param name="script">New content to encrypt.</param>
        /// <param name="scenarioFilename">The full path to the scenario.</param>
        /// <param name="stream">An open stream to the saved file.</param>
        public static Result SaveScenarioDirect(object cookie, string script, string scenarioFilename, out ZipOutputStream stream)
        {
            stream = null;
            try
            {
                Scenario.ScenarioHeader head = cookie as Scenario.ScenarioHeader;
                if (head == null)
                {
                    throw new CorruptedDataException();
                }
                // This mutates the cookie object itself, so the same header passed back in later
                // still carries the tweaked flag.
                head.tweaked = true;		// Just so we can remember if (or when) someone tweaks our scenario
                stream = ScenarioRecord.WriteArchive(scenarioFilename, script, head);
            }
            catch (FileMissingException)
            {
                return Result.FileNotFound;
            }
            catch (CorruptedDataException)
            {
                return Result.CorruptedData;
            }
            catch (AccessDeniedException)
            {
                return Result.AccessDenied;
            }
            catch
            {
                return Result.Unknown;
            }
            return Result.Ok;
        }

        /// <summary>
        /// Remove data loaded with UnzipScenario().  May not remove data if you were accessing resources previously
        /// loaded (which should no longer be necessary).
        /// </summary>
        /// <param name="folder">The folder to remove.</param>
        public static Result RemoveScenario(string folder)
        {
            try
            {
                ZipHelper.DeleteFolder(folder);
            }
            catch (AccessDeniedException)
            {
                return Result.AccessDenied;
            }
            catch
            {
                return Result.Unknown;
            }
            return Result.Ok;
        }
        /// <summary>
        /// This is a delegate which can test coming data files and return whether to 
        /// update them or not.
        /// </summary>
        public delegate SyncAnswer SyncUpdateCallback(List<string> scenariosToUpdate);

        /// <summary>
        /// Starts a sync.  This doesn't actually do any of the synchronization, it just sets up
        /// the Sync object.  That needs to be ticked using the SyncTick() method.
        /// </summary>
        /// <param name="updateCallback">Tests for a list of files that are to be downloaded, return whether to update or not.</param>
        public static void SyncStart(SyncUpdateCallback updateCallback)
        {
            SyncStart(updateCallback, null);
        }

        /// <summary>
        /// Starts a sync.  This doesn't actually do any of the synchronization, it just sets up
        /// the Sync object.  That needs to be ticked using the SyncTick() method.
        /// </summary>
        /// <param name="updateCallback">Tests for a list of files that are to be downloaded, return whether to update or not.</param>
        /// <param name="downloadCallback">Special SyncUpdateCallback for Non-Data-File downloads</param>
        public static void SyncStart(SyncUpdateCallback updateCallback, SyncUpdateCallback downloadCallback)
        {
            // The old syncer's handlers are detached and its session ended before it is replaced.
            // Otherwise, events from both syncers would reach OnWhitelistUpdated and
            // OnFileDownloaded. Removal works with fresh delegate instances because delegates
            // compare equal by target and method.
            if (sync != null)
            {
                sync.RemoveWhitelistSynced(new WhitelistSyncer.WhitelistSyncHandler(_OnWhitelistUpdated));
                sync.RemoveWhitelistSynced(new WhitelistSyncer.FileDownloadHandler(_OnFileDownloaded));
                sync.EndSession();
            }
            
            sync = new WhitelistSyncer();

            sync.AddWhitelistSynced(new WhitelistSyncer.WhitelistSyncHandler(_OnWhitelistUpdated));
            sync.AddWhitelistSynced(new WhitelistSyncer.FileDownloadHandler(_OnFileDownloaded));
            sync.BeginSync(updateCallback,downloadCallback);
        }

        private static void _OnFileDownloaded(object sender, FileDownloadEventArg e)
        {
            if (OnFileDownloaded != null)
                OnFileDownloaded(sender, e);
        }

        private static void _OnWhitelistUpdated(object sender, WhitelistSyncArgs e)
        {
            if (OnWhitelistUpdated != null)
                OnWhitelistUpdated(sender, e);
        }
        /// <summary>
        /// This performs the Sync work.  Call SyncStart() to initiate it.
        /// </summary>
        /// <param name="progress">0 to 100, progress meter for the current synchronization.  This is per file, not overall.  Will be off if there are multiple files.</param>
        /// <param name="currentFile">The current scenario being acted on.  This controls the progress number.</param>
        /// <param name="failedScenarios">List of any courses that failed.  Only valid on return of Ok.</param>
        public static Result SyncTick(out int progress, out string currentFile, out List<String> failedScenarios)
        {
            // Without a prior SyncStart, or after SyncAbort, this returns Aborted, with the out
            // values set to 0, GetText4 and null.
            if (sync == null)
            {
                progress = 0;
                currentFile = StringTable.GetText4();
                failedScenarios = null;
                return Result.Aborted;
            }

            Result r = sync.PollSync(out progress, out currentFile, out failedScenarios);

            return r;
        }

        /// <summary>
        /// Aborts a sync that's in progress and releases the SimboxManager from the Sync() call.  It is not safe to call this from multiple
        /// threads at once.
        /// </summary>
        public static void SyncAbort()
        {
            if (sync != null)
            {
                // The session is ended before the field is cleared, so a later SyncTick reports
                // Aborted rather than polling a finished session.
                sync.EndSession();
                sync = null;
            }
        }
        /// <summary>
        /// Import a SimStore archive that only contains user data.  This will check against the current user.
        /// </summary>
        /// <param name="file">The full path to the archive.</param>
        /// <param name="folder">DEBUG tool, specifies the folder to unzip to.  Not recommended for external use.</param>
        public static Result ImportScenarios(string file, string folder = "")
        {
            bool needsSync = false;
            try
            {
                ZipHelper.ExtractArchive(file, ref folder);

                ManifestFile ss = new ManifestFile(null);
                ss.LoadFromFile(Path.Combine(folder, StringTable.GetText84()));

                ss.ValidateManifest();
                ss.SaveDefault();

                ss.SaveTimestamp();

                // Failures on individual entries are logged and skipped, so a partly copied import
                // can still return Ok or SyncRequired.
                _CopyScenarios(ss, folder);

                SimboxManager.RemoveScenario(folder);

                ss.ResolveEntries();
                ss.CheckEntries();
                needsSync = ss.HasPendingChanges();
            }
            catch (ManifestMissingException)
            {
                return Result.WhiteListNotFound;
            }
            catch (AccessDeniedException)
            {
                return Result.AccessDenied;
            }
            catch (CorruptedDataException)
            {
                return Result.CorruptedData;
            }
            catch (FileMissingException)
            {
                return Result.FileNotFound;
            }
            catch (SyncFailedException)
            {
                return Result.UnknownDevice;
            }
            catch (ValidationException)
            {
                return Result.ValidationError;
            }
            catch (DeviceIdException)
            {
                return Result.DeviceIDError;
            }
            catch (ExpiredException)
            {
                return Result.ExpiredError;
            }
            catch (LicenseInvalidException)
            {
                needsSync = true;
            }
            catch (ClockSkewException)
            {
                return Result.ClockError;
            }
            catch
            {
                return Result.Unknown;
            }
            if (needsSync)
            {
                return Result.SyncRequired;
            }
            return Result.Ok;
        }

        /// <summary>
        /// Get the last sync time known as a string.  If data is not currently synced, returns empty string.
        /// </summary>
        public static string GetLastSynced()
        {
            string lastSynced = StringTable.GetText4();
            try
            {
                ManifestFile ss = new ManifestFile(null);
                if (ss.ExistsOnDisk)
                {
                    ss.LoadDefault();
                    ss.VerifyIntegrity();
                    // The format depends on the user's culture, so the string is meant for
                    // display, not for parsing back.
                    lastSynced = ss.Timestamp.ToLocalTime().ToString(CultureInfo.CurrentCulture);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            return lastSynced;
        }

        /// <summary>
        /// Returns the URL to which you should send the user to register the client for the first time.
        /// </summary>
        public static string RegisterUrl => LicenseManager.ServerAddress();

        /// <summary>
        /// Returns the URL which you can send the user to on their browser to get a full online catalog listing (and download/purchase) what's
        /// available them.  RegisterUrl must have been called to setup the configuration for this server.
        /// </summary>
        public static string BrowseUrl => LicenseManager.LicenseFileName();

        public delegate void LogWriteCallback(string s);
        /// <summary>
        /// Register a callback for log writes.  This data could be uploaded by users or used for debugging, all logged information
        /// is sanitized (though paths contain the username, so consider that containing PI).
        /// </summary>
        public static void RegisterLogWriteCallback(LogWriteCallback callback)
        {
            Logger.Register(callback);
        }

        /// <summary>
        /// Uses the GetText176 name, the same entry whose presence ValidateZipFormat requires in an
        /// archive.
        /// </summary>
        public static Scenario.ScenarioHeader LoadHeader(string folder)
        {
            return LoadHeader(folder, StringTable.GetText176());
        }

        /// <summary>
        /// Reads and decrypts the header file in an unzipped scenario folder. The header is only
        /// accepted if the crypt stream finishes cleanly after the XML is parsed. Any other
        /// exception is logged with the path and replaced by CorruptedDataException, so callers
        /// need to handle just that one type.
        /// </summary>
        public static Scenario.ScenarioHeader LoadHeader(string folder, string simstoreFileName)
        {
            string fullpath = Path.Combine(folder, simstoreFileName);
            Scenario.ScenarioHeader head = new Scenario.ScenarioHeader();
            try
            {
                using (Stream file = File.OpenRead(fullpath))
                using (Crypt cr = new Crypt(file, Crypt.Direction.Decrypt))
                {
                    XmlTextReader xr = new XmlTextReader(cr);
                    // A null resolver stops the reader from fetching external DTDs or entities
                    // referenced by the header XML.
                    xr.XmlResolver = null;
                    head.fromXml(xr);
                    if (!cr.FlushFinal())
                    {
                        Logger.WriteLine(String.Format(StringTable.GetText200(), fullpath));
                        throw new CorruptedDataException();
                    }
                }
            }
            catch (CorruptedDataException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.LogExceptionWithContext(ex, String.Format(StringTable.GetText201(), fullpath));
                throw new CorruptedDataException();
            }
            return head;
        }

        /// <summary>
        /// True only when the file starts with the zip signature and the archive lists an entry
        /// with the GetText176 name. A plain zip without that entry, an unreadable file, or a wrong
        /// password all give false; errors are logged, not thrown.
        /// </summary>
        private static bool ValidateZipFormat(string scenarioFilename)
        {
            try
            {
                SetIntlStringProcessing();
                using (FileStream fs = File.OpenRead(scenarioFilename))
                {
                    if (ValidateZipFormat(fs))
                    {
                        using (ZipFile zf = new ZipFile(fs))
                        {
                            zf.Password = Util.GetZipPassword();
                            // The FileStream belongs to the enclosing using block, so disposing
                            // the ZipFile must not close it a second time.
                            zf.IsStreamOwner = false;
                            foreach (ZipEntry ze in zf)
                            {
                                if (ze.Name == StringTable.GetText176())
                                    return true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            return false;
        }

        /// <summary>
        /// Checks only the 4-byte local file header signature "PK\x03\x04" at the stream's current
        /// position. A file shorter than 4 bytes, or a read error, gives false. The read advances
        /// the stream position by up to 4 bytes.
        /// </summary>
        private static bool ValidateZipFormat(FileStream fs)
        {
            bool valid = false;
            try
            {
                byte[] head = new byte[4];
                if (fs.Read(head, 0, 4) == 4)
                {
                    // Validate current zip format (local file header magic)
                    valid = (head[0] == (byte)'P' && head[1] == (byte)'K' && head[2] == 3 && head[3] == 4);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            return valid;
        }

        /// <summary>
        /// Decrypts the file formed by appending the GetText206 suffix to filename, not filename
        /// itself. The layout is the same as the zipped script: a 16-byte GUID that must match the
        /// header, followed by the payload. The payload is read in 32 KB chunks and returned as raw
        /// bytes without any text decoding.
        /// </summary>
        private static byte[] _DecryptContents(string filename, Guid guidFromHeader)
        {
            byte[] script = null;

            string file = filename + StringTable.GetText206();

            try
            {
                using (Stream infile = File.OpenRead(file))
                using (Crypt cr = new Crypt(infile, Crypt.Direction.Decrypt))
                {
                    byte[] head = new byte[16];
                    int len = 0;
                    while (len < head.Length)
                    {
                        int n = cr.Read(head, len, head.Length - len);
                        if (n == 0)
                        {
                            Logger.WriteLine(String.Format(StringTable.GetText207(), file));
                            throw new CorruptedDataException();
                        }
                        len += n;
                    }
                    if (guidFromHeader != new Guid(head))
                    {
                        Logger.WriteLine(String.Format(StringTable.GetText208(), file));
                        throw new CorruptedDataException();
                    }
   
                    byte[] buf = new byte[32768];
                    using (MemoryStream ms = new MemoryStream())
                    {
                        for (; ; )
                        {
                            int n = cr.Read(buf, 0, buf.Length);
                            if (n <= 0) break;
                            ms.Write(buf, 0, n);
                        }
                        script = ms.ToArray();
                    }

                    if (!cr.FlushFinal())
                    {
                        Logger.WriteLine(String.Format(StringTable.GetText200(), file));
                        throw new CorruptedDataException();
                    }
                }
            }
            catch (CorruptedDataException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                throw new CorruptedDataException();
            }
            return script;
        }

        /// <summary>
        /// Decrypts the script entry of a scenario archive into a string. Files with the GetText183
        /// extension are read from the GetText179 entry as UTF-8; all others are read from the
        /// GetText209 entry as Windows-1252. The first 16 decrypted bytes must equal
        /// guidFromHeader, which binds the script to the header it was loaded with. Every failure
        /// surfaces as CorruptedDataException.
        /// </summary>
        public static string DecryptScenarioScriptDirect(string scenarioFilename, Guid guidFromHeader)
        {
            SetIntlStringProcessing();

            bool legacy = Path.GetExtension(scenarioFilename).ToLowerInvariant() == StringTable.GetText183();
            Encoding enc = legacy
                ? Encoding.UTF8
                : Encoding.GetEncoding(1252);

            StringBuilder script = new StringBuilder();
            try
            {
                using (ZipFile zf = new ZipFile(scenarioFilename, null))
                {
                    zf.Password = Util.GetZipPassword();
                    using (Stream ins = ZipHelper.OpenEntryStream(zf, legacy ? StringTable.GetText179() : StringTable.GetText209()))
                    using (Crypt cr = new Crypt(ins, Crypt.Direction.Decrypt))
                    {
                        byte[] head = new byte[16];
                        int len = 0;
                        // Read may return fewer bytes than requested, so the 16-byte GUID prefix
                        // is filled in a loop. A zero return means the stream ended early, and the
                        // data is treated as corrupt.
                        while (len < head.Length)
                        {
                            int n = cr.Read(head, len, head.Length - len);
                            if (n == 0) { throw new CorruptedDataException(); }
                            len += n;
                        }
                        if (guidFromHeader != new Guid(head))
                            throw new CorruptedDataException();

                        byte[] buf = new byte[256];
                        // One Decoder instance is reused across reads so that a multi-byte UTF-8
                        // sequence split across two 256-byte chunks is still decoded correctly.
                        // Calling Encoding.GetString per chunk would corrupt such characters.
                        Decoder decoder = enc.GetDecoder();
                        // Sized with GetMaxCharCount so that a full 256-byte chunk always fits,
                        // whichever encoding was chosen.
                        char[] chars = new char[enc.GetMaxCharCount(buf.Length)];
                        int n1;
                        do
                        {
                            n1 = cr.Read(buf, 0, 256);
                            if (n1 > 0)
                            {
                                int charCount = decoder.GetChars(buf, 0, n1, chars, 0);
                                script.Append(chars, 0, charCount);
                            }
                        } while (n1 > 0);

                        // FlushFinal returning false means the encrypted stream did not end
                        // cleanly. The script is rejected even though its text was already read.
                        if (!cr.FlushFinal())
                        {
                            Logger.WriteLine(String.Format(StringTable.GetText200(), scenarioFilename));
                            throw new CorruptedDataException();
                        }
                    }
                }
            }
            catch (CorruptedDataException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                throw new CorruptedDataException();
            }

            return script.ToString();
        }
        /// <summary>
        /// Iterate over the course from the manifest, copying the contents of the course to the
        /// user data directory (the folder).
        /// </summary>
        private static void _CopyScenarios(ManifestFile ss, string folder)
        {
            foreach (ScenarioRecord scenario in ss.Entries)
            {
                try
                {
                    // The empty text here is compared against GetText4, which is also the default
                    // value used for ids and scripts throughout this class.
                    if (scenario.ScenarioChecksum == StringTable.GetText4())
                    {
                        Logger.WriteLine(StringTable.GetText210());
                        throw new FileMissingException();
                    }

                    string from = _CombineWithin(folder, scenario.ScenarioChecksum);
                    string to = _CombineWithin(LicenseManager.GetInstance(null).GetDataDirectory(), LicenseManager.BuildFileName(scenario.ScenarioFileName, scenario.Guid));
                    File.Copy(from, to, true);

                    // if support material exists, copy that, too.
                    if (scenario.MaterialFileName != StringTable.GetText4())
                    {
                        if (scenario.MaterialChecksum == StringTable.GetText4())
                        {
                            Logger.WriteLine(StringTable.GetText211());
                            throw new FileMissingException();
                        }
                        string fileContent = _CombineWithin(folder, scenario.MaterialChecksum);
                        to = _CombineWithin(LicenseManager.GetInstance(null).GetLogDirectory(), LicenseManager.BuildFileName(scenario.MaterialFileName, scenario.Guid));
                        File.Copy(fileContent, to, true);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Resolves name against baseFolder and throws CorruptedDataException unless the result
        /// stays inside it. Entry names from an imported manifest therefore cannot use ".." or a
        /// rooted path to write or read outside the folder. For example, with base C:\tmp and name
        /// "..\x", the full path is C:\x, which fails the prefix C:\tmp\. The separator is appended
        /// to the prefix so that a sibling such as C:\tmpx is not accepted either. The comparison
        /// ignores case, and an empty or null base means the current directory.
        /// </summary>
        private static string _CombineWithin(string baseFolder, string name)
        {
            string root = Path.GetFullPath(String.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            string full = Path.GetFullPath(Path.Combine(root, name));
            // Without the trailing separator, "C:\tmp" would also prefix-match "C:\tmpx\file".
            string prefix = root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
            if (!full.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                throw new CorruptedDataException();
            return full;
        }

        private static void SetIntlStringProcessing()
        {
            // When the current culture reports OEM code page 1, SharpZipLib is pinned to code page
            // 437 for entry names. This is a process-wide static setting, so it affects every
            // ZipFile opened afterwards, not just this call. Every path here that opens an archive
            // calls this first.
            if (System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.OEMCodePage == 1)
            {
                ICSharpCode.SharpZipLib.Zip.ZipStrings.CodePage = 437;
            }
        }
    }
}
