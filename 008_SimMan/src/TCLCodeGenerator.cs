/*
 * Builds and saves a scenario package. The constructor sets the output mode, builds the scenario
 * text and at once writes a ZIP archive holding that text plus the trend, handler, sound, image,
 * media, menu and layout files the editor lists as used. In the classic format the text is Tcl
 * built from template files, whose %...% macros ExpandMacros fills from fields set in the
 * constructor and by WriteProcedure. In the unified format the text is the diagram itself.
 * WriteProcedure turns one frame into a Tcl state with transitions, an event-handling chain and an
 * action list, appending to the shared theScenario and mainLoop builders. If the main scenario
 * entry cannot be written, the save aborts; assets that cannot be added are only collected and
 * reported.
 */
using System;
using System.Text;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;
using SimMan.Remote_Control;

namespace SimMan
{
	/// <summary>
	/// Each instance does one save: the constructor runs the whole pipeline, so the object carries
	/// no reusable state once it has been built.
	/// </summary>
	public class TCLCodeGenerator
	{
		/// <summary>
		/// Editor window that supplies the used-asset lists, menu and layout data, and the progress
		/// display updated during the save.
		/// </summary>
		private ScenEdit MainApp;

		/// <summary>
		/// The order of steps matters. ToUnifiedFormat, ScenarioDiagram, the file name, Comment,
		/// the versions and userConvention are all set before WriteScenarioProlog runs, because
		/// ExpandMacros reads these fields while the prolog is expanded. In the classic format the
		/// diagram gets a leading encoding line, so wherever %Diagram% is substituted the text
		/// starts with that line.
		/// </summary>
		public TCLCodeGenerator(ScenEdit myParent, string diagram,string filename,string path, string comment, bool toUnifiedFormat)
		{
			ToUnifiedFormat = toUnifiedFormat;

			MainApp = myParent;
			
			// Added extra leading line with encoding spec. for the serialized ABCD
			if (ToUnifiedFormat)
			{
				ScenarioDiagram = diagram;	//No extra line in HNZ Format but just another line
			}
			else //Normal, non-unified Scenario
			{
				ScenarioDiagram = "# Encoding: utf-8\n" + diagram;	//Line 2 in non-unified format
			}

			ScenarioFileName=filename;
			Comment = comment;

			CodeGenVersion = Params.SCENARIO_VERSION_STRING;
			MinimumRunnerVersion = Params.SCENARIO_MINIMUM_RUNNER_VERSION_STRING_SIMMAN;

			if (Params.newUserConvention)
			{
				userConvention="NEW_USER_CONVENTION";
			}
			else
			{
				userConvention="OLD_USER_CONVENTION";
			}

			// storeScenarioZipped derives both the archive name and its internal name from
			// outputFileName, not from ScenarioFileName.
			outputFileName=string.Copy(ScenarioFileName);

			MainApp.showLoadSaveStatus(0);
			if (toUnifiedFormat)
			{
				// In unified format no template is used: the scenario text is exactly the diagram
				// passed in, and no procedure or main-loop code is added here.
				theScenario.Append(ScenarioDiagram);
			}
			else
			{
				WriteScenarioProlog();			// Write beginning of scenario file
			}
			MainApp.showLoadSaveStatus(10);
			MainApp.showLoadSaveStatus(40);
			// storeScenarioZipped itself reports 60, 80 and 100 as it goes, so the progress goes
			// 0, 10, 40, 60, 80, 100, and then 100 again below.
			storeScenarioZipped(path);
			MainApp.showLoadSaveStatus(100);

			Console.WriteLine("Done generating code...");
		} // TCLCodeGenerator

 
		//----------------------------------
		// Write scenario content to file
		//----------------------------------
		private void saveStringBuffToHost(StreamWriter writer, string b)
		{
			// Splits b on '\n' and writes each piece followed by the writer's own line terminator.
			// The inner loop shares i with the outer loop, so the outer i++ steps over the '\n'
			// that ended a piece. Example: "a\nb\n" writes "a" and "b" as two lines with no empty
			// third line; "a\nb" gives the same output; an empty string writes nothing.
			char[] sc = b.ToCharArray();
			int max = b.Length;
			for(int i=0; i < max; i++)
			{
				string linebuff = "";
				for(; i < max; i++)
				{
					char oneChar = sc[i];
					if(oneChar == '\n')
					{
						break;
					}
					linebuff += oneChar;
				} // for

				try
				{
					// write rest of line
					writer.Write(linebuff);
					// New Line!
					writer.WriteLine();
				}
				catch (Exception e)
				{
					Params.log(DateTime.Now + " (TCLCodeGenerator.cs) saveStringBuffToHost(StreamWriter, string): " + e.Message);
					// Write failures reach the caller as a translated generic message; the
					// original exception text goes only to the log.
					throw new System.Exception(Params.resTranslate("FileWriteErrText"));
				}
			}
		} // saveStringBuffToHost

	/*-----------------------------------------------------
	 * Store scenario content in file
	 *
	 *----------------------------------------------------*/
	private void storeScenario(string path) 
	{
	Encoding EncoderToUse = null;
	StreamWriter writer = null;

	// Writes plain text directly to path plus separator plus outputFileName. The sections are the
	// scenario, then a "set InitState" line, then the main loop.
	string filePath = path + System.IO.Path.DirectorySeparatorChar + outputFileName;

		// Create a file
		try 
		{
			EncoderToUse = Params.ENCODING;
			
			// The false argument overwrites any existing file rather than appending to it.
			writer = new StreamWriter(filePath, false, EncoderToUse);
			writer.AutoFlush = true;
		} 
		catch (NotSupportedException e)
		{
			// This failure and the next two are only logged. The writer stays null, the write
			// block below is skipped and the caller gets no exception, unlike the general case,
			// which throws.
			Params.log(DateTime.Now + " (TCLCodeGenerator.cs) storeScenario(string): " + e.Message);
			Console.WriteLine("unsupported encoding>> " + Params.ENCODING);
		} 
		catch (System.IO.IOException e) 
		{
			Params.log(DateTime.Now + " (TCLCodeGenerator.cs) storeScenario(string): " + e.Message);
			Console.WriteLine("I/O Exception when opening file>> " + filePath);
		} 
		catch (System.UnauthorizedAccessException e) 
		{
			Params.log(DateTime.Now + " (TCLCodeGenerator.cs) storeScenario(string): " + e.Message);
			Console.WriteLine("You don't have permission to access that file>> " + filePath);
		} 
		catch (Exception e) 
		{
			Params.log(DateTime.Now + " (TCLCodeGenerator.cs) storeScenario(string): " + e.Message);
			throw new System.Exception(Params.resTranslate("CannotOpenText") + outputFileName);
		} // catch
		// write content to file
		if (writer != null)
		{
			using(writer)
			{
				string tmpScenario = theScenario.ToString();
				string tmpInitialState = InitialState.ToString();
				string tmpLoop = mainLoop.ToString();

				// Each buffer goes through saveStringBuffToHost, so every '\n' in it becomes the
				// writer's newline. InitState is prefixed here so that its value becomes a Tcl
				// assignment.
				saveStringBuffToHost(writer,    tmpScenario);
				MainApp.showLoadSaveStatus(60);
				saveStringBuffToHost(writer,    "set InitState " + tmpInitialState);
				MainApp.showLoadSaveStatus(80);
				saveStringBuffToHost(writer,    tmpLoop);
				MainApp.showLoadSaveStatus(100);
			} // using
		}
    } // storeScenario

