/*
 * Finds, selects and runs updates for an installed product described by an
 * InstallationProductInfo. A constructor reads the update behaviour, a custom beta location and a
 * cache age from the product's registry key under LocalMachine, and OverrideSettings can replace
 * them afterwards. CheckForUpdates takes a named mutex for the product, builds one Updater per
 * enabled channel, asks each one to check, and returns the one offering the highest version,
 * preferring full versions. A per-version user choice is kept in a small temp file through
 * GetUpdateChoice and SetUpdateChoice. Launch and RunDownloadedFile start the product's executable
 * or a downloaded installer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using Telravio.Common.Abstractions;
using Telravio.Common.Logger;
using Microsoft.Win32;
using UnifiedTools;
using UnifiedTools_CS;

namespace UpdaterHelper {
    public class UpdaterManager {
        
        /// <summary>
        /// Shared by every instance in the process and keyed by mutex name, this records whether
        /// this process created the named mutex. A later CheckForUpdates for the same product
        /// reuses that result instead of opening the mutex again.
        /// </summary>
        private static Dictionary<string, bool> InstantiatedMutex = new Dictionary<string, bool>();
        protected System.Threading.Mutex UpdateMutex;
        protected BetaBehaviourEnum betaBehaviour;
        protected string customBetaLocation;
        /// <summary>
        /// Hours a cached update check may be reused. A negative value means checks run only when
        /// forced, and the constructors replace 0 with one week.
        /// </summary>
        protected int localCacheMaxAgeHours;
        protected const string betaBehavourNewRegistryValue = "AutoUpdateCode";
        protected const string betaCodeNewRegistryValue = "AutoUpdateBetaLocation";
        protected const string localCacheMaxAgeRegistryValue = "AutoUpdateCacheMaxAge";
        protected string devPassHash = "";
        protected const string versionUpdateChoiceFile = "AutoUpdateVersionChoice.txt";
        private InstallationProductInfo product;
        [DllImport("user32.dll")]
        public static extern bool GetMonitorInfo(HandleRef hmonitor, [In, Out] MONITORINFOEX monitorInfo);            

        /// <summary>
        /// Describes the product only through updaterPath; every other argument of the product info
        /// is null. If InitializeAutoUpdate returns false, no registry setting is read and the
        /// fields keep their defaults: Release behaviour, a null beta location and a cache age of
        /// 0.
        /// </summary>
        public UpdaterManager(string updaterPath, bool startInConfigure = false) {
            this.product = new UpdaterBasedInstallationProductInfo(null, null, null, 
                null, null, null, 
                null, updaterPath, null);
            if(this.product.InitializeAutoUpdate(startInConfigure)) {
                var registry = RegistryAccessor.LocalMachine.OpenSubKey(this.product.MainRegistryPath, RegistryKeyPermissionCheck.ReadSubTree);
                customBetaLocation = "";
                betaBehaviour = BetaBehaviourEnum.Release;    
                
                // Each registry value is read in its own try, so a bad value resets only that
                // setting. An unparsable behaviour falls back to Release, a failing location to
                // "", and a non-numeric cache age leaves 0, which becomes one week below.
                if(registry != null) {
                    try {
                        object key = registry.GetValue(UpdaterManager.betaBehavourNewRegistryValue, null);
                        if(key != null) {
                            String valor = key.ToString();
                            betaBehaviour = (BetaBehaviourEnum)Enum.Parse(typeof(BetaBehaviourEnum), valor);
                        }
                    }
                    catch { betaBehaviour = BetaBehaviourEnum.Release; }

                    try {
                        if(registry.GetValue(UpdaterManager.betaCodeNewRegistryValue, null) != null) {
                            customBetaLocation = registry.GetValue(UpdaterManager.betaCodeNewRegistryValue, null).ToString();
                        }
                    }
                    catch { customBetaLocation = ""; }
                    
                    try {
                        object key = registry.GetValue(UpdaterManager.localCacheMaxAgeRegistryValue, null);
                        if(key != null) localCacheMaxAgeHours = Int32.Parse(key.ToString());
                    }
                    catch {}
                }  
                // 0 covers both a missing value and a stored 0, so a cache age of 0 hours cannot
                // come from the registry; 24*7 gives 168 hours. Negative values pass through
                // unchanged.
                if(localCacheMaxAgeHours == 0) localCacheMaxAgeHours = 24*7;
            }
        }
        
        /// <summary>
        /// Reads the registry the same way as the path-based constructor, but for a product info
        /// supplied by the caller, and never starts in configure mode.
        /// </summary>
        public UpdaterManager(InstallationProductInfo aProduct) {
            this.product = aProduct;
            if(this.product.InitializeAutoUpdate(false)) {
                var registry = RegistryAccessor.LocalMachine.OpenSubKey(this.product.MainRegistryPath, RegistryKeyPermissionCheck.ReadSubTree);
                customBetaLocation = "";
                betaBehaviour = BetaBehaviourEnum.Release;    
                
                if(registry != null) {
                    try {
                        object key = registry.GetValue(UpdaterManager.betaBehavourNewRegistryValue, null);
                        if(key != null) {
                            String valor = key.ToString();
                            betaBehaviour = (BetaBehaviourEnum)Enum.Parse(typeof(BetaBehaviourEnum), valor);
                        }
                    }
                    catch { betaBehaviour = BetaBehaviourEnum.Release; }

                    try {
                        if(registry.GetValue(UpdaterManager.betaCodeNewRegistryValue, null) != null) {
                            customBetaLocation = registry.GetValue(UpdaterManager.betaCodeNewRegistryValue, null).ToString();
                        }
                    }
                    catch { customBetaLocation = ""; }
                    
                    try {
                        object key = registry.GetValue(UpdaterManager.localCacheMaxAgeRegistryValue, null);
                        if(key != null) localCacheMaxAgeHours = Int32.Parse(key.ToString());
                    }
                    catch {}
                }  
                if(localCacheMaxAgeHours == 0) localCacheMaxAgeHours = 24*7;
            }
        }

        /// <summary>
        /// Replaces every setting read from the registry and is the only shown way to set the dev
        /// hash used by the Dev channel. Unlike the constructors, it keeps a cache age of 0, so
        /// checks then get a zero TimeSpan.
        /// </summary>
        public void OverrideSettings(BetaBehaviourEnum aBetaBehaviour, string aBetaLocation, int aLocalCacheMaxAge, string aDevPassHash) {
            this.devPassHash = aDevPassHash;
            this.betaBehaviour = aBetaBehaviour;
            this.customBetaLocation = aBetaLocation;
            this.localCacheMaxAgeHours = aLocalCacheMaxAge;
        }

        /// <summary>
        /// The file sits in a fixed vendor and Updater subfolder of the temp directory, which is
        /// created if absent. Its name is the product name followed by the fixed suffix, so each
        /// product keeps a single choice.
        /// </summary>
        private string GetUpdateChoiceStorageFile() {
            String path = Path.Combine(Path.Combine(Path.GetTempPath(), "Zalrevel Medical", "Updater"));
            Directory.CreateDirectory(path);
            return Path.Combine(path, this.product.ProductName+UpdaterManager.versionUpdateChoiceFile);
        }
        public UpdateChoiceEnum GetUpdateChoice(String version) {
            UpdateChoiceEnum updateChoice = UpdateChoiceEnum.NotSet;
            try {
                TextReader reader = File.OpenText(GetUpdateChoiceStorageFile());
                if (reader != null) {
                    String fileContent = reader.ReadToEnd();
                    reader.Close();
                    // The file holds "version:Choice", and skipping one character past the version
                    // drops the colon. For "2.1.0:Download" and version "2.1.0" the parse sees
                    // "Download". Version "2.1" also passes the prefix test but leaves
                    // "0:Download", which Enum.Parse rejects, so the result is NotSet, as it is
                    // for a missing file.
                    if(fileContent.StartsWith(version)) {
                        updateChoice = (UpdateChoiceEnum)Enum.Parse(typeof(UpdateChoiceEnum), fileContent.Substring(version.Length+1));
                    }
                }
            }
            catch {
                updateChoice = UpdateChoiceEnum.NotSet;
            }
            return updateChoice;
        }
        /// <summary>
        /// Overwrites the file, so only the choice for the last version written is remembered.
        /// Write failures are ignored.
        /// </summary>
        public void SetUpdateChoice(UpdateChoiceEnum choice, String version) {
            try {
                StreamWriter writer = File.CreateText(GetUpdateChoiceStorageFile());
                writer.Write(version + ":" + choice.ToString());
                writer.Close();
            }
            catch {                
            }

        }

        public Updater CheckForUpdates(Boolean force = false) {
            
            // A Dev setting is kept only when the decrypted dev hash starts with a fixed prefix,
            // checked in pieces, and contains a colon. Otherwise this instance falls back to
            // Release for this call and every later one.
            if(betaBehaviour == BetaBehaviourEnum.Dev) {
                string devCode = AutoUpdateURLHelper.Decrypt(devPassHash);
                if (!devCode.StartsWith("Up") || 
                    !devCode.Substring(2).StartsWith("da") || 
                    !devCode.Substring(4).StartsWith("te") || 
                    !devCode.Substring(6).StartsWith("s") ||
                    devCode.IndexOf(":") < 0)
                    this.betaBehaviour = BetaBehaviourEnum.Release;
            }
            
            string mutexName = "AutoUpdate_" + product.ProductName + "_Mutex";
            bool createdNew = false;

            // The mutex is created already owned, so a second process asking for the same name
            // gets createdNew false and stops. Within one process the stored dictionary result is
            // reused, so repeated calls for the same product go on.
            if(InstantiatedMutex.ContainsKey(mutexName))
                createdNew = InstantiatedMutex[mutexName];
            else if(this.UpdateMutex == null) {
                this.UpdateMutex = new System.Threading.Mutex(true, mutexName, out createdNew);
                InstantiatedMutex[mutexName] = createdNew;
            }
            
            // This test comes before the Disable check, so even a disabled instance takes the
            // mutex.
            if(!createdNew) { 
                Log.Info("Mutex "+mutexName+" already in use");
                return null; // Already updating
            }

            List<Updater> updaters = new List<Updater>();

            if(betaBehaviour == BetaBehaviourEnum.Disable)
                return null;
            
            // Forcing a check while the cache age is negative sets it to 0, so this check and
            // every later one on this instance pass a zero cache age.
            if(localCacheMaxAgeHours < 0) {
                if(!force)
                    return null;
                localCacheMaxAgeHours = 0;
            }

            string currentVersionSTR = product.Version;
            Version currentVersion = new Version();
            Version.TryParse(currentVersionSTR, out currentVersion);
            // Channels are added in a fixed order. Release comes first unless the behaviour is
            // BetaForced. Any non-Release behaviour then adds either the default beta location or
            // the custom one, and Dev also adds the dev location keyed by the dev hash. Each
            // Updater gets download and version URLs for both the false and the true variant, an
            // information URL, and a label.
            if(betaBehaviour != BetaBehaviourEnum.BetaForced)
                updaters.Add(new Updater("", currentVersion,
                    product.GetUpdateDownloadURL(false, AutoUpdateURLHelper.AutoUpdateLocationEnum.ReleaseOnline, null), 
                    product.GetUpdateVersionURL(false, AutoUpdateURLHelper.AutoUpdateLocationEnum.ReleaseOnline, null),
                    product.GetUpdateDownloadURL(true, AutoUpdateURLHelper.AutoUpdateLocationEnum.ReleaseOnline, null),
                    product.GetUpdateVersionURL(true, AutoUpdateURLHelper.AutoUpdateLocationEnum.ReleaseOnline, null),
                    product.GetUpdateInformationURL(AutoUpdateURLHelper.AutoUpdateLocationEnum.ReleaseOnline, null)));
            
            if(betaBehaviour != BetaBehaviourEnum.Release) {
                if(String.IsNullOrEmpty(customBetaLocation))
                    updaters.Add(new Updater("(BETA)", currentVersion,
                        product.GetUpdateDownloadURL(false, AutoUpdateURLHelper.AutoUpdateLocationEnum.BetaOnline, null), 
                        product.GetUpdateVersionURL(false, AutoUpdateURLHelper.AutoUpdateLocationEnum.BetaOnline, null),
                        product.GetUpdateDownloadURL(true, AutoUpdateURLHelper.AutoUpdateLocationEnum.BetaOnline, null),
                        product.GetUpdateVersionURL(true, AutoUpdateURLHelper.AutoUpdateLocationEnum.BetaOnline, null), 
                        product.GetUpdateInformationURL(AutoUpdateURLHelper.AutoUpdateLocationEnum.BetaOnline, null)));
                if(!String.IsNullOrEmpty(customBetaLocation))
                    updaters.Add(new Updater("("+customBetaLocation+")", currentVersion,
                        product.GetUpdateDownloadURL(false, AutoUpdateURLHelper.AutoUpdateLocationEnum.BetaOnline, customBetaLocation), 
                        product.GetUpdateVersionURL(false, AutoUpdateURLHelper.AutoUpdateLocationEnum.BetaOnline, customBetaLocation),
                        product.GetUpdateDownloadURL(true, AutoUpdateURLHelper.AutoUpdateLocationEnum.BetaOnline, customBetaLocation),
                        product.GetUpdateVersionURL(true, AutoUpdateURLHelper.AutoUpdateLocationEnum.BetaOnline, customBetaLocation), 
                        product.GetUpdateInformationURL(AutoUpdateURLHelper.AutoUpdateLocationEnum.BetaOnline, customBetaLocation)));
                if(betaBehaviour == BetaBehaviourEnum.Dev)
                    updaters.Add(new Updater("(DEV)", currentVersion,
                        product.GetUpdateDownloadURL(false, AutoUpdateURLHelper.AutoUpdateLocationEnum.Dev, devPassHash), 
                        product.GetUpdateVersionURL(false, AutoUpdateURLHelper.AutoUpdateLocationEnum.Dev, devPassHash),
                        product.GetUpdateDownloadURL(true, AutoUpdateURLHelper.AutoUpdateLocationEnum.Dev, devPassHash), 
                        product.GetUpdateVersionURL(true, AutoUpdateURLHelper.AutoUpdateLocationEnum.Dev, devPassHash), 
                        product.GetUpdateInformationURL(AutoUpdateURLHelper.AutoUpdateLocationEnum.Dev, devPassHash)));
            }

            Updater availableUpdater = null;

            Version availableVersion = currentVersion;
            bool fullVersion = false;
            // A full version beats any partial one: once a full version is chosen, partial
            // versions are ignored, and a later full version must still exceed it. With current
            // 1.0, a release partial 1.1 and then a beta full 1.0.5, release wins because 1.0.5 is
            // not above 1.1. With a release full 1.2 and a beta offering only partial 1.3, release
            // still wins. An updater that throws is written to the console and skipped, and null
            // means nothing newer than the current version.
            foreach (Updater updater in updaters) {
                try {
                    updater.CheckForUpdate(new TimeSpan(this.localCacheMaxAgeHours, 0, 0), force);
                    if (updater.AvailableFullVersion > availableVersion) {
                        availableVersion = updater.AvailableFullVersion;
                        availableUpdater = updater;
                        fullVersion = true;
                    } else if(!fullVersion && updater.AvailableVersion > availableVersion) {
                        availableVersion = updater.AvailableVersion;
                        availableUpdater = updater;
                        fullVersion = false;
                    }
                }
                catch (Exception ex) {
                    Console.WriteLine(ex);
                }
            }
            return availableUpdater;
        }


        /// <summary>
        /// After a BetaOnce run this stores Release in the registry, so the next manager
        /// constructed checks only the release channel. The in-memory behaviour of this instance
        /// does not change.
        /// </summary>
        public void ResetAutoUpdateLocation() {
            if(this.betaBehaviour == BetaBehaviourEnum.BetaOnce) {
                var registry = RegistryAccessor.LocalMachine.CreateSubKey(this.product.MainRegistryPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
                if(registry != null) {
                    registry.SetValue(betaBehavourNewRegistryValue, BetaBehaviourEnum.Release.ToString());
                }
            }
        }
                
        /// <summary>
        /// path is the base directory for relative executable names. A null MainExecutable falls
        /// back to Launch.txt, and an empty one disables launching.
        /// </summary>
        public void Launch(String path) {
            String exeName = this.product.MainExecutable;
            if (exeName == null) exeName = "Launch.txt";

            if (exeName != "") {
                // An existing .txt name is followed one step: its whole content becomes the
                // command line, which may quote the executable and carry its own arguments.
                if (File.Exists(exeName) && exeName.ToLower().EndsWith(".txt"))
                    exeName = File.ReadAllText(exeName);
                try {
                    String arguments = "";
                    bool first = true;
                    // Forwards this process's arguments, skipping the first, which names the
                    // running program. Arguments containing spaces that are not already quoted get
                    // wrapped in quotes.
                    foreach (String argument in Environment.GetCommandLineArgs()) {
                        if (first) {
                            first = false;
                            continue;
                        } else if (argument.Contains(' ') && !argument.StartsWith("\""))
                            arguments = arguments + " \"" + argument + "\"";
                        else
                            arguments = arguments + " " + argument + " ";
                    }
                    // A quoted executable is split at the closing quote, and whatever follows
                    // replaces the forwarded arguments. For "C:\App\a.exe" -x the closing quote is
                    // at 13 and trozo is 14, so arguments become " -x" and exeName becomes
                    // C:\App\a.exe.
                    if (exeName.StartsWith("\"")) {
                        int trozo = exeName.Substring(1).IndexOf("\"")+2;
                        arguments = exeName.Substring(trozo);
                        exeName = exeName.Substring(1, trozo-2);
                    }
                    // A name containing a colon is taken as an absolute path and normalized; any
                    // other name is resolved against path. The working directory becomes the
                    // executable's folder, and launch failures are only logged.
                    if (exeName.Contains(":"))
                        exeName = System.IO.Path.GetFullPath(exeName);
                    else exeName = System.IO.Path.Combine(path, exeName);
                    String workingPath = System.IO.Path.GetDirectoryName(exeName);
                    ProcessStartInfo processInfo = new ProcessStartInfo(exeName, arguments);
                    processInfo.WorkingDirectory = workingPath;
                    try {
                        Process process = Process.Start(processInfo);
                        process.WaitForInputIdle();
                        WindowHelper.ForceAppForeground(process);
                    }
                    catch (Exception ex) {
                        Log.Error(ex.ToString());
                    }
                }
                catch (Exception ex) {
                    Console.WriteLine(ex);
                }
            }
        }
        
        public int RunDownloadedFile(String file) {
            string exeFile = file;
            // Splits a command line into an executable and its arguments. A quoted start takes the
            // text up to the closing quote. For "C:\d\setup.exe" /S, trozo is 15, the executable
            // is C:\d\setup.exe and the arguments are "/S". The same index is computed again below
            // for Arguments.
            if(file.StartsWith("\"")) {
                int trozo = file.Substring(1).IndexOf("\"") + 1;
                exeFile = file.Substring(1, trozo-1);
            } else if(!File.Exists(file) && file.Contains(" ")) {
                int trozo = file.Substring(1).IndexOf(" ") + 1;
                exeFile = file.Substring(0, trozo);
            }
            // Only the file name is passed here; its folder goes into WorkingDirectory.
            ProcessStartInfo processInfo = new ProcessStartInfo(Path.GetFileName(exeFile));
            processInfo.WorkingDirectory = Path.GetDirectoryName(exeFile);
            if(file.StartsWith("\"")) {
                int trozo = file.Substring(1).IndexOf("\"") + 1;
                processInfo.Arguments = file.Substring(trozo + 1);
            } else if(!File.Exists(file) && file.Contains(" ")) {
                int trozo = file.Substring(1).IndexOf(" ") + 1;
                processInfo.Arguments = file.Substring(trozo + 1);
            }

            
            // When the current user is not in the Administrators role, the start uses the runas
            // verb, which asks Windows for elevation. An administrator starts the file directly.
            bool runAsAdmin = !new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            if(runAsAdmin) {
                try {
                    processInfo.Verb = "runas";
                }
                catch (Exception ex) {
                    Log.Error(ex.ToString());
                }
            }
            var process = Process.Start(processInfo);
            try {
                if(!process.HasExited) {
                    WindowHelper.ForceAppForeground(process);
                }
            }
            catch (Exception ex) {
                Log.Error(ex.ToString());
            }
            
            // Blocks until the started program exits and returns its exit code. Bringing it to the
            // foreground is tried only while it is still running, and a failure there is only
            // logged.
            process.WaitForExit();
            return process.ExitCode;
        }

        public string GetIcon() {
            return this.product.Icon;
        }        
        public string GetTitle() {
            return this.product.ProductName;
        }
        public void SetTitle(string title) {
            this.product.ProductName = title;
        }
        public String GetVersionString() {
            return this.product.Version;
        }
        /// <summary>
        /// Managed layout of the Win32 MONITORINFOEX passed to GetMonitorInfo. The fields must stay
        /// in this order, and szDevice is marshalled as a fixed 32-character array. Win32 expects
        /// cbSize to hold the structure's size before the call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MONITORINFOEX
        {
            public int cbSize;
            public RECT rcMonitor;
            public RECT rcWork;
            public int dwFlags;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public char[] szDevice;
        }        
        /// <summary>
        /// Parsed by name from the registry value, so renaming a member breaks stored settings. In
        /// CheckForUpdates, Release uses only the release channel, Beta and BetaOnce add a beta
        /// channel, BetaForced uses beta alone, Disable returns null, and Dev also adds the dev
        /// channel when its code passes the check.
        /// </summary>
        public enum BetaBehaviourEnum {
            Release, 
            Beta,
            BetaOnce,
            BetaForced,
            Disable,
            Dev
        }
        /// <summary>
        /// Stored by name after the version in the choice file, so the names must stay stable for
        /// GetUpdateChoice to parse them back.
        /// </summary>
        public enum UpdateChoiceEnum {
            NotSet,
            Download,
            RunCurrentVersion
        }
        public struct RECT {
            public int Left, Top, Right, Bottom;
        }
    
    }
}
