/*
 * Loads a saved scenario diagram into the design area and writes it back out, either as the
 * sectioned text format or as the unified scenario object. createDiagramFromFile reads plain text
 * for .tcl and .scn names and treats any other name as a zip archive. It then runs a mode-specific
 * version conversion and walks the text line by line. Section markers hand the shared tokenizer to
 * loadFrameIconComponents, loadCustomEvents or loadConnections, and each reads until its own end
 * marker. createStringFromDiagram writes the same section layout. CreateUnifiedFormatFromDiagram
 * builds a ScenarioFile and writes patient and info XML into the temp folder. Both writers rename
 * each frame's nativeID to an internal name ordered by frame number, then restore the originals
 * from a StringDictionary, so panel2's controls must not change in between.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text;
using Zalrevel.ManikinCapabilitiesLib;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using ElteNo;
using System.Collections.Generic;



using System.Xml;

using LiquidTechnologies.Runtime;
using System.Security;



using static Zalrevel.ManikinCapabilitiesLib.Enumerations;



namespace SimMan
{
    /// <summary>
    /// This is the main form of the ScenarioEditor application.
    /// </summary>
    /// 
    public partial class ScenEdit : System.Windows.Forms.Form
    {
        /// <summary>
        /// Clears the current diagram and creates a new one from the supplied file.
        /// </summary>
        /// <param name="filename">A string specifying the name of the file holding a diagram</param>
        /// <returns>A value of "true" indicates a successful load</returns>
        public bool createDiagramFromFile(string filename, string path, out string Comment)
        {
            // Comment stays null unless a zip comment or a VITALSIM comment line is found.
            // ConversionOK is reset so a failure from an earlier load does not carry over, and it
            // goes false only when a ScenarioConversionException is caught.
            Comment = null;
            ConversionOK = true;

            // Was3GScenario reads the first character of this version string, so it reflects
            // whatever this load stores there rather than the previously loaded scenario.
            setLoadedScenarioCodeGenVersionString(ScenEdit.NoVersion);


            Params.dbPriOut("Removed current diagram from design area.", 2);
            // The clear happens before the try, so every load starts from an empty panel2. The
            // catch block clears again to drop frames that were created before a parse error.
            deleteCurrentDiagram();                     // Clear the design area of any existing diagram.
            
            SupportClass.Tokenizer st;
	
            try
            {
                TCLCodeLoader loader = TCLCodeLoader.Get(this);
                String str = null;

                // The extension test is case-sensitive, so a name such as "A.TCL" fails both
                // checks and falls through to the zip branch.
                if (filename.EndsWith(".tcl"))
                {
                    str = loader.loadFile(filename, path);
                }
                else if (filename.EndsWith(".scn"))
                {
                    str = loader.loadFile(filename, path);
                }
                else
                {
                    if (RuntimeModeController.IsSimManMode())
                    {
                        str = loader.loadScenarioDataFromZip(filename, path);
                        str = new SimManVersionConverter(this).convert(str, true);
                    }
                    str = loader.loadFileFromZip(filename, path);

                    // rawComment holds the archive comment as raw bytes. Whether it is decoded as
                    // UTF-8 or with the other text encoding depends on Was3GScenario and on the
                    // round-trip test below.
                    if (loader.rawComment != null)
                    {
                        bool utf8 = false;
                        if (Was3GScenario)
                        {
                            //Heuristic to determine that raw data is utf8
                            //If raw date can be encoded as utf8 and when decoded,
                            //can be reencoded to raw, then it is acutally utf8 format
                            string sNew = System.Text.Encoding.UTF8.GetString(loader.rawComment);
                            // Only lengths are compared, not bytes. For example, a lone byte 0xE9
                            // is not valid UTF-8, so it decodes to the replacement character,
                            // which re-encodes to 3 bytes; 3 differs from 1, so utf8 stays false.
                            if (System.Text.Encoding.UTF8.GetBytes(sNew).Length == loader.rawComment.Length)
                            {
                                utf8 = true;
                            }
                        }

                        Encoding encoding = Unified.getTextEncoding(utf8);
                        // Line breaks in the comment are stored as tabs.
                        // CreateUnifiedFormatFromDiagram turns tabs back into CRLF for
                        // ShortDescription, so a genuine tab in the archive comment comes out as a
                        // line break there.
                        Comment = encoding.GetString(loader.rawComment).Replace("\r\n", "\t");
                    }

                    // A non-empty name means a patient description is read from the temp folder
                    // under that name. patientDescStruct later drives the ScenarioPatient built in
                    // CreateUnifiedFormatFromDiagram.
                    if (Params.loadedPatientDescrFile != "")
                    {
                        patientDescStruct = PatientDescription.ReadPatientFromXML(Params.GetTempURL() + Params.loadedPatientDescrFile);
                    }

                    // The parsed layout is kept in monitorLayoutDescription, which
                    // CreateUnifiedFormatFromDiagram copies into the scenario's MonitorLayout.
                    if (monitorLayoutData != "")
                    {
                        monitorLayoutDescription = MonitorSelection.GetLayoutDescFromData(monitorLayoutData);
                    }
                }

                // This conversion runs for text and zip sources alike, with false as the second
                // argument. Modes other than SimMan and SimBaby use the loaded text unchanged.
                try
                {
                    if (RuntimeModeController.IsSimManMode())
                    {
                        str = new SimManVersionConverter(this).convert(str, false);
                    }
                    else if (RuntimeModeController.IsSimBabyMode())
                    {
                        str = new SimBabyVersionConverter(this).convert(str, false);
                    }
                }
                catch (ScenarioConversionException e)
                {
                    e.ToString();
                    // A conversion failure returns false without calling loadFrame0, unlike the
                    // empty-scenario case below, so the design area is left empty.
                    ConversionOK = false;
                    Unified.log(Unified.LogCategoryEnum.Fatal, e.Message);
                    return false;
                }

                //When scenario is from delphi, the scenario name label is cleared
                if (str == "dummyUniqueString_ghfdhkj")
                {
                    // The loader's sentinel string means there is no diagram text to parse. The
                    // label is cleared and the method reports success without running setNindex or
                    // the tokenizer loop.
                    this.scenarioNameLabel.Text = String.Empty;
                    return true;
                }

                // Whitespace-only content counts as empty. Frame 0 is loaded so the editor still
                // has a start frame, and the load is reported as failed.
                if (str.Trim().Equals(string.Empty))
                {
                    Params.dbPriOut("Saved scenario contains no info.", 2);
                    loadFrame0();
                    setNindex();

                    Unified.log(Unified.LogCategoryEnum.Fatal, "Empty scenario");
                    return false;
                }

                // Params.newUserConvention also decides later whether the handler conversion below
                // runs, and whether CreateUnifiedFormatFromDiagram converts menus from
                // CommonActionsList or from the classic event classes.
                if (Params.GO_DIRECT_TO_NEW_USER_CONVENTION ||                          // Production version always loads with new user convention shown
                    loader.getScenarioIsNewUserConvention(str))                         // Test version dependent on file info
                    Params.newUserConvention = true;
                else
                    Params.newUserConvention = false;

                // The layout mode is set before any frame line is parsed.
                setUserConvLayOutMode(Params.newUserConvention);


                // Now get the visual diagram from the string that was saved.
                st = new SupportClass.Tokenizer(str, "\n");

        		// First we want frameIcons.
                while (st.HasMoreTokens())
                {
                    // Markers are matched by exact equality on lines split only on '\n'. A line
                    // ending in "\r" or with trailing spaces therefore matches no marker and is
                    // skipped, except for the comment check in VITALSIM mode.
                    string token = st.NextToken();
                    if (token.Equals("#FrameIconComponents"))
                    {
                        loadFrameIconComponents(st);
                    }
                    else if (token.Equals("#PatientType"))
                    {
                        // The line after #PatientType carries the mode number after a
                        // one-character prefix. For example, "#3" becomes "3" and then mode 3,
                        // while a line of length 0 or 1 defaults to "1". A parse failure is
                        // swallowed and leaves vitalSimMode as it was.
                        string strTmp = st.NextToken();
                        if (strTmp.Length > 1)
                        {
                            strTmp = strTmp.Substring(1);
                        }
                        else
                        {
                            strTmp = "1";
                        }

                        try
                        {
                            // Casting an int to an enum does not check the range, so a number with
                            // no matching VitalSimMode member is stored as is.
                            Unified.vitalSimMode = (Unified.VitalSimMode) int.Parse(strTmp);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else if (token.Equals("#CustomEvents"))
                    {
                        // Adds each custom event name of the section to usedTextEvents, which
                        // later feeds the VITALSIM classic-event conversion.
                        loadCustomEvents(st);
                    }
                    else if (token.Equals("#Connections"))
                    {
                        // Consumes the connection lines up to their end marker.
                        loadConnections(st);
                    }
                    else if (token.Equals("#EndSavedDiagram"))
                    {
                        // Update index

                        setNindex();

                        // Unselect all frames
                        unselectFrameIcons();

                        // Tell the user what's happening
                        DisplayStatus(Params.resTranslate("ScenLoadedText"));

                        // Store the scenario code generator version string
                        string strMajor = TCLCodeGenerator.CurrentCodeGenVersion_SimMan.Substring(0, 1); 
                        // The version string is read by position: character 0 is the major and
                        // character 2 the minor. A string shaped like "5.3" gives 5 and 3, so this
                        // works only while both parts are single digits separated by one
                        // character.
                        string strMinor = TCLCodeGenerator.CurrentCodeGenVersion_SimMan.Substring(2, 1); 

                        int nMajor = Convert.ToInt32(strMajor);
                        int nMinor = Convert.ToInt32(strMinor);

                        // Before saving it, change the old handlers
                        convertOldHandlers();

                        // findNewHandlers becomes true when the stored scenario version is older
                        // than the current one. Stored 4.9 against current 5.0 is older by major;
                        // stored 5.2 against current 5.3 is older by minor; equal versions leave
                        // it false.
                        bool findNewHandlers = false;

                        if (RuntimeModeController.CurrentScenarioVersionMajor() < nMajor)
                            findNewHandlers = true;

                        if (RuntimeModeController.CurrentScenarioVersionMajor() == nMajor)
                            if (RuntimeModeController.CurrentScenarioVersionMinor() < nMinor)
                                findNewHandlers = true;


                        // The stored version is overwritten with the current one, so the
                        // comparison above must run before this line or it would always find equal
                        // versions.
                        RuntimeModeController.SetScenarioVersion(nMajor, nMinor);


                        GC.Collect();

                        // The list is rebuilt on each load that reaches the end marker and
                        // receives only handlers converted in ConvertToUnifiedFormat mode. The
                        // progress-dialog path does not add to it.
                        convertedHandlers = new List<string>();

                        // Handlers are converted only for older scenarios outside the new user
                        // convention. VITALSIM mode gets an empty list, so nothing is converted
                        // there.
                        if (findNewHandlers && !Params.newUserConvention)
                        {
                            ArrayList handlerNames;

                            if (RuntimeModeController.GetRunningMode() != RuntimeModeController.RuntimeMode.VITALSIM)
                            {
                                handlerNames = loader.getHandlersInZip(filename, path);
                            }
                            else
                            {
                                handlerNames = new ArrayList();
                            }

                            if (handlerNames.Count > 0)
                            {
                                // In unified-format mode each handler is converted, recorded,
                                // signalled as an intermediate result and given a statistics file.
                                // Otherwise a progress window shows each handler's file name while
                                // it converts.
                                if (ConvertToUnifiedFormat)
                                {
                                    foreach (string handlerName in handlerNames)
                                    {
                                        Win32.startHandlerAndWaitForConversion(handlerName, ConvertToUnifiedFormat, batchMode, AutoConvert, double.NaN);
                                        convertedHandlers.Add(handlerName);

                                        // The handler directory is built by string concatenation
                                        // of UserBase and GENERIC_HANDLERS_DIR, then split back
                                        // into directory and file name for the signal call.
                                        String handlerPath = Path.Combine(Params.UserBase + Params.GENERIC_HANDLERS_DIR, handlerName);
                                        Unified.SignalConversionIntermediate(Path.GetDirectoryName(handlerPath), Path.GetFileName(handlerPath));

                                        Unified.AddHandlerStatisticsFile(Path.Combine(Params.UserBase + Params.GENERIC_HANDLERS_DIR, handlerName));
                                    }

                                }
                                else
                                {
                                    ProgressInfo progressInfo = new ProgressInfo();
                                    // The bar's Maximum is the handler count, and PerformStep
                                    // advances it once per converted handler.
                                    progressInfo.progressBar.Maximum = handlerNames.Count;
                                    progressInfo.Text = Params.resTranslate("ConvertingText");
                                    {
                                        string formatString = String.Format(Params.resTranslate("pleaseWaitConvert"), Params.resTranslate("handlerText"));
                                        progressInfo.Show();

                                        foreach (string x in handlerNames)
                                        {
                                            progressInfo.titleText.Text = formatString + " " + System.IO.Path.GetFileName(x);
                                            Win32.startHandlerAndWaitForConversion(x, ConvertToUnifiedFormat, batchMode, AutoConvert, double.NaN);
                                            progressInfo.progressBar.PerformStep();
                                            progressInfo.Refresh();
                                        }
                                        progressInfo.Close();
                                    }
                                }
                            }
                        }

                        // A successful load returns here at #EndSavedDiagram, so the setNindex at
                        // the end of the method runs only when the text has no end marker.
                        return true;
                    }
                    else if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.VITALSIM)
                    {
                        string s1 = token;
                        string comment = null;
                        // Only the first 16 characters are tested, uppercased and trimmed. For
                        // example, "# Comment: Foo" gives "# COMMENT: FOO"; dropping "#" and
                        // trimming gives text that starts with "COMMENT:", so Comment becomes
                        // "Foo\t". A later comment line replaces an earlier one.
                        string ss = s1.Length > 16 ? s1.Substring(0, 16).ToUpper().Trim() : s1.ToUpper().Trim();
                        if (ss.StartsWith("#") && ss.Substring(1).Trim().StartsWith("COMMENT:"))
                        {
                            comment = s1.Substring(s1.IndexOf(':') + 1).Trim() + "\t";
                        }

                        if (comment != null)
                            Comment = comment;
                    }
                }
            }
            catch (Exception er)
            {
                // Any exception while loading or parsing, such as a bad frame coordinate, ends
                // here. The error is logged, the user is told and beeped, partial frames are
                // removed and frame 0 is reloaded so the editor remains usable.
                Console.WriteLine("Code loader error: " + er);
                Params.log(System.DateTime.Now + " (ScenEdit.cs) CreateDiagramFromFile(): " + er.ToString());
                DisplayStatus(Params.resTranslate("UnableLoadFileText"));
                sendTheBeep();
                deleteCurrentDiagram();                        // Clear the design area of any remainings ...
                loadFrame0();
                Unified.log(Unified.LogCategoryEnum.Fatal, er.Message);
                return false;
            }
	        // Reached only when the lines run out without #EndSavedDiagram; the load still counts
	        // as successful.
	        setNindex();
            return true;
        }

        /// <summary>
        /// Reads lines until #EndCustomEvents. Each line carries a one-character prefix, and the
        /// rest becomes an event name. For example, "#Cough" adds "Cough"; names already in
        /// usedTextEvents are not added twice.
        /// </summary>
        private void loadCustomEvents(SupportClass.Tokenizer st)
        {
            while (st.HasMoreTokens())
            {
                string token = st.NextToken();
                if (token.Equals("#EndCustomEvents"))
                {
                    return;
                }
                else if (!token.Substring(1).Equals(string.Empty) && !usedTextEvents.Contains(token.Substring(1)))
                {
                    usedTextEvents.Add(token.Substring(1));
                }
            }
        }

        #region Unified format


        public void setManikinEventMenu(ElteNo.ManikinEventMenu menu) { manikinEventMenu = menu;}

        /// <summary>
        /// Is true only in SIM4MAN mode when the loaded code-gen version string starts with "4". It
        /// decides both the comment decoding on load and the targeted and allowed manikins on
        /// conversion.
        /// </summary>
        public bool Was3GScenario => RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIM4MAN && getLoadedScenarioCodeGenVersionString().Substring(0, 1) == "4";	// Can't use RuntimeModeController.IsSimManMode() since this calls RuntimeModeController.init()

        /// <summary>
        /// Builds the unified scenario in this order: user events and file lists are refreshed;
        /// patient and info XML files are written to the temp folder; menus are converted into
        /// events; frames are converted in frame-number order; empty frames are dropped; and the
        /// finished ScenarioFile is serialized with Unified.toString. Menus must be converted
        /// before frames.
        /// </summary>
        public string CreateUnifiedFormatFromDiagram()
        {
            updateUserEvents();

            // We want to update ALL handler file references, therefore we start a forced scan of the disk
            ExternalFileManager.get().updateFileLists(); 

            // Every converted scenario is version 2. AutoConvert additionally turns on strict
            // legacy conversion.
            Zalrevel.ScenarioFileLib.ScenarioFile potentialFutureScenario = new Zalrevel.ScenarioFileLib.ScenarioFile();

            potentialFutureScenario.Version = 2;

            if (AutoConvert)
                potentialFutureScenario.UsingStrictLegacyConversion = true;

            potentialFutureScenario.AutoAirwayHandling = true;		// always enable Auto Airway Handling
            potentialFutureScenario.UseNewPulseLogic = true;       // Always new pulse logic for converted scenario

            potentialFutureScenario.MonitorLayout = monitorLayoutDescription;

            // Create a ScenarioPatient

            if (patientDescStruct != null)
            {
                ScenarioPatient patient = new ScenarioPatient();

                patient.Name = patientDescStruct.name;

                if (!string.IsNullOrEmpty(patientDescStruct.age))
                {
                    // The age must be numeric text when present, because Convert.ToInt32 has no
                    // guard here and an exception would leave this method.
                    patient.Age = Convert.ToInt32(patientDescStruct.age);
                }

                // The first true flag wins, in the order months, weeks, days, hours, minutes. When
                // none is set, AgeUnit keeps the ScenarioPatient default.
                if (patientDescStruct.ageInMonths)
                {
                    patient.AgeUnit = AgeUnitEnum.Months;
                }
                else if (patientDescStruct.ageInWeeks)
                {
                    patient.AgeUnit = AgeUnitEnum.Weeks;
                }
                else if (patientDescStruct.ageInDays)
                {
                    patient.AgeUnit = AgeUnitEnum.DAY;
                }
                else if (patientDescStruct.ageInHours)
                {
                    patient.AgeUnit = AgeUnitEnum.HOUR;
                }
                else if (patientDescStruct.ageInMinutes)
                {
                    patient.AgeUnit = AgeUnitEnum.MINUTE;
                }

                // A NaN from safeToDouble leaves Weight at its default rather than storing NaN.
                double txtWeight = Unified.safeToDouble(patientDescStruct.weight);
                if (!double.IsNaN(txtWeight))
                {
                    patient.Weight = txtWeight;
                }

                // Pounds keep the number as entered. Grams are stored as kilograms by dividing by
                // 1000, so 3500 g becomes 3.5 kg; the division applies even when no weight was
                // parsed.
                if (patientDescStruct.weightInPounds)
                {
                    patient.WeightUnit = WeightUnitEnum.Pounds;
                }
                else if (patientDescStruct.weightInGrams)
                {
                    patient.WeightUnit = WeightUnitEnum.KG;
                    patient.Weight = patient.Weight / 1000.0;
                }


                // Only inches sets a height unit. Any other height keeps the default unit.
                if (patientDescStruct.heightInInches)
                {
                    patient.HeightUnit = HeightUnitEnum.Inches;
                }

                double txtHeight = Unified.safeToDouble(patientDescStruct.height);
                if (!double.IsNaN(txtHeight))
                {
                    patient.Height = txtHeight;
                }

                // Any patient not flagged as a woman is stored as MALE.
                patient.Sex = patientDescStruct.isWoman ? SexEnum.FEMALE : SexEnum.MALE;

                

                patient.PictureFile = patientDescStruct.imageName;

                // The brief joins up to three labelled sections with a blank line between them.
                // With only background and setting filled, it reads
                // "Background:\n<background>\n\nSetting:\n<setting>". If all three are empty,
                // briefText stays null and LearnerBrief is left unset.
                String briefText = null;
                string newLine = "\n";

                if (!string.IsNullOrEmpty(patientDescStruct.background))
                {
                    briefText = SapsCommonResources.Translator.gettextTranslate("Background:", false) + newLine + patientDescStruct.background;
                }
                if (!string.IsNullOrEmpty(patientDescStruct.setting))
                {
                    if (!string.IsNullOrEmpty(briefText))
                        briefText += newLine + newLine;
                    
                    // When briefText is still null, += treats it as an empty string, so the
                    // setting section can start the brief.
                    briefText += SapsCommonResources.Translator.gettextTranslate("Setting:", false) + newLine + patientDescStruct.setting;
                }
                if (!string.IsNullOrEmpty(patientDescStruct.patientInformation))
                {
                    if (!string.IsNullOrEmpty(briefText))
                        briefText += newLine + newLine;

                    briefText += SapsCommonResources.Translator.gettextTranslate("Patient information:", false) + newLine + patientDescStruct.patientInformation;
                }

                if (!string.IsNullOrEmpty(briefText))
                {
                    patient.LearnerBrief = Unified.getTranslatableString(briefText);
                }

                patient.ShowAtStart = patientDescStruct.showAtStart;
                patient.AvailableAtSimulation = patientDescStruct.availableDuringSimulation;

                // The patient XML is written back to the same temp-folder name it was read from on
                // load, indented, in UTF-8 and with Windows line ends.
                patient.ToXmlFile(Params.GetTempURL() + Params.loadedPatientDescrFile, true, Formatting.Indented, Encoding.UTF8, EOLType.Windows);
            }
            else if (Unified.vitalSimMode != Unified.VitalSimMode.UNKNOWN)
            {
                // Without a patient description, a minimal patient with only a sex is written
                // whenever the VitalSim mode is known. Modes other than MALE, FEMALE and RASIM
                // leave Sex at its default.
                ScenarioPatient patient = new ScenarioPatient();
                switch (Unified.vitalSimMode)
                {
                    case Unified.VitalSimMode.MALE:
                        patient.Sex = SexEnum.MALE;
                        break;
                    case Unified.VitalSimMode.FEMALE:
                    case Unified.VitalSimMode.RASIM:
                        patient.Sex = SexEnum.FEMALE;
                        break;
                }

                // When no patient file name exists yet, one is made from loadedTempNumber, or from
                // GetTempNumber if that is empty, plus SCENARIO_PERSONALIA_FILE. It is stored in
                // Params so later code uses the same name.
                if (Params.loadedPatientDescrFile.Equals(""))
                {
                    if (Params.loadedTempNumber.Equals(""))
                    {
                        Params.loadedPatientDescrFile = Params.GetTempNumber() + "_" + Params.SCENARIO_PERSONALIA_FILE;
                    }
                    else
                    {
                        Params.loadedPatientDescrFile = Params.loadedTempNumber + "_" + Params.SCENARIO_PERSONALIA_FILE;
                    }
                }
                patient.ToXmlFile(System.IO.Path.Combine(Params.GetTempURL(), Params.loadedPatientDescrFile), true, Formatting.Indented, Encoding.UTF8, EOLType.Windows);
            }

            // Create ScenarioInfo

            ScenarioInfo info = new ScenarioInfo();
            // The info file records version data, the scenario type, the UI culture as default
            // language and the two supported devices.
            Unified.addVersionInfo(info);
            info.ScenarioType = "SimulatorBasedTraining";

            info.DefaultLanguage = Unified.CurrentUICulture.ToString();

            info.SupportedDevices = new NameListType();
            info.SupportedDevices.NameCol.Add("PC");
            info.SupportedDevices.NameCol.Add("SimPad");

            // The targeted manikin comes from Was3GScenario first, then from the VitalSim mode,
            // then from the running mode. Modes not listed leave TargetedManikin null, and that
            // value is also what InitialLegacyValuesManager receives below.
            if (Was3GScenario)
            {
                info.TargetedManikin = ManikinNameEnumToString(ManikinNameEnum.SimMan3G);

                info.AllowedManikins = new NameListType();
                info.AllowedManikins.NameCol.Add(ManikinNameEnumToString(ManikinNameEnum.PediatricTraumaJunior));
                info.AllowedManikins.NameCol.Add(ManikinNameEnumToString(ManikinNameEnum.SimMan3GTrauma));
            }
            else
            {
                if (Unified.vitalSimMode != Unified.VitalSimMode.UNKNOWN)
                {
                    switch (Unified.vitalSimMode)
                    {
                        case Unified.VitalSimMode.UNKNOWN:
                            break;
                        case Unified.VitalSimMode.MALE:
                            info.TargetedManikin = ManikinNameEnumToString(ManikinNameEnum.VitalSimMale);
                            break;
                        case Unified.VitalSimMode.FEMALE:
                            info.TargetedManikin = ManikinNameEnumToString(ManikinNameEnum.VitalSimFemale);
                            break;
                        case Unified.VitalSimMode.CHILD:
                            info.TargetedManikin = ManikinNameEnumToString(ManikinNameEnum.VitalSimChild);
                            break;
                        case Unified.VitalSimMode.INFANT:
                            info.TargetedManikin = ManikinNameEnumToString(ManikinNameEnum.VitalSimInfant);
                            break;
                        case Unified.VitalSimMode.ALSSIM:
                        case Unified.VitalSimMode.SIMJUNIOR_ALSSIM:
                            info.TargetedManikin = ManikinNameEnumToString(ManikinNameEnum.SimManPlus);
                            break;
                        case Unified.VitalSimMode.SIMJUNIOR:
                            info.TargetedManikin = ManikinNameEnumToString(ManikinNameEnum.SimJunior);
                            break;
                        case Unified.VitalSimMode.MCK_BASIC:
                            info.TargetedManikin = ManikinNameEnumToString(ManikinNameEnum.ResusMan);
                            break;
                        case Unified.VitalSimMode.RASIM:
                            info.TargetedManikin = ManikinNameEnumToString(ManikinNameEnum.AdultRescueNewborn);
                            break;
                    }
                }
                else
                {
                    switch (RuntimeModeController.GetRunningMode())
                    {
                        case RuntimeModeController.RuntimeMode.SIMNEWB:
                            info.TargetedManikin = ManikinNameEnumToString(ManikinNameEnum.NewBorn);
                            break;
                        case RuntimeModeController.RuntimeMode.ALS:
                            info.TargetedManikin = ManikinNameEnumToString(ManikinNameEnum.SimManPlus);
                            break;
                        case RuntimeModeController.RuntimeMode.SIMJUNIOR:
                            info.TargetedManikin = ManikinNameEnumToString(ManikinNameEnum.SimJunior);
                            break;
                        case RuntimeModeController.RuntimeMode.SIMMOM:
                            info.TargetedManikin = ManikinNameEnumToString(ManikinNameEnum.SimMom);
                            break;
                    }
                }
            }

            if (scenarioComment != null)
            {
                // Restores the line breaks that createDiagramFromFile turned into tabs when it
                // read the archive comment.
                info.ShortDescription = Unified.getTranslatableString(scenarioComment.Replace("\t", "\r\n"));
            }

            info.HasPatientDescription = (patientDescStruct != null);       // to get the delete option correct

            // The info path is stored in Unified.SCENARIO_INFO_FILE_PATH and uses GetTempNumber,
            // not loadedTempNumber as the patient file may.
            Unified.SCENARIO_INFO_FILE_PATH = Params.GetTempURL() + Params.GetTempNumber() + "_" + Unified.SCENARIO_INFO_FILE;
            // Exclude types and remove line separator
            XmlSerializationContext xmlContext = new XmlSerializationContext();
            xmlContext.NoOptionalAttributeDefaultOutput = false;
            xmlContext.WriteTypeAttribute = false;
            info.ToXmlFile(Unified.SCENARIO_INFO_FILE_PATH, true, Formatting.Indented, Encoding.UTF8, EOLType.Windows, xmlContext);

            // Create EventView - we only need one for converted scenarios, and we simply put all the frames in here

            EventViewType eventView = new EventViewType();

            // One event view named "Phase 1" receives every converted frame.
            eventView.DisplayName = Unified.getTranslatableString(Params.resTranslate("Phase 1"));

            eventView.Frames = new ExecutionElementsType();

            potentialFutureScenario.StartExecutionElementStorageId = 1;     // We always start at 1 when converting old scenarios

            potentialFutureScenario.EventViews = new EventViewsType();
            potentialFutureScenario.EventViews.EventViewCol.Add(eventView);

            // Nativeids to storageIds, and MyCanvases to VoiceRecordings:
            Dictionary<string, uint> idMap = new Dictionary<string, uint>();
            // ToUnifiedFormat fills canvasMap and handledBySpeechWindows. Storage ids in
            // handledBySpeechWindows are kept even when their frame has no responses.
            Dictionary<int, MyCanvas> canvasMap = new Dictionary<int, MyCanvas>();
            HashSet<uint> handledBySpeechWindows = new HashSet<uint>();

            Unified.ProgressUpdate("Converting menus", 1);

            // Convert menu items (always done before converting the frames). ABC actions in classic system are user events in new system:

            if (Params.newUserConvention)
            {
                // Each common action takes the first non-empty category in the order abc, one23,
                // user. An action without a route becomes a custom or known event, and an action
                // with a route becomes a drug event under that route.
                foreach (ActionStruct a in CommonActionsHandler.get().CommonActionsList)
                {
                    string category;
                    if (!string.IsNullOrEmpty(a.abcCategory))
                    {
                        category = a.abcCategory;
                    }
                    else if (!string.IsNullOrEmpty(a.one23Category))
                    {
                        category = a.one23Category;
                    }
                    else
                    {
                        category = a.userCategory;
                    }

                    // Convert meds to drug items

                    if (string.IsNullOrEmpty(a.route))
                    {
                        //Removing Custom strings from tag field 
                        string tagString;
                        if (a.tag.EndsWith("/CustomAction"))
                        {
                            // Strips the suffix, so "Foo/CustomAction" becomes "Foo". Tags that
                            // end up empty are skipped.
                            tagString = a.tag.Substring(0, a.tag.Length - "/CustomAction".Length);
                        }
                        else
                        {
                            tagString = a.tag;
                        }
                        if (tagString != "")
                        {
                            // HandleExceptionEvents returning true means the tag was fully handled
                            // there. Otherwise ConvertEvent decides whether the id is added as a
                            // known event with its tag, or as a custom event whose id is derived
                            // from the tag.
                            string id = Unified.getEventIdFromTag(tagString, false);

                            // If the action is a sub menu branching to a handler, it must be converted to a generic simscript handler
                            if (!Unified.HandleExceptionEvents(id, tagString, category))
                            {
                                if (Unified.ConvertEvent(id))
                                    Unified.AddCustomEvent(id, tagString, category, true, false);
                                else
                                    Unified.AddCustomEvent(Unified.getCustomEventId(tagString), null, category, false, false);
                            }
                        }
                    }
                    else
                    {
                        Unified.AddDrugEvent(a.tag, category, a.route);
                    }
                }
            }
            else
            {
                if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.VITALSIM)
                {
                    // Each name gathered by loadCustomEvents becomes a classic event under the
                    // "Custom Events" category.
                    foreach (string evt in usedTextEvents)
                    {
                        Unified.AddClassicEvent(evt, "Custom Events");
                    }
                }
                else
                {
                    // we only need these three subclasses, they in turn instantiate relevant classes in the right order:
                    ABCActionEvent actionEvent = new ABCActionEvent();
                    actionEvent.AddAllRelevantItems();
                    MiscActionEvent scenerio = new MiscActionEvent();
                    scenerio.AddAllRelevantItems();
                    MedicationEvent medications = new MedicationEvent();
                    medications.AddAllRelevantItems();
                }
            }

            // Convert the frames:

            int n = panel2.Controls.Count;
            // array holds every frame number in panel order and is then sorted by sortTheArray.
            // The outer loop below uses that order to pick frames and assign sequential internal
            // names.
            int[] array = new int[n];
            int frameNumber = 0;
            BaseFrameIconComponent comp = null;
            StringDictionary newNative = new StringDictionary();

            Unified.ProgressUpdate("Converting frames", 1);

            for (int i = 0; i < n; i++)
            {
                comp = (BaseFrameIconComponent)panel2.Controls[i];
                frameNumber = comp.getFrameNumber();
                array[i] = frameNumber;
                // idMap keys are the original nativeIDs, captured before renaming, and the panel
                // index is the storage id. A duplicate nativeID makes Dictionary.Add throw.
                idMap.Add(comp.nativeID, (uint)i);
            }
            sortTheArray(array);


            bool adaptToLegacyValue = true;
            // Example: frames numbered 3, 1, 2 at panel indices 0, 1, 2, with sortTheArray leaving
            // [1, 2, 3]. Step 0 picks panel 1 and names it prefix+"0", step 1 picks panel 2
            // (prefix+"1"), and step 2 picks panel 0 (prefix+"2").
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    comp = (BaseFrameIconComponent)panel2.Controls[j];
                    frameNumber = comp.getFrameNumber();
                    if (frameNumber == array[i])
                    {
                        array[i] = -1;  // We don't want to catch this one again
                        break;
                    }
                }


                // Temporarily assign new nativeIDs
                String newFrameNative = Params.resNoTranslate("INTERNALNAME_FRAME") + i;
                // newNative maps each internal name back to the original nativeID so the restore
                // loop below can undo the renaming.
                newNative.Add(newFrameNative, comp.nativeID);
                comp.nativeID = newFrameNative;

                setNindex();

                try
                {
                    // A frame whose conversion throws is logged under Misc and left out, and
                    // conversion of the remaining frames continues.
                    ExecutionElementType eType = comp.ToUnifiedFormat(idMap, canvasMap, handledBySpeechWindows);
                    if (AutoConvert && adaptToLegacyValue)
                    {
                        adaptToLegacyValue = false; //Only adapt for first coded frame
                        // adaptToLegacyValue is cleared only after ToUnifiedFormat returns, so the
                        // legacy values go to the first frame that converts without an exception.
                        midero_common_scenario_files.InitialLegacyValuesManager.AddToFrame(info.TargetedManikin, eType);
                    }

                    eventView.Frames.ExecutionElementCol.Add(eType);
                }
                catch (Exception exc)
                {
                    Unified.log(Unified.LogCategoryEnum.Misc, exc.Message);
                }
            }

            // Remove empty frames:

            List<ExecutionElementType> toRemove = new List<ExecutionElementType>();

            // The start element (storage id 1) and frames used by speech windows are always kept.
            // Any other frame is removed when it has no entry responses or when all eight response
            // collections are null.
            foreach (ExecutionElementType eType in eventView.Frames.ExecutionElementCol)
            {
                // Removals are collected in toRemove and applied afterwards, because removing from
                // the collection inside its own foreach would break the enumeration.
                if (eType.StorageId != 1 && !handledBySpeechWindows.Contains(eType.StorageId))
                {
                    if (eType.EntryResponse == null || eType.EntryResponse.Responses == null)
                    {
                        toRemove.Add(eType);
                    }
                    else
                    {
                        ResponsesType responses = eType.EntryResponse.Responses;
                        if (responses.CommentResponses == null && responses.HandlerResponse == null &&
                            responses.TimerVariableResponses == null && responses.UserDefinedVariableResponses == null &&
                            responses.MediaResponses == null && responses.SingleValueResponses == null &&
                            responses.TrendResponse == null && responses.VocalSoundResponses == null)
                        {
                            toRemove.Add(eType);
                        }
                    }
                }
            }

            foreach (ExecutionElementType eType in toRemove)
            {
                eventView.Frames.ExecutionElementCol.Remove(eType);
            }

            // Restore nativeIDs
            foreach(BaseFrameIconComponent comp2 in panel2.Controls)
            {
                // Looks up each internal name in newNative to put the original nativeID back,
                // leaving panel2 as it was before conversion.
                comp2.nativeID = newNative[comp2.nativeID];
            }

            Unified.storeLocationInfo(potentialFutureScenario);

            // n is the number of frames on the panel, one past the largest storage id assigned in
            // idMap (0 to n-1).
            Unified.createAutomaticResponsesFrame(eventView, (uint)n);
            Unified.fillRelevantViewItems(eventView);

            Unified.fillUserDefinedVariables(potentialFutureScenario);

            // The patient and info XML files were already written as side effects; only the
            // scenario itself is returned as a string.
            return Unified.toString(potentialFutureScenario);
        }

        #endregion

        /// <summary>
        /// Creates a string based on the diagram on the design area.
        /// </summary>
        /// <returns>
        /// A string holding the description of the diagram.
        /// </returns>
        /// 
        public string createStringFromDiagram()
        {
            // Writes #BeginSavedDiagram, the frame section, the connection section and
            // #EndSavedDiagram. No #PatientType or #CustomEvents section is written. The loader
            // ignores #BeginSavedDiagram because it matches no marker.
            updateUserEvents();

            // We want to update ALL handler file references, therefore we start a forced scan of the disk
            ExternalFileManager.get().updateFileLists(); 

            // Builds the whole text by repeated concatenation, one ToString per frame and per
            // connection.
            string ret = "#BeginSavedDiagram\n";


            ret += "#FrameIconComponents\n";

            int n = panel2.Controls.Count;
            int[] array = new int[n];
            int frameNumber = 0;
            BaseFrameIconComponent comp = null;
            StringDictionary newNative = new StringDictionary();


            // Same ordering and renaming scheme as CreateUnifiedFormatFromDiagram, so saved frames
            // are written in frame-number order with sequential internal names.
            for (int i = 0; i < n; i++)
            {
                comp = (BaseFrameIconComponent)panel2.Controls[i];
                frameNumber = comp.getFrameNumber();
                array[i] = frameNumber;
            }
            sortTheArray(array);

            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    comp = (BaseFrameIconComponent)panel2.Controls[j];
                    frameNumber = comp.getFrameNumber();
                    if (frameNumber == array[i])
                    {
		        		// We don't want to catch this one again
                        array[i] = -1;
                    	break;
                    }
                }

                // Temporarily assign new nativeIDs
                String newFrameNative = Params.resNoTranslate("INTERNALNAME_FRAME") + i;
                newNative.Add(newFrameNative, comp.nativeID);
                comp.nativeID = newFrameNative;

                setNindex();
                // The frame's text is produced while it carries its internal name, so any
                // reference to it in the output uses that sequential name.
                ret += comp.ToString();
            }
            ret += "#EndFrameIconComponents\n";
            ret += "#Connections\n";

            n = theConnections.Count;
            foreach (Connection con in theConnections)
            {
                ret += con.ToString();
            }

            ret += "#EndConnections\n";

            ret += "#EndSavedDiagram\n";

            // Restore nativeIDs
            foreach(BaseFrameIconComponent comp2 in panel2.Controls)
            {
                // Puts back the original nativeIDs. The saved text keeps the internal names, while
                // the live diagram is unchanged.
                comp2.nativeID = newNative[comp2.nativeID];
            }

            return ret;
        }
        
        /// <summary>
        /// Creates FrameIconComponent objects from a description string.
        /// </summary>
        /// <param name="st">
        /// Description of the FrameIconComponents attatched to the Tokenizer object.
        /// </param>
        /// 
        private void loadFrameIconComponents(SupportClass.Tokenizer st)
        {
            
            // Each line up to #EndFrameIconComponents is one frame header. The shared tokenizer is
            // passed on so a frame's constructor can read further lines from the same stream, and
            // the loop resumes at whatever line follows.
            while (st.HasMoreTokens())
            {
                string token = st.NextToken();
                if (token.Equals("#EndFrameIconComponents"))
                {
                    return;
                }
                loadFrameIconComponent(token, st);
            }
        }
        
        /// <summary>
        /// Creates a FrameIconComponent object from a description string.
        /// </summary>
        /// <param name="st">
        /// Description of the FrameIconComponent attatched to a Tokenizer object.
        /// </param>
        /// <returns>
        /// FrameIconComponent object.
        /// </returns>
        /// 

        private FrameIconComponent loadFrameIconComponent(string t, SupportClass.Tokenizer st)
        {
            // The header is split on tab, CR and LF. The first field is skipped, the second is the
            // name, and the third and fourth are x and y. For example, "F\tA\t120\t40" gives name
            // "A" at (120, 40). Non-numeric coordinates make int.Parse throw into
            // createDiagramFromFile's catch.
            SupportClass.Tokenizer mStk = new SupportClass.Tokenizer(t, "\t\n\r");
            mStk.NextToken();
            string name = mStk.NextToken();
            int x = int.Parse(mStk.NextToken());
            int y = int.Parse(mStk.NextToken());

            FrameIconComponent frameComponent = new FrameIconComponent(name, this, panel2, st);
            panel2.Controls.Add(frameComponent);
            // Saved coordinates pass through getRelPosition, unlike createFrame, which uses the
            // given coordinates directly. The location is set after the frame is added to panel2.
            frameComponent.Location = getRelPosition(new Point(x, y));

            // Register the new FrameIconComponent in all the bookkeeping classes.
            frameComponent.EventsClicked += new ScenEdit.EventsClickedHandler(OnEventsClicked);
            // The same three handlers are attached as in createFrame, so loaded frames and newly
            // created frames respond to events, actions and mouse entry alike.
            frameComponent.ActionsClicked += new ScenEdit.ActionsClickedHandler(OnActionsClicked);
            frameComponent.MouseEnter += this.setFocusHandler;

            return frameComponent;
        }

        public FrameIconComponent createFrame(string _name, int _x, int _y)
        {

            // This overload receives no tokenizer, so the frame starts without saved content. Its
            // location is set before it is added to panel2.
            FrameIconComponent frameComponent = new FrameIconComponent(_name, this, panel2);
            frameComponent.Location = new Point(_x, _y);
            Params.dbPriOut("New frame added. Location: (" + _x.ToString() + " ," +
                                   _y.ToString() + ").", 3);
            panel2.Controls.Add(frameComponent);

            // Register the new FrameIconComponent in all the bookkeeping classes.
            frameComponent.EventsClicked += new ScenEdit.EventsClickedHandler(OnEventsClicked);
            frameComponent.ActionsClicked += new ScenEdit.ActionsClickedHandler(OnActionsClicked);
            frameComponent.MouseEnter += this.setFocusHandler;

            // Brings the new frame to the top of panel2's z-order so it is not hidden behind
            // existing frames.
            frameComponent.BringToFront();

            return frameComponent;
        }
        
        /// <summary>
        /// Creates a string holding the description of the connections between the
        /// FrameIconComponents on the design area.
        /// </summary>
        /// <returns>
        /// string holding the description of all connections between the FrameIconComponents
        /// attatched to the Tokenizer object.
        /// </returns>
        /// 
        private string createStringFromConnections()
        {
            
            // Produces the same connection text that createStringFromDiagram writes between its
            // connection markers. Every item in theConnections is cast to Connection.
            int n = theConnections.Count;
            string ret = "";
            for (int i = 0; i < n; i++)
            {
                Connection con = (Connection)theConnections[i];
                ret += con.ToString();
            }
            return ret;
        }
        
        /// <summary>
        /// Creates a string holding a description of a FrameIconComponent.
        /// </summary>
        /// <param name="frameComponent">
        /// The source object for the string returned.
        /// </param>
        /// <returns>
        /// A string holding information of a specific FrameIconComponent.
        /// </returns>
        /// 
        private string createStringFromFrameIconComponent(FrameIconComponent frameComponent)
        {
            return frameComponent.ToString();
        }
        
        /// <summary>
        /// Translates a nativeID to a FrameIconComponent object.
        /// </summary>
        /// <param name="name">
        /// The nativeID of the required FrameIconComponent.
        /// </param>
        /// <returns>
        /// FrameIconComponent with the supplied nativeID.
        /// </returns>
        /// 
        public FrameIconComponent stringToFrameIconComponent(string name)
        {
            // Linear search by exact nativeID that returns null when nothing matches. Each control
            // on panel2 is cast to FrameIconComponent, and during a save or conversion the IDs are
            // the temporary internal names.
            int n = panel2.Controls.Count;
            for (int i = 0; i < n; i++)
            {
                FrameIconComponent frameComponent = (FrameIconComponent)
                    panel2.Controls[i];
                if (frameComponent.nativeID.Equals(name))
                {
                    return frameComponent;
                }
            }
            return null;
        }
    }
}