	/*-----------------------------------------------------
	 * Store scenario content in ZIP file
	 *
	 *----------------------------------------------------*/
	private void storeScenarioZipped(string path)
	{
        // The using block disposes the archive on every exit path, including the exceptions
        // rethrown further down.
        using (ZIPWrapper zipfile = new ZIPWrapper())
        {
            Encoding EncoderToUse = Params.ENCODING;

            string InternalFileName = outputFileName; // Name of file to create inside the hnz file.
            // These six suffixes are dropped, and any other name is reduced to its file-name part.
            // Example: "case1.hna" becomes "case1", and the scenario extension is then appended
            // below. The match is case-sensitive, so "CASE1.HNA" keeps its suffix.
            if (outputFileName.EndsWith(".hna") || outputFileName.EndsWith(".hne")
                || outputFileName.EndsWith(".hnb") || outputFileName.EndsWith(".hnt")
                || outputFileName.EndsWith(".hnj") || outputFileName.EndsWith(".hnm"))
            {
                InternalFileName = Path.GetFileNameWithoutExtension(outputFileName);
            }
            else
            {
                InternalFileName = Path.GetFileName(outputFileName);
            }

            string zipName;
            // A name already carrying the encrypted scenario extension is used as it is. All other
            // names get the scenario extension, or its unified variant, appended.
            if (Path.GetExtension(InternalFileName).ToLower() == Params.SCENARIO_EXTENSION_SIMMAN_ENCRYPTED)
            {
                zipName = path + Path.DirectorySeparatorChar + InternalFileName;
            }
            else
            {
                zipName = path + Path.DirectorySeparatorChar + InternalFileName + (ToUnifiedFormat ? Unified.GetUnifiedExtension(Params.SCENARIO_EXTENSION) : Params.SCENARIO_EXTENSION);
            }

            if (!ToUnifiedFormat) //HNZ (non-unified) format, CR needed for MS-Windows newline format
            {
                // This inserts '\r' into theScenario itself, before its text is taken below, so
                // the stored Tcl has CR-LF line ends.
                addCarriageReturn(theScenario);
            }

            // --- Auto load of sound preset file ---
            if (ToUnifiedFormat)
            {
                // Any preset-name reference in the unified XML, or any SoundAction in classic Tcl,
                // sets the flag. The preset file is then added to the archive near the end of this
                // method.
                if (System.Text.RegularExpressions.Regex.Match(theScenario.ToString(), @"Id=""Zalrevel\.Response.Auscultation\..*\.PresetName").Success)
                {
                    soundPresetManager.get().SavedPresetFileOnSave = true;
                }
            }
            else if (theScenario.ToString().Contains("#GenericAction: SoundAction"))
            {
                soundPresetManager.get().SavedPresetFileOnSave = true;
            }
            // --- End auto load of sound preset file ---


            String tcl = theScenario.ToString();
            try
            {
                // This is the only step whose failure ends the save. The archive is created here,
                // and every later entry is added to it.
                if (Params.IS_SIMSTORE_SCENARIO)
                {
                    zipfile.makeSimStoreScenario(zipName, Params.SIMSTORE_COOKIE, tcl);
                }
                else
                {
                    zipfile.makeZip(zipName);
                    byte[] bytesOfTcl = EncoderToUse.GetBytes(tcl);
                    // The entry name depends on the format: "Scenario.xml" for unified,
                    // "scenario.tcl" for classic. The text is encoded with Params.ENCODING.
                    zipfile.addBytesToZipEntry(ToUnifiedFormat ? "Scenario.xml" : "scenario.tcl", bytesOfTcl);
                }
            }
            catch (Exception e)
            {
                Params.log(DateTime.Now + " (TCLCodeGenerator.cs) storeScenarioZipped(string): " + e.Message);
                Params.dbPriOut("Unable to save scenario.", 3);
                throw new System.Exception(Params.resTranslate("UnableSaveScenText") + "  " + e.ToString());
            }

            Params.dbPriOut("Writing to Zip file: " + zipName, 3);

            MainApp.showLoadSaveStatus(60);

            // Collects descriptions of assets that could not be stored. The save goes on and these
            // are reported at the end.
            ArrayList notStoredList = new ArrayList();
            string alreadyHandled;

            // save used trends to zip file
            ArrayList usedTrends = MainApp.UsedTrends;
            alreadyHandled = "";
            foreach (string trendName in usedTrends) {
                // alreadyHandled is a ';'-joined list of names stored so far. A name counts as
                // done if the list starts with "name;" or contains ";name;", so "a;b;" skips a
                // later "b" but not "ab". A name is only added after a successful addToZip.
                if (!alreadyHandled.StartsWith(trendName + ";") && alreadyHandled.IndexOf(";" + trendName + ";") == -1)
                {
                    string trendPath = Params.UserBase + Params.TRENDS_DIR + trendName;
                    string trendExtension;
                    // For SimStore scenarios a trend is taken from its .tnd.cy8 file when one
                    // exists on disk. Otherwise the plain .tnd file is used.
                    if (Params.IS_SIMSTORE_SCENARIO && File.Exists(trendPath + ".tnd.cy8"))
                    {
                        trendExtension = ".tnd.cy8";
                    }
                    else
                    {
                        trendExtension = ".tnd"; 
                    }
                    trendPath += trendExtension;
                    try {
                        // The entry name keeps the chosen extension. In unified format the base
                        // name is first mapped by Unified.GetTrendName into the "Trends" area.
                        zipfile.addToZip(trendPath, ToUnifiedFormat ? Unified.GetTrendName(trendName , "Trends") + trendExtension : trendName + trendExtension);
                        alreadyHandled += trendName + ";";
                    } catch (IOException exc) {
                        Params.log(DateTime.Now + " (TCLCodeGenerator.cs) storeScenarioZipped(string): " + exc.Message);
                        notStoredList.Add(trendName + trendExtension + " (trend)");
                    } catch (Exception e) {
                        Params.log(DateTime.Now + " (TCLCodeGenerator.cs) storeScenarioZipped(string): " + e.Message);
                        // Only IO failures count as a missing trend. Any other exception aborts
                        // the whole save with an empty message.
                        throw new System.Exception("");
                    }
                }
            }

            // Add used generic handlers
            alreadyHandled = "";
            foreach (string handler in MainApp.UsedGenericHandlers) {
                if (!alreadyHandled.StartsWith(handler + ";") && alreadyHandled.IndexOf(";" + handler + ";") == -1)
                {
                    string path_in_zip = handler;
                    // In unified format the handler's existing extension is replaced by the
                    // unified handler extension. The source is read from that renamed file. The
                    // classic format keeps the name and uses it unchanged inside the archive.
                    String unifiedFilename = ToUnifiedFormat ? System.Text.RegularExpressions.Regex.Replace(handler, new System.IO.FileInfo(handler).Extension + "$", Unified.HANDLER_FILE_EXTENSION_UNIFIED) : handler;
                    string handlerPath = Params.UserBase + Params.GENERIC_HANDLERS_DIR + unifiedFilename;

                    try {
                            zipfile.addToZip(handlerPath, ToUnifiedFormat ? Unified.GetHandlerName(unifiedFilename, "Handlers") : path_in_zip);
                        alreadyHandled += handler + ";";
                    } catch (Exception e) {
                        Params.log(DateTime.Now + " (TCLCodeGenerator.cs) storeScenarioZipped(string): " + e.Message);
                        notStoredList.Add(handler + " (Generic Handler)");
                    }
                }
            }

            // add used ABC handlers
            alreadyHandled = "";
            foreach (string handler in MainApp.UsedABCHandlers) {
                if (!alreadyHandled.StartsWith(handler + ";") && alreadyHandled.IndexOf(";" + handler + ";") == -1)
                {
                    string unifiedFilename;
                    string handlerPath;
                    if (ToUnifiedFormat)
                    {
                        // ABC, misc and medication handlers are stored by bare name. The classic
                        // format appends the type-specific extension only to the source path, so
                        // the archive entry has no extension.
                        unifiedFilename = handler + Unified.HANDLER_FILE_EXTENSION_UNIFIED;
                        handlerPath = Params.UserBase + Params.AIRWAY_HANDLERS_DIR + unifiedFilename;
                    }
                    else
                    {
                        unifiedFilename = handler;
                        handlerPath = Params.UserBase + Params.AIRWAY_HANDLERS_DIR + handler + Params.AIRWAY_HANDLER_EXTENSION;
                    }

                    try
                    {
                        zipfile.addToZip(handlerPath, ToUnifiedFormat ? Unified.GetHandlerName(unifiedFilename, "Handlers") : unifiedFilename);
                        alreadyHandled += handler + ";";
                    }
                    catch (Exception e)
                    {
                        Params.log(DateTime.Now + " (TCLCodeGenerator.cs) storeScenarioZipped(string): " + e.Message);
                        notStoredList.Add(handler + " (ABC Handler)");
                    }
                }
            }

            // add used misc handlers
            alreadyHandled = "";
            foreach (string handler in MainApp.UsedMiscHandlers) {
                if (!alreadyHandled.StartsWith(handler + ";") && alreadyHandled.IndexOf(";" + handler + ";") == -1)
                {
                    string unifiedFilename;
                    string handlerPath;
                    if (ToUnifiedFormat)
                    {
                        unifiedFilename = handler + Unified.HANDLER_FILE_EXTENSION_UNIFIED;
                        handlerPath = Params.UserBase + Params.VOCAL_SOUND_HANDLERS_DIR + unifiedFilename;
                    }
                    else
                    {
                        unifiedFilename = handler;
                        handlerPath = Params.UserBase + Params.VOCAL_SOUND_HANDLERS_DIR + handler + Params.VOCAL_SOUND_HANDLER_EXTENSION;
                    }

                    try
                    {
                        zipfile.addToZip(handlerPath, ToUnifiedFormat ? Unified.GetHandlerName(unifiedFilename, "Handlers") : unifiedFilename);
                        alreadyHandled += handler + ";";
                    }
                    catch (Exception e)
                    {
                        Params.log(DateTime.Now + " (TCLCodeGenerator.cs) storeScenarioZipped(string): " + e.Message);
                        notStoredList.Add(handler + " (Misc Handler)");
                    }
                }
            }

            // add used medic handlers
            alreadyHandled = "";
            foreach (string handler in MainApp.UsedMedicHandlers) {
                if (!alreadyHandled.StartsWith(handler + ";") && alreadyHandled.IndexOf(";" + handler + ";") == -1) {
                    string unifiedFilename;
                    string handlerPath;
                    if (ToUnifiedFormat)
                    {
                        unifiedFilename = handler + Unified.HANDLER_FILE_EXTENSION_UNIFIED;
                        handlerPath = Params.UserBase + Params.DRUG_HANDLERS_DIR + unifiedFilename;
                    }
                    else
                    {
                        unifiedFilename = handler;
                        handlerPath = Params.UserBase + Params.DRUG_HANDLERS_DIR + handler + Params.DRUG_HANDLER_EXTENSION;
                    }

                    try
                    {
                        zipfile.addToZip(handlerPath, ToUnifiedFormat ? Unified.GetHandlerName(unifiedFilename, "Handlers") : unifiedFilename);
                        alreadyHandled += handler + ";";
                    }
                    catch (Exception e)
                    {
                        Params.log(DateTime.Now + " (TCLCodeGenerator.cs) storeScenarioZipped(string): " + e.Message);
                        notStoredList.Add(handler + " (Medication Handler)");
                    }
                }
            }

            // add used sounds to zip file
            alreadyHandled = "";
            foreach(string sound in MainApp.UsedVocalSounds) {
                if(!alreadyHandled.StartsWith(sound + ";") && alreadyHandled.IndexOf(";" + sound + ";") == -1) {
                    try {
                        string ext = ".voc";
                        // A .wav in the temporary sounds folder is preferred. Otherwise the .voc
                        // name is tried.
                        if (File.Exists(Params.SOUNDS_DIR_TEMP + sound + ".wav"))
                        {
                            ext = ".wav";
                        }

                        if (ToUnifiedFormat)
                        {
                            string tempSoundFile = Unified.ConvertAudio(Params.SOUNDS_DIR_TEMP + sound + ext);
                            // A sound that fails conversion is logged to the unified conversion
                            // log and skipped. It is neither added to notStoredList nor marked as
                            // handled.
                            if (tempSoundFile == null)
                            {
                                Unified.log(Unified.LogCategoryEnum.Conversion, "Could not convert vocal sound: " + sound + ext);
                                continue;
                            }

                            string fileNameOnly = Path.GetFileName(tempSoundFile);
                            zipfile.addToZip(Params.SOUNDS_DIR_TEMP + fileNameOnly, Unified.GetVocalSoundsName(fileNameOnly));
                        }
                        else
                        {
                            zipfile.addToZip(Params.SOUNDS_DIR_TEMP + sound + ext, sound + ext);
                        }

                        alreadyHandled += sound + ";";
                    }catch(Exception e){
                        Params.log(DateTime.Now + " (TCLCodeGenerator.cs) storeScenarioZipped(string): " + e.Message);
                        notStoredList.Add(sound + ".wav (Vocal Sound)");
                    }
                }
            }


            // --- Vocal sounds used on the remote control ---
            if (MainApp.SaveMenus && !Params.loadedRemoteIniFile.Equals(""))
            {
                // alreadyHandled is not reset here, so sounds already stored from UsedVocalSounds
                // are skipped. Remote-control sounds are always taken as .wav files.
                string[] soundsOnRemoteControlArray = (string[])XMLRemoteControl.GetUsedSoundsOnRemoteControl(Params.GetTempURL() + Params.loadedRemoteIniFile).ToArray(typeof(string));
                foreach (string sound in soundsOnRemoteControlArray)
                {
                    if (!alreadyHandled.StartsWith(sound + ";") && alreadyHandled.IndexOf(";" + sound + ";") == -1)
                    {
                        try
                        {
                            zipfile.addToZip(Params.SOUNDS_DIR_TEMP + sound + ".wav", ToUnifiedFormat ? Unified.GetVocalSoundsName(sound + ".wav") : sound + ".wav");
                            alreadyHandled += sound + ";";
                        }
                        catch (Exception e)
                        {
                            Params.log(DateTime.Now + " (TCLCodeGenerator.cs) storeScenarioZipped(string): " + e.Message);
                            notStoredList.Add(sound + ".wav (Vocal Sound used on Remote Control)");
                        }
                    }
                }
            }
            // --- Vocal sounds used on the remote control - END ---


            // save used x-ray files to zip file
            alreadyHandled = "";
            // Each entry maps a file name to a UsedFileItem whose Fullpath is read. Inside the
            // archive the file goes under "XRay\", and unified format maps that name further.
            foreach (DictionaryEntry usedXRayFile in ExternalFileManager.get().UsedXRayFileTable) {
                string fileName = (string) usedXRayFile.Key;
                string name_in_zip = "XRay\\" + fileName;
                if (!alreadyHandled.StartsWith(fileName + ";") && alreadyHandled.IndexOf(";" + fileName + ";") == -1) {
                    try {
                        zipfile.addToZip(((UsedFileItem) usedXRayFile.Value).Fullpath, ToUnifiedFormat ? Unified.GetRadiologiesName(name_in_zip) : name_in_zip);
                        alreadyHandled += fileName + ";";
                    } catch (Exception e) {
                        Params.log(DateTime.Now + " (TCLCodeGenerator.cs) storeScenarioZipped(string): " + e.Message);
                        notStoredList.Add(fileName + " (XRay Image)");
                    }
                }
            }

            // save used media files to zip file
            alreadyHandled = "";
            foreach (DictionaryEntry usedMediaFile in ExternalFileManager.get().UsedMediaFileTable) {
                string fileName = (string) usedMediaFile.Key;
                string name_in_zip = "MediaFiles\\" + fileName;
                if (!alreadyHandled.StartsWith(fileName + ";") && alreadyHandled.IndexOf(";" + fileName + ";") == -1) {

                    try {
                        zipfile.addToZip(((UsedFileItem) usedMediaFile.Value).Fullpath, ToUnifiedFormat ? Unified.GetMediasName(name_in_zip) : name_in_zip);
                        alreadyHandled += fileName + ";";
                    } catch (Exception e) {
                        Params.log(DateTime.Now + " (TCLCodeGenerator.cs) storeScenarioZipped(string): When storing media files. Message is");
                        Params.log("    " + e.Message);
                        notStoredList.Add(fileName + " (Media file)");
                    }
                }
            }

            //Save Sound Preset File if marked for save
            try
            {
                // The flag is cleared before zipping, so a failed attempt is not retried on the
                // next save. The outer empty catch keeps any failure in the preset manager from
                // stopping the save.
                if (soundPresetManager.get().SavedPresetFileOnSave)
                {
                    soundPresetManager.get().SavedPresetFileOnSave = false;
                    try
                    {
                        zipfile.addToZip(FolderManager.get().getSoundPresetFileInfo(false).FullName, FolderManager.get().getSoundPresetFileInfo(true).Name);
                    }
                    catch (Exception e)
                    {
                        notStoredList.Add(FolderManager.get().getSoundPresetFileInfo(true).FullName + " (Sound Preset File)");
                        // The MessageBox.Show arguments are the message text followed by the
                        // caption.
                        MessageBox.Show("Error", "Zipping the sound preset file failed with the following exception: " + e.Message);
                    }
                }
            }
            catch (Exception) { }
            
            MainApp.showLoadSaveStatus(80);
            
            // Print only used events, or remove completely
            ArrayList eventList = MainApp.UserEvents;
            // Sorting puts equal names next to each other, and the backward loop then removes the
            // later copy of each pair. Example: ["b","a","b"] sorts to ["a","b","b"]; i=2 matches
            // i=1 and is removed, leaving ["a","b"].
            eventList.Sort();
            for (int i = eventList.Count - 1; i > 0; i--) {
                if ((String)eventList[i] == (String)eventList[i - 1]) {
                    eventList.RemoveAt(i);
                }
            }

            // Example: ["a","b"] becomes "a;b;". Every name, including the last, is followed by
            // ';'.
            string usedEventsText = "";
            foreach (string l in eventList) {
                usedEventsText += l + ";";
            }

            //Comment Scale for use with tag Comment
            string txData = DebriefCommentAction.getScaleString();
            // The comment-scale entry is written in both formats, and only when the scale string
            // is not empty.
            if (txData != "")
            {
                byte[] bytesScale = EncoderToUse.GetBytes(txData);
                zipfile.addBytesToZipEntry("CommentScale.txt", bytesScale);
            }

            //Used events not needed in unified format
            if (!ToUnifiedFormat)
            {
            // The tcl runner can't handle empty UsedEvents
            if (usedEventsText != "") {
                byte[] bytesOfUsedEvents = EncoderToUse.GetBytes(usedEventsText);
                zipfile.addBytesToZipEntry("UsedEvents.txt", bytesOfUsedEvents);
            }
            }


            // Write comment to Zip file

			// 0005739_rev_01: Store in comment file. No '\n' but '\t' instead. Charset.utf8.                
            if (!ToUnifiedFormat)
            {
                // Line breaks are flattened so the comment fits on one line. Example: "a\r\nb"
                // first loses the '\r' and then becomes "a\tb".
                byte[] bytesOfComment = EncoderToUse.GetBytes(Comment.Replace("\r", "").Replace("\n", "\t"));
                zipfile.addBytesToZipEntry("Comment.txt", bytesOfComment);
            }

            // Save Monitor Layout to zip file
            if (MainApp.monitorLayoutData != string.Empty) {
                try {
                    // The entry is named "MonitorLayout.monlt" in unified format and "monitor.txt"
                    // in classic. A failure here is only logged.
                    byte[] bytesOfMonitorLayoutData = EncoderToUse.GetBytes(MainApp.monitorLayoutData);
                    zipfile.addBytesToZipEntry(ToUnifiedFormat ? "MonitorLayout.monlt" : "monitor.txt", bytesOfMonitorLayoutData);
                } catch (Exception e) {
                    Params.dbPriOut("Unable to store Monitor Layout Definition", 3);
                    Params.log(DateTime.Now + " (TCLCodeGenerator.cs) StoreScenarioZipped(string): Unable to save monitor layout file.");
                    Params.log("    " + e.Message);
                }
            }

            // Save Patient Descr to zip file
            if (Params.loadedPatientDescrFile != string.Empty) {
                try {
                    // The patient description and the image are read from the temp location under
                    // fixed entry names. If the description fails, the image is not attempted
                    // either.
                    zipfile.addToZip(Params.GetTempURL() + Params.loadedPatientDescrFile, Params.SCENARIO_PERSONALIA_FILE);

                    if (Params.loadedPatientImageFile != string.Empty) {
                        string name = Params.PATIENT_IMAGE_FILE;
                        // The stored image name is PATIENT_IMAGE_FILE plus the loaded file's
                        // extension. Example: "photo.jpg" gives PATIENT_IMAGE_FILE + ".jpg". A
                        // name with no '.' gets no extension.
                        int pos = Params.loadedPatientImageFile.LastIndexOf(@".");
                        if (pos != -1) {
                            name += Params.loadedPatientImageFile.Substring(pos);
                        }
                        zipfile.addToZip(Params.GetTempURL() + Params.loadedPatientImageFile, name);
                    }
                } catch (Exception e) {
                    Params.dbPriOut("Unable to store Patient Description", 3);
                    Params.log(DateTime.Now + " (TCLCodeGenerator.cs) StoreScenarioZipped(string): Unable to save patient description or patient image file(s).");
                    Params.log("    " + e.Message);
                }
            }

            // Save PatientInfo to zip file (Unified Format)
            try
            {
                // Added in both formats whenever the scenario info file exists on disk.
                if (File.Exists(Unified.SCENARIO_INFO_FILE_PATH))
                {
                    zipfile.addToZip(Unified.SCENARIO_INFO_FILE_PATH, Unified.SCENARIO_INFO_FILE);
                }
            }
            catch (Exception e)
            {
                Params.dbPriOut("Unable to store Scenario Info", 3);
                Params.log(DateTime.Now + " (TCLCodeGenerator.cs) StoreScenarioZipped(string): Unable to save Scenario Info file.");
                Params.log("    " + e.Message);
            }


            // Save menus
            if (MainApp.SaveMenus && !ToUnifiedFormat) {
                // Menus go into the archive only for classic saves with menu saving on. An IO
                // failure shows a message and the save goes on; any other failure aborts the save.
                try {
                    if (!Params.loadedABCMenuFile.Equals("")) {
                        zipfile.addToZip(Params.GetTempURL() + (Params.loadedABCMenuFile), "abc.xml");
                    }

                    if (!Params.loadedMiscMenuFile.Equals("")) {
                        zipfile.addToZip(Params.GetTempURL() + (Params.loadedMiscMenuFile), "misc.xml");
                    }

                    if (!Params.loadedMedicMenuFile.Equals("")) {
                        zipfile.addToZip(Params.GetTempURL() + (Params.loadedMedicMenuFile), "medic.xml");
                    }

                    if (!Params.loadedRemoteIniFile.Equals("")) {
                        zipfile.addToZip(Params.GetTempURL() + (Params.loadedRemoteIniFile), "remote.xml");
                    }
                } catch (IOException e) {
                    Params.log(DateTime.Now + " (TCLCodeGenerator.cs) storeScenarioZipped(string): " + e.Message);

                    MessageBox.Show(Params.resTranslate("Unable to save menus. Missing files."));
                } catch (Exception e) {
                    Params.log(DateTime.Now + " (TCLCodeGenerator.cs) storeScenarioZipped(string): " + e.Message);

                    throw new System.Exception("");
                }
            }

            // Save common actions
            if (!ToUnifiedFormat && CommonActionsHandler.get().CommonActionsList.Count > 0)
            {

                // The common-action files are written to disk first so the archive gets their
                // current contents. Only the two recognised file names are stored, each at the
                // archive root.
                CommonActionsHandler.get().saveAllFiles();
                try
                {
                    ArrayList filenames_to_zip = CommonActionsHandler.get().getFilenames();
                    foreach (String filename in filenames_to_zip)
                    {
                        if (filename.EndsWith("commonActions.xml"))
                        {
                            zipfile.addToZip(filename, "commonActions.xml");
                        }
                        else if (filename.EndsWith("actionEditorAdds.xml"))
                        {
                            zipfile.addToZip(filename, "actionEditorAdds.xml");
                        }
                    }
                }
                catch (IOException e)
                {
                    Params.log(DateTime.Now + " (TCLCodeGenerator.cs) storeScenarioZipped(string): " + e.Message);

                    MessageBox.Show(Params.resTranslate("Unable to save common actions. Missing file."));
                }
                catch (Exception e)
                {
                    Params.log(DateTime.Now + " (TCLCodeGenerator.cs) storeScenarioZipped(string): " + e.Message);

                    throw new System.Exception("");
                }
            }

            try
            {
                // The CTG presets entry is added in both formats when Unified returns content. A
                // failure is only logged.
                string content = Unified.GetCtgPresetsFile();
                if (content != null)
                {
                    zipfile.addBytesToZipEntry("CtgPresets.xml", EncoderToUse.GetBytes(content));
                }
            }
            catch (Exception e)
            {
                Params.log(DateTime.Now + " (TCLCodeGenerator.cs) storeScenarioZipped(string), unable to save ctg presets: " + e.Message);
            }

            // Missing assets do not fail the save. They set a nonzero process exit code and are
            // written to the unified log under a header chosen by the runtime mode.
            if (notStoredList.Count > 0) {
                Environment.ExitCode = -1;
                string missingFilesString;
                if (RuntimeModeController.IsScenarioMode())
                {
                    missingFilesString = Params.resTranslate("usedFilesMissingInScenario");
                }
                else
                {
                    string resource_name = zipName;
                    // Outside scenario mode the message names the archive relative to the handler
                    // directory. Example: for ".../<HANDLER_DIR>/sub/x.zip" the name becomes
                    // "sub/x.zip". A match at index 0 is not trimmed.
                    int handlerDirLastIndex = zipName.LastIndexOf(String.Concat(System.IO.Path.DirectorySeparatorChar, Params.HANDLER_DIR));
                    if (handlerDirLastIndex > 0)
                    {
                        resource_name = zipName.Substring(handlerDirLastIndex + Params.HANDLER_DIR.Length + 1);
                    }
                    missingFilesString = String.Format(Params.resTranslate("usedFilesMissingInHandler"), resource_name);
                }
                foreach (string s in notStoredList) {
                    missingFilesString += s + "\r\n";
                }
                Unified.log(Unified.LogCategoryEnum.Misc, missingFilesString);
            }
            MainApp.showLoadSaveStatus(100);
        }
	} // storeScenarioZipped


