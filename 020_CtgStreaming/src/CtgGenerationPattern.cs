/*
 * Reads a phase pattern from XML and hands out its phases over time. The constructor scans every
 * parameter id of every phase and sorts the pattern into one group: FHR, BV (the LTV/STV ids) or
 * UA. As soon as ids from two groups appear, it sets IsCombined and clears the three group flags.
 * The first Tick calls Init, which starts phase 0; a later Tick moves to the next phase, wrapping
 * around, once the random expiry time passes, or jumps to a phase set through Step. A pattern with
 * one phase gets expiresAt 0 and never changes phase.
 */
using Zalrevel.ScenarioFileLib;
using System;
using System.Linq;

namespace CtgStreaming
{
    internal class CtgGenerationPattern
    {
        int currentPhase = 0;
        /// <summary>
        /// Otherwise holds a time in the same units as Tick's timestamp; with one phase it is 0
        /// from Init on, so every later Tick returns null.
        /// </summary>
        int expiresAt = -1; // -1 not init, 0 expired
        int overridePhase = -1;
        CtgPatternType patt;
        Random rnd = new Random();
        /// <summary>
        /// Reading gives the phase index in use. Writing only queues the value, and the next Tick
        /// that is not blocked applies it modulo the phase count.
        /// </summary>
        public int Step { 
            get { return currentPhase; } 
            set { overridePhase = value; } }

        public CtgGenerationPattern(string xml)
        {
            patt = new CtgPatternType();
            patt.FromXml(xml);
            IsCombined = false;
            IsFHR = false; IsBV = false; IsUA = false;

            foreach (CtgPhase phase in patt.PhaseCol)
            {
                foreach (CtgParam parameter in phase.ParamCol)
                {
                    switch (parameter.Id)
                    {
                        case "FhrBaseline":
                        case "FhrSinusoid":
                        case "FhrOffset":
                        case "FhrAcc":
                        case "FhrLateDecel":
                        case "FhrVariableDecel":
                        case "FhrSynchedDecel":
                        case "FhrEarlyDecel":
                        case "FhrCustomDecel":
                        case "FhrCustomDecelDepth":
                        case "FhrCustomDecelSlope":
                        case "FhrCustomDecelSmooth":
                        case "FhrCustomDecelAccTime":
                        case "FhrCustomDecelDecTime":
                        case "FhrCustomDecelPreTime":
                        case "FhrCustomDecelDuration":
                            // An FHR id seen after a BV or UA id makes the pattern combined; the
                            // break leaves only the switch, and the check below ends both loops.
                            if (IsUA || IsBV){ IsCombined = true; break;} else { IsFHR = true; break; }
                        case "LTVGain":
                        case "LTVFreq":
                        case "STVGain":
                            if (IsUA || IsFHR){ IsCombined = true; break;} else { IsBV = true; break; }
                        case "UaBaseline":
                        case "UaDuration":
                        case "UaInterval":
                        case "UaOffset":
                        case "UaHeight":
                            if (IsFHR || IsBV) { IsCombined = true; break; } else { IsUA = true; break; }
                    }
                    if (IsCombined)
                    {
                        // A combined pattern reports none of the single groups, and scanning stops
                        // because the result can no longer change.
                        IsFHR = IsBV = IsUA = false;
                        break;
                    }
                }
                if (IsCombined)
                    break;
            }
        }

        public Zalrevel.ScenarioFileLib.CtgPhase Init(int timestamp)
        {
            currentPhase = 0;
            var phase = patt.PhaseCol[currentPhase];
            if(patt.PhaseCol.Count>1)
                expiresAt = timestamp + 1000*((phase.MaxDuration - phase.MinDuration) * rnd.Next(1000)/1000 + phase.MinDuration);
            else
                expiresAt = 0;
            return phase;
        }

        public Zalrevel.ScenarioFileLib.CtgPhase PeekFirstPhase()
        {
            // Returns null for an empty pattern, whereas Init indexes phase 0 directly.
            return patt.PhaseCol.Count < 1 ? null : patt.PhaseCol[0];
        }

        public Zalrevel.ScenarioFileLib.CtgPhase Tick(int timestamp, bool blockPhaseChange = false)
        {
            if (expiresAt == -1)
                return Init(timestamp);

            // A blocked tick leaves a pending Step override in place for a later tick.
            if (expiresAt == 0 || blockPhaseChange)
                return null;

            if (overridePhase != -1)
            {
                currentPhase = overridePhase % patt.PhaseCol.Count;
                overridePhase = -1;
            }

            else if (expiresAt <= timestamp)
                currentPhase = (currentPhase + 1) % patt.PhaseCol.Count;
            else
                return null;

            var phase = patt.PhaseCol[currentPhase];
            // The next expiry counts from this tick's timestamp, so a late tick shifts the rest of
            // the schedule later.
            expiresAt = timestamp + 1000 * ((phase.MaxDuration - phase.MinDuration) * rnd.Next(1000)/1000 + phase.MinDuration);
            return phase;
        }

        public bool IsCombined { get; set; }
        public bool IsFHR { get; set; }
        public bool IsBV { get; set; }
        public bool IsUA { get; set; }
    }
}
