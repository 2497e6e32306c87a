/*
 * A scenario element named "UrinePress" that carries one on/off flag. UnPackAttributes reads the
 * flag from the first ';'-separated field. writeToUnifiedFormat adds a SetUrineFlow response to
 * the group, with value Normal when the flag is on and None when it is off. isEventType reports
 * false.
 */
using System;
using System.Windows.Forms;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimMan
{
    internal class UrinePressureAction : ScenarioElement
    {
		private bool enable;

        public UrinePressureAction()
        {
            this.Name = "UrinePress";
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        public override bool isEventType()
        {
           return false;
        }


        public override void UnPackAttributes(string attributes)
        {
            if (attributes == null)
            {
                attributes = "";
            }
            // With a limit of 2, only the first field is examined and everything after the first
            // ';' is ignored.
            string[] temp = attributes.Split(new char[] {';'}, 2);
            // "1" or "1;x" turns the flag on and "0" turns it off. Any other first field,
            // including empty or null input, leaves the previous value, which starts as false.
            if (temp[0].Trim().Equals("1"))
            {
                enable = true;
                return;
            }
            if (temp[0].Trim().Equals("0")) {
                enable = false;
            }
        }

        public override void writeToUnifiedFormat(ResponseGroupType responseGroup)
        {
            SingleValueResponseType setUrineFlow = Unified.getSingleValueResponse(responseGroup);
            setUrineFlow.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SetUrineFlow);
            setUrineFlow.NewValue = Unified.toUnifiedString(this.enable ? UrineFlowEnum.Normal : UrineFlowEnum.None);
        }
    }
}
