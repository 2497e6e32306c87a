namespace SimMan.midero_common_scenario_files {
    internal partial class myResources {

        internal static string The_Airway_Handler___0___could_not_be_converted_to_SimBaby_version__Open_it_with_the_Airway_Handler_Editor__convert_it_manually_and_then_return_to_this_scenario_and_save_it_ {
            get {
                return ResourceManager.GetString("The Airway Handler \'{0}\' could not be converted to SimBaby version. Open it with" +
                        " the Airway Handler Editor, convert it manually and then return to this scenario" +
                        " and save it.", resourceCulture);
            }
        }
        
        internal static string The_Airway_Handler___0___could_not_be_converted_to_SimMan_version__Open_it_with_the_Airway_Handler_Editor__convert_it_manually_and_then_return_to_this_scenario_and_save_it_ {
            get {
                return ResourceManager.GetString("The Airway Handler \'{0}\' could not be converted to SimMan version. Open it with the" +
                        " Airway Handler Editor, convert it manually and then return to this scenario and" +
                        " save it.", resourceCulture);
            }
        }
        
        internal static string The_Airway_Handler___0___used_by_this_frame_was_successfully_converted_to_SimBaby___ahb__version_ {
            get {
                return ResourceManager.GetString("The Airway Handler \'{0}\' used by this frame was successfully converted to SimBaby" +
                        " (.ahb) version.", resourceCulture);
            }
        }
        
        internal static string The_Airway_Handler___0___used_by_this_frame_was_successfully_converted_to_SimMan___ahn__version_ {
            get {
                return ResourceManager.GetString("The Airway Handler \'{0}\' used by this frame was successfully converted to SimMan (" +
                        ".ahn) version.", resourceCulture);
            }
        }
        
        internal static string The_Drug_Handler___0___could_not_be_converted_to_SimBaby_version__Open_it_with_the_Drug_Handler_Editor__convert_it_manually_and_then_return_to_this_scenario_and_save_it_ {
            get {
                return ResourceManager.GetString("The Drug Handler \'{0}\' could not be converted to SimBaby version. Open it with the " +
                        "Drug Handler Editor, convert it manually and then return to this scenario and s" +
                        "ave it.", resourceCulture);
            }
        }
        
        internal static string The_Drug_Handler___0___could_not_be_converted_to_SimMan_version__Open_it_with_the_Drug_Handler_Editor__convert_it_manually_and_then_return_to_this_scenario_and_save_it_ {
            get {
                return ResourceManager.GetString("The Drug Handler \'{0}\' could not be converted to SimMan version. Open it with the D" +
                        "rug Handler Editor, convert it manually and then return to this scenario and sav" +
                        "e it.", resourceCulture);
            }
        }
        
        internal static string The_Drug_Handler___0___used_by_this_frame_was_successfully_converted_to_SimBaby___dhb__version_ {
            get {
                return ResourceManager.GetString("The Drug Handler \'{0}\' used by this frame was successfully converted to SimBaby (.dh" +
                        "b) version.", resourceCulture);
            }
        }
        
        internal static string The_Drug_Handler___0___used_by_this_frame_was_successfully_converted_to_SimMan___dhn__version_ {
            get {
                return ResourceManager.GetString("The Drug Handler \'{0}\' used by this frame was successfully converted to SimMan (.dh" +
                        "n) version.", resourceCulture);
            }
        }
        
        internal static string The_file_you_selected_doesn_t_contain_any_preset_file__Please_select_another_file_to_import_presets_from_ {
            get {
                return ResourceManager.GetString("The file you selected doesn\'t contain any preset file. Please select another file to" +
                        " import presets from.", resourceCulture);
            }
        }
        
        internal static string The_Head_tilt_Jaw_thrust_input_is_now_available_as_two_separate_inputs____Head_tilt_chin_lift__and__Jaw_thrust___To_use_any_of_the_new_separated_inputs_instead_of_this_one__please_select_them_from_the__Automatic_inputs__menu_available_in_the_input_toolbox__However__this_combined_input_will_still_work__but_will_trigger_on_either__Head_tilt_chin_lift__or__Jaw_thrust__ {
            get {
                return ResourceManager.GetString("The Head tilt/Jaw thrust input is now available as two separate inputs - \'Head tilt/" +
                        "chin lift\' and \'Jaw thrust\'. To use any of the new separated inputs instead of " +
                        "this one, please select them from the \'Automatic inputs\' menu available in the" +
                        " input toolbox. However, this combined input will still work, but will trigger " +
                        "on either \'Head tilt/chin lift\' or \'Jaw thrust\'.", resourceCulture);
            }
        }
        
        internal static string The_VocalSound_Handler___0___could_not_be_converted_to_SimBaby_version__Open_it_with_the_VocalSound_Handler_Editor__convert_it_manually_and_then_return_to_this_scenario_and_save_it_ {
            get {
                return ResourceManager.GetString("The VocalSound Handler \'{0}\' could not be converted to SimBaby version. Open it with " +
                        "the VocalSound Handler Editor, convert it manually and then return to this scen" +
                        "ario and save it.", resourceCulture);
            }
        }
        
        internal static string The_VocalSound_Handler___0___could_not_be_converted_to_SimMan_version__Open_it_with_the_VocalSound_Handler_Editor__convert_it_manually_and_then_return_to_this_scenario_and_save_it_ {
            get {
                return ResourceManager.GetString("The VocalSound Handler \'{0}\' could not be converted to SimMan version. Open it with t" +
                        "he VocalSound Handler Editor, convert it manually and then return to this scenar" +
                        "io and save it.", resourceCulture);
            }
        }
        
        internal static string The_VocalSound_Handler___0___used_by_this_frame_was_successfully_converted_to_SimBaby___vhb__version_ {
            get {
                return ResourceManager.GetString("The VocalSound Handler \'{0}\' used by this frame was successfully converted to SimBaby" +
                        " (.vhb) version.", resourceCulture);
            }
        }
        
        internal static string The_VocalSound_Handler___0___used_by_this_frame_was_successfully_converted_to_SimMan___vhn__version_ {
            get {
                return ResourceManager.GetString("The VocalSound Handler \'{0}\' used by this frame was successfully converted to SimMan (" +
                        ".vhn) version.", resourceCulture);
            }
        }
        
        internal static string Sound0NoExistSound1Set2Text {
            get {
                return ResourceManager.GetString("Sound0NoExistSound1Set2Text", resourceCulture);
            }
        }
        
        internal static string soundActionToolText {
            get {
                return ResourceManager.GetString("soundActionToolText", resourceCulture);
            }
        }
        
        internal static string SoundEditPresetsTitle {
            get {
                return ResourceManager.GetString("SoundEditPresetsTitle", resourceCulture);
            }
        }
        
        internal static string soundsText {
            get {
                return ResourceManager.GetString("soundsText", resourceCulture);
            }
        }
        
        internal static string SpO2Text {
            get {
                return ResourceManager.GetString("SpO2Text", resourceCulture);
            }
        }
        
        internal static string SPOnLineText {
            get {
                return ResourceManager.GetString("SPOnLineText", resourceCulture);
            }
        }
        
        internal static string StandardPulseText {
            get {
                return ResourceManager.GetString("StandardPulseText", resourceCulture);
            }
        }
        
        internal static string startAirwayHandlerText {
            get {
                return ResourceManager.GetString("startAirwayHandlerText", resourceCulture);
            }
        }
        
        internal static string startDrugHandlerText {
            get {
                return ResourceManager.GetString("startDrugHandlerText", resourceCulture);
            }
        }
        
        internal static string startedCheckboxText {
            get {
                return ResourceManager.GetString("startedCheckboxText", resourceCulture);
            }
        }
        
        internal static string startHandlerText {
            get {
                return ResourceManager.GetString("startHandlerText", resourceCulture);
            }
        }
        
        internal static string startSoundText {
            get {
                return ResourceManager.GetString("startSoundText", resourceCulture);
            }
        }
        
        internal static string startText {
            get {
                return ResourceManager.GetString("startText", resourceCulture);
            }
        }
        
        internal static string startTimeText {
            get {
                return ResourceManager.GetString("startTimeText", resourceCulture);
            }
        }
        
        internal static string startTrendActionText {
            get {
                return ResourceManager.GetString("startTrendActionText", resourceCulture);
            }
        }
        
        internal static string startTrendStopOthersActionText {
            get {
                return ResourceManager.GetString("startTrendStopOthersActionText", resourceCulture);
            }
        }
        
        internal static string startTrendStopOthersText {
            get {
                return ResourceManager.GetString("startTrendStopOthersText", resourceCulture);
            }
        }
        
        internal static string startTrendText {
            get {
                return ResourceManager.GetString("startTrendText", resourceCulture);
            }
        }
        
        internal static string startVocalSoundHandlerText {
            get {
                return ResourceManager.GetString("startVocalSoundHandlerText", resourceCulture);
            }
        }
        
        internal static string STElevationText {
            get {
                return ResourceManager.GetString("STElevationText", resourceCulture);
            }
        }
        
        internal static string Stills_Murmur {
            get {
                return ResourceManager.GetString("Stills Murmur", resourceCulture);
            }
        }
        
        internal static string StmoachDistNotAvailInSimMan {
            get {
                return ResourceManager.GetString("StmoachDistNotAvailInSimMan", resourceCulture);
            }
        }
        
        internal static string StmoachDistNotAvailInSimmanText {
            get {
                return ResourceManager.GetString("StmoachDistNotAvailInSimmanText", resourceCulture);
            }
        }
        
        internal static string Stomach_distension {
            get {
                return ResourceManager.GetString("Stomach distension", resourceCulture);
            }
        }
        
        internal static string Stomach_Rise {
            get {
                return ResourceManager.GetString("Stomach Rise", resourceCulture);
            }
        }
        
        internal static string stomachActionText {
            get {
                return ResourceManager.GetString("stomachActionText", resourceCulture);
            }
        }
        
        internal static string stomachDistButtonText {
            get {
                return ResourceManager.GetString("stomachDistButtonText", resourceCulture);
            }
        }
        
        internal static string stomachDistentionEventText {
            get {
                return ResourceManager.GetString("stomachDistentionEventText", resourceCulture);
            }
        }
        
        internal static string stomachDistentionReleasedEventText {
            get {
                return ResourceManager.GetString("stomachDistentionReleasedEventText", resourceCulture);
            }
        }
        
        internal static string stomachDistEventToolText {
            get {
                return ResourceManager.GetString("stomachDistEventToolText", resourceCulture);
            }
        }
        
        internal static string stomachDistReleasedButtonText {
            get {
                return ResourceManager.GetString("stomachDistReleasedButtonText", resourceCulture);
            }
        }
        
        internal static string StomachText {
            get {
                return ResourceManager.GetString("StomachText", resourceCulture);
            }
        }
        
        internal static string stop {
            get {
                return ResourceManager.GetString("stop", resourceCulture);
            }
        }
        
        internal static string Stop_bleeding {
            get {
                return ResourceManager.GetString("Stop bleeding", resourceCulture);
            }
        }
        
        internal static string stopAirwayHandlerText {
            get {
                return ResourceManager.GetString("stopAirwayHandlerText", resourceCulture);
            }
        }
        
        internal static string stopAllTrendsActionText {
            get {
                return ResourceManager.GetString("stopAllTrendsActionText", resourceCulture);
            }
        }
        
        internal static string StopalltrendsText {
            get {
                return ResourceManager.GetString("StopalltrendsText", resourceCulture);
            }
        }
        
        internal static string stopDrugHandlerText {
            get {
                return ResourceManager.GetString("stopDrugHandlerText", resourceCulture);
            }
        }
        
        internal static string stopHandlerText {
            get {
                return ResourceManager.GetString("stopHandlerText", resourceCulture);
            }
        }
        
        internal static string stoppedCheckboxText {
            get {
                return ResourceManager.GetString("stoppedCheckboxText", resourceCulture);
            }
        }
        
        internal static string stopRunningHandlersText {
            get {
                return ResourceManager.GetString("stopRunningHandlersText", resourceCulture);
            }
        }
        
        internal static string stopSoundText {
            get {
                return ResourceManager.GetString("stopSoundText", resourceCulture);
            }
        }
        
        internal static string stopTrendActionText {
            get {
                return ResourceManager.GetString("stopTrendActionText", resourceCulture);
            }
        }
        
        internal static string stopTrendText {
            get {
                return ResourceManager.GetString("stopTrendText", resourceCulture);
            }
        }
        
        internal static string stopVocalSoundActionText {
            get {
                return ResourceManager.GetString("stopVocalSoundActionText", resourceCulture);
            }
        }
        
        internal static string stopVocalSoundHandlerText {
            get {
                return ResourceManager.GetString("stopVocalSoundHandlerText", resourceCulture);
            }
        }
        
        internal static string stretched {
            get {
                return ResourceManager.GetString("stretched", resourceCulture);
            }
        }
        
        internal static string Stridor {
            get {
                return ResourceManager.GetString("Stridor", resourceCulture);
            }
        }
        
        internal static string StridorSoundText {
            get {
                return ResourceManager.GetString("StridorSoundText", resourceCulture);
            }
        }
        
        internal static string studentActionLabelText {
            get {
                return ResourceManager.GetString("studentActionLabelText", resourceCulture);
            }
        }
        
        internal static string subTimeoutText {
            get {
                return ResourceManager.GetString("subTimeoutText", resourceCulture);
            }
        }
        
        internal static string SummaryText {
            get {
                return ResourceManager.GetString("SummaryText", resourceCulture);
            }
        }
        
        internal static string Supraventricular_Tachycardia__SVT_ {
            get {
                return ResourceManager.GetString("Supraventricular Tachycardia (SVT)", resourceCulture);
            }
        }
        
        internal static string Sweat_ {
            get {
                return ResourceManager.GetString("Sweat:", resourceCulture);
            }
        }
        
        internal static string Sweat__ {
            get {
                return ResourceManager.GetString("Sweat: ", resourceCulture);
            }
        }
        
        internal static string SyncRequired {
            get {
                return ResourceManager.GetString("SyncRequired", resourceCulture);
            }
        }
        
        internal static string systemEvents {
            get {
                return ResourceManager.GetString("systemEvents", resourceCulture);
            }
        }
        
        internal static string Systolic_Murmur {
            get {
                return ResourceManager.GetString("Systolic Murmur", resourceCulture);
            }
        }
        
        internal static string systolicLabelText {
            get {
                return ResourceManager.GetString("systolicLabelText", resourceCulture);
            }
        }
        
        internal static string SystolicMurmurSoundText {
            get {
                return ResourceManager.GetString("SystolicMurmurSoundText", resourceCulture);
            }
        }
        
        internal static string Tblood {
            get {
                return ResourceManager.GetString("Tblood", resourceCulture);
            }
        }
        
        internal static string temperaturePeripheralText {
            get {
                return ResourceManager.GetString("temperaturePeripheralText", resourceCulture);
            }
        }
        
        internal static string temperatureText {
            get {
                return ResourceManager.GetString("temperatureText", resourceCulture);
            }
        }
        
        internal static string tempText {
            get {
                return ResourceManager.GetString("tempText", resourceCulture);
            }
        }
        
        internal static string textContainsNonAsciiError {
            get {
                return ResourceManager.GetString("textContainsNonAsciiError", resourceCulture);
            }
        }
        
        internal static string textContainsNonAsciiWarning {
            get {
                return ResourceManager.GetString("textContainsNonAsciiWarning", resourceCulture);
            }
        }
        
        internal static string TheFolderText {
            get {
                return ResourceManager.GetString("TheFolderText", resourceCulture);
            }
        }
        
        internal static string This_scenario_was_made_by_a_newer_version_of_SimMan__nThe_scenario_may_therefore_not_load_or_run_correctly__nPlease_upgrade_SimMan_to_the_latest_version_nto_be_sure_that_the_scenario_is_loaded_and_run_correctly {
            get {
                return ResourceManager.GetString("This scenario was made by a newer version of SimMan.\\nThe scenario may therefore " +
                        "not load or run correctly.\\nPlease upgrade SimMan to the latest version\\nto be " +
                        "sure that the scenario is loaded and run correctly", resourceCulture);
            }
        }
        
        internal static string This_scenario_was_made_by_an_older_version_of_SimMan__nFor_the_scenario_to_work_correctly_with_the_new_version_nit_must_be_upgraded__n_nTo_complete_the_upgrade_you_must_save_the_scenario__nThe_original_file_is_not_changed_unless_you_save_the_scenario_nwith_the_same_name_as_the_original_file_ {
            get {
                return ResourceManager.GetString("This scenario was made by an older version of SimMan.\\nFor the scenario to work " +
                        "correctly with the new version\\nit must be upgraded.\\n\\nTo complete the upgrade " +
                        "you must save the scenario.\\nThe original file is not changed unless you save " +
                        "the scenario\\nwith the same name as the original file.", resourceCulture);
            }
        }
        
        internal static string ThisEventTypeIsNoLongerUsed {
            get {
                return ResourceManager.GetString("ThisEventTypeIsNoLongerUsed", resourceCulture);
            }
        }
        
        internal static string TimedelayText {
            get {
                return ResourceManager.GetString("TimedelayText", resourceCulture);
            }
        }
        
        internal static string timeEventMinuteText {
            get {
                return ResourceManager.GetString("timeEventMinuteText", resourceCulture);
            }
        }
        
        internal static string timeEventToolText {
            get {
                return ResourceManager.GetString("timeEventToolText", resourceCulture);
            }
        }
        
        internal static string timeEventUnitText {
            get {
                return ResourceManager.GetString("timeEventUnitText", resourceCulture);
            }
        }
        
        internal static string timeEventWarningMessageText {
            get {
                return ResourceManager.GetString("timeEventWarningMessageText", resourceCulture);
            }
        }
        
        internal static string timeInThisFrameText {
            get {
                return ResourceManager.GetString("timeInThisFrameText", resourceCulture);
            }
        }
        
        internal static string timeoutActionToolText {
            get {
                return ResourceManager.GetString("timeoutActionToolText", resourceCulture);
            }
        }
        
        internal static string timeText {
            get {
                return ResourceManager.GetString("timeText", resourceCulture);
            }
        }
        
        internal static string titleABCEventText {
            get {
                return ResourceManager.GetString("titleABCEventText", resourceCulture);
            }
        }
        
        internal static string titleABCGroupText {
            get {
                return ResourceManager.GetString("titleABCGroupText", resourceCulture);
            }
        }
        
        internal static string titleAboutDialog {
            get {
                return ResourceManager.GetString("titleAboutDialog", resourceCulture);
            }
        }
        
        internal static string titleAirwayHandlerText {
            get {
                return ResourceManager.GetString("titleAirwayHandlerText", resourceCulture);
            }
        }
        
        internal static string titleAirwayText {
            get {
                return ResourceManager.GetString("titleAirwayText", resourceCulture);
            }
        }
        
        internal static string titleBPText {
            get {
                return ResourceManager.GetString("titleBPText", resourceCulture);
            }
        }
        
        internal static string titleBreathingText {
            get {
                return ResourceManager.GetString("titleBreathingText", resourceCulture);
            }
        }
        
        internal static string titleCommentActionText {
            get {
                return ResourceManager.GetString("titleCommentActionText", resourceCulture);
            }
        }
        
        internal static string titleConversionLogText {
            get {
                return ResourceManager.GetString("titleConversionLogText", resourceCulture);
            }
        }
        
        internal static string titleCPREventText {
            get {
                return ResourceManager.GetString("titleCPREventText", resourceCulture);
            }
        }
        
        internal static string titleDefibEnable {
            get {
                return ResourceManager.GetString("titleDefibEnable", resourceCulture);
            }
        }
        
        internal static string titleDefibEvent {
            get {
                return ResourceManager.GetString("titleDefibEvent", resourceCulture);
            }
        }
        
        internal static string titleDrugHandlerText {
            get {
                return ResourceManager.GetString("titleDrugHandlerText", resourceCulture);
            }
        }
        
        internal static string titleECGAndBPText {
            get {
                return ResourceManager.GetString("titleECGAndBPText", resourceCulture);
            }
        }
        
        internal static string titleMedicationEventText {
            get {
                return ResourceManager.GetString("titleMedicationEventText", resourceCulture);
            }
        }
        
        internal static string titleMedicationGroupText {
            get {
                return ResourceManager.GetString("titleMedicationGroupText", resourceCulture);
            }
        }
        
        internal static string titleMiscellaneousEventText {
            get {
                return ResourceManager.GetString("titleMiscellaneousEventText", resourceCulture);
            }
        }
        
        internal static string titleMiscellaneousGroupText {
            get {
                return ResourceManager.GetString("titleMiscellaneousGroupText", resourceCulture);
            }
        }
        
        internal static string titleMonitorSetupText {
            get {
                return ResourceManager.GetString("titleMonitorSetupText", resourceCulture);
            }
        }
        
        internal static string titlePacingEvent {
            get {
                return ResourceManager.GetString("titlePacingEvent", resourceCulture);
            }
        }
        
        internal static string titleParameterLimitEvent {
            get {
                return ResourceManager.GetString("titleParameterLimitEvent", resourceCulture);
            }
        }
        
        internal static string titleParameterLimitsText {
            get {
                return ResourceManager.GetString("titleParameterLimitsText", resourceCulture);
            }
        }
        
        internal static string titlePecordialThumpEvent {
            get {
                return ResourceManager.GetString("titlePecordialThumpEvent", resourceCulture);
            }
        }
        
        internal static string titlePulseCheckEvent {
            get {
                return ResourceManager.GetString("titlePulseCheckEvent", resourceCulture);
            }
        }
        
        internal static string titleSetPaceCaptureText {
            get {
                return ResourceManager.GetString("titleSetPaceCaptureText", resourceCulture);
            }
        }
        
        internal static string titleSoundText {
            get {
                return ResourceManager.GetString("titleSoundText", resourceCulture);
            }
        }
        
        internal static string titleStateTransitionText {
            get {
                return ResourceManager.GetString("titleStateTransitionText", resourceCulture);
            }
        }
        
        internal static string titleStomachDistEventText {
            get {
                return ResourceManager.GetString("titleStomachDistEventText", resourceCulture);
            }
        }
        
        internal static string titleTimeEventText {
            get {
                return ResourceManager.GetString("titleTimeEventText", resourceCulture);
            }
        }
        
        internal static string titleTimeoutActionText {
            get {
                return ResourceManager.GetString("titleTimeoutActionText", resourceCulture);
            }
        }
        
        internal static string titleTrendActionText {
            get {
                return ResourceManager.GetString("titleTrendActionText", resourceCulture);
            }
        }
        
        internal static string titleTrendMaxMinText {
            get {
                return ResourceManager.GetString("titleTrendMaxMinText", resourceCulture);
            }
        }
        
        internal static string titleVitalSignsText {
            get {
                return ResourceManager.GetString("titleVitalSignsText", resourceCulture);
            }
        }
        
        internal static string titleVocalSoundHandlerText {
            get {
                return ResourceManager.GetString("titleVocalSoundHandlerText", resourceCulture);
            }
        }
        
        internal static string titleVocalSoundsText {
            get {
                return ResourceManager.GetString("titleVocalSoundsText", resourceCulture);
            }
        }
        
        internal static string TO4FRText {
            get {
                return ResourceManager.GetString("TO4FRText", resourceCulture);
            }
        }
        
        internal static string TO4Text {
            get {
                return ResourceManager.GetString("TO4Text", resourceCulture);
            }
        }
        
        internal static string TOF {
            get {
                return ResourceManager.GetString("TOF", resourceCulture);
            }
        }
        
        internal static string ToleranceText {
            get {
                return ResourceManager.GetString("ToleranceText", resourceCulture);
            }
        }
        
        internal static string TongueText {
            get {
                return ResourceManager.GetString("TongueText", resourceCulture);
            }
        }
        
        internal static string Tonic {
            get {
                return ResourceManager.GetString("Tonic", resourceCulture);
            }
        }
        
        internal static string Tonic_Clonic {
            get {
                return ResourceManager.GetString("Tonic-Clonic", resourceCulture);
            }
        }
        
        internal static string toolbox {
            get {
                return ResourceManager.GetString("toolbox", resourceCulture);
            }
        }
        
        internal static string tooltipConnect {
            get {
                return ResourceManager.GetString("tooltipConnect", resourceCulture);
            }
        }
        
        internal static string tooltipInput {
            get {
                return ResourceManager.GetString("tooltipInput", resourceCulture);
            }
        }
        
        internal static string tooltipOutput {
            get {
                return ResourceManager.GetString("tooltipOutput", resourceCulture);
            }
        }
        
        internal static string Torso {
            get {
                return ResourceManager.GetString("Torso", resourceCulture);
            }
        }
        
        internal static string Torso_Motion_settings_are_not_available_in_SimMan_ {
            get {
                return ResourceManager.GetString("Torso Motion settings are not available in SimMan.", resourceCulture);
            }
        }
        
        internal static string torsoMotionActionToolText {
            get {
                return ResourceManager.GetString("torsoMotionActionToolText", resourceCulture);
            }
        }
        
        internal static string TorsomotionText {
            get {
                return ResourceManager.GetString("TorsomotionText", resourceCulture);
            }
        }
        
        internal static string TorsoSettingsNoAvailSimmanText_ {
            get {
                return ResourceManager.GetString("TorsoSettingsNoAvailSimmanText.", resourceCulture);
            }
        }
        
        internal static string Tourniquet {
            get {
                return ResourceManager.GetString("Tourniquet", resourceCulture);
            }
        }
        
        internal static string ToZipEntryText {
            get {
                return ResourceManager.GetString("ToZipEntryText", resourceCulture);
            }
        }
        
        internal static string Tperi {
            get {
                return ResourceManager.GetString("Tperi", resourceCulture);
            }
        }
        
        internal static string treeNewEvent {
            get {
                return ResourceManager.GetString("treeNewEvent", resourceCulture);
            }
        }
        
        internal static string treeNewFolder {
            get {
                return ResourceManager.GetString("treeNewFolder", resourceCulture);
            }
        }
        
        internal static string trendActionToolText {
            get {
                return ResourceManager.GetString("trendActionToolText", resourceCulture);
            }
        }
        
        internal static string TrendEditorNotFoundText {
            get {
                return ResourceManager.GetString("TrendEditorNotFoundText", resourceCulture);
            }
        }
        
        internal static string trendEditText {
            get {
                return ResourceManager.GetString("trendEditText", resourceCulture);
            }
        }
        
        internal static string TrendfoldersText {
            get {
                return ResourceManager.GetString("TrendfoldersText", resourceCulture);
            }
        }
        
        internal static string TrendLoadErrText {
            get {
                return ResourceManager.GetString("TrendLoadErrText", resourceCulture);
            }
        }
        
        internal static string trendMaxMinActionText {
            get {
                return ResourceManager.GetString("trendMaxMinActionText", resourceCulture);
            }
        }
        
        internal static string trendMaxMinActionToolText {
            get {
                return ResourceManager.GetString("trendMaxMinActionToolText", resourceCulture);
            }
        }
        
        internal static string trendsHandlersLabelText {
            get {
                return ResourceManager.GetString("trendsHandlersLabelText", resourceCulture);
            }
        }
        
        internal static string TrendValueChanged {
            get {
                return ResourceManager.GetString("TrendValueChanged", resourceCulture);
            }
        }
        
        internal static string TrendValueChangedText {
            get {
                return ResourceManager.GetString("TrendValueChangedText", resourceCulture);
            }
        }
        
        internal static string Tricuspid_area_ {
            get {
                return ResourceManager.GetString("Tricuspid area:", resourceCulture);
            }
        }
        
        internal static string trismusActionText {
            get {
                return ResourceManager.GetString("trismusActionText", resourceCulture);
            }
        }
        
        internal static string trismusText {
            get {
                return ResourceManager.GetString("trismusText", resourceCulture);
            }
        }
        
        internal static string TryingLookFileNoFoundText {
            get {
                return ResourceManager.GetString("TryingLookFileNoFoundText", resourceCulture);
            }
        }
        
        internal static string TryingStartIexploreWArgText {
            get {
                return ResourceManager.GetString("TryingStartIexploreWArgText", resourceCulture);
            }
        }
        
        internal static string TryingToDeleteGradeText {
            get {
                return ResourceManager.GetString("TryingToDeleteGradeText", resourceCulture);
            }
        }
        
        internal static string TryingToEditGradeText {
            get {
                return ResourceManager.GetString("TryingToEditGradeText", resourceCulture);
            }
        }
        
        internal static string TryLookPersonaliaText {
            get {
                return ResourceManager.GetString("TryLookPersonaliaText", resourceCulture);
            }
        }
        
        internal static string twoPageText {
            get {
                return ResourceManager.GetString("twoPageText", resourceCulture);
            }
        }
        
        internal static string Ulcerative_Colitis {
            get {
                return ResourceManager.GetString("Ulcerative Colitis", resourceCulture);
            }
        }
        
        internal static string Unable_to_contact_host__can_t_load_ECG_data_ {
            get {
                return ResourceManager.GetString("Unable to contact host, can\'t load ECG data.", resourceCulture);
            }
        }
        
        internal static string Unable_to_decrypt_scenario_file___0__ {
            get {
                return ResourceManager.GetString("Unable to decrypt scenario file \'{0}\'", resourceCulture);
            }
        }
        
        internal static string Unable_to_save_common_actions__Missing_file_ {
            get {
                return ResourceManager.GetString("Unable to save common actions. Missing file.", resourceCulture);
            }
        }
        
        internal static string Unable_to_save_file__0_ {
            get {
                return ResourceManager.GetString("Unable to save file {0}", resourceCulture);
            }
        }
        
        internal static string Unable_to_save_menus__Missing_files_ {
            get {
                return ResourceManager.GetString("Unable to save menus. Missing files.", resourceCulture);
            }
        }
        
        internal static string UnableLoadFileText {
            get {
                return ResourceManager.GetString("UnableLoadFileText", resourceCulture);
            }
        }
        
        internal static string UnableOpenFileText {
            get {
                return ResourceManager.GetString("UnableOpenFileText", resourceCulture);
            }
        }
        
        internal static string UnableSaveFileText {
            get {
                return ResourceManager.GetString("UnableSaveFileText", resourceCulture);
            }
        }
        
        internal static string UnableSaveScenText {
            get {
                return ResourceManager.GetString("UnableSaveScenText", resourceCulture);
            }
        }
        
        internal static string UnableStartIexploreWArgText {
            get {
                return ResourceManager.GetString("UnableStartIexploreWArgText", resourceCulture);
            }
        }
        
        internal static string UnableStoreRemButtTabText {
            get {
                return ResourceManager.GetString("UnableStoreRemButtTabText", resourceCulture);
            }
        }

        internal static string UnableToStoreZipText {
            get {
                return ResourceManager.GetString("UnableToStoreZipText", resourceCulture);
            }
        }

        internal static string UnavailParamText {
            get {
                return ResourceManager.GetString("UnavailParamText", resourceCulture);
            }
        }
        
        internal static string undoToolText {
            get {
                return ResourceManager.GetString("undoToolText", resourceCulture);
            }
        }
        
        internal static string UnhideAllInFolderText {
            get {
                return ResourceManager.GetString("UnhideAllInFolderText", resourceCulture);
            }
        }
        
        internal static string UnhideAllText {
            get {
                return ResourceManager.GetString("UnhideAllText", resourceCulture);
            }
        }
        
        internal static string UnhideText {
            get {
                return ResourceManager.GetString("UnhideText", resourceCulture);
            }
        }
        
        internal static string UnknownFiletype {
            get {
                return ResourceManager.GetString("UnknownFiletype", resourceCulture);
            }
        }
        
        internal static string UnknownPatientTypeText {
            get {
                return ResourceManager.GetString("UnknownPatientTypeText", resourceCulture);
            }
        }
        
        internal static string UnknownPrematureCmplxText {
            get {
                return ResourceManager.GetString("UnknownPrematureCmplxText", resourceCulture);
            }
        }
        
        internal static string Unsupported_Paper_Format {
            get {
                return ResourceManager.GetString("Unsupported Paper Format", resourceCulture);
            }
        }
        
        internal static string UnsupportedPaperText {
            get {
                return ResourceManager.GetString("UnsupportedPaperText", resourceCulture);
            }
        }
        
        internal static string UnsuppPaperTypeText {
            get {
                return ResourceManager.GetString("UnsuppPaperTypeText", resourceCulture);
            }
        }
        
        internal static string UpgradeHandlerTitle {
            get {
                return ResourceManager.GetString("UpgradeHandlerTitle", resourceCulture);
            }
        }
        
        internal static string UpgradeScenarioTitle {
            get {
                return ResourceManager.GetString("UpgradeScenarioTitle", resourceCulture);
            }
        }
        
        internal static string Upper_mode {
            get {
                return ResourceManager.GetString("Upper mode", resourceCulture);
            }
        }
        
        internal static string Upper_port {
            get {
                return ResourceManager.GetString("Upper port", resourceCulture);
            }
        }

        internal static string tongueActionText {
            get {
                return ResourceManager.GetString("tongueActionText", resourceCulture);
            }
        }
        
        internal static string tongueBlockPossibleActionText {
            get {
                return ResourceManager.GetString("tongueBlockPossibleActionText", resourceCulture);
            }
        }
        
        internal static string TongueBlockToolTip {
            get {
                return ResourceManager.GetString("TongueBlockToolTip", resourceCulture);
            }
        }
        
        internal static string tongueEdemaText {
            get {
                return ResourceManager.GetString("tongueEdemaText", resourceCulture);
            }
        }
    }
}