		// Add <CarriageReturn> in front of every <NewLine>
		private StringBuilder addCarriageReturn(StringBuilder b) 
		{
			// Inserts '\r' before each '\n' and then steps past the shifted '\n' so it is not
			// found again. Example: "a\nb": at i=1 the insert gives "a\r\nb", i moves to the '\n'
			// at 2, and the loop goes on from 3.
			for(int i = 0; i < b.Length; i++)
				if(b[i] == '\n') 
				{
					b.Insert(i, '\r');
					i++;
				}

			return b;
		} // addCarriageReturn

		// checks expect and state. Returns false in case of error
		private bool checkExpectAndState(string r, string s) {
			// Returns true only when both the result code and the destination state are non-null,
			// non-empty and not a single space. WriteProcedure uses this to decide whether an
			// output gets a transition and its real expect code.
			if(r == null) {
				return false;
			}
			if(r.Length < 1) {
				return false;
			}
			if(r == "") {
				return false;
			}
			if(r == " ") {
				return false;
			}

			if(s == null) {
				return false;
			}
			if(s.Length < 1) {
				return false;
			}
			if(s == "") {
				return false;
			}
			if(s == " ") {
				return false;
			}
			return true;
		} // checkExpectAndState

		/// <summary>
		/// Template paths, relative to Params.CodeBase. The prolog feeds the start of the classic
		/// scenario, and the procedure template is expanded once for each frame.
		/// </summary>
		private const string workDir = @"template\";
		private const string prologFileName = workDir + "scenarioProlog.tcl";
		private const string procedureFileName = workDir + "procedureProlog.tcl";

