/*
 * A scenario element named "UtBleed" with an on/off flag and a bleed percentage held between 60
 * and 100, defaulting to 100. UnPackAttributes reads "flag;value". writeToUnifiedFormat always
 * adds SetUterusBleed and adds SetUterusBleedPercent only when the flag is on. isEventType reports
 * false.
 */
using System;
using System.Windows.Forms;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimMan
{
	internal class UterusBleedAction : ScenarioElement
    {
		private bool enable;
		private int minimum = 60;
		private int maximum = 100;
		/// <summary>
		/// Percentage limits and value, and bar keeps 100 until a value is unpacked.
		/// </summary>
		private int bar = 100;


        public UterusBleedAction()
        {
            this.Name = "UtBleed";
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
            string[] temp = attributes.Split(new char[] {';'}, 2);
            // The first field sets the flag only when it is "1" or "0", and any other text leaves
            // the flag as it was.
            if (temp[0].Trim().Equals("1"))
            {
                enable = true;
            }
			else if (temp[0].Trim().Equals("0"))
			{
				enable = false;
			}
            // The percentage is read only when the flag is on and a second field exists. "1;120"
            // gives 100, "1;30" gives 60, and "1;75" gives 75, while "0;75" leaves bar unchanged.
            if ((temp.Length == 2) && enable)
            {
				// Text that is not a whole number makes int.Parse throw.
				int val = int.Parse(temp[1].Trim());
				if (val > maximum)
				{
					bar = this.maximum;
					return;
				}
				else if (val < minimum)
				{
					bar = this.minimum;
					return;
				}
				bar = val;
            }
        }

        public override void writeToUnifiedFormat(ResponseGroupType responseGroup)
        {
            SingleValueResponseType setUterusBleed = Unified.getSingleValueResponse(responseGroup);
            setUterusBleed.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SetUterusBleed);
            setUterusBleed.NewValue = Unified.toUnifiedString(this.enable);

            // When the flag is off, only the off state is written and the percentage is left out.
            if (this.enable)
            {
                SingleValueResponseType setUterusBleedPercent = Unified.getSingleValueResponse(responseGroup);
                setUterusBleedPercent.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SetUterusBleedPercent);
                setUterusBleedPercent.NewValue = Unified.toUnifiedString(this.bar);
            }
        }
    }
}
