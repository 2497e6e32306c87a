/*
 * Edits one delay shared by a primary response and any responses synchronized with it. Reading
 * returns the delay of the first synchronized response that is set and has a positive delay,
 * otherwise the primary's delay, or 0 when the primary is unset. Writing pushes the value to the
 * primary and to every synchronized response that is set. A private editing flag keeps the delay
 * shown as enabled while its value is 0, until Closing clears it.
 */
using System.ComponentModel.DataAnnotations;
using SimDesigner.ViewModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.DataModels
{
    public class SingleValueResponseDelay : Caliburn.Micro.PropertyChangedBase
    {
        public const uint DefaultValue = 60;
        /// <summary>
        /// No synchronized responses exist yet, so only a delay already on the primary turns
        /// editing on.
        /// </summary>
        public SingleValueResponseDelay(SingleValueResponse sign)
        {
            this.sign = sign;
            if (Value > 0)
            {
                IsEditingDelay = true;
            }
        }

        /// <summary>
        /// A synchronized response with a positive delay turns editing on, and its delay is written
        /// to all of them; when several have one, the last one processed wins.
        /// </summary>
        public void SynchronizeWith(params SingleValueResponse[] syncSigns)
        {
            foreach (var sign in syncSigns)
            {
                synchronizedSigns.Add(sign);
                if (sign.Delay_Seconds > 0)
                {
                    IsEditingDelay = true;
                    Value = sign.Delay_Seconds;
                }
            }
        }

        SingleValueResponse sign;
        System.Collections.Generic.List<SingleValueResponse> synchronizedSigns = new System.Collections.Generic.List<SingleValueResponse>();

        public uint Value
        {
            get
            {
                foreach (var syncSign in synchronizedSigns)
                {
                    if (syncSign.IsSet)
                    {
                        if (syncSign.Delay_Seconds > 0)
                        {
                            return syncSign.Delay_Seconds;
                        }
                    }
                }
                if (sign.IsSet == false)
                {
                    return 0;
                }
                return sign.Delay_Seconds;
            }
            set
            {
                // The primary's setter ignores the write when the primary is unset.
                sign.Delay_Seconds = value;
                foreach (var synchronizedSign in synchronizedSigns)
                {
                    if (synchronizedSign.IsSet)
                    {
                        synchronizedSign.Delay_Seconds = value;
                    }
                }
                this.NotifyOfPropertyChange(() => Value);
                this.NotifyOfPropertyChange(() => IsEnabled);
            }
        }

        public bool IsEnabled
        {
            get
            {
                return Value > 0 || IsEditingDelay;
            }
            // Enabling sets the default of 60 seconds and disabling sets 0; the flag is set after
            // the value.
            set
            {
                Value = value ? DefaultValue : 0;
                IsEditingDelay = value;
                this.NotifyOfPropertyChange(() => IsEnabled);
            }
        }

        public void Closing()
        {
            IsEditingDelay = false;
        }

        bool isEditingDelay = false;
        private bool IsEditingDelay
        {
            get
            {
                return isEditingDelay;
            }
            set
            {
                isEditingDelay = value;
            }
        }


    }
}