		/// <summary>
		/// Main scenario text, shared by the prolog, WriteProcedure and the archive writer.
		/// </summary>
		StringBuilder theScenario = new StringBuilder();
		/// <summary>
		/// Accumulates one Tcl state block per procedure, each dispatching on $Result to the next
		/// state.
		/// </summary>
		StringBuilder mainLoop = new StringBuilder();
		string  ScenarioFileName="";
		string  outputFileName="";
		String  CodeGenVersion;
		String MinimumRunnerVersion;
		String userConvention;
		string  Comment="";
		string  ProcName="Undefined";
		string  actionStatements="";
		string  eventHandlingStatements="";
		string  ScenarioDiagram="";
		/// <summary>
		/// Set by WriteProcedure only for the start frame, to that frame's "_State" name.
		/// </summary>
		string  InitialState="";
		bool    ToUnifiedFormat;

		ArrayList returnValues = new ArrayList();
		/// <summary>
		/// resultStates and expectStatements receive one entry for each output event handled by
		/// WriteProcedure, in event order.
		/// </summary>
		ArrayList resultStates = new ArrayList();
		ArrayList expectStatements = new ArrayList();
		/// <summary>
		/// Raw lines of the procedure template. Only loadProcedureProlog fills this list; while it
		/// is empty, WriteProcedure appends no procedure text.
		/// </summary>
		ArrayList procCode = new ArrayList();

