/*
 * Turns a uterus-tone scenario action into unified responses. UnPackAttributes reads a "mode;bar"
 * string into a mode and a bar level clamped to 0..6. writeToUnifiedFormat then writes a
 * labor-state response, and in Fill mode with a bar above 0 it also writes a tone percentage. Call
 * UnPackAttributes first: without it the defaults, Hold with bar 0, are written.
 */
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using System.Collections.Generic;

namespace SimMan
{
    class BoggyUterusAction : ScenarioElement
    {
        private enum ModeEnum { Fill, Empty, Hold }
        /// <summary>
        /// Bar level, always kept within 0..maximum by UnPackAttributes; it only matters in Fill
        /// mode.
        /// </summary>
        private int bar = 0;
        private int maximum = 6;
        /// <summary>
        /// Hold is the default and stays set when the key is anything other than "0", "1" or "2".
        /// </summary>
        private ModeEnum mode = ModeEnum.Hold;

        public BoggyUterusAction()
        {
            this.Name = "BoggyUt";
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        public override bool isEventType() {
            return false;
        }

        /// <summary>
        /// Turns a bar level into a percentage, about bar*100/6 rounded; for example 3 gives 50 and
        /// 5 gives 83.
        /// </summary>
        private Dictionary<int, int> pressure2PercentMap = new Dictionary<int, int>() {
        { 0, 0 },
        { 1, 17 },
        { 2, 33 },
        { 3, 50 },
        { 4, 67 },
        { 5, 83 },
        { 6, 100 }
    };

        public override void UnPackAttributes(string attributes)
        {
            if (attributes == null)
                attributes = "";
            // The split limit of 2 keeps everything after the first ';' in parameters[1]. For
            // example "1;4" gives Fill with bar 4, and "2" alone only sets the mode.
            string[] parameters = attributes.Split(new char[] { ';' }, 2);
            string key = parameters[0].Trim();
            if (key.Equals("1"))
                mode = ModeEnum.Fill;
            else if (key.Equals("0"))
                mode = ModeEnum.Empty;
            else if (key.Equals("2"))
                mode = ModeEnum.Hold;
            if (parameters.Length == 2)
            {
                // int.Parse throws on text that is not a whole number. Numbers out of range are
                // clamped: 9 becomes 6 and -2 becomes 0.
                int parseBar = int.Parse(parameters[1].Trim());
                if (parseBar > maximum)
                    bar = maximum; //Set bar maximum - and trust that an advisory is presented to the user telling him so.
                else if (parseBar < 0)
                    bar = 0;
                else
                    bar = parseBar;
            }
        }

        /**
         * Writes properties to a unified format
         */
        public override void writeToUnifiedFormat(ResponseGroupType responseGroup) {
            SingleValueResponseType r = Unified.getSingleValueResponse(responseGroup);
            r.Id = Unified.toUnifiedResponseId(AllResponsesEnum.MKeywordStateRTLabor);

            switch (mode)
            {
                case ModeEnum.Fill:
                    r.NewValue = Enumerations.BoggyUterusEnumToString(BoggyUterusEnum.Fill);
                    // With bar 0 only the Fill state is written, and no tone percentage response
                    // is added.
                    if (bar > 0 && bar < 7) {
                        SingleValueResponseType p = Unified.getSingleValueResponse(responseGroup);
                        p.Id = Unified.toUnifiedResponseId(AllResponsesEnum.MKeywordTocoUterusTonePercentage);
                        p.NewValue = Unified.toUnifiedString(pressure2PercentMap[bar]);
                    }
                    break;
                case ModeEnum.Hold: r.NewValue = Enumerations.BoggyUterusEnumToString(BoggyUterusEnum.Hold); break;
                case ModeEnum.Empty: r.NewValue = Enumerations.BoggyUterusEnumToString(BoggyUterusEnum.Empty); break;
            }
        }
    }
}
