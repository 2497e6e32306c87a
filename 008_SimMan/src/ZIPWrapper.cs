/*
 * Wraps SharpZipLib to read scenario archives and write new ones, keeping one archive open for
 * reading in zipFile and one open for writing in outStream. Reading starts with
 * OpenZipFileForReading for a plain zip, or with OpenSimStoreScenarioForReading, which also
 * supplies the script text. After that, readScript, findEntry, readEntry, ReadEntry, the instance
 * extractEntry and getEntries() all work on that open archive. Writing starts with makeZip or
 * makeSimStoreScenario, continues with addToZip or addBytesToZipEntry, and ends with closeZip,
 * which Dispose also calls. The static extractEntry and getEntries open their own archive.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Text;
using System.Data;

using ICSharpCode.SharpZipLib.Zip;

namespace SimMan
{
	public class ZIPWrapper : IDisposable
	{
		/// <summary>
		/// Archive being written. It is null until makeZip or makeSimStoreScenario runs, and a
		/// successful closeZip sets it back to null; the add methods refuse to run while it is
		/// null.
		/// </summary>
		private ZipOutputStream outStream;

		/// <summary>
		/// Archive opened for reading. The two Open methods set it, and CloseZipFileUsedForReading
		/// or Dispose release it.
		/// </summary>
		private ZipFile zipFile;

		/// <summary>
		/// Keep track what type of file the _script properies was read from with one of the readScript methods
		/// </summary>
		private bool isSimStoreScenario;

		/// <summary>
		/// Points to script in _zip member (only loaded into _script when a SimStore file was loaded, string is in unicode)
		/// </summary>
		private string script;

		public ZIPWrapper()
		{
			// Entry names are encoded with the system's default code page. ZipStrings.CodePage is
			// a static setting, so it applies to every archive in the process.
			ZipStrings.CodePage = System.Text.Encoding.Default.CodePage;
		}

		public void Dispose()
		{
			// Finishes any archive being written, then closes the one open for reading; both steps
			// tolerate a null field.
			this.closeZip();
			if (this.zipFile != null)
			{
				this.zipFile.Close();
				this.zipFile = null;
			}
		}

		/// <summary>
		/// Code taken from ICSharpCode.SharpZipLib.Zip.ZipFile
		/// </summary>
		/// <param name="fullpath"></param>
		/// <returns></returns>
		public IEnumerator OpenZipFileForReading(string fullpath)
		{
			try
			{
                // Clearing the flag makes readScript fetch the scenario.tcl entry from this
                // archive instead of the stored script text.
                this.isSimStoreScenario = false;
                zipFile = new ZipFile(fullpath, null);

                return zipFile.GetEnumerator();
            }
            catch (Exception e)
			{
				Params.log("(ZIPWrapper.cs) OpenZipFileForReading(): " + e.Message);
				// Any failure to open is logged and rethrown with the translated prefix, the path
				// and the original message.
				throw new Exception(Params.resTranslate("ErrReadingEntryZipText") + fullpath 
					+ Params.resTranslate("NLReasonText") + e.Message);
			}
		}

		public IEnumerator OpenSimStoreScenarioForReading(string fullpath, out object cookie)
		{
			string guid;
			return OpenSimStoreScenarioForReading(fullpath, out cookie, out guid);
		}

		public IEnumerator OpenSimStoreScenarioForReading(string fullpath, out object cookie, out string guid)
		{
			guid = null;
			this.isSimStoreScenario = true;
			try
			{
				// Scenarios are loaded here only when auto-conversion is on. Because of this
				// check, the second argument passed to LoadScenarioDirect is always false.
				if (!ScenEdit.Get().AutoConvert)
				{
					throw new Exception("Can not convert SimStore scenario when converting manually");
				}
                // On success the call fills cookie, the script text and zipFile, so the returned
                // enumerator covers the loaded archive.
                Simbox.Client.Result res = Simbox.Client.SimboxManager.LoadScenarioDirect(fullpath, !ScenEdit.Get().AutoConvert,
                                                                out cookie, out this.script, out this.zipFile, true, out guid);
				if (res == Simbox.Client.Result.Ok)
				{
					return zipFile.GetEnumerator();
				} else if (Simbox.Client.Result.SyncRequired == res)
				{
					// Three of the results show a dialog before throwing. Every exception in this
					// try, including these, reaches the catch below and is rethrown with the
					// translated prefix, so its message is nested once.
					MessageBox.Show(String.Format(Params.resTranslate("SyncRequired"),fullpath), Params.resTranslate("DiagramLoadErrText"));
					throw new Exception("Whitelist missing");
				} else if (Simbox.Client.Result.NoLicense == res)
				{
					MessageBox.Show(String.Format(Params.resTranslate("NoLicense"),fullpath), Params.resTranslate("DiagramLoadErrText"));
					throw new Exception(String.Format("No license for '{0}'",fullpath));
				} else if (Simbox.Client.Result.IsLocked == res)
				{
					MessageBox.Show(String.Format(Params.resTranslate("IsLocked"),fullpath), Params.resTranslate("DiagramLoadErrText"));
					throw new Exception(String.Format("'{0}' is locked", fullpath));
				}				
				else if (Simbox.Client.Result.AccessDenied == res)
				{
					throw new Exception("Access to temp folder denied");
				}				
				// Any other result value ends here.
				throw new Exception("Unexpected error when unzipping scenario: " + fullpath);
			}
			catch (Exception e)
			{
				Params.log("(ZIPWrapper.cs) OpenSimStoreScenarioForReading(): " + e.Message);
				throw new Exception(Params.resTranslate("ErrReadingEntryZipText") + fullpath 
					+ Params.resTranslate("NLReasonText") + e.Message);
			}
		}

		/// <summary>
		/// Reads the scenario script file from a zip file previously opened for reading.
		/// Converting to/from unicode is not provided. Zip scripts are written in unicode formatl.
		/// Crlf --> \n conversion is done.
		/// </summary>
		/// <returns></returns>
		public string readScript()
		{
			string scenarioContent;
			try
			{
				if (this.isSimStoreScenario)
				{
					// The stored script text only has its line ends changed to LF. Plain archives
					// go through readEntry, which does the same.
					scenarioContent = this.script.Replace("\r\n", "\n");
				} else {
					ZipEntry entry = this.findEntry("scenario.tcl");
					scenarioContent = readEntry(entry);
				}
			}
			catch (Exception e)
			{
				Params.log("(ZIPWrapper.cs) readScript(): " + e.Message);
				throw new Exception(Params.resTranslate("ErrReadingEntryZipText")
					+ Params.resTranslate("NLReasonText") + e.Message);
			}

			return scenarioContent;
		}

		public void CloseZipFileUsedForReading()
		{
			try
			{
				// Any failure, including having no open archive, is logged and not rethrown.
				this.zipFile.Close();
				this.zipFile = null;
			}
			catch (Exception e)
			{
				Params.log("(ZIPWrapper.cs) CloseZipFileForReading(): " + e.Message);
			}
		}

		/// <summary>
		/// Extracts an entry named _entryName form a ZIP file named _ZIPFileName
		/// and writes it to _toFileName.
		/// </summary>
		/// <param name="_ZIPFileName"></param>
		/// <param name="_entryName"></param>
		/// <param name="_toFileName"></param>
		public static bool extractEntry(string _ZIPFileName, string _entryName, string _toFileName, bool _overWrite)
		{
			bool temp = true;
			// Returns false when the target exists and overwriting is off, when the entry is
			// missing, or when any exception occurs. FileMode.Create truncates an existing target.
			if (File.Exists(_toFileName) && _overWrite == false)
			{
				return false;
			}
			ZipFile zipFile = null;
			ZipEntry entry = null;
			FileStream target = null;
			Stream zipStream = null;
			
			//
			// Unpack a file from the zip to the file
			//

			try 
			{
                zipFile = new ZipFile(_ZIPFileName, null);

				// A missing entry closes the archive and returns false before any directory or
				// file is created.
				entry = zipFile.GetEntry(_entryName);
				if (entry == null)
				{
					zipFile.Close();
					return false;
				}

				string s = Path.GetDirectoryName(_toFileName);
				if (!Directory.Exists(s))
				{
					Directory.CreateDirectory(s);
				}
				target = new FileStream(_toFileName, FileMode.Create, FileAccess.Write);
				zipStream = zipFile.GetInputStream(entry);

				zipStream.CopyTo(target);
			}
			catch (IOException e)
			{
				temp = false;
				Params.log(DateTime.Now.ToString() + " (ZIPWrapper.cs) extractEntry(String, String, String, bool): " + e.Message);
			} catch (Exception e)
			{
				temp = false;
				Params.log(DateTime.Now.ToString() + " (ZIPWrapper.cs) extractEntry(String, String, String, bool): " + e.Message);
			} finally  
			{
				try 
				{
					// The target, the entry stream and the archive are closed whether or not the
					// copy succeeded; errors while closing are only logged.
					if (target != null) target.Close();
					if (zipStream != null) zipStream.Close();
					if (zipFile != null) zipFile.Close();
				} catch (Exception e)
				{
					Params.log(DateTime.Now.ToString() + " (ZIPWrapper.cs) extractEntry(String, String, String, bool): " + e.Message);
				}
			}
			return temp;
		}

		/// <summary>
		/// Same as extractEntry(String _ZIPFileName, String _entryName, String _toFileName)
		/// except _ZIPFileName already initialized with ZipFile.
		/// </summary>
		/// <param name="_ZIPFileName"></param>
		/// <param name="_entryName"></param>
		/// <param name="_toFileName"></param>
		public bool extractEntry(ZipEntry _entry, string _toFileName, bool _overWrite)
		{
			// Starts false and turns true only after a full copy, so every early return and every
			// exception yields false.
			bool temp = false;

			if (File.Exists(_toFileName) && _overWrite == false)
			{
				return false;
			}
			
			FileStream target = null;
			Stream zipStream = null;
		
			//
			// Unpack a file from the zip to the file
			//

			try 
			{
				if (_entry == null)
				{
					return false;
				}

				string s = Path.GetDirectoryName(_toFileName);
				if (!Directory.Exists(s))
				{
					Directory.CreateDirectory(s);
				}
				target = new FileStream(_toFileName, FileMode.Create, FileAccess.Write);
				
				// Reads from the instance's open archive, which is not closed here. A null zipFile
				// throws and is logged as a failure.
				zipStream = zipFile.GetInputStream(_entry);

				zipStream.CopyTo(target);
				temp = true;
			}
			catch (IOException e)
			{
				temp = false;
				Params.log(DateTime.Now.ToString() + " (ZIPWrapper.cs) extractEntry(ZipEntry, String, bool): " + e.Message);
			} catch (Exception e)
			{
				temp = false;
				Params.log(DateTime.Now.ToString() + " (ZIPWrapper.cs) extractEntry(ZipEntry, String, bool): " + e.Message);
			} finally
			{
				try 
				{
					if (target != null) target.Close();
					if (zipStream != null) zipStream.Close();
				} catch (Exception e)
				{
					Params.log(DateTime.Now.ToString() + " (ZIPWrapper.cs) extractEntry(ZipEntry, String, bool): " + e.Message);
				}
				
			}
			return temp;
		}

		public ZipEntry findEntry(string _entryName)
		{
			// Passing ignoreCase as false makes the lookup case-sensitive, so Scenario.tcl does
			// not match scenario.tcl. A missing entry throws IOException instead of returning
			// null.
			int index = zipFile.FindEntry(_entryName, false);
			if (index >= 0)
			{
				return zipFile[ index ];
			}

			throw new IOException(Params.resTranslate("FileSpecifiedText") + " " + zipFile.Name + " " +
				Params.resTranslate("ContainedNoEntryNamedText") + "\\" + _entryName);
		}

		public string readEntry(ZipEntry _entry)
		{
			StringBuilder sb = new StringBuilder();
			string temp = "";

			// The encoding comes from Unified.getTextEncoding(true). The decoding below keeps each
			// chunk at an even byte count, so two-byte units are never split between chunks.
			System.Text.Encoding enc = Unified.getTextEncoding(true);
			System.IO.Stream stream = zipFile.GetInputStream(_entry);

			const int BUFFER_SIZE = 2048;
			int bytesRead;
			int offset = 0;
			int buffOut = BUFFER_SIZE;
			byte[] buffer = new byte[BUFFER_SIZE];
			// Adding offset back means the loop continues while Read returns at least one byte,
			// and bytesRead then also counts the carried byte.
			while((bytesRead = stream.Read(buffer, offset, buffOut) + offset) > offset)
			{
				// Example: a read of 1001 bytes at offset 0 decodes bytes 0 to 999, moves byte
				// 1000 to buffer[0] and reads up to 2047 more after it. An even count resets
				// offset to 0.
				if ((bytesRead%2) == 1)  // hack to avoid intersection of unicode character
				{
					temp = enc.GetString(buffer, 0, bytesRead - 1); 
					offset = 1;
					buffOut = BUFFER_SIZE - 1;
					buffer[0] = buffer[bytesRead - 1];
					
				} else {
					temp = enc.GetString(buffer, 0, bytesRead);
					offset = 0;
					buffOut = BUFFER_SIZE;
				}
				sb.Append(temp);
			}
			// Decodes a byte still carried when the stream ended, so an odd-length entry keeps its
			// last byte.
			sb.Append(enc.GetString(buffer, 0, offset));
			return sb.ToString().Replace("\r\n", "\n");
		}

		public byte[] ReadEntry(ZipEntry _entry)
		{
            Stream stream = null;
			try
			{
                // Exceptions from opening the entry are only logged, each type with its own label.
                stream = zipFile.GetInputStream(_entry);
            }
            catch (InvalidOperationException e)
			{
                Params.log("ZIPWrapper.ReadEntry(ZipEntry) InvalidOperationException" + e.Message);
            }
            catch (ZipException e)
            {
                Params.log("ZIPWrapper.ReadEntry(ZipEntry) ZipException" + e.Message);
            }
            catch (IndexOutOfRangeException e)
            {
                Params.log("ZIPWrapper.ReadEntry(ZipEntry) IndexOutOfRangeException" + e.Message);
            }
            catch (Exception e)
            {
                Params.log("ZIPWrapper.ReadEntry(ZipEntry) Exception" + e.Message);
            }
            using (MemoryStream buffer = new MemoryStream())
            {
                // The whole entry is copied into memory and returned as one array.
                stream.CopyTo(buffer);
                return buffer.ToArray();
            }
		}

		public void makeZip(string _zipFileName)
		{
			try
			{
				outStream = new ZipOutputStream(File.Create(_zipFileName));
				// Level 0 stores entries uncompressed, and File.Create truncates an existing file
				// of that name.
				outStream.SetLevel(0);		// this disables compression
			}
			catch (IOException e)
			{
				Params.log(DateTime.Now.ToString() + " (ZIPWrapper.cs) makeZip(string): " + e.Message);
				Console.WriteLine("Error writing to zip file: " + e);
				// The rethrown exception keeps only the IOException's message; other exceptions
				// propagate unchanged.
				throw new Exception(e.Message);
			}
		}

		public void makeSimStoreScenario(string _zipFileName, object _cookie, string _script)
		{
			// The flag is set before saving, whether or not the save succeeds.
			this.isSimStoreScenario = true;
			try
			{
                // The save call supplies outStream, so addToZip and addBytesToZipEntry write into
                // it and closeZip has to finish it.
                Simbox.Client.SimboxManager.SaveScenarioDirect(_cookie, _script, _zipFileName, out this.outStream);
            }
			catch (IOException e)
			{
				Params.log(DateTime.Now.ToString() + " (ZIPWrapper.cs) makeZip(string): " + e.Message);
				Console.WriteLine("Error writing to zip file: " + e);
				throw new Exception(e.Message);
			}
		}

		public void addToZip(string fileFrom, string entryName)
		{
			if (outStream == null)
			{
				throw new Exception(Params.resTranslate("ZipFileNoInitText"));
			}
			try 
			{
				byte[] bytes = new byte[0];		// bytes to be added to entry

				// Convert the file into bytes
				FileInfo fileinfo = new FileInfo(fileFrom);
				// The file is read fully into memory. Read may return fewer bytes than asked, so
				// the loop continues until Length bytes are in.
				using (FileStream stream = new FileStream(fileFrom, FileMode.Open, FileAccess.Read))
				{
					bytes = new byte[stream.Length];
					int counter = 0;
					while (counter < stream.Length)
					{
						counter += stream.Read(bytes, counter, bytes.Length - counter);
					}
				}
				// Create the zip entry and associated info
				ZipEntry entry = new ZipEntry(entryName);
				// The entry keeps the source file's last write time and its exact size, both set
				// before PutNextEntry.
				entry.DateTime = fileinfo.LastWriteTime;
				entry.Size = bytes.Length;
				
				// Add the bytes to the zip and close entry data
				outStream.PutNextEntry(entry);
				outStream.Write(bytes, 0, bytes.Length);
				outStream.CloseEntry();
			}
			catch (IOException e)
			{
				Params.log(DateTime.Now.ToString() + " (ZIPWrapper.cs) addToZip(string, string): " + e.Message);
				// Only IOException is turned into a translated message; other exceptions propagate
				// as they are.
				throw new IOException(Params.resTranslate("ErrCopyFileText") + fileFrom 
						+ Params.resTranslate("ToZipEntryText"));
			}
		}

		public void addBytesToZipEntry(string entryName, byte[] bytes)
		{
			if (outStream == null)
			{
				throw new Exception(Params.resTranslate("ZipFileNoInitText"));
			}
			try 
			{
				// Create the zip entry and associated info
				ZipEntry entry = new ZipEntry(entryName);
				entry.Size = bytes.Length;

				// Add the bytes to the zip and close entry data
				outStream.PutNextEntry(entry);
				outStream.Write(bytes, 0, bytes.Length);
				outStream.CloseEntry();
			}
			catch (Exception e)
			{
				Params.log(DateTime.Now.ToString() + " (ZIPWrapper.cs) addBytesToZipEntry(string, byte[]): " + e.Message);
				// Unlike addToZip, every exception here becomes an IOException naming the entry.
				throw new IOException(Params.resTranslate("UnableToStoreZipText ") + entryName);
			}
		}

		public static IEnumerator getEntries(string fullpath)
		{
			try
			{
                using (ZipFile z = new ZipFile(fullpath, null))
				{
					// The archive is opened only to get its enumerator and is disposed when the
					// method returns. Failures to open are logged and rethrown with the translated
					// prefix.
					return z.GetEnumerator();
				}
			}
			catch (Exception e)
			{
				Params.log(DateTime.Now.ToString() + " (ZIPWrapper.cs) getEntries(string): " + e.Message);
                throw new Exception(Params.resTranslate("ErrReadingEntryZipText") 
					+ fullpath + Params.resTranslate("NLReasonText") + e.Message);
			}
		}

		/// <summary>
		/// Returns an enumerator over the zip entries previously openend for reading.
		/// Either OpenZipFileForReading() or openSimStoreScenarioForReading() needs
		/// to be called before this method
		/// </summary>
		/// <returns>Null if some inconsistency.</returns>
		public IEnumerator getEntries()
		{
			try
			{
				// Returns null instead of throwing, including when no archive has been opened.
				return zipFile.GetEnumerator();
			}
			catch (Exception e)
			{
				Params.log(DateTime.Now.ToString() + " (ZIPWrapper.cs) getEntries(): " 
					+ e.Message);
				return null;
			}
		}

		public void closeZip()
		{
			if (outStream != null)
			{
				try
				{
					// Finish writes the archive's closing directory. outStream is cleared only if
					// finishing and closing both succeed, and errors are logged, not thrown.
					outStream.Finish();
					outStream.Close();
					outStream.Dispose();
					outStream = null;
				}
				catch (Exception e)
				{
					Params.log(DateTime.Now.ToString() + " (ZIPWrapper.cs) closeZip(): " + e.Message);
				}
			}
		}
	}
}
