/*
 * Maps action class names to one-character sort keys through a single shared instance that is
 * built on first use. The keys run "0"–"9" and then "A"–"L", so ordinal string order follows the
 * order in which the table is filled. Any name not in the table gets "0", the same key as SetECG.
 */
using System.Collections.Specialized;

namespace SimMan
{
	public class SortKeys
    {
        private StringDictionary sortDictionary;
        
        
        /// <summary>
        /// Public and writable, so code can replace or clear the shared instance directly.
        /// </summary>
        public static SortKeys instance = null;

        /// <summary>
        /// class constructor
        /// </summary>
        private SortKeys()
        {
            sortDictionary = new StringDictionary();

            sortDictionary.Add("SetECG", "0");
            sortDictionary.Add("SoundAction", "1");
            sortDictionary.Add("SetPaceCaptureLevel", "2");
            sortDictionary.Add("AirwayAction", "3");
            sortDictionary.Add("FontanelleAction", "4");
            sortDictionary.Add("TorsoMotionAction", "5");
            sortDictionary.Add("TimeoutAction", "6");
            sortDictionary.Add("DefibEnabled", "7");
            sortDictionary.Add("VitalSignsAction", "8");
            sortDictionary.Add("TrendMaxMinAction", "9");
            sortDictionary.Add("BreathingAction", "A");
            sortDictionary.Add("BPAction", "B");
            sortDictionary.Add("TrendAction", "C");
            sortDictionary.Add("VocalSoundsAction", "D");
            sortDictionary.Add("PulseStrengthAction", "E");
            sortDictionary.Add("GenericHandlerAction", "F");
            sortDictionary.Add("DrugHandlerAction", "G");
            sortDictionary.Add("VocalSoundHandlerAction", "H");
            sortDictionary.Add("AirwayHandlerAction", "I");
            sortDictionary.Add("XRayAction", "J");
            sortDictionary.Add("MediaAction", "K");
            sortDictionary.Add("DebriefCommentAction", "L");
        }

        /// <summary>
        /// Builds the table on the first call and returns the same object on later calls.
        /// </summary>
        public static SortKeys getInstance()
        {
            if (instance == null)
            {
                instance = new SortKeys();
            }

            lock (instance)
            {
                return instance;
            }            
        }

        
        /// <summary>
        /// Unknown names return "0". StringDictionary ignores case, so "setecg" matches "SetECG".
        /// </summary>
        public string this[string _className]
        {
            get
            {
                if (sortDictionary.ContainsKey(_className))
                {
                    return sortDictionary[_className];
                }
                else
                {
                    return "0";
                }
            }
        }
	}
}
