/*
 * Turns a cardiotocograph scenario action into unified responses. UnPackAttributes splits the
 * attribute text on " > " into up to four parts, read by position: fetal heart rate pattern, BV
 * pattern, UA pattern and a type-99 baseline part. Each pattern part is parsed into a
 * CtgPatternType made of phases of parameters and registered with Unified.AddPattern, and the id
 * it returns is stored. writeToUnifiedFormat writes one response for each stored id and one more
 * for the baseline when it was set. Bad Type, Min, Max and count values are logged, but bad
 * numeric parameter values make double.Parse throw.
 */
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SimMan
{
    class CardioTocoGraphAction : ScenarioElement
    {
        // header: Pattern = Type = 2 ; UaInterval = 100 ; UaHeight = 30 ; UaDuration = 100 | Sinusoid = Off ; Acc = 2 ; EarlyDecel = 2 ; VariableDecel = 2 ; LTVBaseGain = 5 ; LTVBaseFreq = 1 | Count = 1 ; Min = 0 ; Max = 0

        public static System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.GetCultureInfo("en-US");  //Necessary for comma separation
        /// <summary>
        /// These hold the id returned by Unified.AddPattern. They stay null when the part is
        /// missing, empty or does not parse, and null means no response is written.
        /// </summary>
        private string FhrPattern;
        private string BvPattern;
        private string UaPattern;
        /// <summary>
        /// int.MaxValue means there is no baseline. It is also what ParseType99 returns when the
        /// part is not type 99 or HrBase can't be read.
        /// </summary>
        private int FhrBaseline = int.MaxValue;

        public CardioTocoGraphAction()
        {
            this.Name = "CardioTocoGraphAction";
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        public override bool isEventType() {
            return false;
        }

        /// <summary>
        /// Maps input keys to unified parameter ids. Keys not listed here, such as Type, Count, Min
        /// and Max, never become parameters.
        /// </summary>
        private static Dictionary<string, string> ctgMap = new Dictionary<string, string>() {
            {"HrOffset","FhrOffset"},
            {"Acc","FhrAcc"},
            {"EarlyDecel","FhrEarlyDecel"},
            {"LateDecel","FhrLateDecel"},
            {"VariableDecel","FhrVariableDecel"},
            {"Sinusoid","FhrSinusoid"},
            {"LTVBaseGain","LTVGain"}, //NOT precise match
            {"LTVBaseFreq","LTVFreq"}, //NOT precise match
            {"STVBaseGain","STVGain"},
            {"UaInterval","UaInterval"}, //NOT precise match
            {"UaDuration","UaDuration"}, //NOT precise match
            {"UaHeight","UaHeight"}
        };

        public override void UnPackAttributes(string attributes)
        {
            if (attributes == null)
                attributes = "";
            // Meaning comes only from position. For example "A > B" sets the FHR and BV patterns,
            // and the UA pattern and baseline keep their null or int.MaxValue defaults.
            string[] patterns = attributes.Split(new string[] { " > " }, StringSplitOptions.None);
            if (patterns.Length != 0 && ! string.IsNullOrEmpty(patterns[0]))
                FhrPattern = ParseAndAddPattern(patterns[0]);
            if (patterns.Length > 1 && !string.IsNullOrEmpty(patterns[1]))
                BvPattern = ParseAndAddPattern(patterns[1]);
            if (patterns.Length > 2 && ! string.IsNullOrEmpty(patterns[2]))
                UaPattern = ParseAndAddPattern(patterns[2]);
            if (patterns.Length > 3 && !string.IsNullOrEmpty(patterns[3]))
                FhrBaseline = ParseType99(patterns[3]);
        }

        /**
         * Writes properties to a unified format
         */
        public override void writeToUnifiedFormat(ResponseGroupType responseGroup) {
            // Each block appends its own response to the group, so up to four responses are added.
            if (FhrPattern != null)
            {
                SingleValueResponseType r = Unified.getSingleValueResponse(responseGroup);
                r.Id = Unified.toUnifiedResponseId(AllResponsesEnum.CtgFhrReplacementPatternId);
                r.NewValue = FhrPattern;
            }
            if (BvPattern != null)
            {
                SingleValueResponseType r = Unified.getSingleValueResponse(responseGroup);
                r.Id = Unified.toUnifiedResponseId(AllResponsesEnum.CtgBvReplacementPatternId);
                r.NewValue = BvPattern;
            }
            if (UaPattern != null)
            {
                SingleValueResponseType r = Unified.getSingleValueResponse(responseGroup);
                r.Id = Unified.toUnifiedResponseId(AllResponsesEnum.CtgUaReplacementPatternId);
                r.NewValue = UaPattern;
            }
            if (FhrBaseline != int.MaxValue)
            {
                SingleValueResponseType r = Unified.getSingleValueResponse(responseGroup);
                r.Id = Unified.toUnifiedResponseId(AllResponsesEnum.CtgFhrBaselineId);
                r.NewValue = Unified.toUnifiedString(FhrBaseline);
            }
        }

        /// <summary>
        /// Returns null without registering anything when ParsePattern gives null.
        /// </summary>
        private static string ParseAndAddPattern(string paramList) {
            CtgPatternType pattern;
            pattern = ParsePattern( paramList );
            if (pattern != null)
                return Unified.AddPattern( pattern );
            return null;
        }

        public static CtgPatternType ParsePattern(string paramList)
        {
            string[] typeSplit = paramList.Split(new char[] { ';' });
            // A missing or unreadable Type gives int.MaxValue. That value logs as unknown below
            // and then goes through the multi-phase branch.
            int type = GetValueOfKeyFromPatternString("Type", typeSplit);

            var ctg = new CtgPatternType();

            switch (type)
            {
                // Types 2 and 12 both give Const. Below 10 means one phase and above 10 means
                // several phases. A type such as 13 is logged as unknown but still builds phases.
                case 02: ctg.Type = CtgPatternEnum.Const; break;
                case 12: ctg.Type = CtgPatternEnum.Const; break;
                case 03: ctg.Type = CtgPatternEnum.SmoothRiseFall; break;
                case 04: ctg.Type = CtgPatternEnum.SmoothPeak; break;
                default:
                    Unified.log(Unified.LogCategoryEnum.Conversion, string.Format("Unknown ctg pattern type: '{0}'", type)); 
                    break;
            }

            // For types below 10 there is a single phase, and every known key in the list adds one
            // parameter to it.
            if (type < 10)
            {
                //A single type 0 pattern run. Replace all existing pattern parameters
                CtgPhase p = new CtgPhase();
                ctg.PhaseCol.Add(p);
                p.MinDuration = p.MaxDuration = 0;  //Will be read from scenario time
                foreach (string assignment in typeSplit)
                {
                    // Entries have the form key=value. For example "UaInterval=2" becomes a
                    // UaInterval parameter of 120 seconds.
                    string[] splitAssignment = assignment.Split(new char[] { '=' });
                    if (ctgMap.ContainsKey(splitAssignment[0]))
                    {
                        // For Sinusoid, "1" gives true, "-" leaves it out, and any other value
                        // gives false.
                        if (splitAssignment[0] == "Sinusoid")
                        {
                            bool? value = ParseBool(splitAssignment[1]);
                            if (value.HasValue)
                            {
                                var param = new CtgParam() { Id = ctgMap[splitAssignment[0]], PrimitiveValue = Unified.toUnifiedString(value.Value) };
                                p.ParamCol.Add(param);
                            }
                        }
                        else
                        {
                            // "-" leaves the parameter out. Any other value must be an en-US
                            // number, or double.Parse throws.
                            double? value = ParseDouble(splitAssignment[1]);
                            if (value.HasValue)
                            {
                                if (splitAssignment[0] == "UaInterval")
                                    value *= 60;  //Canopy input is in minutes, we need seconds

                                var param = new CtgParam() { Id = ctgMap[splitAssignment[0]], PrimitiveValue = Unified.toUnifiedString(value.Value) };
                                p.ParamCol.Add(param);
                            }
                        }
                    }
                }
                // Type 4 patterns get an extra UaOffset parameter fixed at 0.
                if (type == 04) //Omitted in Canopy export:
                    p.ParamCol.Add(new CtgParam() { Id = "UaOffset", PrimitiveValue = "0" });

                return ctg;
            }
            else if (type > 10)
            {
                // Count is only compared with the number of phases built. It never limits how many
                // phases are built.
                int count = GetValueOfKeyFromPatternString("Count", typeSplit);

                CtgPhase p = null;
                foreach (string assignment in typeSplit)
                {
                    string[] splitAssignment = assignment.Split(new char[] { '=' });
                    // Each "Min" entry closes the phase being built and opens a new one. Max and
                    // parameter entries attach to the latest phase, and entries before the first
                    // Min are dropped. For example
                    // "Type=12;Count=2;Min=0;Max=60;Acc=2;Min=60;Max=120;Acc=0" gives two phases.
                    if (splitAssignment[0] == "Min")
                    {
                        if (p != null)
                            ctg.PhaseCol.Add(p);
                        p = new CtgPhase();
                        try
                        {
                            p.MinDuration = int.Parse(splitAssignment[1]);
                        }
                        catch
                        {
                            // A Min value that can't be read becomes int.MaxValue and a log entry;
                            // parsing goes on.
                            p.MinDuration = int.MaxValue;
                            Unified.log(Unified.LogCategoryEnum.Conversion, "Could not parse ctg 'Min' value");
                        }
                    }
                    if (p != null && splitAssignment[0] == "Max")
                    {
                        try {
                            p.MaxDuration = int.Parse(splitAssignment[1]);
                        }catch {
                            // The same fallback applies to Max: int.MaxValue and a log entry.
                            p.MaxDuration = int.MaxValue;
                            Unified.log(Unified.LogCategoryEnum.Conversion, "Could not parse ctg 'Max' value");
                        }
                    }
                    if (p != null)
                    {
                        if (ctgMap.ContainsKey(splitAssignment[0]))
                        {
                            if (splitAssignment[0] == "Sinusoid")
                            {
                                bool? value = ParseBool(splitAssignment[1]);
                                if (value.HasValue)
                                {
                                    var param = new CtgParam() { Id = ctgMap[splitAssignment[0]], PrimitiveValue = Unified.toUnifiedString(value.Value) };
                                    p.ParamCol.Add(param);
                                }
                            }
                            else
                            {
                                double? value = ParseDouble(splitAssignment[1]);
                                if (value.HasValue)
                                {
                                    if (splitAssignment[0] == "UaInterval")
                                        value *= 60;  //Canopy input is in minutes, we need seconds

                                    var param = new CtgParam() { Id = ctgMap[splitAssignment[0]], PrimitiveValue = Unified.toUnifiedString(value.Value) };
                                    p.ParamCol.Add(param);
                                }
                            }
                        }
                    }
                }
                // The last phase is added here because no later Min entry closes it.
                if (p != null)
                    ctg.PhaseCol.Add(p);

                // A count that does not match is only logged; the pattern is still returned.
                if (ctg.PhaseCol.Count != count)
                    Unified.log(Unified.LogCategoryEnum.Conversion, "Inconsistent ctg pattern count");

                // With no Min entries no phase exists, so null comes back and no response is
                // written.
                if (ctg.PhaseCol.Count > 0)
                    return ctg;
                else
                    return null;
            }
            // Only type exactly 10 reaches this point.
            return null;
        }
        
        /// <summary>
        /// Reads the baseline part. For example "Type=99;HrBase=140" gives 140, and any other type
        /// gives int.MaxValue.
        /// </summary>
        private static int ParseType99(string paramList) {
            string[] typeSplit = paramList.Split(new char[] { ';' });
            int type = GetValueOfKeyFromPatternString("Type", typeSplit);
            if (type != 99)
                return int.MaxValue;

            return GetValueOfKeyFromPatternString("HrBase", typeSplit);
        }

        private static int GetValueOfKeyFromPatternString(string key, string[] patternEntries)
        {
            string retval = "";
            int retInt = int.MaxValue;
            try
            {
                // Finds the first entry that contains the key anywhere, ignoring case. First
                // throws when nothing matches, and the catch turns that into int.MaxValue.
                retval = patternEntries.First(entry => entry.ToLowerInvariant().Contains(key.ToLowerInvariant()));
            }catch
            {
                return retInt;
            }
            // The text between the first and second '=' is parsed. Without an '=', or if that text
            // is not a whole number, the result stays int.MaxValue.
            string[] typeSplit = retval.Split(new char[] { '=' });
            if (typeSplit.Length > 1)
            {
                try
                {
                    retInt = int.Parse(typeSplit[1]);
                }
                catch
                {
                    retInt = int.MaxValue;
                }
            }
            return retInt;
        }

        private static double? ParseDouble(string val) {
            if (val == "-")
                return null;
            // Throws on text that is not an en-US number, and that stops the whole
            // UnPackAttributes call.
            return double.Parse(val, culture);
        }

        private static bool? ParseBool(string val) {
            if (val == "-")
                return null;
            // Only the exact text "1" counts as true; for example "0" or "on" give false.
            return val == "1";
        }
    }
} 
