/*
 * Wraps one MediaResponseType from the scenario library as a bindable response for the media
 * dialog. The constructor and AdjustHiddenDefaultXMLEntries normalize the wrapped object so that
 * fields holding their default value (wait false, normal size, zero close times) have their
 * IsValid flag cleared. Editable properties write straight into the wrapped response, rerun that
 * normalization and raise change notification, while getters read an unset field back as its
 * default. MediaDisplay and MediaView translate between the library's raw fields and the choices
 * shown in the dialog.
 */
using System;
using System.Collections.Generic;
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using System.ComponentModel;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels {
    public class MediaResponse : ResponseBase {
        private MediaResponseType response;
        /// <summary>
        /// Whether the dialog's CopyTo writes this response back; new wrappers start checked.
        /// </summary>
        private bool transfer = true;

        /// <summary>
        /// Mutates the passed media object: a missing DisplayName is filled from the translated
        /// media type, and fields holding default values lose their IsValid flag.
        /// </summary>
        public MediaResponse(MediaResponseType media,DeleteResponseDelegate delete, BrowseResponseDelegate browse) : base(media,delete,browse) {
            response = media;
            if (media.DisplayName == null)
                media.DisplayName = Localization.CreateDefaultTranslatableStringType(Localization.TranslateEnum(media.MediaType));
            if (response.IsValidWaitForOngoing&&!response.WaitForOngoing) {
                response.IsValidWaitForOngoing = false;
            }
            if (response.IsValidMediaSize && response.MediaSize == MediaSizeEnum.NORMAL) {
                response.IsValidMediaSize=false;
            }
            if (response.IsValidAutoCloseAfter_Seconds && response.AutoCloseAfter_Seconds == 0) {
                response.IsValidAutoCloseAfter_Seconds = false;
            }
            if (response.IsValidManualCloseAfter_Seconds && response.ManualCloseAfter_Seconds == 0) {
                response.IsValidManualCloseAfter_Seconds = false;
            }
        }

        /// <summary>
        /// Clears the IsValid flag of each field that currently holds its default and leaves
        /// non-default values marked valid; the setters below call it after each write.
        /// </summary>
        public static void AdjustHiddenDefaultXMLEntries(MediaResponseType response) {
            if(response.IsValidAutoCloseAfter_Seconds && response.AutoCloseAfter_Seconds == 0) {
                response.IsValidAutoCloseAfter_Seconds = false;
            }

            if (response.IsValidManualCloseAfter_Seconds && response.ManualCloseAfter_Seconds == 0) {
                response.IsValidManualCloseAfter_Seconds = false;
            }

            if (response.IsValidAutoCloseAfter_Seconds && response.AutoCloseAfter_Seconds == 0) {
                response.IsValidAutoCloseAfter_Seconds = false;
            }

            if (response.IsValidWaitForOngoing && !response.WaitForOngoing) {
                response.IsValidWaitForOngoing = false;
            }

            if (response.IsValidMediaSize && response.MediaSize == MediaSizeEnum.NORMAL) {
                response.IsValidMediaSize = false;
            }
        }

        public MediaTypeEnum MediaType {
            get {
                return response.MediaType;
            }
        }

        /// <summary>
        /// Always reports not editing and ignores writes.
        /// </summary>
        public override bool IsEditing {
            get {
                return false;
            }
            set {                
            }
        }

        public override string Unit => null;

        /// <summary>
        /// Matches only when other is a MediaResponseType that compares equal with == to the
        /// wrapped object; any other type or null gives false.
        /// </summary>
        public override bool EqualsResponse(IResponseType other) {
            MediaResponseType other2 = other as MediaResponseType;
            if (other2 == null)
                return false;
            return other2 == response;
        }



        public override string ValueText {
            get {
                // Combines the media's own name with the base class delay formatted by
                // Tools.SecondsToMinutes.
                return response.DisplayName.PrimitiveValue + ", " + Tools.SecondsToMinutes( Delay_Seconds, true) +" "+ SimDesigner.Resources.Application.Text_delay;
            }
        }

        /// <summary>
        /// Depends only on MediaType, so every wrapper of the same type shows the same text.
        /// </summary>
        public override string DisplayName {
            get {
                // Uses translate
                return SimDesigner.Resources.Application.MediaResponse_Launch + " "+Localization.TranslateEnum(MediaType).ToLower();
            }
        }

        public MediaResponseType Response {
            get {
                return response;
            }
        }

        /// <summary>
        /// Because DisplayName depends only on media type, two entries with the same file name and
        /// type get the same id, and the dialog uses this id to skip duplicate scenario files.
        /// </summary>
        public string UniqueId => FileName + "-" + DisplayName;

        public string FileName {
            get {
                return response.FileName;
            }
        }

        public bool Transfer {
            get {
                return transfer;
            }
            // Notifies only on an actual change.
            set {
                if (transfer == value)
                    return;
                transfer = value;
                NotifyOfPropertyChange(() => Transfer);
            }
        }

        public string MediaDisplayName {
            get {
                return response.DisplayName.PrimitiveValue;
            }
            // Edits the PrimitiveValue of the existing translatable name in place instead of
            // replacing the name object.
            set {
                if (value == response.DisplayName.PrimitiveValue)
                    return;
                response.DisplayName.PrimitiveValue = value;
                NotifyOfPropertyChange(() => MediaDisplayName);
            }
        }

        /// <summary>
        /// Reads 0 when no response is wrapped or the field is unset; writing 0 unsets it again
        /// through AdjustHiddenDefaultXMLEntries.
        /// </summary>
        public uint AutoCloseAfter_Seconds {
            get {
                if (response == null)
                    return 0;                
                if (!response.IsValidAutoCloseAfter_Seconds)
                    return 0;
                return (uint)response.AutoCloseAfter_Seconds;                
            }
            set {
                response.AutoCloseAfter_Seconds = (int)value;
                AdjustHiddenDefaultXMLEntries(response);
                NotifyOfPropertyChange(() => AutoCloseAfter_Seconds );
            }
        }

        /// <summary>
        /// Same rule as AutoCloseAfter_Seconds: an unset field reads as 0, and writing 0 unsets it.
        /// </summary>
        public uint ManualCloseAfter_Seconds {
            get {
                if (response == null)
                    return 0;
                if (!response.IsValidManualCloseAfter_Seconds)
                    return 0;
                return (uint)response.ManualCloseAfter_Seconds;
            }
            set {
                response.ManualCloseAfter_Seconds = (int)value;
                AdjustHiddenDefaultXMLEntries(response);
                NotifyOfPropertyChange(() => ManualCloseAfter_Seconds);
            }
        }


        /// <summary>
        /// On when the auto-close field is set and nonzero; turning it on stores -1, and turning it
        /// off stores 0, which the normalization then marks unset.
        /// </summary>
        public bool AutoClose {
            get {
                if (!response.IsValidAutoCloseAfter_Seconds)
                    return false;
                return response.AutoCloseAfter_Seconds != 0;
            }
            set {
                response.AutoCloseAfter_Seconds = (value ? ( - 1) : 0);
                AdjustHiddenDefaultXMLEntries(response);
                NotifyOfPropertyChange(() => AutoClose);
            }
        }

        /// <summary>
        /// Example mapping: ForceDisplay false reads as Pickup whatever WaitForOngoing holds;
        /// ForceDisplay true with WaitForOngoing unset or false reads as Immediate; both true reads
        /// as QueueUntilFree. The setter writes the pair back the same way, and the false
        /// WaitForOngoing of Pickup and Immediate is then marked unset.
        /// </summary>
        public MediaDisplayEnum MediaDisplay {
            get {
                if (!response.ForceDisplay)
                    return MediaDisplayEnum.Pickup;
                else {                    
                    if (!response.IsValidWaitForOngoing
                        || !response.WaitForOngoing)
                        return MediaDisplayEnum.Immediate;
                    else
                        return MediaDisplayEnum.QueueUntilFree;

                }
            }
            set {
                response.ForceDisplay = value != MediaDisplayEnum.Pickup;
                response.WaitForOngoing = value == MediaDisplayEnum.QueueUntilFree;
                AdjustHiddenDefaultXMLEntries(response);
                NotifyOfPropertyChange(() => MediaDisplay);
            }
        }

        public List<MediaDisplayEnum> MediaDisplayItems {
            get {
                return Tools.GetNames<MediaDisplayEnum>();
            }
        }

        /// <summary>
        /// Converts between MediaSizeEnum and MediaViewEnum by casting, so the two enums must share
        /// underlying values; an unset size reads as Normal.
        /// </summary>
        public MediaViewEnum MediaView {
            get {
                if (!response.IsValidMediaSize)
                    return MediaViewEnum.Normal;
                return (MediaViewEnum)response.MediaSize;
            }
            set {
                response.MediaSize = (MediaSizeEnum)value;
                AdjustHiddenDefaultXMLEntries(response);
                NotifyOfPropertyChange(() => MediaView);
            }
        }

        /// <summary>
        /// Choice list of three views; the dynamic list below adds Hidden and ControlsOnly, and
        /// both build a new list on each read.
        /// </summary>
        public List<MediaViewEnum> StaticMediaViewItems {                        
            get {
                return new List<MediaViewEnum>() { 
                    MediaViewEnum.Normal,
                    MediaViewEnum.FitScreen,
                    MediaViewEnum.FullScreen,
                };
            }
        }

        public List<MediaViewEnum> DynamicMediaViewItems {
            get {
                return new List<MediaViewEnum>(){ 
                    MediaViewEnum.Normal,
                    MediaViewEnum.Hidden,
                    MediaViewEnum.ControlsOnly,
                    MediaViewEnum.FitScreen,
                    MediaViewEnum.FullScreen,
                };
            }
        }
    }
}
