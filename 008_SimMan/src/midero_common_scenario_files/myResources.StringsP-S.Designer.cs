namespace SimMan.midero_common_scenario_files {
    using System;
    
    
    internal partial class myResources {
        
        /// <summary>
        ///   Looks up a localized string similar to pH.
        /// </summary>
        internal static string pHText {
            get {
                return ResourceManager.GetString("pHText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Perform Pick-Up.
        /// </summary>
        internal static string PickupdisplayText {
            get {
                return ResourceManager.GetString("PickupdisplayText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Play.
        /// </summary>
        internal static string play {
            get {
                return ResourceManager.GetString("play", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The new conversion function may take several minutes. 
        ///Please wait..
        /// </summary>
        internal static string pleaseWaitConvert {
            get {
                return ResourceManager.GetString("pleaseWaitConvert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  PLETH SpO2.
        /// </summary>
        internal static string PLETH_SPO2 {
            get {
                return ResourceManager.GetString("PLETH_SPO2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pleural Rub.
        /// </summary>
        internal static string Pleural_Rub {
            get {
                return ResourceManager.GetString("Pleural Rub", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pliers/forceps.
        /// </summary>
        internal static string Pliers_forceps {
            get {
                return ResourceManager.GetString("Pliers/forceps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pneumonia.
        /// </summary>
        internal static string Pneumonia {
            get {
                return ResourceManager.GetString("Pneumonia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pneumonia.
        /// </summary>
        internal static string PneumoniaSoundText {
            get {
                return ResourceManager.GetString("PneumoniaSoundText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pneumothorax.
        /// </summary>
        internal static string pneumothoraxText {
            get {
                return ResourceManager.GetString("pneumothoraxText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pneumothorax.
        /// </summary>
        internal static string pneumothoraxTextSplit {
            get {
                return ResourceManager.GetString("pneumothoraxTextSplit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to polyuria.
        /// </summary>
        internal static string Polyuria {
            get {
                return ResourceManager.GetString("Polyuria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} has been added in event {1} time {2}.
        /// </summary>
        internal static string popupAddEventOutputText {
            get {
                return ResourceManager.GetString("popupAddEventOutputText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} has been added in frame {1}.
        /// </summary>
        internal static string popupAddOutputCommentText {
            get {
                return ResourceManager.GetString("popupAddOutputCommentText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} from event {1} time {2} will be deleted.
        ///Press Yes to continue or No to abort..
        /// </summary>
        internal static string popupDeleteEventOutputText {
            get {
                return ResourceManager.GetString("popupDeleteEventOutputText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} with value {1} will be deleted.
        ///Press Yes to continue or No to abort..
        /// </summary>
        internal static string popupRemoveOutputCommentText {
            get {
                return ResourceManager.GetString("popupRemoveOutputCommentText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Posterior.
        /// </summary>
        internal static string Posterior {
            get {
                return ResourceManager.GetString("Posterior", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Post Tetanic Count.
        /// </summary>
        internal static string PostTetanicCountText {
            get {
                return ResourceManager.GetString("PostTetanicCountText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Precordial Thump.
        /// </summary>
        internal static string precordEventToolText {
            get {
                return ResourceManager.GetString("precordEventToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Precordial Thump Event is not available in SimBaby..
        /// </summary>
        internal static string Precordial_Thump_Event_is_not_available_in_SimBaby_ {
            get {
                return ResourceManager.GetString("Precordial Thump Event is not available in SimBaby.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Precordial Thump Event is not available in SimMan..
        /// </summary>
        internal static string Precordial_Thump_Event_is_not_available_in_SimMan_ {
            get {
                return ResourceManager.GetString("Precordial Thump Event is not available in SimMan.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Precordial Thump.
        /// </summary>
        internal static string precordialThumpEventText {
            get {
                return ResourceManager.GetString("precordialThumpEventText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Precordial Thump event is not available on SimBaby..
        /// </summary>
        internal static string PrecordialThumpEvNoAvailSimbabyText {
            get {
                return ResourceManager.GetString("PrecordialThumpEvNoAvailSimbabyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Predefined.
        /// </summary>
        internal static string predefinedText {
            get {
                return ResourceManager.GetString("predefinedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preset:.
        /// </summary>
        internal static string Preset_ {
            get {
                return ResourceManager.GetString("Preset:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preset name:.
        /// </summary>
        internal static string PresetNameLabel {
            get {
                return ResourceManager.GetString("PresetNameLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview....
        /// </summary>
        internal static string Preview {
            get {
                return ResourceManager.GetString("Preview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview....
        /// </summary>
        internal static string previewCaption {
            get {
                return ResourceManager.GetString("previewCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview.
        /// </summary>
        internal static string PreviewDotsText {
            get {
                return ResourceManager.GetString("PreviewDotsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred playing the media file..
        /// </summary>
        internal static string previewError {
            get {
                return ResourceManager.GetString("previewError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred opening the media device..
        /// </summary>
        internal static string previewErrorOpeningMci {
            get {
                return ResourceManager.GetString("previewErrorOpeningMci", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview....
        /// </summary>
        internal static string previewMedia {
            get {
                return ResourceManager.GetString("previewMedia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview Programmed Settings..
        /// </summary>
        internal static string PrevSettCOLText {
            get {
                return ResourceManager.GetString("PrevSettCOLText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Primary ECG lead.
        /// </summary>
        internal static string PRIMARY_ECG_LEAD {
            get {
                return ResourceManager.GetString("PRIMARY_ECG_LEAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print As Displayed.
        /// </summary>
        internal static string PrintAsDisplayed {
            get {
                return ResourceManager.GetString("PrintAsDisplayed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print Comments.
        /// </summary>
        internal static string PrintComments {
            get {
                return ResourceManager.GetString("PrintComments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Printer Error.
        /// </summary>
        internal static string Printer_Error {
            get {
                return ResourceManager.GetString("Printer Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print.
        /// </summary>
        internal static string printHandlerToolText {
            get {
                return ResourceManager.GetString("printHandlerToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Printing....
        /// </summary>
        internal static string printingLabel {
            get {
                return ResourceManager.GetString("printingLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print Preview.
        /// </summary>
        internal static string printPreviewHeadlineText {
            get {
                return ResourceManager.GetString("printPreviewHeadlineText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scenario Package .
        /// </summary>
        internal static string printTitle {
            get {
                return ResourceManager.GetString("printTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print.
        /// </summary>
        internal static string printToolText {
            get {
                return ResourceManager.GetString("printToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The operation to load the sound file has been run as a separate process..
        /// </summary>
        internal static string ProcessStartedSuccessText {
            get {
                return ResourceManager.GetString("ProcessStartedSuccessText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PTC.
        /// </summary>
        internal static string PTC {
            get {
                return ResourceManager.GetString("PTC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PTC.
        /// </summary>
        internal static string PTCText {
            get {
                return ResourceManager.GetString("PTCText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PTemp.
        /// </summary>
        internal static string PTempText {
            get {
                return ResourceManager.GetString("PTempText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temperature.
        /// </summary>
        internal static string pTText {
            get {
                return ResourceManager.GetString("pTText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulmonary area:.
        /// </summary>
        internal static string Pulmonary_area_ {
            get {
                return ResourceManager.GetString("Pulmonary area:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulmonary Stenosis.
        /// </summary>
        internal static string Pulmonary_Stenosis {
            get {
                return ResourceManager.GetString("Pulmonary Stenosis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse.
        /// </summary>
        internal static string Pulse {
            get {
                return ResourceManager.GetString("Pulse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse Check.
        /// </summary>
        internal static string pulseCheckEventText {
            get {
                return ResourceManager.GetString("pulseCheckEventText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse Check.
        /// </summary>
        internal static string pulseEventToolText {
            get {
                return ResourceManager.GetString("pulseEventToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse Strength Action is not available in SimBaby..
        /// </summary>
        internal static string PulseStrengthActionDiffersSimBaby {
            get {
                return ResourceManager.GetString("PulseStrengthActionDiffersSimBaby", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse Strength Action is not available on SimBaby..
        /// </summary>
        internal static string PulseStrengthActionDiffersSimbabyText {
            get {
                return ResourceManager.GetString("PulseStrengthActionDiffersSimbabyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse Strength Action.
        /// </summary>
        internal static string PulseStrengthActionText {
            get {
                return ResourceManager.GetString("PulseStrengthActionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse Strength Action.
        /// </summary>
        internal static string pulseStrengthActionToolText {
            get {
                return ResourceManager.GetString("pulseStrengthActionToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pupil response.
        /// </summary>
        internal static string Pupil_response {
            get {
                return ResourceManager.GetString("Pupil response", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quick Find.
        /// </summary>
        internal static string QuickSearch {
            get {
                return ResourceManager.GetString("QuickSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to R closed, L open.
        /// </summary>
        internal static string R_closed__L_open {
            get {
                return ResourceManager.GetString("R closed, L open", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to R Direct only, L None.
        /// </summary>
        internal static string R_Direct_only__L_None {
            get {
                return ResourceManager.GetString("R Direct only, L None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to R None, L Direct only.
        /// </summary>
        internal static string R_None__L_Direct_only {
            get {
                return ResourceManager.GetString("R None, L Direct only", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to R open, L closed.
        /// </summary>
        internal static string R_open__L_closed {
            get {
                return ResourceManager.GetString("R open, L closed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ECG & RadBrach pulse.
        /// </summary>
        internal static string RadBrachPulseText {
            get {
                return ResourceManager.GetString("RadBrachPulseText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Time-out.
        /// </summary>
        internal static string radioAddTimeoutText {
            get {
                return ResourceManager.GetString("radioAddTimeoutText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radiology.
        /// </summary>
        internal static string RadiologyAvailText {
            get {
                return ResourceManager.GetString("RadiologyAvailText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select files from library:.
        /// </summary>
        internal static string RadiologySelectfilesHeaderText {
            get {
                return ResourceManager.GetString("RadiologySelectfilesHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radiology.
        /// </summary>
        internal static string RadiologyTabText {
            get {
                return ResourceManager.GetString("RadiologyTabText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radiology.
        /// </summary>
        internal static string RadiologyText {
            get {
                return ResourceManager.GetString("RadiologyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accumulated =.
        /// </summary>
        internal static string radioPacingAccumulatedText {
            get {
                return ResourceManager.GetString("radioPacingAccumulatedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Capture =.
        /// </summary>
        internal static string radioPacingCaptureText {
            get {
                return ResourceManager.GetString("radioPacingCaptureText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enabled =.
        /// </summary>
        internal static string radioPacingenabledText {
            get {
                return ResourceManager.GetString("radioPacingenabledText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ignored =.
        /// </summary>
        internal static string radioPacingIgnoredText {
            get {
                return ResourceManager.GetString("radioPacingIgnoredText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Started =.
        /// </summary>
        internal static string radioPacingStartedText {
            get {
                return ResourceManager.GetString("radioPacingStartedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stopped =.
        /// </summary>
        internal static string radioPacingStoppedText {
            get {
                return ResourceManager.GetString("radioPacingStoppedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Time-out.
        /// </summary>
        internal static string radioSetTimeoutText {
            get {
                return ResourceManager.GetString("radioSetTimeoutText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set to Sub.
        /// </summary>
        internal static string radioSubTimeouttext {
            get {
                return ResourceManager.GetString("radioSubTimeouttext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rate.
        /// </summary>
        internal static string Rate {
            get {
                return ResourceManager.GetString("Rate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Redo.
        /// </summary>
        internal static string redoToolText {
            get {
                return ResourceManager.GetString("redoToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Released.
        /// </summary>
        internal static string Released {
            get {
                return ResourceManager.GetString("Released", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A Remote button device is connected..
        /// </summary>
        internal static string remoteDescription {
            get {
                return ResourceManager.GetString("remoteDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Action Item.
        /// </summary>
        internal static string Remove_Action_Item {
            get {
                return ResourceManager.GetString("Remove Action Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Comment.
        /// </summary>
        internal static string Remove_Comment {
            get {
                return ResourceManager.GetString("Remove Comment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Connection.
        /// </summary>
        internal static string Remove_Connection {
            get {
                return ResourceManager.GetString("Remove Connection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Event.
        /// </summary>
        internal static string Remove_Event {
            get {
                return ResourceManager.GetString("Remove Event", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Event Output Field.
        /// </summary>
        internal static string Remove_Event_Output_Field {
            get {
                return ResourceManager.GetString("Remove Event Output Field", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Frame.
        /// </summary>
        internal static string Remove_Frame {
            get {
                return ResourceManager.GetString("Remove Frame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Selection.
        /// </summary>
        internal static string Remove_Selection {
            get {
                return ResourceManager.GetString("Remove Selection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Confirm.
        /// </summary>
        internal static string removeConfirm {
            get {
                return ResourceManager.GetString("removeConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Content from new scenario will replace an already loaded scenario..
        /// </summary>
        internal static string removeConfirmMessage1 {
            get {
                return ResourceManager.GetString("removeConfirmMessage1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you wish to proceed?.
        /// </summary>
        internal static string removeConfirmMessage2 {
            get {
                return ResourceManager.GetString("removeConfirmMessage2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Grade.
        /// </summary>
        internal static string RemoveGradeText {
            get {
                return ResourceManager.GetString("RemoveGradeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        internal static string RemoveText {
            get {
                return ResourceManager.GetString("RemoveText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removing.
        /// </summary>
        internal static string RemovingText {
            get {
                return ResourceManager.GetString("RemovingText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename Item.
        /// </summary>
        internal static string Rename_Item {
            get {
                return ResourceManager.GetString("Rename Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        internal static string RenameText {
            get {
                return ResourceManager.GetString("RenameText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repeat(s).
        /// </summary>
        internal static string repeatsText {
            get {
                return ResourceManager.GetString("repeatsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repetitions.
        /// </summary>
        internal static string repetitionsActionText {
            get {
                return ResourceManager.GetString("repetitionsActionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replace.
        /// </summary>
        internal static string replaceMenu {
            get {
                return ResourceManager.GetString("replaceMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replacing menus in an event could lead to different results when using older skills in newer Infrastructure..
        /// </summary>
        internal static string replaceMenuQuestion {
            get {
                return ResourceManager.GetString("replaceMenuQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset all states to default individually..
        /// </summary>
        internal static string resetAllActionText {
            get {
                return ResourceManager.GetString("resetAllActionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset All.
        /// </summary>
        internal static string resetAllText {
            get {
                return ResourceManager.GetString("resetAllText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resistance.
        /// </summary>
        internal static string Resistance {
            get {
                return ResourceManager.GetString("Resistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Respiration Settings Different.
        /// </summary>
        internal static string respirationSettingsDifferent {
            get {
                return ResourceManager.GetString("respirationSettingsDifferent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Respiratory Settings is not available on SimBaby..
        /// </summary>
        internal static string RespirationSettingsDifferentText {
            get {
                return ResourceManager.GetString("RespirationSettingsDifferentText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Respiration Value Changed.
        /// </summary>
        internal static string respirationValueChanged {
            get {
                return ResourceManager.GetString("respirationValueChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Respiration Value Changed is not available on SimBaby..
        /// </summary>
        internal static string RespirationValueChangedText {
            get {
                return ResourceManager.GetString("RespirationValueChangedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resp Rate.
        /// </summary>
        internal static string RespRate {
            get {
                return ResourceManager.GetString("RespRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restore Default.
        /// </summary>
        internal static string restoreDefault {
            get {
                return ResourceManager.GetString("restoreDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restore Default.
        /// </summary>
        internal static string RestoreDefaultMenuText {
            get {
                return ResourceManager.GetString("RestoreDefaultMenuText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retraction.
        /// </summary>
        internal static string retraction {
            get {
                return ResourceManager.GetString("retraction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RFID input devices.
        /// </summary>
        internal static string rfidDevices {
            get {
                return ResourceManager.GetString("rfidDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RFID Input Devices.
        /// </summary>
        internal static string rfidInputToolText {
            get {
                return ResourceManager.GetString("rfidInputToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rhonchi.
        /// </summary>
        internal static string Rhonchi {
            get {
                return ResourceManager.GetString("Rhonchi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right arm.
        /// </summary>
        internal static string Right_arm {
            get {
                return ResourceManager.GetString("Right arm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right leg.
        /// </summary>
        internal static string Right_leg {
            get {
                return ResourceManager.GetString("Right leg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right Lower Lobe:.
        /// </summary>
        internal static string Right_Lower_Lobe_ {
            get {
                return ResourceManager.GetString("Right Lower Lobe:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right lung.
        /// </summary>
        internal static string Right_lung {
            get {
                return ResourceManager.GetString("Right lung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right lung:.
        /// </summary>
        internal static string Right_lung_ {
            get {
                return ResourceManager.GetString("Right lung:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right lung resistance.
        /// </summary>
        internal static string Right_lung_resistance {
            get {
                return ResourceManager.GetString("Right lung resistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right lung speaker presets.
        /// </summary>
        internal static string Right_lung_speaker_presets {
            get {
                return ResourceManager.GetString("Right lung speaker presets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right Middle Lobe:.
        /// </summary>
        internal static string Right_Middle_Lobe_ {
            get {
                return ResourceManager.GetString("Right Middle Lobe:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right pupil size.
        /// </summary>
        internal static string Right_pupil_size {
            get {
                return ResourceManager.GetString("Right pupil size", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right Upper Lobe:.
        /// </summary>
        internal static string Right_Upper_Lobe_ {
            get {
                return ResourceManager.GetString("Right Upper Lobe:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right Lung Action.
        /// </summary>
        internal static string rightLungActionText {
            get {
                return ResourceManager.GetString("rightLungActionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right Lung Compliance.
        /// </summary>
        internal static string rightlungComplianceText {
            get {
                return ResourceManager.GetString("rightlungComplianceText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RL.Compliance.
        /// </summary>
        internal static string rightlungComplianceTextShort {
            get {
                return ResourceManager.GetString("rightlungComplianceTextShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right Lung Resistance.
        /// </summary>
        internal static string rightLungResistanceText {
            get {
                return ResourceManager.GetString("rightLungResistanceText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right Lung Preset.
        /// </summary>
        internal static string rightLungSoundText {
            get {
                return ResourceManager.GetString("rightLungSoundText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right Lung.
        /// </summary>
        internal static string RightLungText {
            get {
                return ResourceManager.GetString("RightLungText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right Lung Volume.
        /// </summary>
        internal static string rightLungVolumeText {
            get {
                return ResourceManager.GetString("rightLungVolumeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right Lung Obstruction.
        /// </summary>
        internal static string rightObstructionText {
            get {
                return ResourceManager.GetString("rightObstructionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ECG & Right Pedal.
        /// </summary>
        internal static string RightPedalPulseText {
            get {
                return ResourceManager.GetString("RightPedalPulseText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right Pnemothorax Action.
        /// </summary>
        internal static string rightPneumoActionText {
            get {
                return ResourceManager.GetString("rightPneumoActionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right Pneumothorax.
        /// </summary>
        internal static string rightPneumothoraxText {
            get {
                return ResourceManager.GetString("rightPneumothoraxText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right Radial & Brachial.
        /// </summary>
        internal static string RightRadBrachPulseText {
            get {
                return ResourceManager.GetString("RightRadBrachPulseText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right Lung Resistance Action.
        /// </summary>
        internal static string rLungResistanceActionText {
            get {
                return ResourceManager.GetString("rLungResistanceActionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RR.
        /// </summary>
        internal static string rrText {
            get {
                return ResourceManager.GetString("rrText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        internal static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save As Default.
        /// </summary>
        internal static string saveAsDefaultMenu {
            get {
                return ResourceManager.GetString("saveAsDefaultMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save As Default.
        /// </summary>
        internal static string saveAsDefaultMenuButtonText {
            get {
                return ResourceManager.GetString("saveAsDefaultMenuButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have unsaved changes. Do you want to save them before closing?.
        /// </summary>
        internal static string saveChangesText {
            get {
                return ResourceManager.GetString("saveChangesText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Skill.
        /// </summary>
        internal static string saveHandlerText {
            get {
                return ResourceManager.GetString("saveHandlerText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Skill.
        /// </summary>
        internal static string saveHandlerToolText {
            get {
                return ResourceManager.GetString("saveHandlerToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save File Progress.
        /// </summary>
        internal static string saveLoadProgressText {
            get {
                return ResourceManager.GetString("saveLoadProgressText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save menu check.
        /// </summary>
        internal static string saveMenuCheckText {
            get {
                return ResourceManager.GetString("saveMenuCheckText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Scenario.
        /// </summary>
        internal static string saveScenarioText {
            get {
                return ResourceManager.GetString("saveScenarioText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Setup.
        /// </summary>
        internal static string saveSetupDotsText {
            get {
                return ResourceManager.GetString("saveSetupDotsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        internal static string saveToolText {
            get {
                return ResourceManager.GetString("saveToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving file ....
        /// </summary>
        internal static string SavingFileDotsText {
            get {
                return ResourceManager.GetString("SavingFileDotsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scenario Package .
        /// </summary>
        internal static string Scenario_Package_ {
            get {
                return ResourceManager.GetString("Scenario Package ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scenario Diagram.
        /// </summary>
        internal static string scenarioDiagramText {
            get {
                return ResourceManager.GetString("scenarioDiagramText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scenario Files(*.scenario)|*.scenario.
        /// </summary>
        internal static string scenariosText {
            get {
                return ResourceManager.GetString("scenariosText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scenario.
        /// </summary>
        internal static string scenarioText {
            get {
                return ResourceManager.GetString("scenarioText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scenario loaded.
        /// </summary>
        internal static string ScenLoadedText {
            get {
                return ResourceManager.GetString("ScenLoadedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to sec.
        /// </summary>
        internal static string sec {
            get {
                return ResourceManager.GetString("sec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ECG duration.
        /// </summary>
        internal static string secActionText {
            get {
                return ResourceManager.GetString("secActionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Secondary ECG lead.
        /// </summary>
        internal static string SECONDARY_ECG_LEAD {
            get {
                return ResourceManager.GetString("SECONDARY_ECG_LEAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Secretions Output.
        /// </summary>
        internal static string secretionsOutputToolText {
            get {
                return ResourceManager.GetString("secretionsOutputToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to sec.
        /// </summary>
        internal static string secText {
            get {
                return ResourceManager.GetString("secText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to See-Saw.
        /// </summary>
        internal static string seeSaw {
            get {
                return ResourceManager.GetString("seeSaw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to See-Saw Breathing.
        /// </summary>
        internal static string SeeSaw_Breathing {
            get {
                return ResourceManager.GetString("SeeSaw Breathing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select ABC Action.
        /// </summary>
        internal static string selectABCActionEventText {
            get {
                return ResourceManager.GetString("selectABCActionEventText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select drug administrator.
        /// </summary>
        internal static string SelectAdmText {
            get {
                return ResourceManager.GetString("SelectAdmText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select drug category.
        /// </summary>
        internal static string SelectCategoryText {
            get {
                return ResourceManager.GetString("SelectCategoryText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select drug name.
        /// </summary>
        internal static string SelectDrugText {
            get {
                return ResourceManager.GetString("SelectDrugText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected Skill.
        /// </summary>
        internal static string selectedHandler {
            get {
                return ResourceManager.GetString("selectedHandler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Layout selected:.
        /// </summary>
        internal static string SelectedLayoutNameLabelText {
            get {
                return ResourceManager.GetString("SelectedLayoutNameLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select layout.
        /// </summary>
        internal static string selectLayout {
            get {
                return ResourceManager.GetString("selectLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Event.
        /// </summary>
        internal static string SelectLearnerEvent {
            get {
                return ResourceManager.GetString("SelectLearnerEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Medication Action.
        /// </summary>
        internal static string selectMedicationEventText {
            get {
                return ResourceManager.GetString("selectMedicationEventText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select skills to convert.
        /// </summary>
        internal static string selectOldHandlersToConvert {
            get {
                return ResourceManager.GetString("selectOldHandlersToConvert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select scenarios to convert.
        /// </summary>
        internal static string selectOldScenariosToConvert {
            get {
                return ResourceManager.GetString("selectOldScenariosToConvert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameters selected:.
        /// </summary>
        internal static string selectParameterLabelText {
            get {
                return ResourceManager.GetString("selectParameterLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select parameter.
        /// </summary>
        internal static string SelectParamText {
            get {
                return ResourceManager.GetString("SelectParamText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select patient image.
        /// </summary>
        internal static string selectPatientImage {
            get {
                return ResourceManager.GetString("selectPatientImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Patient Response.
        /// </summary>
        internal static string SelectPatientResponse {
            get {
                return ResourceManager.GetString("SelectPatientResponse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Tool.
        /// </summary>
        internal static string selectToolText {
            get {
                return ResourceManager.GetString("selectToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select scenario to fetch settings from..
        /// </summary>
        internal static string SelectTrendCorruptScenarioText {
            get {
                return ResourceManager.GetString("SelectTrendCorruptScenarioText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Vocal Action.
        /// </summary>
        internal static string selectVocalEventText {
            get {
                return ResourceManager.GetString("selectVocalEventText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The chosen printer {0} has no support for paper '{1}'.
        ///Please select another printer or paper size and try again.
        ///.
        /// </summary>
        internal static string SelPrinterNoSupportPaperText {
            get {
                return ResourceManager.GetString("SelPrinterNoSupportPaperText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set menus as default.
        /// </summary>
        internal static string setDefaultEventMenusMessage {
            get {
                return ResourceManager.GetString("setDefaultEventMenusMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set duration.
        /// </summary>
        internal static string setDurationText {
            get {
                return ResourceManager.GetString("setDurationText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Time-out.
        /// </summary>
        internal static string setEventToolTipText {
            get {
                return ResourceManager.GetString("setEventToolTipText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Scale to Default.
        /// </summary>
        internal static string SetScaleDefaultText {
            get {
                return ResourceManager.GetString("SetScaleDefaultText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Time-out.
        /// </summary>
        internal static string setTimeoutText {
            get {
                return ResourceManager.GetString("setTimeoutText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings for &apos;{0}&apos; doesn&apos;t exist in SimBaby..
        /// </summary>
        internal static string Settings_for___0___doesn_t_exist_in_SimBaby_ {
            get {
                return ResourceManager.GetString("Settings for \'{0}\' doesn\'t exist in SimBaby.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings for &apos;{0}&apos; doesn&apos;t exist in SimMan..
        /// </summary>
        internal static string Settings_for___0___doesn_t_exist_in_SimMan_ {
            get {
                return ResourceManager.GetString("Settings for \'{0}\' doesn\'t exist in SimMan.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings for &apos;{0}&apos; has changed..
        /// </summary>
        internal static string Settings_for___0___has_changed_ {
            get {
                return ResourceManager.GetString("Settings for \'{0}\' has changed.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings for {0} have been changed from old SimMan to new SimBaby..
        /// </summary>
        internal static string SettingsForXChangedText {
            get {
                return ResourceManager.GetString("SettingsForXChangedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings above doesn&apos;t exist in SimBaby but are still preserved in the file (Not set in accordance to new model)..
        /// </summary>
        internal static string SettingsNoExistSimbabyText {
            get {
                return ResourceManager.GetString("SettingsNoExistSimbabyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings above doesn&apos;t exist in SimMan but are still preserved in the file (Not set in accordance with new model)..
        /// </summary>
        internal static string SettingsNoExistSimmanText {
            get {
                return ResourceManager.GetString("SettingsNoExistSimmanText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set To Default.
        /// </summary>
        internal static string SetToDefault {
            get {
                return ResourceManager.GetString("SetToDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set To Default Values.
        /// </summary>
        internal static string SetToDefaultValuesText {
            get {
                return ResourceManager.GetString("SetToDefaultValuesText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to shallow.
        /// </summary>
        internal static string shallow {
            get {
                return ResourceManager.GetString("shallow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defibrillator Action.
        /// </summary>
        internal static string shockActionToolText {
            get {
                return ResourceManager.GetString("shockActionToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to s.
        /// </summary>
        internal static string shortForCPRTime {
            get {
                return ResourceManager.GetString("shortForCPRTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to µs.
        /// </summary>
        internal static string shortForPacingTime {
            get {
                return ResourceManager.GetString("shortForPacingTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to s.
        /// </summary>
        internal static string shortForTimeUnitText {
            get {
                return ResourceManager.GetString("shortForTimeUnitText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to short/medium.
        /// </summary>
        internal static string ShortMediumText {
            get {
                return ResourceManager.GetString("ShortMediumText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to short/normal.
        /// </summary>
        internal static string ShortNormalText {
            get {
                return ResourceManager.GetString("ShortNormalText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Monitor Info.
        /// </summary>
        internal static string ShowInfoMonText {
            get {
                return ResourceManager.GetString("ShowInfoMonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show latest converter log in popup.
        /// </summary>
        internal static string showLatestConverterLog {
            get {
                return ResourceManager.GetString("showLatestConverterLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SimBaby.
        /// </summary>
        internal static string SimBaby {
            get {
                return ResourceManager.GetString("SimBaby", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SimMan.
        /// </summary>
        internal static string SimMan {
            get {
                return ResourceManager.GetString("SimMan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SimMan 3G Style.
        /// </summary>
        internal static string SimMan3GStyle {
            get {
                return ResourceManager.GetString("SimMan3GStyle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SimMan Old Style.
        /// </summary>
        internal static string SimManOldStyle {
            get {
                return ResourceManager.GetString("SimManOldStyle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus Prolonged QT.
        /// </summary>
        internal static string Sinus_Prolonged_QT {
            get {
                return ResourceManager.GetString("Sinus Prolonged QT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus Rhythm.
        /// </summary>
        internal static string Sinus_Rhythm {
            get {
                return ResourceManager.GetString("Sinus Rhythm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus Rhythm, Post Ischemia.
        /// </summary>
        internal static string Sinus_Rhythm__Post_Ischemia {
            get {
                return ResourceManager.GetString("Sinus Rhythm, Post Ischemia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus Rhythm with Ischemia.
        /// </summary>
        internal static string Sinus_Rhythm_with_Ischemia {
            get {
                return ResourceManager.GetString("Sinus Rhythm with Ischemia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus Right Axis Deviation.
        /// </summary>
        internal static string Sinus_Right_Axis_Deviation {
            get {
                return ResourceManager.GetString("Sinus Right Axis Deviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus Right Ventricular Hypertrophy.
        /// </summary>
        internal static string Sinus_Right_Ventricular_Hypertrophy {
            get {
                return ResourceManager.GetString("Sinus Right Ventricular Hypertrophy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus with Anterior AMI, Late.
        /// </summary>
        internal static string Sinus_with_Anterior_AMI__Late {
            get {
                return ResourceManager.GetString("Sinus with Anterior AMI, Late", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus with Anterior AMI, ST elevation.
        /// </summary>
        internal static string Sinus_with_Anterior_AMI__ST_elevation {
            get {
                return ResourceManager.GetString("Sinus with Anterior AMI, ST elevation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus with Hyperkalemia.
        /// </summary>
        internal static string Sinus_with_Hyperkalemia {
            get {
                return ResourceManager.GetString("Sinus with Hyperkalemia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus with Inferior AMI, ST elevation.
        /// </summary>
        internal static string Sinus_with_Inferior_AMI__ST_elevation {
            get {
                return ResourceManager.GetString("Sinus with Inferior AMI, ST elevation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus with LBBB.
        /// </summary>
        internal static string Sinus_with_LBBB {
            get {
                return ResourceManager.GetString("Sinus with LBBB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus with Left Ventricular Hypertrophy.
        /// </summary>
        internal static string Sinus_with_Left_Ventricular_Hypertrophy {
            get {
                return ResourceManager.GetString("Sinus with Left Ventricular Hypertrophy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus with RBBB.
        /// </summary>
        internal static string Sinus_with_RBBB {
            get {
                return ResourceManager.GetString("Sinus with RBBB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus WPW.
        /// </summary>
        internal static string Sinus_WPW {
            get {
                return ResourceManager.GetString("Sinus WPW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus Prolonged QT.
        /// </summary>
        internal static string sinusProlongedQT {
            get {
                return ResourceManager.GetString("sinusProlongedQT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus Right Axis Deviation.
        /// </summary>
        internal static string sinusRightAxisDeviation {
            get {
                return ResourceManager.GetString("sinusRightAxisDeviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus Right Ventricular Hypertrophy.
        /// </summary>
        internal static string sinusRightVentricularHypertrophy {
            get {
                return ResourceManager.GetString("sinusRightVentricularHypertrophy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus WPW.
        /// </summary>
        internal static string sinusWPW {
            get {
                return ResourceManager.GetString("sinusWPW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to slow.
        /// </summary>
        internal static string Slow {
            get {
                return ResourceManager.GetString("Slow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Small.
        /// </summary>
        internal static string Small {
            get {
                return ResourceManager.GetString("Small", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some data in scenario will be lost as a consequence of a conversion.\nYou won&apos;t be able to undo this operation.\nFor the changes to be stored you have to save the scenario as well.\n\nDo you still wish to proceed?.
        /// </summary>
        internal static string Some_data_in_scenario_will_be_lost_as_a_consequence_of_a_conversion__nYou_won_t_be_able_to_undo_this_operation__nFor_the_changes_to_be_stored_you_have_to_save_the_scenario_as_well__n_nDo_you_still_wish_to_proceed_ {
            get {
                return ResourceManager.GetString("Some data in scenario will be lost as a consequence of a conversion.\\nYou won\'t be able to undo" +
                        " this operation.\\nFor the changes to be stored you have to save the scenario " +
                        "as well.\\n\\nDo you still wish to proceed?", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort Alphabetically.
        /// </summary>
        internal static string SortAlphaText {
            get {
                return ResourceManager.GetString("SortAlphaText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sound &apos;{0}&apos; for {1} doesn&apos;t exist. Sound for {1} set to &apos;{2}&apos;..
        /// </summary>
        internal static string Sound___0___doesn_t_exist__Sound_for__1__set_to___2___ {
            get {
                return ResourceManager.GetString("Sound \'{0}\' doesn\'t exist. Sound for {1} set to \'{2}\'.", resourceCulture);
            }
        }
    }
}