		/// <summary>
		/// Appends every template line to procCode, so a second call doubles the template. Open
		/// failures are logged and rethrown with translated messages.
		/// </summary>
		private void loadProcedureProlog() {
			string fileName = Params.CodeBase + procedureFileName;
			fileName.Replace('/', System.IO.Path.DirectorySeparatorChar);
			StreamReader reader = null;
			Encoding u8EncoderToUse = null;
			try {
				u8EncoderToUse = Params.ENCODING;
				reader = new StreamReader(fileName, u8EncoderToUse, false);
			} catch(DirectoryNotFoundException e) {
				Params.log(DateTime.Now + " (TCLCodeGenerator.cs) loadProcedureProlog(): " + e.Message);
				throw new IOException(Params.resTranslate("DirNotFoundText") + e.Message);
			} catch(FileNotFoundException e) {
				Params.log(DateTime.Now + " (TCLCodeGenerator.cs) loadProcedureProlog(): " + e.Message);
				throw new IOException(Params.resTranslate("FileNoFoundCommaText") +e.FileName);
			} catch(IOException e) {
				Params.log(DateTime.Now + " (TCLCodeGenerator.cs) loadProcedureProlog(): " + e.Message);
				throw new Exception(Params.resTranslate("CannotOpenText") + procedureFileName);
			} // catch

			using(reader) {
				string line;
				while ((line = reader.ReadLine()) != null)
					procCode.Add(line);
			}
		}

