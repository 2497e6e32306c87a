/*
 * Keeps the files of a SimDesigner session in one folder per asset kind under a session directory
 * in the machine-wide application data folder, and moves files in and out of those folders. Read
 * paths copy a file into a stream and turn it into a string, decrypting ".cy8" content through
 * Simbox.Crypt; write paths copy a stream into a file, creating its folder on demand and turning
 * exceptions into a Result code. Scenarios are imported by unzipping an archive entry by entry
 * into a root folder, and exported by zipping every file below a root folder, with a zip password
 * for Simstore archives. Most operations resolve their folder through GetFolderPath, so the
 * session-scoped roots depend on Globals.SimDesignerSessionID being set before use. Cleanup
 * methods delete root folders and recreate some of them empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Win32;

using StreamReader = System.IO.StreamReader;
using StreamWriter = System.IO.StreamWriter;
using UnifiedTools;
using System.Text;
using LiquidTechnologies.Runtime;
using System.Resources;
using Telravio.Common.Logger;
using ICSharpCode.SharpZipLib.Zip;
using System.Drawing;
using Zalrevel.ScenarioFileLib;

namespace SimDesigner
{
    /// <summary>
    /// Static class to be used when accessing the IsolatedStorage and for export/import of scenarios and events
    /// </summary>
    public static class Storage
    {


        #region IsolatedStorage files

        /// <summary>
        /// Gets the random session id (deterministic based on the system clock)
        /// </summary>
        /// <returns></returns>
        internal static string GetSessionID()
        {
            // Starts empty and is overwritten on every pass of the loop, so the returned value is
            // always the one from the last pass.
            string sessionID = "";

            do
            {
                // Holds the parsed session value; when Params.TempSessionID is not a valid long,
                // TryParse leaves it at 0.
                long ticksShort;

                // The loop re-reads Params.TempSessionID on each pass and stops at the first id
                // whose folder does not yet exist under LocalAppData.
                long.TryParse(Params.TempSessionID, out ticksShort);

                // Takes five hex digits ending one before the last digit, so the hex form must
                // have at least six digits for Substring to succeed. Example: 0x8D9F1A2B3C4
                // formats as "8D9F1A2B3C4" (length 11), and Substring(5, 5) gives "A2B3C".
                sessionID = ticksShort.ToString("X").Substring(ticksShort.ToString("X").Length - 6, 5);
            } while (FolderExist(sessionID));

            // The id becomes a folder name directly under LocalAppData, and every session-scoped
            // root property is built beneath it.
            return sessionID;
        }

        /// <summary>
        /// Removes the whole session directory in one go, which also removes every session-scoped
        /// root folder beneath it.
        /// </summary>
        internal static void RemoveSessionFolder(string simDesignerSessionID)
        {
            // Nothing is done when the session folder was never created, so calling this twice is
            // harmless.
            if(Directory.Exists(LocalAppData + simDesignerSessionID))
            {
                // Any failure of the recursive delete, such as a file still open elsewhere, is
                // swallowed; whatever could not be deleted stays on disk.
                try
                {
                    Directory.Delete(LocalAppData + simDesignerSessionID, true);
                }
                catch
                {
                } 
            }
        }

        /// <summary>
        /// Recursively removes the directory and files within the given isolated storage 
        /// </summary>
        /// <remarks>
        /// The IsolatedStorageFile.DeleteDirectory method will only remove an empty directory
        /// </remarks>
        /// <param name="fs">Isolated storage file</param>
        /// <param name="dirName">Name of directory to remove</param>
        private static void RemoveIsolatedStorageDirectory(IsolatedStorageFile fs, string dirName)
        {
            //Remove the files
            string searchPattern = dirName + "\\*";

            // GetFileNames returns bare names without the folder, so each name is joined with
            // dirName again before it is deleted.
            foreach (string fName in fs.GetFileNames(searchPattern))
            {
                // Files go first because DeleteDirectory only accepts an empty directory.
                fs.DeleteFile(System.IO.Path.Combine(dirName, fName));
            }

            //Remove the subdirectories (by recursive call)
            foreach (string subDirName in fs.GetDirectoryNames(searchPattern))
            {
                // Each subdirectory is emptied by the same method before its own DeleteDirectory
                // call, so directories are removed bottom-up.
                RemoveIsolatedStorageDirectory(fs, System.IO.Path.Combine(dirName, subDirName));
            }

            //All directories are now empty, hence delete
            fs.DeleteDirectory(dirName);
        }

        #endregion

        #region Private file locations

        /// <summary>
        /// Evaluated once when the type is first used; only RootFolder.Temp in GetFolderPath reads
        /// it, and since no separator is appended, the path handed to GetFolderPath is joined to it
        /// without one.
        /// </summary>
        private static string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        /// <summary>
        /// Each root property is recomputed on every access from LocalAppData, the current
        /// Globals.SimDesignerSessionID and a short subfolder name, and ends with a backslash so
        /// GetFolderPath can append a relative path directly. Example: session "A2B3C" gives
        /// LocalAppData + "A2B3C\oth\".
        /// </summary>
        public static string OtherRoot { get { return LocalAppData + Globals.SimDesignerSessionID + "\\" + otherFolder + "\\"; } }
        /// <summary>
        /// Changing Globals.SimDesignerSessionID immediately moves all of these roots to the new
        /// session folder.
        /// </summary>
        public static string RadiologyRoot { get { return LocalAppData + Globals.SimDesignerSessionID + "\\" + radiologyFolder + "\\"; } }
        public static string LabRoot { get { return LocalAppData + Globals.SimDesignerSessionID + "\\" + labFolder + "\\"; } }
        public static string SoundRoot { get { return LocalAppData + Globals.SimDesignerSessionID + "\\" + soundFolder + "\\"; } }
        public static string MediaRoot { get { return LocalAppData + Globals.SimDesignerSessionID + "\\" + mediaFolder + "\\"; } }
        public static string HandlerRoot { get { return LocalAppData + Globals.SimDesignerSessionID + "\\" + handlerFolder + "\\"; } }
        public static string CtgRoot { get { return LocalAppData + Globals.SimDesignerSessionID + "\\" + ctgFolder + "\\"; } }
        public static string TrendRoot { get { return LocalAppData + Globals.SimDesignerSessionID + "\\" + trendFolder + "\\"; } }
        public static string ResourceRoot { get { return LocalAppData + Globals.SimDesignerSessionID + "\\" + resourceFolder + "\\"; } }
        /// <summary>
        /// Built from the field named handlerEditorRoot, which holds the subfolder name "hed".
        /// </summary>
        public static string HandlerEditorRoot { get { return LocalAppData + Globals.SimDesignerSessionID + "\\" + handlerEditorRoot + "\\"; } }
        /// <summary>
        /// ScenarioRoot is the default root for most read, write and delete overloads below.
        /// </summary>
        public static string ScenarioRoot { get { return LocalAppData + Globals.SimDesignerSessionID + "\\" + scenarioFolder + "\\"; } }
        /// <summary>
        /// Not scoped to the session id, so its content is shared by all sessions on the machine.
        /// </summary>
        public static string SystemRoot { get { return LocalAppData + systemFolder + "\\"; } }
        /// <summary>
        /// Comes from the settings' custom file location instead of LocalAppData, so custom events
        /// survive session cleanup; GetFolderPath appends a path to it directly.
        /// </summary>
        public static string CustomEventsRoot { get { return Globals.SettingsManager.Settings.FileLocations.GetPath(UnifiedTools.FileLocationEnum.CUSTOM, true); } }
        public static string MonitorLayoutRoot { get { return LocalAppData + Globals.SimDesignerSessionID + "\\" + monitorLayoutFolder + "\\"; } }
        public static string GUILayoutsRoot { get { return LocalAppData + Globals.SimDesignerSessionID + "\\" + guiLayoutFolder + "\\"; } }
        public static string CustomResourcesRoot { get { return LocalAppData + Globals.SimDesignerSessionID + "\\" + customResourcesFolder + "\\"; } }
        public static string SupportMaterialRoot { get { return LocalAppData + Globals.SimDesignerSessionID + "\\" + supportMaterialFolder + "\\"; } }
        public static string AssessmentTemplateRoot { get { return LocalAppData + Globals.SimDesignerSessionID + "\\" + assessmentTemplateFolder + "\\"; } }
        public static string EventStandardRoot { get { return LocalAppData + Globals.SimDesignerSessionID + "\\" + eventStandardFolder + "\\"; } }
        public static string IconsRoot
        {
            get
            {
                // Uses the platform separator instead of a literal backslash; on Windows both
                // produce the same string.
                string separator = System.IO.Path.DirectorySeparatorChar.ToString();
                // Example: session "A2B3C" gives LocalAppData + "A2B3C\ico\".
                return LocalAppData + Globals.SimDesignerSessionID + separator + iconsFolder + separator;
            }
        }
        /// <summary>
        /// Patient and translation roots map to an empty name in GetRelativePath, so their files
        /// sit directly in these folders.
        /// </summary>
        public static string PatientRoot { get { return LocalAppData + Globals.SimDesignerSessionID + "\\" + patientFolder +"\\"; } }
        public static string ScenarioTranslationsRoot { get { return LocalAppData + Globals.SimDesignerSessionID + "\\" + scenarioTranslationsFolder + "\\"; } }
        public static string PhaseRoot { get { return LocalAppData + Globals.SimDesignerSessionID + "\\" + phaseFolder + "\\"; } }
        /// <summary>
        /// Uses the common (machine-wide) application data folder, not the per-user one, and ends
        /// with a backslash so a session id or folder name can be appended directly.
        /// </summary>
        internal static string LocalAppData { get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Zalrevel Medical\\SimDesigner\\"; } }


        // SubFolder
        private static string otherFolder = "oth";
        /// <summary>
        /// These short names are the on-disk folder names directly below the session folder;
        /// GetRelativePath supplies separate names for subfolders inside these roots.
        /// </summary>
        private static string radiologyFolder = "rad";
        private static string labFolder = "lab";
        private static string soundFolder = "snd";
        private static string mediaFolder = "med";
        private static string handlerFolder = "hnx";
        private static string ctgFolder = "ctg";
        private static string trendFolder = "tnx";
        private static string resourceFolder = "res";
        private static string handlerEditorRoot = "hed";
        private static string scenarioFolder = "sce";
        /// <summary>
        /// Used only by SystemRoot, which sits beside the session folders instead of inside one.
        /// </summary>
        private static string systemFolder = "sys";
        private static string monitorLayoutFolder = "mon";
        private static string guiLayoutFolder = "gui";
        private static string customResourcesFolder = "cr";
        private static string supportMaterialFolder = "sup";
        private static string assessmentTemplateFolder = "ast";
        private static string eventStandardFolder = "es";
        // element images are placed in this subfolders subfolder
        private static string iconsFolder = "ico";
        private static string patientFolder = "pat";
        private static string scenarioTranslationsFolder = "stf";
        /// <summary>
        /// Phase assets are kept in their own root so CleanupPhaseFiles and CleanupZipFolder can
        /// reset them alone.
        /// </summary>
        private static string phaseFolder = "ped";

        /// <summary>
        /// File name of the custom event library inside CustomEventsRoot, shared by
        /// BackupCustomEvents and SaveCustomEvents.
        /// </summary>
        private const string fileEvents = "CustomEvents.xml";

#endregion

        #region IsolatedStorage r/w methods

        #region Read

        /// <summary>
        /// Reads the file.
        /// </summary>
        /// <param name="fileName">Name of file</param>
        /// <param name="fileStream">Stream to read into</param>
        /// <param name="sourceFolder">Root folder to read from</param>
        /// <returns>The read result</returns>
        internal static Result ReadFile(string fileName, ref System.IO.Stream fileStream, RootFolder sourceFolder = RootFolder.Scenario)
        {
            // An empty path makes the lookup happen directly in the root folder's own directory.
            return ReadFile(fileName, ref fileStream, sourceFolder, "");
        }

        /// <summary>
        /// Reads the file.
        /// </summary>
        /// <param name="fileName">Name of file</param>
        /// <param name="fileStream">Stream to read into</param>
        /// <param name="sourceFolder">Root folder to read from</param>
        /// <param name="path">The path to read from</param>
        /// <returns>
        /// The read result
        /// </returns>
        internal static Result ReadFile(string fileName, ref System.IO.Stream fileStream, RootFolder sourceFolder, string path)
        {
			FileInfo fileInfo;
			
			// For a RootFolder value GetFolderPath does not handle it returns an empty string, so
			// the file name is then resolved relative to the current working directory.
			string folderPath = GetFolderPath(path, sourceFolder);
			
			fileInfo = new FileInfo(System.IO.Path.Combine(folderPath, fileName));
            // A missing file returns FileNotFound without touching fileStream, so a caller that
            // passed null still holds null afterwards; the string readers rely on that.
            if (fileInfo.Exists)
            {
                // A caller may pass its own stream; the file content is then written at that
                // stream's current position.
                if (fileStream == null)
                {
                    fileStream = new MemoryStream();
                }

                // The file is opened read-only and closed right after the copy, so it is not
                // locked once this method returns.
                FileStream fileNameStream = File.OpenRead(fileInfo.FullName);
                fileNameStream.CopyTo(fileStream);
                fileNameStream.Close();

                if (fileStream.CanSeek)
                {
                    // Math.Min(Position, 0) is 0 for any non-negative position, so this rewinds to
                    // the start. Example: after copying a 500-byte file Position is 500, and it
                    // becomes 0 so the caller can read immediately.
                    fileStream.Position = Math.Min(fileStream.Position, 0);
                }
            }
            else
            {
                return Result.FileNotFound;
            }

            return Result.Ok;
        }

		/// <summary>
		/// Reads one entry of a password-protected scenario archive straight into a string without
		/// extracting anything to disk; the first entry whose name part matches fName wins.
		/// </summary>
		internal static string ReadFileAsXMLStringDirectFromZipFile(string fName, Stream fileStream)
		{

			string fileStr = "";
			// Rewinds the caller's stream so ZipFile can locate the archive structure from the
			// start.
			if (fileStream.CanSeek)
			{
				fileStream.Position = Math.Min(fileStream.Position, 0);
			}
			using (ZipFile zf = new ZipFile(fileStream))
			{
				// The password is always set here, while UnzipScenario sets it only for Simstore
				// archives.
				zf.Password = Simbox.Util.GetZipPassword();
				// With IsStreamOwner false, disposing the ZipFile leaves the caller's stream open.
				zf.IsStreamOwner = false;

				foreach (ZipEntry zipEntry in zf)
				{
					// Null and directory entries carry no content to return.
					if (zipEntry == null || zipEntry.IsDirectory)
						continue;				
					string nameExtracted = extractFilename(zipEntry.Name);
					var ext = nameExtracted.IndexOf('.') < 0 ? string.Empty : nameExtracted.Substring(nameExtracted.IndexOf('.'));
					string folderName = extractFoldername(zipEntry.Name);
					// Only the file name part is compared and case is ignored, so
					// "Sub/Scenario.xml.cy8" matches "scenario.xml.cy8".
					if (nameExtracted.ToLowerInvariant() == fName.ToLowerInvariant())
					{
						using (Stream inputStream = zf.GetInputStream(zipEntry))
						{
							// This extension test is case-sensitive, unlike the name comparison
							// above.
							if (nameExtracted.EndsWith(".cy8"))
							{
								// The extracted entry name is passed on so the 16-byte header skip
								// for names starting with "scenario.xml" applies.
								return Storage.ReadEncryptedFileStreamAsXMLString(nameExtracted, inputStream);
							}
							else
							{
								// Plain entries are read as text with no decryption.
								return Storage.ReadFileStreamAsXMLString(inputStream);
							}
						}
					}

				}
			}
			// Reached only when no entry matched, so callers get an empty string for a missing
			// entry.
			return fileStr;
		}

        /// <summary>
        /// Reads the file
        /// </summary>
        /// <param name="fileName">The name of the file</param>
        /// <param name="sourceFolder">The destinationfolder</param>
        /// <returns>the files content as XML encoded string</returns>
        internal static string ReadFileAsXMLString(string fileName, RootFolder sourceFolder = RootFolder.Scenario)
        {
            // Empty extension and path select the plain lookup in the root folder.
            return ReadFileAsXMLString(fileName, "", "", sourceFolder);
        }

        /// <summary>
        /// Reads the file
        /// </summary>
        /// <param name="fileName">The name of the file</param>
        /// <param name="extension">If the extension is known from sourceFolder you may leave empty</param>
        /// <param name="sourceFolder">The destinationfolder</param>
        /// <returns>the files content as XML encoded string</returns>
        internal static string ReadFileAsXMLString(string fileName, string extension, string path, RootFolder sourceFolder = RootFolder.Scenario)
        {
            System.IO.Stream fileStream = null;
            // Both branches read the same file when extension and path are empty; otherwise the
            // extension is appended to the name and path selects a subfolder.
            if (extension == "" && path == "")
            {
                // The return code is ignored; a missing file is detected below by fileStream still
                // being null.
                ReadFile(fileName, ref fileStream, sourceFolder);
            }
            else
            {
                ReadFile(fileName + extension, ref fileStream, sourceFolder, path);
            }

            // fileStream stays null only when ReadFile found no file, because ReadFile creates the
            // stream only when the file exists.
            if (fileStream != null)
            {
                if (fileStream.CanSeek)
                {
                    fileStream.Position = Math.Min(fileStream.Position, 0);
                }
                // StreamReader decodes as UTF-8 by default and honours a byte order mark if
                // present.
                string xmlStr = new StreamReader(fileStream).ReadToEnd();
                fileStream.Close();
                // An empty file and a missing file both end in string.Empty, so callers cannot
                // tell them apart.
                if (xmlStr != "")
                {
                    return xmlStr;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads the file stream as XML string.
        /// </summary>
        /// <param name="fileStream"></param>
        /// <returns></returns>
        internal static string ReadFileStreamAsXMLString(System.IO.Stream fileStream)
        {
            // Unlike ReadFileAsXMLString this does not close the stream; the caller keeps
            // ownership of it.
            if (fileStream != null)
            {
                if (fileStream.CanSeek)
                {
                    // Rewinds so the whole content is read even if the caller left the position at
                    // the end.
                    fileStream.Position = Math.Min(fileStream.Position, 0);
                }

                string xmlStr = new StreamReader(fileStream).ReadToEnd();
                if (xmlStr != "")
                {
                    return xmlStr;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads the encrypted file
        /// </summary>
        /// <param name="fileName">The name of the file</param>
        /// <param name="sourceFolder">The destinationfolder</param>
        /// <returns>the files content as XML encoded string</returns>
        internal static string ReadEncryptedFileAsXMLString(string fileName, RootFolder sourceFolder = RootFolder.Scenario)
        {
            // Empty extension and path select the plain lookup in the root folder.
            return ReadEncryptedFileAsXMLString(fileName, "", "", sourceFolder);
        }

        /// <summary>
        /// Reads the encrypted file
        /// </summary>
        /// <param name="fileName">The name of the file</param>
        /// <param name="extension">If the extension is known from sourceFolder you may leave empty</param>
        /// <param name="sourceFolder">The destinationfolder</param>
        /// <returns>the files content as XML encoded string</returns>
        internal static string ReadEncryptedFileAsXMLString(string fileName, string extension, string path, RootFolder sourceFolder = RootFolder.Scenario)
        {
            System.IO.Stream fileStream = null;
            string xmlString = "";
            System.Text.StringBuilder resultStringBuilder = new System.Text.StringBuilder();

            // Same branching as ReadFileAsXMLString: extension is appended to the name only when
            // one of the two is given.
            if (extension == "" && path == "")
            {
                ReadFile(fileName, ref fileStream, sourceFolder);
            }
            else
            {
                ReadFile(fileName + extension, ref fileStream, sourceFolder, path);
            }

            // Null means ReadFile found no file.
            if (fileStream != null)
            {
                if (fileStream.CanSeek)
                {
                    fileStream.Position = Math.Min(fileStream.Position, 0);
                }

                // Decryption only happens when the full name ends in ".cy8" (case-sensitive); for
                // any other name xmlString stays empty and the method returns string.Empty even if
                // the file exists.
                if ((fileName + extension).EndsWith(".cy8") && fileStream.CanRead)
                {
                    // The Crypt object wraps fileStream for decryption, and the using block
                    // disposes it after the final flush.
                    using (Simbox.Crypt crypt = new Simbox.Crypt(fileStream, Simbox.Crypt.Direction.Decrypt))
                    {
                        byte[] input;
                        // Only names starting with "scenario.xml", such as "scenario.xml.cy8",
                        // have their first 16 decrypted bytes read and discarded before the text
                        // is collected.
                        if (fileName.ToLower().StartsWith("scenario.xml"))
                        {
                            // Manually advance the crypt 16 bytes because we don't want a file header
                            input = new byte[16];
                            int nTotalBytesToRead = 0;
                            // This loop ends after 16 decrypted bytes have been consumed, or
                            // at the end of a shorter stream.
                            while (nTotalBytesToRead < input.Length)
                            {
                                // Read may return fewer bytes than requested, so the offset
                                // advances by what was actually returned.
                                int nBytesRead = crypt.Read(input, nTotalBytesToRead, input.Length - nTotalBytesToRead);
                                if (nBytesRead == 0)
                                    break;
                                nTotalBytesToRead += nBytesRead;
                            }
                        }

                        // Read(byte[] buffer,  int offset,  int count ) is overridden by the crypt stream
                        input = new byte[256];
                        // Returns the number of decrypted bytes; the buffer is usually larger than
                        // that.
                        int bytesActuallyRead = ReadAllBytesFromStream(crypt, 256, ref input);

                        Encoding encoding = Encoding.UTF8;

                        // Decodes only the filled part of the buffer, so the spare capacity left
                        // by the last resize is not turned into characters.
                        resultStringBuilder.Append(encoding.GetString(input, 0, bytesActuallyRead));
                        crypt.FlushFinal();
                    }

                    // Filled only on the ".cy8" branch; on any other name it stays empty.
                    xmlString = resultStringBuilder.ToString();
                }
                if (xmlString != "")
                {
                    return xmlString;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads the encrypted file stream as XML string.
        /// </summary>
        /// <param name="fileStream">The file stream.</param>
        /// <returns>the files content as XML encoded string</returns>
        internal static string ReadEncryptedFileStreamAsXMLString(string fileName, System.IO.Stream fileStream)
        {
            // Same decryption as ReadEncryptedFileAsXMLString, but for a stream the caller already
            // has, such as a zip entry; fileName is only used for the extension and header checks,
            // never to open a file.
            string xmlString = "";
            System.Text.StringBuilder resultStringBuilder = new System.Text.StringBuilder();

            if (fileStream != null)
            {
                if (fileStream.CanSeek)
                {
                    // Rewinds seekable streams; non-seekable ones such as zip entry streams are
                    // read from where they are.
                    fileStream.Position = Math.Min(fileStream.Position, 0);
                }

                // The extension check is case-sensitive; any other name gives string.Empty.
                if (fileName.EndsWith(".cy8") && fileStream.CanRead)
                {
                    try
                    {
                        using (Simbox.Crypt crypt = new Simbox.Crypt(fileStream, Simbox.Crypt.Direction.Decrypt))
                        {
                            byte[] input;
                            // Names starting with "scenario.xml" lose their first 16 decrypted
                            // bytes, as in the file-based variant.
                            if (fileName.ToLower().StartsWith("scenario.xml"))
                            {
                                // Manually advance the crypt 16 bytes because we don't want a file header
                                input = new byte[16];
                                int nTotalBytesToRead = 0;
                                while (nTotalBytesToRead < input.Length)
                                {
                                    int nBytesRead = crypt.Read(input, nTotalBytesToRead, input.Length - nTotalBytesToRead);
                                    if (nBytesRead == 0)
                                        break;
                                    nTotalBytesToRead += nBytesRead;
                                }
                            }

                            // Read(byte[] buffer,  int offset,  int count ) is overridden by the crypt stream
                            input = new byte[256];
                            // Collects all decrypted bytes in 256-byte blocks.
                            int bytesActuallyRead = ReadAllBytesFromStream(crypt, 256, ref input);
                            Encoding encoding = Encoding.UTF8;
                            resultStringBuilder.Append(encoding.GetString(input, 0, bytesActuallyRead));
                            crypt.FlushFinal();
                        }
                        // Any exception while decrypting skips this assignment, so the method then
                        // returns string.Empty.
                        xmlString = resultStringBuilder.ToString();
                    }
                    catch (System.Exception)
                    {
                    }
                }
                if (xmlString != "")
                {
                    return xmlString;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads the all bytes.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="iBufferMax">Size of the read block.</param>
        /// <param name="input">The input.</param>
        /// <returns></returns>
        static int ReadAllBytesFromStream(System.IO.Stream stream, long iBufferMax, ref byte[] input)
        {
            // Reads blocks of iBufferMax bytes until Read returns 0. input must already hold at
            // least iBufferMax bytes, and after each block it is resized to the bytes read so far
            // plus one more block. Example with 600 bytes and 256: sizes 512, 768, 856, and the
            // method returns 600.
            int iBytesActuallyRead = 0;
            int iBytesReadThisLoop;
            do
            {
                // A separate buffer for each block lets Read return fewer bytes than asked without
                // disturbing what was already collected.
                byte[] iTempBuffer = new byte[iBufferMax];

                iBytesReadThisLoop = stream.Read(iTempBuffer, 0, (int)iBufferMax);      // Read(byte[] buffer,  int offset,  int count ) is overridden by the crypt stream
                if (iBytesReadThisLoop > 0)
                {
                    // Copies exactly the bytes returned by this Read to the end of the collected
                    // data.
                    Array.Copy(iTempBuffer, 0, input, iBytesActuallyRead, iBytesReadThisLoop);
                    iBytesActuallyRead += iBytesReadThisLoop;
                    // Keeps room for a full block after the data collected so far, so the next
                    // Array.Copy cannot overflow.
                    Array.Resize(ref input, iBytesActuallyRead + (int)iBufferMax);
                }
            } while (iBytesReadThisLoop > 0);

            // The caller must use this count, not input.Length, because input always ends with
            // unused capacity.
            return iBytesActuallyRead;
        }

        #endregion

        #region Write

        /// <summary>
        /// Adds the file to the argument root folder
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="fileStream"></param>
        /// <param name="destinationFolder"></param>
        /// <param name="subFolder"></param>
        /// <returns></returns>
        internal static Result WriteFile(string fileName, System.IO.Stream fileStream, RootFolder destinationFolder = RootFolder.Scenario, string subFolder = "")
        {
            // Reorders the arguments so subFolder becomes the path below the destination root.
            return WriteFile(fileName, fileStream, subFolder, destinationFolder);
        }

        /// <summary>
        /// Writes the file.
        /// </summary>
        /// <param name="fileName">The name of the file.</param>
        /// <param name="fileStream">The file stream.</param>
        /// <param name="path">The path. SubFolder</param>
        /// <param name="destinationFolder">The source folder.</param>
        /// <returns></returns>
        internal static Result WriteFile(string fileName, System.IO.Stream fileStream, string path, RootFolder destinationFolder = RootFolder.Scenario)
        {
            // An empty name or a null stream is refused before any folder is created.
            if (fileName == "" || fileStream == null)
            {
                return Result.ArgumentMissing;
            }

            // A name containing a backslash is refused so it cannot point into a subfolder;
            // subfolders must come through path.
            if (fileName.Contains("\\"))
            {
                return Result.InvalidArgument;
            }

           
            string folderPath =  GetFolderPath(path, destinationFolder);
            // Seekable streams are rewound so their whole content is written; non-seekable ones
            // such as zip entry streams are copied from their current position.
            if (fileStream.CanSeek)
            {
                if (fileStream.Position != 0)
                {
                    fileStream.Position = 0;
                }
            }
            try
            {
                FileStream fs = null;

                

                // The folder chain is created on demand, so writers do not need to call
                // TryCreateFolder first.
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }

                // File.Create overwrites any existing file with the same name.
                fs = File.Create(System.IO.Path.Combine(folderPath, fileName));
                fileStream.CopyTo(fs);
                // Flush(true) also flushes operating system buffers to disk before the handle is
                // closed.
                fs.Flush(true);
                fs.Close();


            }
            catch (IsolatedStorageException)
            {
                // Isolated storage failures are reported as FileNotFound.
                return Result.FileNotFound;
            }
            catch (ObjectDisposedException)
            {
                // A disposed source or target stream is reported as FolderNotFound.
                return Result.FolderNotFound;
            }
            catch (ArgumentException)
            {
                // Invalid path characters in the name or path end up here.
                return Result.InvalidArgument;
            }
            catch (DirectoryNotFoundException)
            {
                // DirectoryNotFoundException derives from IOException, so it must be caught before
                // the IOException clause or it would be reported as AccessDenied.
                return Result.FolderNotFound;
            }
            catch (IOException)
            {
                // Remaining I/O errors, such as a file locked by another process, are reported as
                // AccessDenied.
                return Result.AccessDenied;
            }
            catch (Exception)
            {
                // Everything else, including UnauthorizedAccessException (which does not derive
                // from IOException), is reported as Unknown.
                return Result.Unknown;
            }

            return Result.Ok;
        }


        /// <summary>
        /// An empty path writes directly into the destination root.
        /// </summary>
        internal static Result WriteEncryptedFile(string fileName, System.IO.Stream fileStream, RootFolder destinationFolder = RootFolder.Scenario)
        {
            return WriteEncryptedFile(fileName, fileStream, "", destinationFolder);
        }

        /// <summary>
        /// Copies the stream unchanged, so the caller must supply content that is already
        /// encrypted; the name must carry the ".cy8" extension.
        /// </summary>
        internal static Result WriteEncryptedFile(string fileName, System.IO.Stream fileStream, string path, RootFolder destinationFolder = RootFolder.Scenario)
        {
            // It should be called with an xml-file since the destination is cy8-file
            if (!fileName.EndsWith(".cy8"))
            {
                // The extension check comes first, so a name without ".cy8" returns
                // InvalidArgument before the other checks run.
                return Result.InvalidArgument;
            }
            // The folder is resolved before the argument checks; that only changes order, not the
            // result.
            string folderPath =  GetFolderPath(path, destinationFolder);

            if (fileName == "" || fileStream == null)
            {
                return Result.ArgumentMissing;
            }

            // As in WriteFile, a backslash in the name is refused so subfolders can only come
            // through path.
            if (fileName.Contains("\\"))
            {
                return Result.InvalidArgument;
            }






            if (fileStream.CanSeek)
            {
                if (fileStream.Position != 0)
                {
                    fileStream.Position = 0;
                }
            }
            try
            {
                FileStream fs = null;
                


                // The folder chain is created on demand.
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
                
                // Overwrites any existing file with the same name.
                fs = File.Create(System.IO.Path.Combine(folderPath, fileName));
                fileStream.CopyTo(fs);
                fs.Position = 0;
                fs.Flush(true);
                fs.Close();     
            }
            catch (IsolatedStorageException)
            {
                return Result.FileNotFound;
            }
            catch (ObjectDisposedException)
            {
                return Result.FolderNotFound;
            }
            catch (ArgumentException)
            {
                return Result.InvalidArgument;
            }
            catch (DirectoryNotFoundException)
            {


                // Checked before the IOException clause because DirectoryNotFoundException derives
                // from IOException.
                return Result.FolderNotFound;
            }
            catch (IOException)
            {
                // Remaining I/O errors are reported as AccessDenied.
                return Result.AccessDenied;
            }
            catch (Exception)
            {
                return Result.Unknown;
            }

            return Result.Ok;
        }


        #endregion
        #region Validators

        /// <summary>
        /// Validates the filename (no folder).
        /// </summary>
        /// <param name="fileName">Name of file</param>
        /// <returns>The read result</returns>
        internal static bool FileNameIsValid(string fileName)
        {
            // Characters refused in a bare file name: backslash, slash, colon, asterisk, question
            // mark, double quote, angle brackets and pipe.
            string invalidchars = "\\/:*?\"<>|";

            // Returns false as soon as any refused character occurs; for example "a:b.xml" gives
            // false. An empty name contains none, so it counts as valid.
            return fileName.IndexOfAny(invalidchars.ToCharArray()) > -1 ? false : true;
        }

        #endregion

        #endregion

        #region Assets

        #region Delete

        /// <summary>
        /// Deletes the file.
        /// </summary>
        /// <param name="fileName">The filename.</param>
        /// <param name="destinationFolder">The root folder.</param>
        /// <returns>The delete result</returns>
        internal static Result DeleteFile(string fileName, RootFolder destinationFolder = RootFolder.Scenario)
        {
            // An empty path deletes directly from the root folder.
            return DeleteFile(fileName, "", destinationFolder);
        }

        /// <summary>
        /// Deletes the file.
        /// </summary>
        /// <param name="fileName">The filename.</param>
        /// <param name="path">The file path.</param>
        /// <param name="sourceFolder">The root folder.</param>
        /// <returns>The delete result</returns>
        internal static Result DeleteFile(string fileName, string path, RootFolder sourceFolder = RootFolder.Scenario)
        {
            // For an unhandled RootFolder this is empty, so the name is resolved against the
            // current working directory.
            string folderPath = GetFolderPath(path, sourceFolder);

            FileInfo fileInfo = new FileInfo( System.IO.Path.Combine(folderPath, fileName));
            if (fileInfo.Exists)
            {
                // Errors from the delete itself, such as a locked file, are not caught and reach
                // the caller.
                fileInfo.Delete();
            }
            else
            {
                // A missing file is reported instead of throwing, so deleting twice gives
                // FileNotFound the second time.
                return Result.FileNotFound;
            }

            return Result.Ok;
        }
        #endregion

        #region Import

        /// <summary>
        /// Unzips the file in scenarioRoot. Also zip-files with the extension cy8 are imported in the scenario root.
        /// </summary>
        /// <param name="fileStream">The zip stream.</param>
        /// <param name="destinationFolder">The file destination.</param>
        /// <returns>The unzip result</returns>
        internal static Result UnzipScenario(System.IO.Stream fileStream, RootFolder destinationFolder = RootFolder.Scenario, bool isSimstoreScenario = false)
        {
            // A null stream is reported as FileNotFound before the archive is opened.
            if (fileStream == null)
            {
                return Result.FileNotFound;
            }

            // Holds the result of the last entry written, so an earlier failed entry is
            // overwritten by a later success; an archive with no files returns Ok.
            Result result = Result.Ok;

            // ZipFile reads the archive directory, so fileStream must be seekable.
            using (ZipFile zf = new ZipFile(fileStream))
            {
                // Only Simstore archives are opened with the shared password; other archives are
                // read without one.
                if (isSimstoreScenario)
                {
                    zf.Password = Simbox.Util.GetZipPassword();
                }
                
                // Keeps the caller's stream open after the ZipFile is disposed.
                zf.IsStreamOwner = false;

                foreach (ZipEntry zipEntry in zf)
                {
                    // don't add if directory, or name is empty
                    if (zipEntry == null || zipEntry.IsDirectory)
                        continue;

                    // Splits the entry name at its last separator; for "Handlers/abc.hnx" the name
                    // is "abc.hnx" and the folder is "Handlers".
                    string nameExtracted = extractFilename(zipEntry.Name);
                    string folderName = extractFoldername(zipEntry.Name);

                    try
                    {
                        // Handler and trend files are redirected to the current subfolder names
                        // whatever folder they had in the archive.
                        string newFolderPath = ConvertOldFoldernamesToNewFoldernames(nameExtracted, folderName);

                        // Builds the final target so it can be checked against the destination
                        // root before anything is written.
                        string entryTargetPath = System.IO.Path.Combine(GetFolderPath(newFolderPath, destinationFolder), nameExtracted);
                        // An entry whose folder part, such as "..\..", would resolve outside the
                        // destination root is skipped without a message.
                        if (!IsPathInsideFolder(entryTargetPath, GetFolderPath("", destinationFolder)))
                        {
                            continue;
                        }

                        // Each entry stream is disposed right after its file is written.
                        using (Stream inputStream = zf.GetInputStream(zipEntry))
                        {
                            // WriteFile creates the subfolder as needed and overwrites files
                            // already there.
                            result = Storage.WriteFile(nameExtracted, inputStream, newFolderPath, destinationFolder);
                        }

                    }
                    catch (Exception ex)
                    {
                        // A failing entry is reported to the user and the loop continues with the
                        // next one; result is not changed by the exception.
                        Globals.MessageBox("Error extracting the file " + folderName + @"\" + nameExtracted + "\n" + ex.Message, MessageBoxButton.OK);
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Copies a stream with a known length into a new MemoryStream positioned at 0; any
        /// exception, for example from a stream without Length, yields null.
        /// </summary>
        private static Stream GetStreamContent(Stream fileStream)
        {
            try
            {
                if (fileStream.CanSeek)
                {
                    fileStream.Position = 0;
                }
                byte[] buffer = new byte[fileStream.Length];
                fileStream.Read(buffer, 0, buffer.Length);
                MemoryStream ms = new MemoryStream(buffer);
                ms.Position = Math.Min(ms.Position, 0);
                return ms;
            }
            catch
            {
            }


            return null;
        }

        #endregion

        #region Export

        /// <summary>
        /// Zips the argument folder and creates a pseudo scenario file (.zip)
        /// </summary>
        internal static Result ZipScenario(System.IO.Stream scenarioFileStream, RootFolder sourceFolder = RootFolder.Scenario, bool isSimstoreScenario = false)
        {
            // An empty path makes the whole root folder the archive's base.
            string folderPath = GetFolderPath("", sourceFolder);

            // Re-create the scenario-file
            scenarioFileStream.SetLength(0);


            // The archive is written straight into the caller's stream, which was emptied first.
            using (ZipOutputStream zipStream = new ZipOutputStream(scenarioFileStream))
            {
				zipStream.UseZip64 = UseZip64.Off; //otherwise this fails on Windows 7
                zipStream.SetLevel(3); //0=store only, 9 mximum compression
                // With IsStreamOwner false, disposing the zip stream leaves scenarioFileStream
                // open for the caller to rewind or save.
                zipStream.IsStreamOwner = false;
                // Simstore archives get the same password that UnzipScenario and
                // ReadFileAsXMLStringDirectFromZipFile use to open them.
                if (isSimstoreScenario)
                {
                    zipStream.Password = Simbox.Util.GetZipPassword();
                }
                
                List<string> directoryList = new List<string>();
                // Gives "" for the root itself first, then every nested subfolder relative to the
                // root, so root files are written before subfolder files.
                FindDirectories(folderPath, directoryList);

                foreach (var directory in directoryList)
                {
                    // Directory names are relative with no leading separator, so Path.Combine
                    // appends them to the root.
                    string currentRoot = System.IO.Path.Combine(folderPath, directory);

                    List<string> fileNameList = new List<string>();
                    // Only the files directly in each directory are listed, so each file appears
                    // once even though every nested directory is visited.
                    FindFiles(fileNameList, currentRoot);
                    foreach (string fileName in fileNameList)
                    {
                        if (fileName == null)
                            continue;
                        // The entry name is the relative folder plus file name, for example
                        // "Handlers\abc.hnx", or just "abc.hnx" for root files; IsUnicodeText
                        // flags the name as UTF-8.
                        ZipEntry newEntry = new ZipEntry(getZipEntryName(fileName, directory))
                        {
                            DateTime = DateTime.Now,
                            IsUnicodeText=true
                            
                        };
                        // PutNextEntry must come before writing the entry's data, which
                        // AddZipEntryToZipStream does next.
                        zipStream.PutNextEntry(newEntry);

                        string fullFileName = System.IO.Path.Combine(currentRoot, fileName);
                        AddZipEntryToZipStream(zipStream, fullFileName);
                    }
                }
                // Ok is returned from inside the using block; disposing the zip stream then
                // finishes the archive after the return value has been computed.
                return Result.Ok;
            }

        }

        /// <summary>
        /// Adds the file to the zip stream.
        /// </summary>
        /// <param name="zipOutStream">The zip out stream.</param>
        /// <param name="fullFileName">Full name of the file.</param>
        /// <returns></returns>
        private static void AddZipEntryToZipStream(Stream zipOutStream, string fullFileName)
        {

            // When the file no longer exists the entry already opened by the caller stays empty.
            if (System.IO.File.Exists(fullFileName))
            {
                // Using a fixed size buffer here makes no noticeable difference for output
                // but keeps a lid on memory usage.
                using (FileStream source = System.IO.File.OpenRead(fullFileName))
                {
                    // A fixed 4096-byte buffer means large files are streamed in blocks instead of
                    // being loaded whole.
                    byte[] buffer = new byte[4096];
                    int bytesRead;

                    do
                    {
                        bytesRead = source.Read(buffer, 0, buffer.Length);
                        // The last pass writes zero bytes, which adds nothing to the entry.
                        zipOutStream.Write(buffer, 0, bytesRead);
                    } while (bytesRead > 0);
                }
            }
        }

        /// <summary>
        /// Joins the relative folder and file name; an empty folder name gives just the file name.
        /// </summary>
        private static string getZipEntryName(string fileName, string folderName)
        {
            return System.IO.Path.Combine(folderName, fileName);
           
        }

		/// <summary>
		/// Lists bare file names (no folder) of the top level of one directory; "*.*" also matches
		/// names without an extension.
		/// </summary>
		private static void FindFiles(List<string> fileNameList, string pseudoCurrentRoot)
		{
			var dir = new DirectoryInfo(pseudoCurrentRoot);
			
			foreach (FileInfo fileInfo in dir.EnumerateFiles("*.*", SearchOption.TopDirectoryOnly))
			{
				fileNameList.Add(fileInfo.Name);
			}
			
		}

		/// <summary>
		/// Collects every nested directory below root as a path relative to root.
		/// </summary>
		private static void FindDirectories(string root, List<string> directoryList)
		{
            var dir = new DirectoryInfo(root);

            // AllDirectories walks the whole tree, so nested folders such as "Handlers\Sub" are
            // listed too.
            foreach (var subdirectory in dir.EnumerateDirectories("*", SearchOption.AllDirectories))
            {
                // Removes root from the full name; since root ends with a separator the result has
                // none at the start. Example: root "...\sce\" and "...\sce\Handlers" give
                // "Handlers".
                directoryList.Add(subdirectory.FullName.Replace(root,""));
            }
            // "" stands for root itself and goes first, so ZipScenario also adds the files lying
            // directly in root.
            directoryList.Insert(0, "");
        }

        #endregion

        #region Clean up

        /// <summary>
        /// Resets only the handler editor, scenario and phase roots to an empty folder; any other
        /// RootFolder value does nothing.
        /// </summary>
        internal static void CleanupZipFolder(RootFolder rootFolder)
        {
            // Deleting and then creating leaves an empty folder even when the previous delete only
            // partly succeeded, because the create step skips an existing folder.
            switch (rootFolder)
            {
                case RootFolder.HandlerEditor:
                    // Remove scenario hnx-files
                    TryDeleteFolder(HandlerEditorRoot);
                    TryCreateFolder(HandlerEditorRoot);
                    break;
                case RootFolder.Scenario:
                    // Remove scenario folders in temp folder
                    TryDeleteFolder(ScenarioRoot);
                    TryCreateFolder(ScenarioRoot);
                    break;
                case RootFolder.Phase:
                    // Remove phase folders in temp folder
                    TryDeleteFolder(PhaseRoot);
                    TryCreateFolder(PhaseRoot);
                    break;
                default:
                    break;
            }
        }

        internal static void CleanupFiles(RootFolder folder)
        {
            // Dispatches to one reset per root; values without a case, such as Other or Ctg, leave
            // their folders untouched.
            switch (folder)
            {
                case RootFolder.Handler:
                    CleanupHandlerFiles();
                    break;
                case RootFolder.HandlerEditor:
                    CleanupHandlerEditorFiles();
                    break;
                case RootFolder.Lab:
                    CleanupLabFiles();
                    break;
                case RootFolder.Media:
                    CleanupMediaFiles();
                    break;
                case RootFolder.MonitorLayout:
                    CleanupMonitorLayoutFiles();
                    break;
                case RootFolder.Radiology:
                    CleanupRadiologyFiles();
                    break;
                case RootFolder.Resource:
                    CleanupResourceFiles();
                    break;
                case RootFolder.Scenario:
                    CleanupScenarioFiles();
                    break;
                case RootFolder.Sounds:
                    CleanupVocalSoundFiles();
                    break; 
                case RootFolder.GUILayouts:
                    CleanupGUILayouts();
                    break; 
                case RootFolder.Trend:
                    CleanupTrendFiles();
                    break;
                case RootFolder.AssessmentTemplate:
                    CleanupAssessmentTemplateFiles();
                    break;
                case RootFolder.SupportMaterial:
                    CleanupSupportMaterialFiles();
                    break;
                case RootFolder.Phase:
                    CleanupPhaseFiles();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Deletes the folder with everything in it and recreates it empty.
        /// </summary>
        private static void CleanupHandlerFiles()
        {
            TryDeleteFolder(HandlerRoot);
            TryCreateFolder(HandlerRoot);
        }

        private static void CleanupHandlerEditorFiles()
        {
            TryDeleteFolder(HandlerEditorRoot);
            TryCreateFolder(HandlerEditorRoot);
        }

        private static void CleanupPhaseFiles()
        {
            TryDeleteFolder(PhaseRoot);
            TryCreateFolder(PhaseRoot);
        }

        private static void CleanupLabFiles()
        {
            TryDeleteFolder(LabRoot);
            TryCreateFolder(LabRoot);
        }

        private static void CleanupMediaFiles()
        {
            TryDeleteFolder(MediaRoot);
            TryCreateFolder(MediaRoot);
        }

        private static void CleanupRadiologyFiles()
        {
            TryDeleteFolder(RadiologyRoot);
            TryCreateFolder(RadiologyRoot);
        }

         private static void CleanupResourceFiles()
        {
            TryDeleteFolder(ResourceRoot);
            TryCreateFolder(ResourceRoot);
        }

        /// <summary>
        /// Clears almost every session root for a fresh scenario but recreates only ScenarioRoot;
        /// the other roots come back when WriteFile or CopyToFolder next creates them on demand.
        /// </summary>
        private static void CleanupScenarioFiles()
        {
            TryDeleteFolder(HandlerRoot);
            TryDeleteFolder(TrendRoot);
            TryDeleteFolder(SoundRoot);
            TryDeleteFolder(LabRoot);
            TryDeleteFolder(MonitorLayoutRoot);
            TryDeleteFolder(MediaRoot);
            TryDeleteFolder(OtherRoot);
            TryDeleteFolder(LabRoot);
            TryDeleteFolder(RadiologyRoot);
            TryDeleteFolder(SupportMaterialRoot);
            TryDeleteFolder(AssessmentTemplateRoot);
            TryDeleteFolder(ScenarioRoot);
            TryDeleteFolder(PhaseRoot);

            TryCreateFolder(ScenarioRoot);
        }

        private static void CleanupVocalSoundFiles()
        {
            TryDeleteFolder(SoundRoot);
            TryCreateFolder(SoundRoot);
        }

        private static void CleanupGUILayouts()
        {
            TryDeleteFolder(GUILayoutsRoot);
            TryCreateFolder(GUILayoutsRoot);
        }

        private static void CleanupTrendFiles()
        {
            TryDeleteFolder(TrendRoot);
            TryCreateFolder(TrendRoot);
        }

        private static void CleanupAssessmentTemplateFiles()
        {
            TryDeleteFolder(AssessmentTemplateRoot);
            TryCreateFolder(AssessmentTemplateRoot);
        }

        private static void CleanupSupportMaterialFiles()
        {
            TryDeleteFolder(SupportMaterialRoot);
            TryCreateFolder(SupportMaterialRoot);
        }

        private static void CleanupMonitorLayoutFiles()
        {
            TryDeleteFolder(MonitorLayoutRoot);
            TryCreateFolder(MonitorLayoutRoot);
        }

        /// <summary>
        /// Any exception is swallowed, so a partly deleted folder can remain and callers get no
        /// signal.
        /// </summary>
        private static void TryDeleteFolder(string folder)
        {
            try
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Returns false only when creation throws; a folder that already exists counts as success.
        /// </summary>
        public static bool TryCreateFolder(string folder)
        {
            try
            {
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Save custom events

        /// <summary>
        /// Saves the events.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <param name="stream">The stream.</param>
        /// <returns></returns>
        internal static void ExportEvents(UnifiedTools.FileLocationEnum location, System.IO.Stream stream)
        {
            // Without a stream no dialog is shown.
            if (stream == null)
            {
                return;
            }

            CustomSaveFileDialog saveFileDlg = new CustomSaveFileDialog("", location);
            // ShowDialog returns a nullable bool, so a cancelled or closed dialog skips the
            // export.
            if (saveFileDlg.ShowDialog() == true)
            {
                using (System.IO.Stream fileToSaveAs = saveFileDlg.OpenFile())
                {
                    // Copies from the stream's current position, so the caller must rewind it
                    // first.
                    stream.CopyTo(fileToSaveAs);
                    // The caller's stream is closed here, so the caller must not use it after this
                    // call.
                    stream.Close();

                    fileToSaveAs.Flush(); //Always flush the stream when all's copied across into it
                    fileToSaveAs.Close();
                }
            }
        }

        #region Backup of file

        /// <summary>
        /// Backup custom events
        /// </summary>
        internal static void BackupCustomEvents()
        {
            // The dialog starts in the custom file location.
            CustomSaveFileDialog saveFileDlg = new CustomSaveFileDialog("", UnifiedTools.FileLocationEnum.CUSTOM);
            
            if (saveFileDlg.ShowDialog() == true)
            {
                using (System.IO.Stream fileToSaveAs = saveFileDlg.OpenFile())
                {
                    System.IO.Stream stream = new MemoryStream();
                    // When the events file does not exist ReadFile leaves the MemoryStream empty,
                    // so an empty backup file is written; otherwise ReadFile rewinds it so the
                    // whole content is copied.
                    Storage.ReadFile(fileEvents, ref stream, RootFolder.CustomEvents);
                    
                    stream.CopyTo(fileToSaveAs);
                    stream.Close();

                    fileToSaveAs.Flush(); //Always flush the stream when all's copied across into it
                    fileToSaveAs.Close();
                }
            }
        }
        #endregion
        #region Re create file

        /// <summary>
        /// Re creates the custom events
        /// </summary>
        internal static void RecreateCustomEvents()
        {
            // Rewrites the events file from the in-memory custom scenario of Globals.EventLibrary,
            // replacing what is on disk.
            SaveCustomEvents(Globals.EventLibrary.CustomScenarioFile);
        }

        internal static void SaveCustomEvents(ScenarioFile customEvents)
        {
            // Settings for the XML output: optional attributes that hold their default are
            // omitted, while element default values are written.
            var serializationContext = new SerializationContext();
            serializationContext.NoOptionalAttributeDefaultOutput = true;
            serializationContext.WriteDefaultElementValues = true;
            // Serialized as unindented UTF-8 with LF line endings; WriteFile overwrites the
            // existing file, and its Result is not passed on.
            Storage.WriteFile(Storage.fileEvents, customEvents.ToXmlStream(true, System.Xml.Formatting.None, Encoding.UTF8, EOLType.LF, serializationContext), RootFolder.CustomEvents, "");
        }

        #endregion


        #endregion



        #region Copy file

        /// <summary>
        /// Copies the argument file to the destination folder.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="sourceFolder">The source folder.</param>
        /// <param name="destinationFolder">The destination folder.</param>
        /// <returns>
        /// If completed
        /// </returns>
        internal static bool CopyToFolder(string fileName, RootFolder sourceFolder, RootFolder destinationFolder, string sourcePath = "", string destinationPath = "")
        {

            // Only the file name part is kept; both the source and the destination folders come
            // from the root and path arguments.
            string newFileName = extractFilename(fileName);
            // Enclosing media corrections here for legacy purposes but should not happen
            if (!FileExist(newFileName, sourceFolder, sourcePath))
            {
                // Falls back to the encrypted variant: when "scan.png" is missing but
                // "scan.png.cy8" exists, the ".cy8" file is copied under that name.
                if (FileExist(newFileName + ".cy8", sourceFolder, sourcePath))
                {
                    newFileName += ".cy8";
                }
            }

            // Checked again because neither the plain nor the ".cy8" name may exist.
            if (!FileExist(newFileName, sourceFolder, sourcePath))
            {
                // File not found, this should not happen
                return false;
            }

            string folderPathSource = GetFolderPath(sourcePath, sourceFolder);
            string folderPathDestination = GetFolderPath(destinationPath, destinationFolder);
            try
            {
                // The destination folder chain is created on demand.
                if (!Directory.Exists(folderPathDestination))
                {
                    Directory.CreateDirectory(folderPathDestination);
                }
                // The copy keeps the same name and overwrites an existing file at the destination.
                File.Copy(System.IO.Path.Combine(folderPathSource, newFileName), System.IO.Path.Combine(folderPathDestination, newFileName), true);
                return true;
            }
            catch
            {

            }
            // Any exception during folder creation or copying ends up here as false.
            return false;
        }
        #endregion

        #region Get file or folder names

        /// <summary>
        /// Gets an array of every file matching the search pattern
        /// </summary>
        /// <param name="searchPattern">Search pattern for the files</param>
        /// <param name="root">Folder to recursively search from</param>
        /// <returns>Filenames of all files that match the pattern</returns>
        internal static string[] GetFileNamesRecursive(string searchPattern, string root)
        {
            // Stays null when root does not exist, so callers get null instead of an empty array.
            string[] allMatches = null;

            if (Directory.Exists(root))
            {
                // Returns full paths of all matches in root and every nested folder.
                allMatches = Directory.EnumerateFiles(root, searchPattern, SearchOption.AllDirectories).ToArray();
            }

            return allMatches;
        }

        
        /// <summary>
        /// Constructs the relative path from root folder. May not end with a \
        /// </summary>
        /// <returns></returns>
        internal static string GetRelativePath(RootFolder sourceFolder)
        {
            // Gives the subfolder name used inside a root folder;
            // ConvertOldFoldernamesToNewFoldernames uses it to place imported handler and trend
            // files.
            switch (sourceFolder)
            {
                case RootFolder.Handler:
                case RootFolder.Trend:
                case RootFolder.Media:
                case RootFolder.Lab:
                case RootFolder.EventStandard:
                    // The enum name plus "s", for example Handler gives "Handlers" and
                    // EventStandard gives "EventStandards".
                    return sourceFolder + "s";
                case RootFolder.Radiology:
                    return "Radiologies";
                case RootFolder.Sounds:
                    return "VocalSounds";
                case RootFolder.GUILayouts:
                    return "Layouts";
                case RootFolder.AssessmentTemplate:
                    return "Assessment";
                case RootFolder.HandlerEditor:
                case RootFolder.Other:
                case RootFolder.MonitorLayout:
                case RootFolder.SupportMaterial:
                case RootFolder.Icons:
                case RootFolder.Phase:
                case RootFolder.Ctg:
                case RootFolder.CustomResources:
                    // The enum name as it stands, for example Phase gives "Phase".
                    return sourceFolder.ToString();
                case RootFolder.ScenarioTranslations:
                case RootFolder.Patient:
                    // These roots keep their files directly in the root folder.
                    return "";
                default:
                    // Any other value, such as Scenario, gets no subfolder.
                    return string.Empty;
            }
        }


        #endregion
        #endregion

        #region Utility methods

        /// <summary>
        /// Strips the source folder from a filename with path
        /// </summary>
        /// <param name="file">Filename with folder</param>
        /// <param name="sourceFolder">Folder to strip</param>
        /// <returns>The stripped filename</returns>
        private static string GetRelativeFileName(string file, string sourceFolder)
        {
            // Assumes file starts with sourceFolder; for "C:\a\b.xml" and "C:\a\" it returns
            // "b.xml".
            return file.Substring(sourceFolder.Length);
        }

        /// <summary>
        /// Gets the folder path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="sourceFolder">The root folder.</param>
        /// <returns>The argument subFolder path within the root folder, or an empty string if no root folder found</returns>
        internal static string GetFolderPath(string path, RootFolder sourceFolder)
        {
            // Root properties end with a separator, so path is appended directly; for example
            // Handler with "Handlers" gives HandlerRoot + "Handlers".
            switch (sourceFolder)
            {
                case RootFolder.System:
                    return SystemRoot + path;
                case RootFolder.CustomEvents:
                    // The separator between the custom location and path depends on what the
                    // settings path returns.
                    return CustomEventsRoot + path;
                case RootFolder.Scenario:
                    return ScenarioRoot + path;
                case RootFolder.Handler:
                    return HandlerRoot + path;
                case RootFolder.HandlerEditor:
                    return HandlerEditorRoot + path;
                case RootFolder.Trend:
                    return TrendRoot + path;
                case RootFolder.Lab:
                    return LabRoot + path;
                case RootFolder.Media:
                    return MediaRoot + path;
                case RootFolder.MonitorLayout:
                    return MonitorLayoutRoot + path;
                case RootFolder.Radiology:
                    return RadiologyRoot + path;
                case RootFolder.Sounds:
                    return SoundRoot + path;
                case RootFolder.Other:
                    return OtherRoot + path;
                case RootFolder.SupportMaterial:
                    return SupportMaterialRoot + path;
                case RootFolder.AssessmentTemplate:
                    return AssessmentTemplateRoot + path;
                case RootFolder.EventStandard:
                    return EventStandardRoot + path;
                case RootFolder.Patient:
                    return PatientRoot + path;
                case RootFolder.ScenarioTranslations:
                    return ScenarioTranslationsRoot +  path;
                case RootFolder.Phase:
                    return PhaseRoot + path;
                case RootFolder.Absolute:
                    // Absolute passes path through unchanged, so callers give a full path or a
                    // path relative to the working directory.
                    return path;
                case RootFolder.Temp:
                    // Nothing is inserted between the application data folder and path; with an
                    // empty path the result is the folder itself, and Path.Combine adds the
                    // separator before a file name.
                    return appDataPath + path;
                case RootFolder.Icons:
                    return IconsRoot + path;
                case RootFolder.Ctg:
                    return CtgRoot + path;
                case RootFolder.GUILayouts:
                    return GUILayoutsRoot + path;
                case RootFolder.CustomResources:
                    return CustomResourcesRoot + path;
                default:
                    // Callers then work relative to the current directory, and IsPathInsideFolder
                    // accepts every path for an empty base.
                    return string.Empty;
            }
        }

        /// <summary>
        /// Extracts the filename from a possible entry with folder name, note apparently when casting to DirectoryEntry
        /// the foldername is always present
        /// </summary>
        /// <param name="entryName">Entry with possible subfolder name</param>
        /// <returns></returns>
        private static string extractFilename(string entryName)
        {
            // The backslash is checked first, so for "a\b/c.xml" the result is "b/c.xml" even
            // though a slash follows.
            if (entryName.Contains("\\"))
                return entryName.Substring(entryName.LastIndexOf("\\") + 1);
            // Zip entries normally use forward slashes, for example "Handlers/abc.hnx" gives
            // "abc.hnx".
            if (entryName.Contains("/"))
                return entryName.Substring(entryName.LastIndexOf("/") + 1);
            // A name without separators is already a bare file name.
            return entryName;
        }

        /// <summary>
        /// Adds the default handler or trend suffix for those two roots; other roots return the
        /// name unchanged.
        /// </summary>
        internal static string AddKnownExtensionFromRootFolder(string elementName, RootFolder destinationFolder)
        {
            string fileNameWithExtension = elementName;

            switch (destinationFolder)
            {
                case RootFolder.Handler:

                    // The second argument of GetDefaultSuffix is passed as true for both suffixes.
                    fileNameWithExtension = elementName + FileLocationFilter.GetDefaultSuffix(FileSuffixEnum.HND, true);
                    break;
                case RootFolder.Trend :

                    fileNameWithExtension = elementName + FileLocationFilter.GetDefaultSuffix(FileSuffixEnum.TRD, true);
                    break;
            }


            return fileNameWithExtension;

        }
        /// <summary>
        /// Extracts the foldername from a possible entry with folder name, note apparently when casting to DirectoryEntry
        /// the foldername is always present
        /// </summary>
        /// <param name="entryName">Entry with possible subfolder name</param>
        /// <returns></returns>
        private static string extractFoldername(string entryName)
        {
            // Everything before the last separator, for example "Handlers/sub/abc.hnx" gives
            // "Handlers/sub".
            if (entryName.Contains("\\"))
                return entryName.Substring(0, entryName.LastIndexOf("\\"));
            if (entryName.Contains("/"))
                return entryName.Substring(0, entryName.LastIndexOf("/"));
            // Without a separator the entry belongs directly in the root folder.
            return string.Empty;
        }

        /// <summary>
        /// Checks whether the argument file path lies within the argument base folder
        /// </summary>
        /// <param name="filePath">Path of the file</param>
        /// <param name="baseFolder">Folder the file must lie within</param>
        /// <returns>True if the file lies within the folder</returns>
        private static bool IsPathInsideFolder(string filePath, string baseFolder)
        {
            // An empty base, as returned by GetFolderPath for an unhandled root, places no
            // restriction.
            if (string.IsNullOrEmpty(baseFolder))
            {
                return true;
            }

            try
            {
                string separator = System.IO.Path.DirectorySeparatorChar.ToString();
                // GetFullPath resolves ".." parts, so "root\..\x" is compared as the folder it
                // actually reaches.
                string fullBase = System.IO.Path.GetFullPath(baseFolder);
                if (!fullBase.EndsWith(separator))
                {
                    // The trailing separator keeps "...\sce" from matching a sibling such as
                    // "...\sce2\x".
                    fullBase += separator;
                }
                string fullPath = System.IO.Path.GetFullPath(filePath);
                // Compared case-insensitively, matching Windows path rules.
                return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                // A path GetFullPath cannot handle, for example with invalid characters, counts as
                // outside, so the entry is skipped.
                return false;
            }
        }

        #region File handling

        /// <summary>
        /// Check if file exists
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        internal static bool FileExist(string fileName, RootFolder sourceFolder = RootFolder.Absolute, string sourcePath = "")
        {
            // With the defaults (Absolute and empty path) fileName is checked as given, relative
            // to the working directory unless it is a full path.
            return File.Exists(System.IO.Path.Combine(Storage.GetFolderPath(sourcePath, sourceFolder), fileName));
        }

        internal static bool FolderExist(string folderName)
        {
            // Looks for a folder directly under LocalAppData; GetSessionID uses this to find an
            // unused session id.
            return System.IO.Directory.Exists(@Storage.LocalAppData + folderName);
        }

        /// <summary>
        /// Adds the argument file into argument subfolder of the argument rootfolder.
        /// </summary>
        /// <param name="fileInfo">The file.</param>
        /// <param name="sourceFolder">The root folder.</param>
        /// <param name="subFolder">The sub folder.</param>
        internal static Result AddResourceFile(System.IO.FileInfo fileInfo, RootFolder sourceFolder, string subFolder = "")
        {
            // A null fileInfo, or a file that cannot be opened, yields Unknown.
            if (fileInfo != null)
            {
                try
                {
                    using (System.IO.Stream stream = fileInfo.OpenRead())
                    {
                        // Only the source file's name is kept; it is written into subFolder of the
                        // given root.
                        return Storage.WriteFile(fileInfo.Name, stream, sourceFolder, subFolder);
                    }
                }
                catch
                {
                }
            }
            return Result.Unknown;
        }


        internal static Result AddResourceFile(string fileName, System.IO.Stream scenario, RootFolder sourceFolder, string subFolder = "")
        {


            try
            {
                // Any exception escaping WriteFile becomes Unknown instead of reaching the caller.
                return Storage.WriteFile(fileName, scenario, sourceFolder, subFolder);
            }
            catch
            {
                return Result.Unknown;
            }
        }
        /// <summary>
        /// Maps handler and trend files to their current folder names
        /// </summary>
        /// <param name="fileName">Name of the file</param>
        /// <param name="folderName">Folder name found in the archive</param>
        /// <returns>The folder name to store the file in</returns>
        private static string ConvertOldFoldernamesToNewFoldernames(string fileName, string folderName)
        {
            // Files of any other extension keep the folder they had in the archive.
            string newFolderName = folderName;

            switch (System.IO.Path.GetExtension(fileName))
            {
                case ".hnx":
                    // Handler files go to the "Handlers" subfolder.
                    newFolderName = GetRelativePath(RootFolder.Handler);
                    break;
                case ".tnd":
                    // Files with ".tnd" go to the "Trends" subfolder.
                    newFolderName = GetRelativePath(RootFolder.Trend);
                    break;
            }

            return newFolderName;
        }


        internal static bool IsOfflinepackage(Stream fileStream, string fileName)
        {
            // Saves a copy of the package under fileName in the Temp folder;
            // GetOfflinePackeScenarioList later reads that copy, so this call must come first with
            // the same name.
            WriteFile(fileName, fileStream, RootFolder.Temp);
            using (ZipFile zf = new ZipFile(fileStream))
            {
                // A package counts as offline when it holds an entry named "whitelist.xml.cy8",
                // ignoring case.
                return zf.FindEntry("whitelist.xml.cy8", true) >= 0;
            }
        }

        internal static List<string> GetOfflinePackeScenarioList(string fileName)
        {
            List<string> scenarioList = new List<string>();
            Stream fileStream = new MemoryStream();
            // Reads the copy stored by IsOfflinepackage; ReadFile rewinds the MemoryStream so
            // ZipFile can open it.
            ReadFile(fileName, ref fileStream, RootFolder.Temp);
            using (ZipFile zf = new ZipFile(fileStream))
            {
                // Offline packages use the same shared password as Simstore archives.
                zf.Password = Simbox.Util.GetZipPassword();

                foreach (ZipEntry zipEntry in zf)
                {
                    // Every entry is checked against the Temp folder before extraction.
                    string tempFolder = GetFolderPath("", RootFolder.Temp);
                    // Entries whose name would resolve outside the Temp folder are not extracted.
                    if (!IsPathInsideFolder(System.IO.Path.Combine(tempFolder, zipEntry.Name), tempFolder))
                    {
                        continue;
                    }

                    using (Stream inputStream = zf.GetInputStream(zipEntry))
                    {
                        // The full entry name is used, so entries keep their archive folders below
                        // the Temp folder.
                        WriteFile(zipEntry.Name, inputStream, RootFolder.Temp);
                    }
                }
                // The whitelist is read a second time straight from the archive instead of from
                // the extracted copy.
                ZipEntry whiteListEntry = zf.GetEntry("whitelist.xml.cy8");

                using (Stream inputStream = zf.GetInputStream(whiteListEntry))
                {
                    if (inputStream == null)
                    {
                        return scenarioList;
                    }

                    // The whitelist name does not start with "scenario.xml", so no header bytes
                    // are skipped while decrypting.
                    XDocument originalScenario = GetXRoot(Storage.ReadEncryptedFileStreamAsXMLString("whitelist.xml.cy8", inputStream));
                    // The whitelist root must hold a "scenarios" element; without one an empty
                    // list is returned.
                    var scenarioElement = originalScenario.Root.Element("scenarios");
                    if (scenarioElement == null)
                    {
                        return new List<string>();
                    }
                    foreach (var scenario in scenarioElement.Elements("scenario"))
                    {

                        // Each scenario element must carry a "name" attribute, and each of its
                        // file elements a "type" attribute, or reading Value throws.
                        string name = scenario.Attribute("name").Value;
                        var files = scenario.Elements("file").Where(x => x.Attribute("type").Value == "scenario");

                        // SingleOrDefault throws InvalidOperationException when a scenario has
                        // more than one file of type "scenario"; with none the scenario is
                        // skipped.
                        if (files.SingleOrDefault() != null)
                        {
                            var zipFilename = files.SingleOrDefault().Attribute("zipname").Value;
                            // Name and archive file name are joined with a semicolon, for example
                            // "Sepsis" and "sepsis.zip" give "Sepsis;sepsis.zip"; an identical
                            // pair is added only once.
                            var nameWithFileName = name + ";" + zipFilename;
                            if (!scenarioList.Contains(nameWithFileName))
                            {
                                scenarioList.Add(nameWithFileName);
                            }
                        }
                    }
                }
            }
            return scenarioList;
        }

        private static XDocument GetXRoot(string rawXML)
        {
            var encoding = Encoding.UTF8;
            // Carriage returns, line feeds and tabs are removed before parsing, also inside text
            // and attribute values, so "a\tb" becomes "ab".
            var cleanedXML = rawXML.Replace("\r", "").Replace("\n", "").Replace("\t", "");
            var root = XDocument.Load(System.Xml.XmlReader.Create(new MemoryStream(encoding.GetBytes(cleanedXML)), new XmlReaderSettings()), LoadOptions.SetLineInfo);
            return root;
        }
        #endregion
        #endregion
    }
}
