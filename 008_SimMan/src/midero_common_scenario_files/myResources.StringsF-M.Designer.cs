namespace SimMan.midero_common_scenario_files {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class myResources {
        
        /// <summary>
        ///   Looks up a localized string similar to Files selected:.
        /// </summary>
        internal static string FilesSelectedText {
            get {
                return ResourceManager.GetString("FilesSelectedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to write the settings file {0} back to disk..
        /// </summary>
        internal static string FileWriteErrText {
            get {
                return ResourceManager.GetString("FileWriteErrText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FiN2O:.
        /// </summary>
        internal static string FiN2OText {
            get {
                return ResourceManager.GetString("FiN2OText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fine Crackles.
        /// </summary>
        internal static string Fine_Crackles {
            get {
                return ResourceManager.GetString("Fine Crackles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finish.
        /// </summary>
        internal static string Finish {
            get {
                return ResourceManager.GetString("Finish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FiO2:.
        /// </summary>
        internal static string FiO2Text {
            get {
                return ResourceManager.GetString("FiO2Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fit:  On one page.
        /// </summary>
        internal static string fitToOnePage {
            get {
                return ResourceManager.GetString("fitToOnePage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Everything on the scenario/handler will fit on one page..
        /// </summary>
        internal static string fitToOnePagePrintDescriptionText {
            get {
                return ResourceManager.GetString("fitToOnePagePrintDescriptionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Content may be cut off, but print will be the same size as the editor view..
        /// </summary>
        internal static string fitToPaperWidthPrintDescriptionText {
            get {
                return ResourceManager.GetString("fitToPaperWidthPrintDescriptionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fit: Width of the paper.
        /// </summary>
        internal static string fitToPaperWith {
            get {
                return ResourceManager.GetString("fitToPaperWith", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Flatline onpatientmonitorTxt.
        /// </summary>
        internal static string FlatlineonpatientmonitorTxt {
            get {
                return ResourceManager.GetString("FlatlineonpatientmonitorTxt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Flatline.
        /// </summary>
        internal static string FlatlineTxt {
            get {
                return ResourceManager.GetString("FlatlineTxt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fluids &amp; Secretions.
        /// </summary>
        internal static string Fluids___Secretions {
            get {
                return ResourceManager.GetString("Fluids & Secretions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fluids &amp; secretions menu.
        /// </summary>
        internal static string Fluids___secretions_menu {
            get {
                return ResourceManager.GetString("Fluids & secretions menu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fluids &amp; Secretions.
        /// </summary>
        internal static string fluidsActionToolText {
            get {
                return ResourceManager.GetString("fluidsActionToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is already an Event in the destination folder of the same type. You can only have one Event of each type per folder. Give a different name, or change destination folder..
        /// </summary>
        internal static string FolderAlreadyHasEvent {
            get {
                return ResourceManager.GetString("FolderAlreadyHasEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fontanelle.
        /// </summary>
        internal static string Fontanelle {
            get {
                return ResourceManager.GetString("Fontanelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fontanelle settings are not available in SimMan..
        /// </summary>
        internal static string Fontanelle_settings_are_not_available_in_SimMan_ {
            get {
                return ResourceManager.GetString("Fontanelle settings are not available in SimMan.", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fontanelle.
        /// </summary>
        internal static string fontanelleActionToolText {
            get {
                return ResourceManager.GetString("fontanelleActionToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fontanelle is on.
        /// </summary>
        internal static string FontanelleOn {
            get {
                return ResourceManager.GetString("FontanelleOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fontanelle settings are not available in {0} {1}..
        /// </summary>
        internal static string FontanelleSettingNoAvailSimmanText {
            get {
                return ResourceManager.GetString("FontanelleSettingNoAvailSimmanText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Foreign Body Airway Obstruction.
        /// </summary>
        internal static string Foreign_Body_Airway_Obstruction {
            get {
                return ResourceManager.GetString("Foreign Body Airway Obstruction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to forward.
        /// </summary>
        internal static string forward {
            get {
                return ResourceManager.GetString("forward", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;Frame text&gt;.
        /// </summary>
        internal static string frameText {
            get {
                return ResourceManager.GetString("frameText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Frequently.
        /// </summary>
        internal static string Frequently {
            get {
                return ResourceManager.GetString("Frequently", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Friction Rub.
        /// </summary>
        internal static string Friction_Rub {
            get {
                return ResourceManager.GetString("Friction Rub", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FrictionRub.
        /// </summary>
        internal static string FrictionRubSoundText {
            get {
                return ResourceManager.GetString("FrictionRubSoundText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Froth:.
        /// </summary>
        internal static string Froth_ {
            get {
                return ResourceManager.GetString("Froth:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Froth: .
        /// </summary>
        internal static string Froth__ {
            get {
                return ResourceManager.GetString("Froth: ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Froth: Specifies the froth level used when the lungs are drowning and when foaming airway fluid is ongoing. Units is in mm.
        /// </summary>
        internal static string FrothInfo {
            get {
                return ResourceManager.GetString("FrothInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Period (T).
        /// </summary>
        internal static string fTText {
            get {
                return ResourceManager.GetString("fTText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Full upper airway obstruction.
        /// </summary>
        internal static string fullObstructionText {
            get {
                return ResourceManager.GetString("fullObstructionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gallop.
        /// </summary>
        internal static string Gallop {
            get {
                return ResourceManager.GetString("Gallop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gap.
        /// </summary>
        internal static string GapText {
            get {
                return ResourceManager.GetString("GapText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gastric Distention.
        /// </summary>
        internal static string gastricDistentionText {
            get {
                return ResourceManager.GetString("gastricDistentionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gender.
        /// </summary>
        internal static string GenderText {
            get {
                return ResourceManager.GetString("GenderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General actions.
        /// </summary>
        internal static string General_actions {
            get {
                return ResourceManager.GetString("General actions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General input.
        /// </summary>
        internal static string generalInputToolText {
            get {
                return ResourceManager.GetString("generalInputToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Handler file &apos;{0}.cs&apos; was successfully converted to XML. The XML file has the same name as the source file, but a &apos;xml&apos; extension instead of a &apos;cs&apos; extension..
        /// </summary>
        internal static string GenericHandler0ConvertedSimbabyText {
            get {
                return ResourceManager.GetString("GenericHandler0ConvertedSimbabyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Handler file &apos;{0}.cs&apos; was successfully converted to XML. The XML file has the same name as the source file, but a &apos;xml&apos; extension instead of a &apos;cs&apos; extension..
        /// </summary>
        internal static string GenericHandler0ConvertedText {
            get {
                return ResourceManager.GetString("GenericHandler0ConvertedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There was a problem converting the file &apos;{0}.cs&apos; to XML..
        /// </summary>
        internal static string GenericHandler0NotConvertedSimbabyText {
            get {
                return ResourceManager.GetString("GenericHandler0NotConvertedSimbabyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There was a problem converting the file &apos;{0}.cs&apos; to XML..
        /// </summary>
        internal static string GenericHandler0NotConvertedText {
            get {
                return ResourceManager.GetString("GenericHandler0NotConvertedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generic Handler.
        /// </summary>
        internal static string genericHandlerActionToolText {
            get {
                return ResourceManager.GetString("genericHandlerActionToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grade already exists!.
        /// </summary>
        internal static string Grade_already_exists_ {
            get {
                return ResourceManager.GetString("Grade already exists!", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to gradeLabel.
        /// </summary>
        internal static string gradeLabelText {
            get {
                return ResourceManager.GetString("gradeLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GradeName.
        /// </summary>
        internal static string GradeNameText {
            get {
                return ResourceManager.GetString("GradeNameText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grading Scales.
        /// </summary>
        internal static string gradeScaleSetupTitleText {
            get {
                return ResourceManager.GetString("gradeScaleSetupTitleText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grams.
        /// </summary>
        internal static string GramsText {
            get {
                return ResourceManager.GetString("GramsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gurgling Rhonchi.
        /// </summary>
        internal static string Gurgling_Rhonchi {
            get {
                return ResourceManager.GetString("Gurgling Rhonchi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GurglingRhonchi.
        /// </summary>
        internal static string GurglingRhonchiSoundText {
            get {
                return ResourceManager.GetString("GurglingRhonchiSoundText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Half.
        /// </summary>
        internal static string Half {
            get {
                return ResourceManager.GetString("Half", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Half open.
        /// </summary>
        internal static string Half_open {
            get {
                return ResourceManager.GetString("Half open", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actions list.
        /// </summary>
        internal static string handlerActionsListHeadingText {
            get {
                return ResourceManager.GetString("handlerActionsListHeadingText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Action.
        /// </summary>
        internal static string handlerActionText {
            get {
                return ResourceManager.GetString("handlerActionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Problem (while converting generic handler to xml format).
        /// </summary>
        internal static string HandlerConvertingError {
            get {
                return ResourceManager.GetString("HandlerConvertingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diagram.
        /// </summary>
        internal static string handlerDiagramText {
            get {
                return ResourceManager.GetString("handlerDiagramText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CPU-Load Handler.
        /// </summary>
        internal static string HandlerNoAction {
            get {
                return ResourceManager.GetString("HandlerNoAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not convert {0} {1} as is is missing required files  &apos;{2}&apos;, &apos;{3}&apos;, &apos;{4}&apos; and or &apos;{5}&apos;..
        /// </summary>
        internal static string handlersNotOk0 {
            get {
                return ResourceManager.GetString("handlersNotOk0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This is {0} {1} (version to be converted)..
        /// </summary>
        internal static string handlersNotOk1 {
            get {
                return ResourceManager.GetString("handlersNotOk1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you trying to convert the version of a handler that should not be converted, the old &apos;standard&apos; version?.
        /// </summary>
        internal static string handlersNotOk2 {
            get {
                return ResourceManager.GetString("handlersNotOk2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start.
        /// </summary>
        internal static string handlerStartText {
            get {
                return ResourceManager.GetString("handlerStartText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Handlers.
        /// </summary>
        internal static string handlersText {
            get {
                return ResourceManager.GetString("handlersText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop.
        /// </summary>
        internal static string handlerStopText {
            get {
                return ResourceManager.GetString("handlerStopText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Handler.
        /// </summary>
        internal static string handlerText {
            get {
                return ResourceManager.GetString("handlerText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Head.
        /// </summary>
        internal static string Head {
            get {
                return ResourceManager.GetString("Head", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Head tilt.
        /// </summary>
        internal static string Head_tilt {
            get {
                return ResourceManager.GetString("Head tilt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Head Tilt / Chin Lift Event is not available in SimMan..
        /// </summary>
        internal static string Head_Tilt___Chin_Lift_Event_is_not_available_in_SimMan_ {
            get {
                return ResourceManager.GetString("Head Tilt / Chin Lift Event is not available in SimMan.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Head Tilt/Chin Lift.
        /// </summary>
        internal static string Head_tilt_chin_lift {
            get {
                return ResourceManager.GetString("Head tilt/chin lift", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Head Tilt / Chin Lift Event is not available in {0} {1}..
        /// </summary>
        internal static string HeadChinEventNoAvailSimmanText {
            get {
                return ResourceManager.GetString("HeadChinEventNoAvailSimmanText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Head Tilt/Chin Lift.
        /// </summary>
        internal static string headTiltChinLiftEventText {
            get {
                return ResourceManager.GetString("headTiltChinLiftEventText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Head Tilt/Chin Lift Event.
        /// </summary>
        internal static string headTiltChinLiftEventToolText {
            get {
                return ResourceManager.GetString("headTiltChinLiftEventToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Heart.
        /// </summary>
        internal static string Heart {
            get {
                return ResourceManager.GetString("Heart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Heart:.
        /// </summary>
        internal static string Heart_ {
            get {
                return ResourceManager.GetString("Heart:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Heart speaker presets.
        /// </summary>
        internal static string Heart_speaker_presets {
            get {
                return ResourceManager.GetString("Heart speaker presets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Heart.
        /// </summary>
        internal static string heartActionText {
            get {
                return ResourceManager.GetString("heartActionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HR:.
        /// </summary>
        internal static string heartrateConductionText {
            get {
                return ResourceManager.GetString("heartrateConductionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Heart Rate (bpm).
        /// </summary>
        internal static string heartRateText {
            get {
                return ResourceManager.GetString("heartRateText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Heart Sound Type.
        /// </summary>
        internal static string heartSoundText {
            get {
                return ResourceManager.GetString("heartSoundText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Heart Sound Volume.
        /// </summary>
        internal static string heartVolumeText {
            get {
                return ResourceManager.GetString("heartVolumeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        internal static string helpDir {
            get {
                return ResourceManager.GetString("helpDir", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        internal static string helpToolText {
            get {
                return ResourceManager.GetString("helpToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide all in folder.
        /// </summary>
        internal static string HideAllInFolderText {
            get {
                return ResourceManager.GetString("HideAllInFolderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide all.
        /// </summary>
        internal static string HideAllText {
            get {
                return ResourceManager.GetString("HideAllText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide.
        /// </summary>
        internal static string HideText {
            get {
                return ResourceManager.GetString("HideText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Holosystolic Murmur.
        /// </summary>
        internal static string Holosystolic_Murmur {
            get {
                return ResourceManager.GetString("Holosystolic Murmur", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home.
        /// </summary>
        internal static string home {
            get {
                return ResourceManager.GetString("home", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hours.
        /// </summary>
        internal static string HoursText {
            get {
                return ResourceManager.GetString("HoursText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Heart Rate.
        /// </summary>
        internal static string hrText {
            get {
                return ResourceManager.GetString("hrText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hyperactive.
        /// </summary>
        internal static string Hyperactive {
            get {
                return ResourceManager.GetString("Hyperactive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hyperactive.
        /// </summary>
        internal static string Hyperactive_Bowel_16_Year_Old {
            get {
                return ResourceManager.GetString("Hyperactive Bowel 16 Year Old", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hyperactive.
        /// </summary>
        internal static string HyperactiveSoundText {
            get {
                return ResourceManager.GetString("HyperactiveSoundText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hypoactive.
        /// </summary>
        internal static string Hypoactive {
            get {
                return ResourceManager.GetString("Hypoactive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hypoactive Post-Codeine.
        /// </summary>
        internal static string Hypoactive_Bowel_Codeine {
            get {
                return ResourceManager.GetString("Hypoactive Bowel Codeine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hypoactive Post-procedure.
        /// </summary>
        internal static string Hypoactive_Bowel_Postop {
            get {
                return ResourceManager.GetString("Hypoactive Bowel Postop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hypoactive Pre-procedure.
        /// </summary>
        internal static string Hypoactive_Bowel_Preop {
            get {
                return ResourceManager.GetString("Hypoactive Bowel Preop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hypoactive.
        /// </summary>
        internal static string HypoactiveSoundText {
            get {
                return ResourceManager.GetString("HypoactiveSoundText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 50Hz/60Hz :.
        /// </summary>
        internal static string Hz5060labelText {
            get {
                return ResourceManager.GetString("Hz5060labelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ICP.
        /// </summary>
        internal static string ICP {
            get {
                return ResourceManager.GetString("ICP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ICP:.
        /// </summary>
        internal static string ICPN {
            get {
                return ResourceManager.GetString("ICPN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ICP.
        /// </summary>
        internal static string ICPText {
            get {
                return ResourceManager.GetString("ICPText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Idle.
        /// </summary>
        internal static string Idle {
            get {
                return ResourceManager.GetString("Idle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Illegal character(s).
        /// </summary>
        internal static string Illegal_character_s_ {
            get {
                return ResourceManager.GetString("Illegal character(s)", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Illegal character(s) detected in {0} &apos;{0}&apos;..
        /// </summary>
        internal static string illegalChar {
            get {
                return ResourceManager.GetString("illegalChar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Immediate Display File Exists.
        /// </summary>
        internal static string ImmediateDisplayFileExistsHeadline {
            get {
                return ResourceManager.GetString("ImmediateDisplayFileExistsHeadline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;p&gt;Immediate Display File ({0}.ED) already exists.&lt;/p&gt;
        ///&lt;p&gt;Overwrite it?&lt;/p&gt;.
        /// </summary>
        internal static string ImmediateDisplayFileExistsString {
            get {
                return ResourceManager.GetString("ImmediateDisplayFileExistsString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Immediate Display.
        /// </summary>
        internal static string ImmediatedisplayText {
            get {
                return ResourceManager.GetString("ImmediatedisplayText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Immediate.
        /// </summary>
        internal static string immediateText {
            get {
                return ResourceManager.GetString("immediateText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import from Scenario/Handler.
        /// </summary>
        internal static string Import_presets_from_Scenario_Handler {
            get {
                return ResourceManager.GetString("Import presets from Scenario/Handler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inch.
        /// </summary>
        internal static string inchText {
            get {
                return ResourceManager.GetString("inchText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increased.
        /// </summary>
        internal static string increasedText {
            get {
                return ResourceManager.GetString("increasedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infrequently.
        /// </summary>
        internal static string Infrequently {
            get {
                return ResourceManager.GetString("Infrequently", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infusion Pump Start.
        /// </summary>
        internal static string infusionStartText {
            get {
                return ResourceManager.GetString("infusionStartText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infusion Pump Stop.
        /// </summary>
        internal static string infusionStopText {
            get {
                return ResourceManager.GetString("infusionStopText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infusion Pump.
        /// </summary>
        internal static string InfusionText {
            get {
                return ResourceManager.GetString("InfusionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initial State.
        /// </summary>
        internal static string Initial_State {
            get {
                return ResourceManager.GetString("Initial State", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event name.
        /// </summary>
        internal static string inputLabelText {
            get {
                return ResourceManager.GetString("inputLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inspiration.
        /// </summary>
        internal static string InspirationTxt {
            get {
                return ResourceManager.GetString("InspirationTxt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Frame.
        /// </summary>
        internal static string INTERNALNAME_FRAME {
            get {
                return ResourceManager.GetString("INTERNALNAME_FRAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to StartFrame.
        /// </summary>
        internal static string INTERNALNAME_STARTFRAME {
            get {
                return ResourceManager.GetString("INTERNALNAME_STARTFRAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mandatory interval.
        /// </summary>
        internal static string intervalActionText {
            get {
                return ResourceManager.GetString("intervalActionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interval.
        /// </summary>
        internal static string intervalText {
            get {
                return ResourceManager.GetString("intervalText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Intracranial Pressure (ICP).
        /// </summary>
        internal static string IntracranialPressureText {
            get {
                return ResourceManager.GetString("IntracranialPressureText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Intubate....
        /// </summary>
        internal static string Intubate___ {
            get {
                return ResourceManager.GetString("Intubate...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid name.
        /// </summary>
        internal static string Invalid_name {
            get {
                return ResourceManager.GetString("Invalid name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid value.
        /// </summary>
        internal static string Invalid_value {
            get {
                return ResourceManager.GetString("Invalid value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid signal copy operation..
        /// </summary>
        internal static string InvalidCopyOpText {
            get {
                return ResourceManager.GetString("InvalidCopyOpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid file path &quot;{0} {1}&quot;..
        /// </summary>
        internal static string InvalidFilePathText {
            get {
                return ResourceManager.GetString("InvalidFilePathText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Layout name.
        /// </summary>
        internal static string invalidLayoutNameCaptionText {
            get {
                return ResourceManager.GetString("invalidLayoutNameCaptionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Student Actions Layout name &quot;{0}&quot; already exists in the current settings file..
        /// </summary>
        internal static string invalidLayoutNameText1 {
            get {
                return ResourceManager.GetString("invalidLayoutNameText1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Student Actions Layout name &quot;{0}&quot; can only contain alpha/numeric characters including spaces. Numeric is not allowed as the first character..
        /// </summary>
        internal static string invalidLayoutNameText2 {
            get {
                return ResourceManager.GetString("invalidLayoutNameText2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid name. Only alphanumerical characters or &apos;_&apos;, numeric is not allowed as first name..
        /// </summary>
        internal static string invalidNameMessage {
            get {
                return ResourceManager.GetString("invalidNameMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Irregular.
        /// </summary>
        internal static string irregular {
            get {
                return ResourceManager.GetString("irregular", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Irregular Breathing.
        /// </summary>
        internal static string Irregular_Breathing {
            get {
                return ResourceManager.GetString("Irregular Breathing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Irritable Bowel Syndrome.
        /// </summary>
        internal static string Irritable_Bowel_Syndrome {
            get {
                return ResourceManager.GetString("Irritable Bowel Syndrome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Locked.
        /// </summary>
        internal static string IsLocked {
            get {
                return ResourceManager.GetString("IsLocked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item was removed..
        /// </summary>
        internal static string Item_was_removed_ {
            get {
                return ResourceManager.GetString("Item was removed.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item was removed..
        /// </summary>
        internal static string ItemRemovedText {
            get {
                return ResourceManager.GetString("ItemRemovedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jaw thrust.
        /// </summary>
        internal static string Jaw_thrust {
            get {
                return ResourceManager.GetString("Jaw thrust", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kg.
        /// </summary>
        internal static string kgText {
            get {
                return ResourceManager.GetString("kgText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Korotkoff Sound Volume (analog only).
        /// </summary>
        internal static string korotkoffVolumeText {
            get {
                return ResourceManager.GetString("korotkoffVolumeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to kPa.
        /// </summary>
        internal static string kPaText {
            get {
                return ResourceManager.GetString("kPaText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Age.
        /// </summary>
        internal static string labelAgeText {
            get {
                return ResourceManager.GetString("labelAgeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply.
        /// </summary>
        internal static string labelApplyText {
            get {
                return ResourceManager.GetString("labelApplyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Background.
        /// </summary>
        internal static string labelBackgroundText {
            get {
                return ResourceManager.GetString("labelBackgroundText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Browse.
        /// </summary>
        internal static string labelBrowseText {
            get {
                return ResourceManager.GetString("labelBrowseText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string labelCancelText {
            get {
                return ResourceManager.GetString("labelCancelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comment.
        /// </summary>
        internal static string labelCommentText {
            get {
                return ResourceManager.GetString("labelCommentText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        internal static string labelDeleteText {
            get {
                return ResourceManager.GetString("labelDeleteText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit.
        /// </summary>
        internal static string labelEditText {
            get {
                return ResourceManager.GetString("labelEditText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Events.
        /// </summary>
        internal static string labelEvents {
            get {
                return ResourceManager.GetString("labelEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extra systoles 1.
        /// </summary>
        internal static string labelExtrasyst1Text {
            get {
                return ResourceManager.GetString("labelExtrasyst1Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extra systoles 2.
        /// </summary>
        internal static string labelExtrasyst2Text {
            get {
                return ResourceManager.GetString("labelExtrasyst2Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filename.
        /// </summary>
        internal static string labelFilenameText {
            get {
                return ResourceManager.GetString("labelFilenameText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gender.
        /// </summary>
        internal static string labelGenderText {
            get {
                return ResourceManager.GetString("labelGenderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height.
        /// </summary>
        internal static string labelHeightText {
            get {
                return ResourceManager.GetString("labelHeightText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string labelNameText {
            get {
                return ResourceManager.GetString("labelNameText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string labelOkText {
            get {
                return ResourceManager.GetString("labelOkText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ms.
        /// </summary>
        internal static string labelPacingTimeUnitText {
            get {
                return ResourceManager.GetString("labelPacingTimeUnitText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient info.
        /// </summary>
        internal static string labelPatientInfoText {
            get {
                return ResourceManager.GetString("labelPatientInfoText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Respiration rate.
        /// </summary>
        internal static string labelRespRateText {
            get {
                return ResourceManager.GetString("labelRespRateText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        internal static string labelSaveText {
            get {
                return ResourceManager.GetString("labelSaveText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting.
        /// </summary>
        internal static string labelSettingText {
            get {
                return ResourceManager.GetString("labelSettingText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to s.
        /// </summary>
        internal static string labelTimeoutUnitText {
            get {
                return ResourceManager.GetString("labelTimeoutUnitText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to s.
        /// </summary>
        internal static string labelTimeUnitText {
            get {
                return ResourceManager.GetString("labelTimeUnitText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trends.
        /// </summary>
        internal static string labelTrends {
            get {
                return ResourceManager.GetString("labelTrends", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Weight.
        /// </summary>
        internal static string labelWeightText {
            get {
                return ResourceManager.GetString("labelWeightText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lab Image Files in folder.
        /// </summary>
        internal static string LabsAvailText {
            get {
                return ResourceManager.GetString("LabsAvailText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Lab Image Files.
        /// </summary>
        internal static string LabsSelectfilesHeaderText {
            get {
                return ResourceManager.GetString("LabsSelectfilesHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lab Images.
        /// </summary>
        internal static string LabsTabText {
            get {
                return ResourceManager.GetString("LabsTabText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lab Image.
        /// </summary>
        internal static string LabsText {
            get {
                return ResourceManager.GetString("LabsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zalrevel Handler Editor for SimMan 3G.
        /// </summary>
        internal static string Zalrevel_Handler_Editor_for_SimMan_3G {
            get {
                return ResourceManager.GetString("Zalrevel Handler Editor for SimMan 3G", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zalrevel Scenario Editor for SimMan 3G.
        /// </summary>
        internal static string Zalrevel_Scenario_Editor_for_SimMan_3G {
            get {
                return ResourceManager.GetString("Zalrevel Scenario Editor for SimMan 3G", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Laryngospasm.
        /// </summary>
        internal static string laryngoActionText {
            get {
                return ResourceManager.GetString("laryngoActionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Laryngospasm.
        /// </summary>
        internal static string laryngoText {
            get {
                return ResourceManager.GetString("laryngoText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A_V_F_W_O_N_U_Q_.
        /// </summary>
        internal static string lastECGAttributes {
            get {
                return ResourceManager.GetString("lastECGAttributes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lbs.
        /// </summary>
        internal static string lbsText {
            get {
                return ResourceManager.GetString("lbsText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Learn more about student actions.
        /// </summary>
        internal static string learnMoreAboutStudentActionsLayout {
            get {
                return ResourceManager.GetString("learnMoreAboutStudentActionsLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left arm.
        /// </summary>
        internal static string Left_arm {
            get {
                return ResourceManager.GetString("Left arm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left leg.
        /// </summary>
        internal static string Left_leg {
            get {
                return ResourceManager.GetString("Left leg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left Lower Lobe:.
        /// </summary>
        internal static string Left_Lower_Lobe_ {
            get {
                return ResourceManager.GetString("Left Lower Lobe:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left lung.
        /// </summary>
        internal static string Left_lung {
            get {
                return ResourceManager.GetString("Left lung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left lung:.
        /// </summary>
        internal static string Left_lung_ {
            get {
                return ResourceManager.GetString("Left lung:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left lung resistance.
        /// </summary>
        internal static string Left_lung_resistance {
            get {
                return ResourceManager.GetString("Left lung resistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left lung speaker presets.
        /// </summary>
        internal static string Left_lung_speaker_presets {
            get {
                return ResourceManager.GetString("Left lung speaker presets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left pupil size.
        /// </summary>
        internal static string Left_pupil_size {
            get {
                return ResourceManager.GetString("Left pupil size", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left Upper Lobe:.
        /// </summary>
        internal static string Left_Upper_Lobe_ {
            get {
                return ResourceManager.GetString("Left Upper Lobe:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left lung.
        /// </summary>
        internal static string leftLungActionText {
            get {
                return ResourceManager.GetString("leftLungActionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left lung compliance.
        /// </summary>
        internal static string leftlungComplianceText {
            get {
                return ResourceManager.GetString("leftlungComplianceText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compliance.
        /// </summary>
        internal static string leftlungComplianceTextShort {
            get {
                return ResourceManager.GetString("leftlungComplianceTextShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left lung resistance.
        /// </summary>
        internal static string leftLungResistanceText {
            get {
                return ResourceManager.GetString("leftLungResistanceText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left Lung Sound.
        /// </summary>
        internal static string leftLungSoundText {
            get {
                return ResourceManager.GetString("leftLungSoundText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left Lung.
        /// </summary>
        internal static string LeftLungText {
            get {
                return ResourceManager.GetString("LeftLungText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left Lung Volume.
        /// </summary>
        internal static string leftLungVolumeText {
            get {
                return ResourceManager.GetString("leftLungVolumeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left partial upper airway obstruction.
        /// </summary>
        internal static string leftObstructionText {
            get {
                return ResourceManager.GetString("leftObstructionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left Dorsalis Pedis.
        /// </summary>
        internal static string LeftPedalPulseText {
            get {
                return ResourceManager.GetString("LeftPedalPulseText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left pneumothorax.
        /// </summary>
        internal static string leftPneumoActionText {
            get {
                return ResourceManager.GetString("leftPneumoActionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left pneumothorax Type.
        /// </summary>
        internal static string leftPneumothoraxText {
            get {
                return ResourceManager.GetString("leftPneumothoraxText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left Radial/Brachial.
        /// </summary>
        internal static string LeftRadBrachPulseText {
            get {
                return ResourceManager.GetString("LeftRadBrachPulseText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link Frames.
        /// </summary>
        internal static string linkFramesToolText {
            get {
                return ResourceManager.GetString("linkFramesToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to l/min.
        /// </summary>
        internal static string literPerMinText {
            get {
                return ResourceManager.GetString("literPerMinText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resistance.
        /// </summary>
        internal static string lLungResistanceActionText {
            get {
                return ResourceManager.GetString("lLungResistanceActionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load ABC Event.
        /// </summary>
        internal static string LoadABCEventMenuText {
            get {
                return ResourceManager.GetString("LoadABCEventMenuText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Default.
        /// </summary>
        internal static string loadDefaultMenu {
            get {
                return ResourceManager.GetString("loadDefaultMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Default.
        /// </summary>
        internal static string loadDefaultMenuButtonText {
            get {
                return ResourceManager.GetString("loadDefaultMenuButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading of file members will overwrite existing members with the same names, without further notice. Load existing members return to the default values.  Please note that members are not read from file, if the file does not exist..
        /// </summary>
        internal static string loadDefaultMenuQuestion {
            get {
                return ResourceManager.GetString("loadDefaultMenuQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Sound Edit Presets From File.
        /// </summary>
        internal static string LoadDefaultSoundEditPresets {
            get {
                return ResourceManager.GetString("LoadDefaultSoundEditPresets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Handler.
        /// </summary>
        internal static string loadHandlerText {
            get {
                return ResourceManager.GetString("loadHandlerText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Handler.
        /// </summary>
        internal static string loadHandlerToolText {
            get {
                return ResourceManager.GetString("loadHandlerToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attempting to load image..
        /// </summary>
        internal static string LoadingImage {
            get {
                return ResourceManager.GetString("LoadingImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Medication Box onto system based on concentration.
        /// </summary>
        internal static string LoadMedicEventMenuText {
            get {
                return ResourceManager.GetString("LoadMedicEventMenuText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to QQQ Will be interpreted by scenario software.
        /// </summary>
        internal static string loadMenuQuestion {
            get {
                return ResourceManager.GetString("loadMenuQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load.
        /// </summary>
        internal static string LoadMenuText {
            get {
                return ResourceManager.GetString("LoadMenuText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Other Event.
        /// </summary>
        internal static string LoadMiscEventMenuText {
            get {
                return ResourceManager.GetString("LoadMiscEventMenuText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Scenario.
        /// </summary>
        internal static string loadScenarioText {
            get {
                return ResourceManager.GetString("loadScenarioText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local file {0} will not be saved. Back up copy has been saved as {1}..
        /// </summary>
        internal static string LocalFileBackedUpText {
            get {
                return ResourceManager.GetString("LocalFileBackedUpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local File.
        /// </summary>
        internal static string LocalFilePrevSavedText {
            get {
                return ResourceManager.GetString("LocalFilePrevSavedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log.
        /// </summary>
        internal static string LogMessageText {
            get {
                return ResourceManager.GetString("LogMessageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loop.
        /// </summary>
        internal static string loopText {
            get {
                return ResourceManager.GetString("loopText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lower mode.
        /// </summary>
        internal static string Lower_mode {
            get {
                return ResourceManager.GetString("Lower mode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lower port.
        /// </summary>
        internal static string Lower_port {
            get {
                return ResourceManager.GetString("Lower port", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lower strength: .
        /// </summary>
        internal static string Lower_strength__ {
            get {
                return ResourceManager.GetString("Lower strength: ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lung compliance.
        /// </summary>
        internal static string Lung_compliance {
            get {
                return ResourceManager.GetString("Lung compliance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lung Compliance.
        /// </summary>
        internal static string lungComplianceText {
            get {
                return ResourceManager.GetString("lungComplianceText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lungs.
        /// </summary>
        internal static string Lungs {
            get {
                return ResourceManager.GetString("Lungs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lungs:.
        /// </summary>
        internal static string Lungs_ {
            get {
                return ResourceManager.GetString("Lungs:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lungs speaker presets.
        /// </summary>
        internal static string Lungs_speaker_presets {
            get {
                return ResourceManager.GetString("Lungs speaker presets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Make information available to the student about an item or import an existing quote..
        /// </summary>
        internal static string MakeInfoAvailSimText {
            get {
                return ResourceManager.GetString("MakeInfoAvailSimText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Male.
        /// </summary>
        internal static string MaleText {
            get {
                return ResourceManager.GetString("MaleText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manikin.
        /// </summary>
        internal static string Manikin {
            get {
                return ResourceManager.GetString("Manikin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manikin.
        /// </summary>
        internal static string manikinButtonText {
            get {
                return ResourceManager.GetString("manikinButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manual measurement mode.
        /// </summary>
        internal static string ManualMeasurementMode {
            get {
                return ResourceManager.GetString("ManualMeasurementMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manual or Auto mode.
        /// </summary>
        internal static string ManualOrAutoMode {
            get {
                return ResourceManager.GetString("ManualOrAutoMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max.
        /// </summary>
        internal static string Max {
            get {
                return ResourceManager.GetString("Max", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max.
        /// </summary>
        internal static string maxText {
            get {
                return ResourceManager.GetString("maxText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Media Event.
        /// </summary>
        internal static string mediaActionToolText {
            get {
                return ResourceManager.GetString("mediaActionToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Media file {0} cannot be previewed due to invalid file path..
        /// </summary>
        internal static string mediaCanNotPreview {
            get {
                return ResourceManager.GetString("mediaCanNotPreview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Media Files in folder:.
        /// </summary>
        internal static string MediaFilesAvailText {
            get {
                return ResourceManager.GetString("MediaFilesAvailText", resourceCulture);
            }
        }
    }
}