		/// <summary>
		/// For one frame this adds a state block to mainLoop, then builds the if/elseif event chain
		/// and the action list. It then expands the procedure template with them and appends the
		/// result to theScenario. Because %eventHandling% and %actionStatements% come from this
		/// frame's fields, the template expansion must happen after they are built.
		/// </summary>
		public void WriteProcedure(FrameIconComponent proc) {
			ProcName = proc.nativeID;
			if (proc.nativeID.Equals(Params.resNoTranslate("INTERNALNAME_STARTFRAME"))) {
                InitialState = ProcName + "_State";
			}
			StringBuilder eventStr = new StringBuilder();
			string outputComment="";
			mainLoop.Append("\t\t" + ProcName + "_State { \n\t\t\tset Result [" + ProcName + "]\n");
			ArrayList arrayList = new ArrayList();
			string result="";

			// for all outputEvents and collect info about expect-result and result
			foreach(MyCanvas outputEvent in proc.outputEvents) {
				if (outputEvent.OutputText != null && !outputEvent.OutputText.Equals("")) {
					// Output fields are numbered from 1, and the result code is built from the
					// zero-based number. Example: outputField 2 gives outputNo 1 and the result
					// "01". An empty output text gives an empty result, which has no transition.
					int outputNo = outputEvent.outputField - 1;
					if (outputNo > 9)
						result = (outputNo % 10).ToString() + outputNo.ToString();
					else
						result = "0" + outputNo.ToString();
				} else {
					result = "";
				}
				// add found result to result list
				arrayList.Add(result);

				// get connection information for this event
				ArrayList outputEventConnectionList = proc.GetConnectionsToFrameFromOutput(proc, outputEvent.outputField);

				// lookup the name of the destination procedure
				string destinationProcedure = determineDestination(outputEventConnectionList);
				// The destination is recorded even when it is empty. This keeps resultStates
				// aligned one-to-one with the output events.
				resultStates.Add(destinationProcedure);

                // generate:  if { $results == "01" } { set State checkBP_State } ...
                if (checkExpectAndState(result, destinationProcedure))
					mainLoop.Append("\t\t\tif { $Result == \"" + result + "\" } { set State " + destinationProcedure + " }\n");

				// variable declarations for later
				string expect = "";
				string currentOutputText = outputEvent.CommentOutputText;

				// see function documentation for details on why the check is done
				if (checkExpectAndState(result, destinationProcedure)) {
					// When the output is valid, the frame's own Tcl condition is used, and a
					// comment line carrying the output text as hex escapes is added to its branch.
					expect = outputEvent.OutputCode;
					if (currentOutputText != null)
						outputComment = "\t" + currentOutputText + " {" + convertToHexString(outputEvent.OutputText) + "}\n";
					else
						outputComment = "";
				} else {
					// "0" is false in Tcl, so the branch for an invalid output is emitted but
					// never taken.
					expect = "0";
				}

				// add found expect conditions to list
				expectStatements.Add(expect);

				// add expect condition to if/elif loop in event handler
				if (eventStr.Length==0)
					eventStr.Append("if { " + expect + " } {\n");
				else
					eventStr.Append(" elseif { " + expect + " } {\n");

				// Every branch clears PreviousProcedure and sets Result to that output's code. The
				// state block in mainLoop then uses Result to choose the next state.
				eventStr.Append("\t set PreviousProcedure \"\"\n");
				eventStr.Append("\t set Result \"" + result + "\"\n");
				eventStr.Append(outputComment);
				eventStr.Append("\t}");
            }
            // Closes the chain and the enclosing template block. With no output events the text is
            // only this closing part.
            eventStr.Append("\n\t}\n");
            eventHandlingStatements = eventStr.ToString();
            mainLoop.Append("\t\t}\n");
            actionStatements = buildActionStatement(proc);

			// Each template line is expanded with the current frame's macros and ends with '\n'.
			int total = procCode.Count;
			for(int i=0; i<total; i++) {
				string line = (string)procCode[i];
				line = ExpandMacros(line);
				theScenario.Append(line + "\n");
			}
		} // WriteProcedure

