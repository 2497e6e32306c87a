/*
 * Presents one vocal sound response for editing and derives its state from the stored Repeat count
 * and queue flags. Repeat doubles as the state code: 0 or Int32.MaxValue means no change, a
 * negative value means loop, and a positive value is the number of plays. NewState, IsLoop and
 * Repeat rewrite that count, while HasRepeats and HasInterval are derived from it for the view.
 * The constructor clears an invalid file name and drops false queue flags before anything reads
 * the response.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SimDesigner.ViewModels;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class VocalSoundResponse : ResponseBase
    {
        /// <summary>
        /// Sentinel Repeat value for a sound whose state is left unchanged. It sits beside 0, which
        /// ValueText reports as a stop.
        /// </summary>
        private const int NoChangeRepeat = Int32.MaxValue;
        private Zalrevel.ScenarioFileLib.VocalSoundResponseType response;
        public Zalrevel.ScenarioFileLib.VocalSoundResponseType Response
        {
            get { return this.response; }
        }

        /// <summary>
        /// DisplayName is the same resource text for every instance, so this id differs between
        /// instances only by file name.
        /// </summary>
        public string UniqueId { get { return this.FileName + "-" + this.DisplayName; } }

        /// <summary>
        /// Priority: a Repeat of 0 or the sentinel means NoChange. After that, a valid and set
        /// Queue flag means Next, and anything else is Immediately.
        /// </summary>
        public NewVocalStateEnum NewState
        {
            get
            {
                if (this.response.Repeat == NoChangeRepeat || this.response.Repeat == 0)
                {
                    return NewVocalStateEnum.NoChange;
                }
                else if (this.response.IsValidQueue && this.response.Queue)
                {
                    return NewVocalStateEnum.Next;
                }
                return NewVocalStateEnum.Immediately;
            }
            set
            {
                // The queue validity flag is cleared for every choice. Next and Immediately turn a
                // stopped or unchanged count into a single play, e.g. Repeat MaxValue becomes 1
                // while Repeat 3 stays 3.
                this.response.IsValidQueue = false;
                if (value == NewVocalStateEnum.NoChange)
                {
                    this.response.Repeat = NoChangeRepeat;
                }
                else if (value == NewVocalStateEnum.Next)
                {
                    if (this.response.Repeat == 0 || this.response.Repeat == NoChangeRepeat)
                    {
                        this.response.Repeat = 1;
                    }
                    this.response.Queue = true;
                }
                else if (value == NewVocalStateEnum.Immediately)
                {
                    if (this.response.Repeat == 0 || this.response.Repeat == NoChangeRepeat)
                    {
                        this.response.Repeat = 1;
                    }
                }
                this.NotifyOfPropertyChange(() => this.IsLoop);
                this.NotifyOfPropertyChange(() => this.IsNewStateStart);
                this.NotifyOfPropertyChange(() => this.HasInterval);
                this.NotifyOfPropertyChange(() => this.HasRepeats);
                this.NotifyOfPropertyChange(() => Repeat);
                this.NotifyOfPropertyChange(() => NewState);
            }
        }
        public bool IsNewStateStart
        {
            get
            {
                return (this.NewState == NewVocalStateEnum.Immediately || this.NewState == NewVocalStateEnum.Next);
            }
        }
        public List<NewVocalStateEnum> NewStateItems
        {
            get { return Tools.GetNames<NewVocalStateEnum>(); }
        }
        public bool HasRepeats
        {
            get { return this.IsNewStateStart && this.IsLoop == false; }
        }
        /// <summary>
        /// Any count other than one shows an interval, including looping, where Repeat is negative.
        /// </summary>
        public bool HasInterval
        {
            get { return this.IsNewStateStart && this.response.Repeat != 1; }
        }
        public bool IsLoop
        {
            get { return this.response.Repeat < 0; }
            // Switching loop on stores -1 and switching it off restores a single play. A count
            // that already matches the request is left alone.
            set
            {
                if (value && this.response.Repeat >= 0)
                {
                    this.response.Repeat = -1;
                }
                else if (value == false && this.response.Repeat < 0)
                {
                    this.response.Repeat = 1;
                }
                NotifyOfPropertyChange(() => this.Repeat);
                NotifyOfPropertyChange(() => this.IsLoop);
                NotifyOfPropertyChange(() => this.HasInterval);
                NotifyOfPropertyChange(() => this.HasRepeats);
            }
        }

        public VocalSoundResponse(VocalSoundResponseType response, DeleteResponseDelegate delete, BrowseResponseDelegate browse)
            : base(response, delete, browse)
        {
            this.response = response;
            if (this.response.IsValidFileName == false)
            {
                this.response.FileName = "";
            }
            AdjustHiddenDefaultXMLEntries(this.response);
         }

        /// <summary>
        /// Drops the validity flag of Queue and ClearQueue when its value is false, so only a true
        /// value counts as present in the response.
        /// </summary>
        public static void AdjustHiddenDefaultXMLEntries(VocalSoundResponseType response)
        {
            if (response.IsValidQueue == true)
            {
                if (response.Queue == false)
                {
                    response.IsValidQueue = false;
                }
            }
            if (response.IsValidClearQueue == true)
            {
                if (response.ClearQueue == false)
                {
                    response.IsValidClearQueue = false;
                }
            }
        }
        public override bool EqualsResponse(IResponseType other)
        {
            return other == this.response;
        }

        public override string ValueText
        {
            // Checked in order: clear queue, stop (Repeat 0), no change, then playing. For Repeat
            // 3 the text holds the file name, the repeat count and the interval. A loop shows its
            // loop interval instead, and a queued sound gets a trailing queued marker.
            get
            {
                if (this.response.IsValidClearQueue == true && this.response.ClearQueue)
                {
                    return Resources.Application.VocalSoundResponse_ClearVocalSoundQueue;
                }
                if (this.response.Repeat == 0)
                {
                    return Resources.Application.VocalSoundResponse_StopVocalSound;
                }
                if (this.NewState == NewVocalStateEnum.NoChange)
                {
                    return Resources.Application.VocalSoundResponse_NoChange;
                }
                string res = this.VocalSoundDisplayName + ", ";

                if (this.response.Repeat > 0)
                {
                    res += Resources.Application.VocalSoundResponse_Repeat + ": " + this.response.Repeat.ToString();
                    if (this.response.Repeat > 1)
                    {
                        res += ", " + Resources.Application.VocalSoundResponse_Interval + ": " + Tools.SecondsToMinutes(this.Interval_Seconds, true);
                    }
                }
                else 
                {
                    res += Resources.Application.VocalSoundResponse_LoopInterval + ": " + Tools.SecondsToMinutes(this.Interval_Seconds, true);
                }
                if (this.response.IsValidQueue == true && this.response.Queue == true)
                {
                    res += ", " + Resources.Application.VocalSoundResponse_Queued;
                }
                return res;
            }
        }

        public override string DisplayName
        {
            get { return Resources.Application.VocalSoundResponse_VocalSound; }
        }

        public string FileName
        {
            get { return this.response.FileName; }
        }

        public string VocalSoundDisplayName
        {
            get { return Path.GetFileNameWithoutExtension(this.response.FileName); }
        }

        public int Repeat
        {
            // A stop, loop or any other value below one reads as 1, so the repeat field never
            // shows zero or a negative count. The setter stores its value unchanged.
            get 
            {
                if (this.response.Repeat < 1)
                {
                    return 1;
                }
                return this.response.Repeat;
            }
            set
            {
                if (this.response.Repeat == value)
                {
                    return;
                }
                this.response.Repeat = value;
                NotifyOfPropertyChange(() => this.Repeat);
                NotifyOfPropertyChange(() => this.HasInterval);
            }
        }

        public UInt32 Interval_Seconds
        {
            get
            {
                return this.response.Interval_Seconds;
            }
            set
            {
                if (this.response.Interval_Seconds == value)
                {
                    return;
                }
                this.response.Interval_Seconds = value;
                NotifyOfPropertyChange(() => Interval_Seconds);
            }
        }
    }
}
