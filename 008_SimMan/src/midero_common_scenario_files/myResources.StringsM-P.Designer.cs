namespace SimMan.midero_common_scenario_files {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class myResources {

        /// <summary>
        ///   Looks up a localized string similar to Select files.
        /// </summary>
        internal static string MediaFilesDialogHeaderText {
            get {
                return ResourceManager.GetString("MediaFilesDialogHeaderText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Multimedia.
        /// </summary>
        internal static string mediafilesText {
            get {
                return ResourceManager.GetString("mediafilesText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Media.
        /// </summary>
        internal static string MediaText {
            get {
                return ResourceManager.GetString("MediaText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Doses available.
        /// </summary>
        internal static string MedicationDialogDosesAvailable {
            get {
                return ResourceManager.GetString("MedicationDialogDosesAvailable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Dose exceeds upper bound limit.
        /// </summary>
        internal static string MedicationDialogDoseUpperBoundLimit {
            get {
                return ResourceManager.GetString("MedicationDialogDoseUpperBoundLimit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Drug and dose.
        /// </summary>
        internal static string MedicationDialogDrugDoseLabel {
            get {
                return ResourceManager.GetString("MedicationDialogDrugDoseLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No drug selected.
        /// </summary>
        internal static string MedicationDialogNoDrugSelected {
            get {
                return ResourceManager.GetString("MedicationDialogNoDrugSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set Dose....
        /// </summary>
        internal static string MedicationDialogSetDoseButton {
            get {
                return ResourceManager.GetString("MedicationDialogSetDoseButton", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Step for dose.
        /// </summary>
        internal static string MedicationDialogStepForDose {
            get {
                return ResourceManager.GetString("MedicationDialogStepForDose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unit to use.
        /// </summary>
        internal static string MedicationDialogUnitToUse {
            get {
                return ResourceManager.GetString("MedicationDialogUnitToUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Medication event.
        /// </summary>
        internal static string medicationEventToolText {
            get {
                return ResourceManager.GetString("medicationEventToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Medic.
        /// </summary>
        internal static string medicText {
            get {
                return ResourceManager.GetString("medicText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Medium.
        /// </summary>
        internal static string Medium {
            get {
                return ResourceManager.GetString("Medium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Medic.
        /// </summary>
        internal static string medText {
            get {
                return ResourceManager.GetString("medText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to About.
        /// </summary>
        internal static string menuItemAbout {
            get {
                return ResourceManager.GetString("menuItemAbout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure Remote....
        /// </summary>
        internal static string menuItemConfigureRemote {
            get {
                return ResourceManager.GetString("menuItemConfigureRemote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert.
        /// </summary>
        internal static string menuItemConvert {
            get {
                return ResourceManager.GetString("menuItemConvert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert handlers created in SAPS1.
        /// </summary>
        internal static string menuItemConvertOldHandlers {
            get {
                return ResourceManager.GetString("menuItemConvertOldHandlers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert scenarios created in SAPS1.
        /// </summary>
        internal static string menuItemConvertOldScenarios {
            get {
                return ResourceManager.GetString("menuItemConvertOldScenarios", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert to / from.
        /// </summary>
        internal static string menuItemConvertToFrom {
            get {
                return ResourceManager.GetString("menuItemConvertToFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy.
        /// </summary>
        internal static string menuItemCopy {
            get {
                return ResourceManager.GetString("menuItemCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit.
        /// </summary>
        internal static string menuItemEdit {
            get {
                return ResourceManager.GetString("menuItemEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit ABC handler.
        /// </summary>
        internal static string menuItemEditABCHandler {
            get {
                return ResourceManager.GetString("menuItemEditABCHandler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit event menus.
        /// </summary>
        internal static string menuItemEditEventMenus {
            get {
                return ResourceManager.GetString("menuItemEditEventMenus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit handler.
        /// </summary>
        internal static string menuItemEditHandler {
            get {
                return ResourceManager.GetString("menuItemEditHandler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit medic handler.
        /// </summary>
        internal static string menuItemEditMedicHandler {
            get {
                return ResourceManager.GetString("menuItemEditMedicHandler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit misc. handler.
        /// </summary>
        internal static string menuItemEditMiscHandler {
            get {
                return ResourceManager.GetString("menuItemEditMiscHandler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        internal static string menuItemEditMonitorDelete {
            get {
                return ResourceManager.GetString("menuItemEditMonitorDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit monitor layout.
        /// </summary>
        internal static string menuItemEditMonitorLayout {
            get {
                return ResourceManager.GetString("menuItemEditMonitorLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        internal static string menuItemEditPatientDelete {
            get {
                return ResourceManager.GetString("menuItemEditPatientDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit patient description.
        /// </summary>
        internal static string menuItemEditPatientDescr {
            get {
                return ResourceManager.GetString("menuItemEditPatientDescr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit event and trends.
        /// </summary>
        internal static string menuItemEditTrendEdit {
            get {
                return ResourceManager.GetString("menuItemEditTrendEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exit.
        /// </summary>
        internal static string menuItemExit {
            get {
                return ResourceManager.GetString("menuItemExit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File.
        /// </summary>
        internal static string menuItemFile {
            get {
                return ResourceManager.GetString("menuItemFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        internal static string menuItemHelp {
            get {
                return ResourceManager.GetString("menuItemHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to List events and trends.
        /// </summary>
        internal static string menuItemListEventsAndTrends {
            get {
                return ResourceManager.GetString("menuItemListEventsAndTrends", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New.
        /// </summary>
        internal static string menuItemNew {
            get {
                return ResourceManager.GetString("menuItemNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New window.
        /// </summary>
        internal static string menuItemNewWindow {
            get {
                return ResourceManager.GetString("menuItemNewWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        internal static string menuItemOpen {
            get {
                return ResourceManager.GetString("menuItemOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Page setup.
        /// </summary>
        internal static string menuItemPageSetup {
            get {
                return ResourceManager.GetString("menuItemPageSetup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        internal static string menuItemPaste {
            get {
                return ResourceManager.GetString("menuItemPaste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print.
        /// </summary>
        internal static string menuItemPrint {
            get {
                return ResourceManager.GetString("menuItemPrint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Printing scale.
        /// </summary>
        internal static string menuItemPrintingScale {
            get {
                return ResourceManager.GetString("menuItemPrintingScale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        internal static string menuItemSave {
            get {
                return ResourceManager.GetString("menuItemSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select all.
        /// </summary>
        internal static string menuItemSelectAll {
            get {
                return ResourceManager.GetString("menuItemSelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        internal static string menuItemSettings {
            get {
                return ResourceManager.GetString("menuItemSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help handler editor.
        /// </summary>
        internal static string menuItemShowHandlerEditorHelp {
            get {
                return ResourceManager.GetString("menuItemShowHandlerEditorHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help scenario editor.
        /// </summary>
        internal static string menuItemShowScenarioEditorHelp {
            get {
                return ResourceManager.GetString("menuItemShowScenarioEditorHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show warnings.
        /// </summary>
        internal static string menuItemShowWarnings {
            get {
                return ResourceManager.GetString("menuItemShowWarnings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Det. handler configurator.
        /// </summary>
        internal static string menuItemStartCommonActionEditor {
            get {
                return ResourceManager.GetString("menuItemStartCommonActionEditor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toolbox.
        /// </summary>
        internal static string menuItemToolBox {
            get {
                return ResourceManager.GetString("menuItemToolBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View.
        /// </summary>
        internal static string menuItemView {
            get {
                return ResourceManager.GetString("menuItemView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Note: Custom menus are stored with the scenario, choose &quot;Edit Event or Trend&quot; to create.
        /// </summary>
        internal static string MenusStoredWithScenText {
            get {
                return ResourceManager.GetString("MenusStoredWithScenText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Micturition.
        /// </summary>
        internal static string Micturition {
            get {
                return ResourceManager.GetString("Micturition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min.
        /// </summary>
        internal static string Min {
            get {
                return ResourceManager.GetString("Min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to min.
        /// </summary>
        internal static string minText {
            get {
                return ResourceManager.GetString("minText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minutes.
        /// </summary>
        internal static string MinutesText {
            get {
                return ResourceManager.GetString("MinutesText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to minute.
        /// </summary>
        internal static string minuteText {
            get {
                return ResourceManager.GetString("minuteText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Misc.
        /// </summary>
        internal static string miscButtonText {
            get {
                return ResourceManager.GetString("miscButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Misc. Event.
        /// </summary>
        internal static string miscEventToolText {
            get {
                return ResourceManager.GetString("miscEventToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Misc.
        /// </summary>
        internal static string miscText {
            get {
                return ResourceManager.GetString("miscText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The next row has a mismatched apostrophe in the text column.
        /// </summary>
        internal static string MismatchedApostropheText {
            get {
                return ResourceManager.GetString("MismatchedApostropheText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mitral area:.
        /// </summary>
        internal static string Mitral_area_ {
            get {
                return ResourceManager.GetString("Mitral area:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mitral Valve Prolapse.
        /// </summary>
        internal static string Mitral_Valve_Prolapse {
            get {
                return ResourceManager.GetString("Mitral Valve Prolapse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mitral Valve Prolapse.
        /// </summary>
        internal static string MitralValveProlapseSoundText {
            get {
                return ResourceManager.GetString("MitralValveProlapseSoundText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ml/min.
        /// </summary>
        internal static string ml_min {
            get {
                return ResourceManager.GetString("ml/min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to mmHg.
        /// </summary>
        internal static string mmHg {
            get {
                return ResourceManager.GetString("mmHg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to mmHg.
        /// </summary>
        internal static string mmHgText {
            get {
                return ResourceManager.GetString("mmHgText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Moan.
        /// </summary>
        internal static string moanText {
            get {
                return ResourceManager.GetString("moanText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modified.
        /// </summary>
        internal static string ModifiedText {
            get {
                return ResourceManager.GetString("ModifiedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modify Action Item.
        /// </summary>
        internal static string Modify_Action_Item {
            get {
                return ResourceManager.GetString("Modify Action Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modify comment.
        /// </summary>
        internal static string Modify_Comment {
            get {
                return ResourceManager.GetString("Modify Comment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modify Event.
        /// </summary>
        internal static string Modify_Event {
            get {
                return ResourceManager.GetString("Modify Event", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modify Frame Size.
        /// </summary>
        internal static string Modify_Frame_Size {
            get {
                return ResourceManager.GetString("Modify Frame Size", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modify Name.
        /// </summary>
        internal static string Modify_Name {
            get {
                return ResourceManager.GetString("Modify Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Monitor.
        /// </summary>
        internal static string Monitor {
            get {
                return ResourceManager.GetString("Monitor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Monitor display.
        /// </summary>
        internal static string MonitordisplayText {
            get {
                return ResourceManager.GetString("MonitordisplayText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Monitor output.
        /// </summary>
        internal static string monitorOutputToolText {
            get {
                return ResourceManager.GetString("monitorOutputToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Months.
        /// </summary>
        internal static string MonthsText {
            get {
                return ResourceManager.GetString("MonthsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mouth:.
        /// </summary>
        internal static string Mouth_ {
            get {
                return ResourceManager.GetString("Mouth:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mouth: .
        /// </summary>
        internal static string Mouth__ {
            get {
                return ResourceManager.GetString("Mouth: ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mouth and nose.
        /// </summary>
        internal static string Mouth_and_nose {
            get {
                return ResourceManager.GetString("Mouth and nose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move Frame.
        /// </summary>
        internal static string Move_Frame {
            get {
                return ResourceManager.GetString("Move Frame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move Frames.
        /// </summary>
        internal static string Move_Frames {
            get {
                return ResourceManager.GetString("Move Frames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move Item.
        /// </summary>
        internal static string Move_Item {
            get {
                return ResourceManager.GetString("Move Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move Selection.
        /// </summary>
        internal static string Move_Selection {
            get {
                return ResourceManager.GetString("Move Selection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to m.
        /// </summary>
        internal static string mText {
            get {
                return ResourceManager.GetString("mText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Muscular.
        /// </summary>
        internal static string muscularLabelText {
            get {
                return ResourceManager.GetString("muscularLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Muscular.
        /// </summary>
        internal static string muscularText {
            get {
                return ResourceManager.GetString("muscularText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mute action.
        /// </summary>
        internal static string muteActionText {
            get {
                return ResourceManager.GetString("muteActionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to N/A.
        /// </summary>
        internal static string N_A {
            get {
                return ResourceManager.GetString("N/A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to N2O.
        /// </summary>
        internal static string N2O {
            get {
                return ResourceManager.GetString("N2O", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name is already in use and can not be made unique.
        /// </summary>
        internal static string Name_is_already_in_use {
            get {
                return ResourceManager.GetString("Name is already in use", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name error.
        /// </summary>
        internal static string nameError {
            get {
                return ResourceManager.GetString("nameError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A record with name or Id: {0} already exists, press OK to continue or cancel to return to the table editor.
        /// </summary>
        internal static string nameExistsMessage {
            get {
                return ResourceManager.GetString("nameExistsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string NameText {
            get {
                return ResourceManager.GetString("NameText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name to long.
        /// </summary>
        internal static string nameToLong {
            get {
                return ResourceManager.GetString("nameToLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name={0} is to long, it has been truncated to 40 characters.
        /// </summary>
        internal static string nameToLongMessage {
            get {
                return ResourceManager.GetString("nameToLongMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NBP.
        /// </summary>
        internal static string NBP {
            get {
                return ResourceManager.GetString("NBP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Neck.
        /// </summary>
        internal static string Neck {
            get {
                return ResourceManager.GetString("Neck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to never..
        /// </summary>
        internal static string neverOccursText {
            get {
                return ResourceManager.GetString("neverOccursText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ..
        /// </summary>
        internal static string NewGradeDotsText {
            get {
                return ResourceManager.GetString("NewGradeDotsText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to new Handler.
        /// </summary>
        internal static string newHandlerText {
            get {
                return ResourceManager.GetString("newHandlerText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New handler.
        /// </summary>
        internal static string newHandlerToolText {
            get {
                return ResourceManager.GetString("newHandlerToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to new Scenario.
        /// </summary>
        internal static string newScenarioText {
            get {
                return ResourceManager.GetString("newScenarioText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New.
        /// </summary>
        internal static string newToolText {
            get {
                return ResourceManager.GetString("newToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New user case.
        /// </summary>
        internal static string NewUserCase {
            get {
                return ResourceManager.GetString("NewUserCase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next.
        /// </summary>
        internal static string NextButtonText {
            get {
                return ResourceManager.GetString("NextButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No license file installed and no license file found in {0}. {1}.
        /// </summary>
        internal static string NLButFileNotFoundText {
            get {
                return ResourceManager.GetString("NLButFileNotFoundText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No license file existed in {0}. {1}.
        /// </summary>
        internal static string NLDoesNotExistText {
            get {
                return ResourceManager.GetString("NLDoesNotExistText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No license file installed and: {0}. {1}.
        /// </summary>
        internal static string NLReasonText {
            get {
                return ResourceManager.GetString("NLReasonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No {0}.
        /// </summary>
        internal static string No__0_ {
            get {
                return ResourceManager.GetString("No {0}", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No {0} within {1} min {2} sec.
        /// </summary>
        internal static string No__0__within__1__min__2__sec {
            get {
                return ResourceManager.GetString("No {0} within {1} min {2} sec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No block.
        /// </summary>
        internal static string No_block {
            get {
                return ResourceManager.GetString("No block", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No change.
        /// </summary>
        internal static string No_change {
            get {
                return ResourceManager.GetString("No change", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Data Available.
        /// </summary>
        internal static string No_Data_Available {
            get {
                return ResourceManager.GetString("No Data Available", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No directory exists for the current user. Using &apos;current&apos; directory..
        /// </summary>
        internal static string No_directory_exists_for_the_current_user__Using__current__directory_ {
            get {
                return ResourceManager.GetString("No directory exists for the current user. Using 'current' directory.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Image Selected.
        /// </summary>
        internal static string No_Image_Selected {
            get {
                return ResourceManager.GetString("No Image Selected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No printer installed.
        /// </summary>
        internal static string No_printer_installed {
            get {
                return ResourceManager.GetString("No printer installed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No {0} within 1 min 23 sec.
        /// </summary>
        internal static string No0Within1Min23SecText {
            get {
                return ResourceManager.GetString("No0Within1Min23SecText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No ABC events available.
        /// </summary>
        internal static string NoABCEventsAvailText {
            get {
                return ResourceManager.GetString("NoABCEventsAvailText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No ABC handlers available.
        /// </summary>
        internal static string NoABCHandlersAvailText {
            get {
                return ResourceManager.GetString("NoABCHandlersAvailText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No handler .
        /// </summary>
        internal static string noChange {
            get {
                return ResourceManager.GetString("noChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No handler change.
        /// </summary>
        internal static string noChangeHandlerText {
            get {
                return ResourceManager.GetString("noChangeHandlerText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No change.
        /// </summary>
        internal static string NoChangeText {
            get {
                return ResourceManager.GetString("NoChangeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No handler.
        /// </summary>
        internal static string NochangeTxt {
            get {
                return ResourceManager.GetString("NochangeTxt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Data Available.
        /// </summary>
        internal static string NoDataAvailableText {
            get {
                return ResourceManager.GetString("NoDataAvailableText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No display file.
        /// </summary>
        internal static string NoDisplayFileText {
            get {
                return ResourceManager.GetString("NoDisplayFileText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No drug handler available.
        /// </summary>
        internal static string NoDrugHandlersAvailText {
            get {
                return ResourceManager.GetString("NoDrugHandlersAvailText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No flatline.
        /// </summary>
        internal static string NoflatlineTxt {
            get {
                return ResourceManager.GetString("NoflatlineTxt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No gap between defib. and ECG.
        /// </summary>
        internal static string NogapText {
            get {
                return ResourceManager.GetString("NogapText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No data avaliable in SelectedIndexStringCol.
        /// </summary>
        internal static string NoGetValueDBNullText {
            get {
                return ResourceManager.GetString("NoGetValueDBNullText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No handlers available.
        /// </summary>
        internal static string NoHandlersAvailText {
            get {
                return ResourceManager.GetString("NoHandlersAvailText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No license.
        /// </summary>
        internal static string NoLicense {
            get {
                return ResourceManager.GetString("NoLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No medic event available.
        /// </summary>
        internal static string NoMedicEvAvailText {
            get {
                return ResourceManager.GetString("NoMedicEvAvailText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No misc. events available.
        /// </summary>
        internal static string NoMiscEvAvailText {
            get {
                return ResourceManager.GetString("NoMiscEvAvailText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No misc. handler available.
        /// </summary>
        internal static string NoMiscHandlersAvailText {
            get {
                return ResourceManager.GetString("NoMiscHandlersAvailText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NONE .
        /// </summary>
        internal static string NONE {
            get {
                return ResourceManager.GetString("NONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Non int. pulseRateText.
        /// </summary>
        internal static string NonIntHeartRateText {
            get {
                return ResourceManager.GetString("NonIntHeartRateText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Non Standard Character Used.
        /// </summary>
        internal static string nonStandardCharUsed {
            get {
                return ResourceManager.GetString("nonStandardCharUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No obstruction.
        /// </summary>
        internal static string noObstructionText {
            get {
                return ResourceManager.GetString("noObstructionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No pdf installed.
        /// </summary>
        internal static string noPdfInstalled {
            get {
                return ResourceManager.GetString("noPdfInstalled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No changes to scenario or handler.
        /// </summary>
        internal static string NoReplaceEditWillText {
            get {
                return ResourceManager.GetString("NoReplaceEditWillText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No rhytm.
        /// </summary>
        internal static string NoRhythmText {
            get {
                return ResourceManager.GetString("NoRhythmText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normal.
        /// </summary>
        internal static string Normal {
            get {
                return ResourceManager.GetString("Normal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normal bowel 20 .
        /// </summary>
        internal static string Normal_Bowel_20_ {
            get {
                return ResourceManager.GetString("Normal Bowel 20 ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normal bowel 20 year old.
        /// </summary>
        internal static string Normal_Bowel_20_Year_Old {
            get {
                return ResourceManager.GetString("Normal Bowel 20 Year Old", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normal bowel 60 year old.
        /// </summary>
        internal static string Normal_Bowel_60_Year_Old {
            get {
                return ResourceManager.GetString("Normal Bowel 60 Year Old", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normal bowel.
        /// </summary>
        internal static string NormalBowelSoundText {
            get {
                return ResourceManager.GetString("NormalBowelSoundText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normal heart.
        /// </summary>
        internal static string NormalHeartSoundText {
            get {
                return ResourceManager.GetString("NormalHeartSoundText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normal lung.
        /// </summary>
        internal static string NormalLungSoundText {
            get {
                return ResourceManager.GetString("NormalLungSoundText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normal.
        /// </summary>
        internal static string NormalText {
            get {
                return ResourceManager.GetString("NormalText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normal view.
        /// </summary>
        internal static string NormalViewButton {
            get {
                return ResourceManager.GetString("NormalViewButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normal view.
        /// </summary>
        internal static string NormalViewText {
            get {
                return ResourceManager.GetString("NormalViewText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nose:.
        /// </summary>
        internal static string Nose_ {
            get {
                return ResourceManager.GetString("Nose:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nose: .
        /// </summary>
        internal static string Nose__ {
            get {
                return ResourceManager.GetString("Nose: ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No soundcards available.
        /// </summary>
        internal static string NoSoundsAvailText {
            get {
                return ResourceManager.GetString("NoSoundsAvailText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not applicable.
        /// </summary>
        internal static string notApplicableText {
            get {
                return ResourceManager.GetString("notApplicableText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        internal static string noText {
            get {
                return ResourceManager.GetString("noText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No_text_.
        /// </summary>
        internal static string NoTextString {
            get {
                return ResourceManager.GetString("NoTextString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to not.
        /// </summary>
        internal static string notOccursUntilText {
            get {
                return ResourceManager.GetString("notOccursUntilText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No trailing apostrophe.
        /// </summary>
        internal static string NoTrailApostropheText {
            get {
                return ResourceManager.GetString("NoTrailApostropheText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No trends available.
        /// </summary>
        internal static string NoTrendsAvailText {
            get {
                return ResourceManager.GetString("NoTrendsAvailText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to not venilated not intumbated.
        /// </summary>
        internal static string notVentNotIntubText {
            get {
                return ResourceManager.GetString("notVentNotIntubText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to m2.
        /// </summary>
        internal static string o {
            get {
                return ResourceManager.GetString("o", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O2.
        /// </summary>
        internal static string O2 {
            get {
                return ResourceManager.GetString("O2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to occurs.
        /// </summary>
        internal static string occursText {
            get {
                return ResourceManager.GetString("occursText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Off.
        /// </summary>
        internal static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to of frame.
        /// </summary>
        internal static string OfFrameText {
            get {
                return ResourceManager.GetString("OfFrameText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Off.
        /// </summary>
        internal static string offText {
            get {
                return ResourceManager.GetString("offText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &gt; 2x.
        /// </summary>
        internal static string OlderThan2xText {
            get {
                return ResourceManager.GetString("OlderThan2xText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scenario is converted to use the new instructor station sound format, no conversion of original soundcards in different locations.
        /// </summary>
        internal static string OldScenFormatNoConvertSoundsText {
            get {
                return ResourceManager.GetString("OldScenFormatNoConvertSoundsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to On.
        /// </summary>
        internal static string On {
            get {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One or more frames has no connection in. Continue anyway?.
        /// </summary>
        internal static string One_or_more_frames_has_no_connection_in__Continue_anyway_ {
            get {
                return ResourceManager.GetString("One or more frames has no connection in. Continue anyway?", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One or more outputs are not connected. Continue anyway?.
        /// </summary>
        internal static string One_or_more_outputs_are_not_connected__Continue_anyway_ {
            get {
                return ResourceManager.GetString("One or more outputs are not connected. Continue anyway?", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One page.
        /// </summary>
        internal static string onePageText {
            get {
                return ResourceManager.GetString("onePageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One sound only.
        /// </summary>
        internal static string OneSoundsOnlyLabelText {
            get {
                return ResourceManager.GetString("OneSoundsOnlyLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only {0}, {1}, {2} and {3} paper sizes are supported. Paper size not changed..
        /// </summary>
        internal static string Only__0____1____2__and__3__paper_sizes_are_supported__Paper_size_not_changed_ {
            get {
                return ResourceManager.GetString("Only {0}, {1}, {2} and {3} paper sizes are supported. Paper size not changed.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only first file can use the immediate event checkbox.
        /// </summary>
        internal static string OnlyOneImmediateFileText {
            get {
                return ResourceManager.GetString("OnlyOneImmediateFileText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to On.
        /// </summary>
        internal static string onText {
            get {
                return ResourceManager.GetString("onText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        internal static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open layout file.
        /// </summary>
        internal static string Open_layout_file {
            get {
                return ResourceManager.GetString("Open layout file", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open scenario in this ScenarioEditor.
        /// </summary>
        internal static string openScenarioToolText {
            get {
                return ResourceManager.GetString("openScenarioToolText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to open Setup.....
        /// </summary>
        internal static string openSetupDotsText {
            get {
                return ResourceManager.GetString("openSetupDotsText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to or.
        /// </summary>
        internal static string OrText {
            get {
                return ResourceManager.GetString("OrText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SimMan 3G 7355.
        /// </summary>
        internal static string OS70Text {
            get {
                return ResourceManager.GetString("OS70Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select files.
        /// </summary>
        internal static string OtherfilesSelectfilesHeaderText {
            get {
                return ResourceManager.GetString("OtherfilesSelectfilesHeaderText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Other files.
        /// </summary>
        internal static string OtherFilesTabText {
            get {
                return ResourceManager.GetString("OtherFilesTabText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Other.
        /// </summary>
        internal static string otherLabelText {
            get {
                return ResourceManager.GetString("otherLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Output.
        /// </summary>
        internal static string outputLabelText {
            get {
                return ResourceManager.GetString("outputLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oxygen therauy....
        /// </summary>
        internal static string Oxygen_therapy___ {
            get {
                return ResourceManager.GetString("Oxygen therapy...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pacemaker A-V seq..
        /// </summary>
        internal static string Pacemaker_A_V_seq_ {
            get {
                return ResourceManager.GetString("Pacemaker A-V seq.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pacemaker LOC.
        /// </summary>
        internal static string Pacemaker_LOC {
            get {
                return ResourceManager.GetString("Pacemaker LOC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pacemaker Ventr..
        /// </summary>
        internal static string Pacemaker_Ventr_ {
            get {
                return ResourceManager.GetString("Pacemaker Ventr.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accumulated.
        /// </summary>
        internal static string PacingAccumulatedText {
            get {
                return ResourceManager.GetString("PacingAccumulatedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pacing action.
        /// </summary>
        internal static string pacingActionToolText {
            get {
                return ResourceManager.GetString("pacingActionToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Capture.
        /// </summary>
        internal static string PacingCaptureText {
            get {
                return ResourceManager.GetString("PacingCaptureText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pacing detection event.
        /// </summary>
        internal static string pacingDetEventToolText {
            get {
                return ResourceManager.GetString("pacingDetEventToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to pacing disabled.
        /// </summary>
        internal static string pacingDisableText {
            get {
                return ResourceManager.GetString("pacingDisableText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pacing enabled.
        /// </summary>
        internal static string PacingEnabledText {
            get {
                return ResourceManager.GetString("PacingEnabledText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pacing started.
        /// </summary>
        internal static string PacingStartedText {
            get {
                return ResourceManager.GetString("PacingStartedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pacing stopped.
        /// </summary>
        internal static string PacingStoppedText {
            get {
                return ResourceManager.GetString("PacingStoppedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Threshold.
        /// </summary>
        internal static string pacingThresholdText {
            get {
                return ResourceManager.GetString("pacingThresholdText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to mA.
        /// </summary>
        internal static string pacingUnitText {
            get {
                return ResourceManager.GetString("pacingUnitText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defib ECG Lead.
        /// </summary>
        internal static string PADS_ECG_LEAD {
            get {
                return ResourceManager.GetString("PADS_ECG_LEAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to page {0} of {1}.
        /// </summary>
        internal static string page__0__of__1_ {
            get {
                return ResourceManager.GetString("page {0} of {1}", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAP.
        /// </summary>
        internal static string PAP {
            get {
                return ResourceManager.GetString("PAP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAPDia.
        /// </summary>
        internal static string PAPDiaText {
            get {
                return ResourceManager.GetString("PAPDiaText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAPDia.
        /// </summary>
        internal static string PAPDiaTextLong {
            get {
                return ResourceManager.GetString("PAPDiaTextLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paper orientation.
        /// </summary>
        internal static string PaperOrientation {
            get {
                return ResourceManager.GetString("PaperOrientation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Landscape.
        /// </summary>
        internal static string PaperOrientation_Landscape {
            get {
                return ResourceManager.GetString("PaperOrientation_Landscape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Portrait.
        /// </summary>
        internal static string PaperOrientation_Portrait {
            get {
                return ResourceManager.GetString("PaperOrientation_Portrait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paper size.
        /// </summary>
        internal static string PaperSize {
            get {
                return ResourceManager.GetString("PaperSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAPSys.
        /// </summary>
        internal static string PAPSysText {
            get {
                return ResourceManager.GetString("PAPSysText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAPSys.
        /// </summary>
        internal static string PAPSysTextLong {
            get {
                return ResourceManager.GetString("PAPSysTextLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAP.
        /// </summary>
        internal static string PAPText {
            get {
                return ResourceManager.GetString("PAPText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter limits.
        /// </summary>
        internal static string parameterLimitsToolText {
            get {
                return ResourceManager.GetString("parameterLimitsToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameters.
        /// </summary>
        internal static string parametersLabelText {
            get {
                return ResourceManager.GetString("parametersLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Passed args.Handlers can&apos;t be null.
        /// </summary>
        internal static string PassedArgsNotNullText {
            get {
                return ResourceManager.GetString("PassedArgsNotNullText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste Selection.
        /// </summary>
        internal static string Paste_Selection {
            get {
                return ResourceManager.GetString("Paste Selection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient.
        /// </summary>
        internal static string Patient {
            get {
                return ResourceManager.GetString("Patient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient description (Group of SV, NORC, Arrest, Pulse) has been converted and handler settings have been updated.
        /// </summary>
        internal static string PatientDescriptionHasBeenConverted {
            get {
                return ResourceManager.GetString("PatientDescriptionHasBeenConverted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient description.
        /// </summary>
        internal static string PatientDescriptionText {
            get {
                return ResourceManager.GetString("PatientDescriptionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to patient time.
        /// </summary>
        internal static string patienttimeText {
            get {
                return ResourceManager.GetString("patienttimeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to pause.
        /// </summary>
        internal static string pause {
            get {
                return ResourceManager.GetString("pause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAWP.
        /// </summary>
        internal static string PAWPText {
            get {
                return ResourceManager.GetString("PAWPText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAWP.
        /// </summary>
        internal static string PAWPTextLong {
            get {
                return ResourceManager.GetString("PAWPTextLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pelvis.
        /// </summary>
        internal static string Pelvis {
            get {
                return ResourceManager.GetString("Pelvis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ..
        /// </summary>
        internal static string PerCentLoadedDotsText {
            get {
                return ResourceManager.GetString("PerCentLoadedDotsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Perform action accumulated.
        /// </summary>
        internal static string performAccumulatedCheckboxText {
            get {
                return ResourceManager.GetString("performAccumulatedCheckboxText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Perform following action(s) when event occurs:.
        /// </summary>
        internal static string performActionsWhenEventText {
            get {
                return ResourceManager.GetString("performActionsWhenEventText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Perform event.
        /// </summary>
        internal static string PerformEventText {
            get {
                return ResourceManager.GetString("PerformEventText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to perMinuteText.
        /// </summary>
        internal static string perMinuteText {
            get {
                return ResourceManager.GetString("perMinuteText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to pH.
        /// </summary>
        internal static string pH {
            get {
                return ResourceManager.GetString("pH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pharyngeal (oral).
        /// </summary>
        internal static string pharyngealActionText {
            get {
                return ResourceManager.GetString("pharyngealActionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pharyngeal.
        /// </summary>
        internal static string pharyngealText {
            get {
                return ResourceManager.GetString("pharyngealText", resourceCulture);
            }
        }
    }
}