		/// <summary>
		/// The first action in the list is skipped, and numbering starts at 1. After each action
		/// the index advances by the action's ID count plus its ExtraLines. Each action's code is
		/// preceded by a "#Action: n" line.
		/// </summary>
		private string buildActionStatement(FrameIconComponent fi) {
			string actionStatements_local = "";
			bool trend_action_made_once = false;
			bool skip_first = true;
			int index = 0;
			foreach(ActionListObject action in fi.actionList) {
				if (skip_first) {
				    index++;
				} else {

					string s = action.AssociatedCode;
                    // Debrief-comment actions get the text of the frame-0 output connected to this
                    // frame as a braced hex string, or "{}" when there is none.
                    if (s.StartsWith("SendDebriefCommentAction")) {
                        string dbcomment = "";
                        if (fi.getFrame0OutputConnectedToMe() != null) {
                            string outputText = fi.getFrame0OutputConnectedToMe().OutputText;
                            if (outputText == null) {
                                outputText = "";
                            }
                            dbcomment = convertToHexString(outputText);
                        }
                        s += " {" + dbcomment + "}";
                    }
					//This is for Trendrunner. Only want single SendTrend actions, but all GenericActions. Shouldn't Break Tcl-runner.
					if (s.StartsWith("SendTrendAction") && !s.EndsWith("after 500")) {
						trend_action_made_once = true;
						actionStatements_local += "#Action: " + index + "\n";
						actionStatements_local += "\t\t" + s + " \n";
					} else if (s.StartsWith("SendTrendAction") && s.EndsWith("after 500")) {
						actionStatements_local = "\t\t" + s + " \n" + actionStatements_local;
						actionStatements_local = "#Action: " + index + "\n" + actionStatements_local;
					} else {
						if (trend_action_made_once) {
							actionStatements_local = "\t\t" + s + " \n" + actionStatements_local;
							actionStatements_local = "#Action: " + index + "\n" + actionStatements_local;
						} else {
							actionStatements_local += "#Action: " + index + "\n";
							actionStatements_local += "\t\t" + s + " \n";
						}
					}
					index += action.getIDAsArray().Length + action.ExtraLines;
				}
				skip_first = false;
			}
			return actionStatements_local;
		} // buildActionStatement

		/// <summary>
		/// Encodes s with Params.ENCODING and writes each byte as "\x" plus two uppercase hex
		/// digits, so any text can sit inside Tcl braces. Example: byte 10 gives "A", padded to
		/// "\x0A".
		/// </summary>
		private string convertToHexString(string s) {
			byte [] bytes = null;
			try {
				bytes = Params.ENCODING.GetBytes(s);
			} catch (NotSupportedException e) {
				Params.log(DateTime.Now + " (TCLCodeGenerator.cs) convertToHexString(string): " + e.Message);
				Console.WriteLine(e);
            } // catch

            System.IO.StringWriter writer = new System.IO.StringWriter();

			for(int i=0; i<bytes.Length; i++) {
				writer.Write(@"\x");
				string b= null;
				if (bytes[i] < 0) {
					b = String.Format("{0:X}", bytes[i]+256);
				} else {
					b = String.Format("{0:X}", (int)(bytes[i]));
				} // if! else!
				if(b.Length < 2) {
					b = "0" + b;
				} // if!
				writer.Write(b);
			} // for!

			s = writer.ToString();
			return s;
		} // convertToHexString()

		/// <summary>
		/// Only the first connection is used. The state name is the destination's nativeID plus
		/// "_State", and an empty string is returned when there is no connection.
		/// </summary>
		public string determineDestination(ArrayList conn) {
			// still cheating here. Should elect the correct destination from a selection (if we ever will have first class routers)
			// but this will do for now...
			if (conn == null)
				return "";
			if (conn.Count < 1)
				return "";

            return ((Connection)conn[0]).destComponent.nativeID + "_State";
		} // determineDestination()


		/// <summary>
		/// Appends the expanded prolog template to theScenario. If the reader cannot be opened, the
		/// save fails. An IO error while reading keeps the lines already appended.
		/// </summary>
		public void WriteScenarioProlog() {
			string fileName = Params.CodeBase + prologFileName;
			fileName.Replace('/', System.IO.Path.DirectorySeparatorChar);

			StreamReader reader = null;
			Encoding EncoderToUse = null;
			try {
				EncoderToUse = Params.ENCODING;
				reader = new StreamReader(fileName, EncoderToUse, false);
			} catch(IOException e) {
				Params.log(DateTime.Now + " (TCLCodeGenerator.cs) WriteScenarioProlog(): " + e.Message);
				throw new Exception(Params.resTranslate("CannotOpenText") + fileName);
			} catch (Exception e) {
				Params.log(DateTime.Now + " (TCLCodeGenerator.cs) WriteScenarioProlog(): " + e.Message);
			}

			if (reader == null) {
				throw new Exception(Params.resTranslate("CannotOpenText") + fileName);
			}

			using(reader) {
				try {
					string inLine = "";
					while ((inLine = reader.ReadLine()) != null) {
						inLine = ExpandMacros(inLine);
						theScenario.Append(inLine  + "\n");
					}
				} catch(IOException e) {
					Params.log(DateTime.Now + " (TCLCodeGenerator.cs) WriteScenarioProlog(): " + e.Message);
				} // catch
			} // using
		} // WriteScenarioProlog()

		// Add "real" info of current diagram
		public string ExpandMacros(string InLine) {
			// The placeholders are replaced in a fixed order. Text inserted by an earlier macro,
			// such as the diagram, is also scanned for the later ones, so a "%Comment%" inside the
			// diagram is expanded too.
			InLine = Replace(InLine, "%ScenarioFileName%", ScenarioFileName);
			InLine = Replace(InLine, "%Diagram%", ScenarioDiagram);

			DateTime cur_time = DateTime.Now;
			// "G" gives the current culture's general date with long time, so the stamp depends on
			// the machine's locale.
			string year_type = cur_time.ToString("G", CultureInfo.CurrentCulture);
			InLine = Replace(InLine, "%Date%", year_type);

  			InLine = Replace(InLine, "%CODEGEN_VERSION%", CodeGenVersion);
  			InLine = Replace(InLine, "%MINIMUM_RUNNER_VERSION%", MinimumRunnerVersion);
			DateTime locBuildDate = new DateTime(0);
			String locBuildVersion="";
			String locBuildBranch="";
			ScenEdit.Get().getBuildInfo(ref locBuildVersion, ref locBuildBranch, ref locBuildDate);
			string locAddText = @"built at {0:r}";
			// Produces "version branch built at <date>", with the build date in RFC 1123 format
			// ("r").
			InLine = Replace(InLine, "%EDITOR_VERSION%", locBuildVersion + " " + locBuildBranch + " " + String.Format(locAddText, locBuildDate));
  			InLine = Replace(InLine, "%USER_CONVENTION%", userConvention);

			InLine = Replace(InLine,"%Comment%",Comment);

			// The macro %ProcName% is changed to the name of the current procedure
			InLine = Replace(InLine,"%ProcName%",ProcName);
			InLine = Replace(InLine,"%eventHandling%",eventHandlingStatements);
			InLine = Replace(InLine,"%actionStatements%",actionStatements);

			return InLine;
		} // ExpandMacros()

		/// <summary>
		/// Replaces every occurrence by applying the single-replacement step until the string stops
		/// changing. Example: replacing "%X%" with "1" in "%X%-%X%" takes two changing passes and a
		/// third unchanged one.
		/// </summary>
		public string Replace(string src, string what, string to){
			string result = src;
			bool done = false;
			while(!done){
				string oneGlobalLoopTo = result;
				result = replaceFn(result, what, to);
				if(result.Equals(oneGlobalLoopTo)) done = true;
			};
			return result;
		} // replace

		/// <summary>
		/// Replaces only the first, ordinal-by-culture IndexOf match, and returns src unchanged
		/// when there is no match.
		/// </summary>
		private string replaceFn(string src, string what, string to){
			int index;
			if ((index = src.IndexOf(what))!=-1) {
				return src.Substring(0, index) + to + src.Substring(index+what.Length);
			}
			return src;    // No replacements
		} // replaceFn()

		/// <summary>
		/// Version strings of the current scenario format for each product, copied from Params when
		/// the class is initialised.
		/// </summary>
		public static string CurrentCodeGenVersion_SimMan = Params.SCENARIO_VERSION_STRING_SIMMAN;
		public static string CurrentCodeGenVersion_SimBaby = Params.SCENARIO_VERSION_STRING_SIMBABY;

        /// <summary>
        /// Tcl snippets for generated code: an assignment that does nothing, and comparisons that
        /// always evaluate to false and to true.
        /// </summary>
        public static string TCLNothing() {return "set im_just_a_dummy_expression_i_do_nothing 0";}
        public static string TCLFalse() {return @"""0"" == ""1""";}
        public static string TCLTrue() {return @"""1"" == ""1""";}

	} // TCLCodeGenerator
} // SimMan
