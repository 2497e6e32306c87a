/*
 * Holds fixed lookup tables for the selectable ECG rhythms, the extrasystole presets, and a
 * mapping from a rhythm name, QRS type and rate to a base rhythm, curve form and amplitude, and
 * answers index-based queries on them. Every rhythm query goes through getEcgs, which picks the
 * SimBaby or SimMan table from the runtime mode on each call. An index from findEcgIndex is
 * therefore read from whichever table is current when the getter runs. Extrasystole queries index
 * extraSets by an EcgVesSvesType value or match its fields. Map lookups take two steps:
 * getMapIndex finds a row, then getAmplitude, getBaseRhythm and getCurveForm read that row.
 */
using System;

namespace SimMan
{
    //Klassen innehåller all "statisk" data om EKG:n. Det finns metoder för att hämta
    //hjärtyta, ta reda på om ext sys får finnas med, få namn på Ext systole, antal ecg:n
    //allt som vi någonsin vill veta om den aktuella EKG:n, genom att via index fråga om
    //aktuell EKG.
    public class EcgUtilFuncs
    {
        /// <summary>
        /// One row of the mapping table: the S_ fields are the lookup keys compared by getMapIndex,
        /// and the M_ fields are the results handed back by the three map getters.
        /// </summary>
        public struct SimManToMoldEcg
        {
            public SimManToMoldEcg(string secg, string sqrsType, int srate,
                string mbaseRhythm, string mcurveForm, int mamp)
            {
                S_ecg = secg;
                S_qrsType = sqrsType;
                // A rate of -1 makes this row match any requested rate in getMapIndex.
                S_rate = srate;

                M_baseRhythm = mbaseRhythm;
                M_curveForm = mcurveForm;
                M_amplitude = mamp;
            }
            public string S_ecg, S_qrsType;
            public int S_rate;
            public string M_baseRhythm, M_curveForm;
            public int M_amplitude;
        }

        /// <summary>
        /// One extrasystole preset; its position in extraSets is the integer value of the matching
        /// EcgVesSvesType, and name is the string that getEcgVesSvesTypeFromSystemName matches.
        /// </summary>
        public struct ExtraSet
        {
            public ExtraSet(int vesF, double vesP, int svesF, double svesP, double doubleVesP, double pOnTP,
                int nbbin, double extraDropInP, int edib, string d, string n)
            {
                vesFrequency = vesF;
                vesProbability = vesP;
                svesFrequency = svesF;
                svesProbability = svesP;
                doubleVesProbability = doubleVesP;
                pOnTProbability = pOnTP;
                normalBeatsBeforeDropIn = nbbin;
                extraDropInProbability = extraDropInP;
                extraDropInBeats = edib;
                description = d;
                name = n;
            }
            public int vesFrequency;
            public double vesProbability;
            public int svesFrequency;
            public double svesProbability;
            public double doubleVesProbability;
            public double pOnTProbability;
            public int normalBeatsBeforeDropIn;
            public double extraDropInProbability;
            public int extraDropInBeats;
            public string description;
            public string name;
        }

        /// <summary>
        /// One selectable rhythm. allowsSvesOrVes is a bit set read by allowVes (bit 1), allowSves
        /// (bit 2) and allowMultifocalPVC (bit 8); minHR, maxHR, heartRate and atrial are returned
        /// as stored.
        /// </summary>
        public struct EcgTypes
        {
            public EcgTypes(string et, string ed, string ec, int asves, string cn, int hr, int a, int minhr, int maxhr)
            {
                ecgType = et; ecgDesc = ed; ecgCurve = ec; allowsSvesOrVes = asves; complexName = cn;
                heartRate = hr; atrial = a;
                minHR = minhr;
                maxHR = maxhr;

            }
            /// <summary>
            /// In this overload the int cn argument is not stored, and complexName is set to the
            /// empty string.
            /// </summary>
            public EcgTypes(string et, string ed, string ec, int asves, int cn, int hr, int a, int minhr, int maxhr)
            {
                ecgType = et; ecgDesc = ed; ecgCurve = ec; allowsSvesOrVes = asves; complexName = "";
                heartRate = hr; atrial = a;
                minHR = minhr;
                maxHR = maxhr;

            }

            public string ecgType;
            public string ecgDesc;
            public string ecgCurve;
            /// <summary>
            /// Bit set: 11 sets bits 1, 2 and 8, so all three allow methods return true; 9 sets
            /// bits 1 and 8 but not 2, so allowSves is false; 0 makes all three false.
            /// </summary>
            public int allowsSvesOrVes;
            public string complexName;
            public int heartRate;
            public int atrial;
            public int minHR;
            public int maxHR;
        }

        /// <summary>
        /// Rhythm table used in SimBaby mode. It has the same 33 ecgType names in the same order as
        /// ecgsSimMan, so one index names the same rhythm in either mode; only the rate values and
        /// limits differ. Both arrays are instance fields, so Params.resTranslate runs for every
        /// row each time an EcgUtilFuncs is constructed.
        /// </summary>
        private EcgTypes[] ecgsSimBaby =   {
            new EcgTypes("sinus", Params.resTranslate("sinusrtm"),                  "sinus",                    11, "None", -120, 0, 20, 320),
            new EcgTypes("sinusIschaemia", Params.resTranslate("sinusIschaemia"),                  "sinusIschaemia",                    11, "Ischaemia", -120, 0, 20, 320),            
            new EcgTypes("sinusPostIschaemia", Params.resTranslate("sinusPostIschaemia"),                  "sinusPostIschaemia",                    11, 0, -120, 0, 20, 320),
            new EcgTypes("sinusAMIInferior", Params.resTranslate("sinusAMIInferior"),                  "inf_early_st_extinguished",                   11, 0, -120, 0, 20, 320),
            new EcgTypes("sinusAMIAnterior", Params.resTranslate("sinusAMIAnterior"),                  "ant_early_st_extinguished",                    11, 0, -120, 0, 20, 320),
            new EcgTypes("sinusAMIAnteriorLate", Params.resTranslate("sinusAMIAnteriorLate"),                  "ant_late_st_intermedia",                    11, 0, -120, 0, 20, 320),
            new EcgTypes("sinusLBBB", Params.resTranslate("sinusLBBB"),                 "sinusLBBB",                   11, "LBBB", -120, 0, 20, 320),
            new EcgTypes("sinusRBBB", Params.resTranslate("sinusRBBB"),                 "sinusRBBB",                   11, "RBBB", -120, 0, 20, 320),
            new EcgTypes("sinusHypertrofia", Params.resTranslate("sinusHypertrofia"),             "sinusHypertrofi",           11, "Hyperthrophia", -120, 0, 20, 320),
            new EcgTypes("hyperKalemia", Params.resTranslate("hyperKalemia"),                           "sinus",                    11, 0, -120, 0, 20, 320),
            new EcgTypes("sinusWPW", Params.resTranslate("sinusWPW"),                       "sinusWPW",             11,"None", -120, 0, 20, 320),
            new EcgTypes("sinusRightHypertrophia", Params.resTranslate("sinusRightAxisDeviation"), "sinusRightHypertrophia",    11,"None", -120, 0, 20, 320),
            new EcgTypes("sinusRightHypertrophiaStressed", Params.resTranslate("sinusRightVentricularHypertrophy"), "sinusRightHypertrophiaStressed", 11,"None", -120, 0, 20, 320),
            new EcgTypes("sinusProlongedQT", Params.resTranslate("sinusProlongedQT"),               "sinus",                    11,"None", -120, 0, 20, 320),
            new EcgTypes("avBlock1", Params.resTranslate("avBlock1"),                        "avBlock1",                 11, 0, -120, 0, 20, 135),
            new EcgTypes("avBlock2I", Params.resTranslate("avBlock2I"),                       "avBlock2I",                9, 0, -100, 1, 50, 110),
            new EcgTypes("avBlock2II", Params.resTranslate("avBlock2II"),                       "avBlock2II",             9, 0, -100, 1, 50, 110),
            new EcgTypes("avBlock3", Params.resTranslate("avBlock3"),                           "avBlock3",                 0, 0, -50, 0, 20, 100),
            new EcgTypes("ventricularStandstill", Params.resTranslate("Ventricular Standstill"),"asystoleVentricular",      0, 0, 0, 0, 0, 0),
            new EcgTypes("svt", Params.resTranslate("svt"),                             "sinusPostIschaemia",        0, 0, -200, 0, 90, 320),                           
            new EcgTypes("wanderingPacemaker", Params.resTranslate("wanderingPacemaker"),             "wanderingPacemaker",        0, 0, -180, 0, 90, 320),
            new EcgTypes("aFlutter", Params.resTranslate("aFlutter"),                        "aFlutter",0, 0, 0, 0, 0, 0),
            new EcgTypes("aFib", Params.resTranslate("aFib"),                               "aFib",                     0, 0, -180, 0, 50, 320),			
            new EcgTypes("junctionalRhythm", Params.resTranslate("Junctional Rhythm"),                 "ectopicAtrial",                0, 0, -50, 0, 40, 220),
            new EcgTypes("asystoleIdioventricular", Params.resTranslate("Idioventricular"),            "asystoleIdioventricular" , 0, 0, -70, 0, 0, 100),			
            new EcgTypes("vt", Params.resTranslate("vt"),                             "vt",                       0, 0,-205,0, 120, 320),
            new EcgTypes("vt2", Params.resTranslate("vt2"),                            "vt2",                      0, 0,-205,0, 120, 320),
            new EcgTypes("torsadeDePoint", Params.resTranslate("torsadeDePoint"),                    "torsadeDePoint",           0, 0, -200, 0, 120, 320),
            new EcgTypes("vf", Params.resTranslate("vf"),                            "vf",                       0, 0, 0, 0, 0, 0),		
            new EcgTypes("asystole", Params.resTranslate("ecgasystole"),                         "asystole",                 0, 0, 0, 0, 0, 0),
            new EcgTypes("pacerVVI", Params.resTranslate("pacerVVI"),                        "pacerVVI",                 0, 0, -120, 0, 50, 150),
            new EcgTypes("pacerDDD", Params.resTranslate("pacerDDD"),                        "pacerDDD",                 0, 0, -120, 0, 50, 150),
            new EcgTypes("pacerVVIMalefunction", Params.resTranslate("pacerVVIMalefunction"),        "pacerVVIMalefunction",     0, 0, -120, 0, 50, 150)
        };

        /// <summary>
        /// Rhythm table used in SimMan mode and as the fallback in getEcgs. Example:
        /// findEcgIndex("avBlock3") gives 17, and getMaxHr(17) gives 50 here but 100 from the
        /// SimBaby table.
        /// </summary>
        private EcgTypes[] ecgsSimMan =   {
            new EcgTypes("sinus", Params.resTranslate("sinusrtm"),                  "sinus",                    11, "None", -80, 0, 20, 200),
            new EcgTypes("sinusIschaemia", Params.resTranslate("sinusIschaemia"),                  "sinusIschaemia",                    11, "Ischaemia", -80, 0, 20, 200),            
            new EcgTypes("sinusPostIschaemia", Params.resTranslate("sinusPostIschaemia"),                  "sinusPostIschaemia",                    11, 0, -80, 0, 20, 200),
            new EcgTypes("sinusAMIInferior", Params.resTranslate("sinusAMIInferior"),                  "inf_early_st_extinguished",                   11, 0, -80, 0, 20, 200),
            new EcgTypes("sinusAMIAnterior", Params.resTranslate("sinusAMIAnterior"),                  "ant_early_st_extinguished",                    11, 0, -80, 0, 20, 200),
            new EcgTypes("sinusAMIAnteriorLate", Params.resTranslate("sinusAMIAnteriorLate"),                  "ant_late_st_intermedia",                    11, 0, -80, 0, 20, 200),
            new EcgTypes("sinusLBBB", Params.resTranslate("sinusLBBB"),                  "sinusLBBB",                    11, "LBBB", -80, 0, 20, 200),
            new EcgTypes("sinusRBBB", Params.resTranslate("sinusRBBB"),                  "sinusRBBB",                    11, "RBBB", -80, 0, 20, 200),
            new EcgTypes("sinusHypertrofia", Params.resTranslate("sinusHypertrofia"),              "sinusHypertrofi",           11, "Hyperthrophia", -80, 0, 20, 200),
            new EcgTypes("hyperKalemia", Params.resTranslate("hyperKalemia"),                           "sinus",                    11, 0, -80, 0, 20, 200),
            new EcgTypes("sinusWPW", Params.resTranslate("sinusWPW"),                       "sinusWPW",             11,"None", -80, 0, 20, 200),
            new EcgTypes("sinusRightHypertrophia", Params.resTranslate("sinusRightAxisDeviation"), "sinusRightHypertrophia",    11,"None", -80, 0, 20, 200),
            new EcgTypes("sinusRightHypertrophiaStressed", Params.resTranslate("sinusRightVentricularHypertrophy"), "sinusRightHypertrophiaStressed", 11,"None", -80, 0, 20, 200),
            new EcgTypes("sinusProlongedQT", Params.resTranslate("sinusProlongedQT"),               "sinus",                    11,"None", -80, 0, 20, 200),
            new EcgTypes("avBlock1", Params.resTranslate("avBlock1"),                       "avBlock1",                 11, 0, -80, 0, 20, 135),
            new EcgTypes("avBlock2I", Params.resTranslate("avBlock2I"),                      "avBlock2I",                9, 0, -60, 1, 50, 110),
            new EcgTypes("avBlock2II", Params.resTranslate("avBlock2II"),                    "avBlock2II",              9, 0, -60, 1, 50, 110),
            new EcgTypes("avBlock3", Params.resTranslate("avBlock3"),                    "avBlock3",                 0, 0, -30, 0, 10, 50),
            new EcgTypes("ventricularStandstill", Params.resTranslate("Ventricular Standstill"), "asystoleVentricular",      0, 0, 0, 0, 0, 0),
            new EcgTypes("svt", Params.resTranslate("svt"),                             "sinusPostIschaemia",        0, 0, -180, 0, 90, 260),
            new EcgTypes("wanderingPacemaker", Params.resTranslate("wanderingPacemaker"),             "wanderingPacemaker",       0, 0, -140, 0, 90, 260),
            new EcgTypes("aFlutter", Params.resTranslate("aFlutter"),                        "aFlutter",0, 0, 0, 0, 0, 0),
            new EcgTypes("aFib", Params.resTranslate("aFib"),                               "aFib",                     0, 0, -160, 0, 10, 240),    
            new EcgTypes("junctionalRhythm", Params.resTranslate("Junctional Rhythm"),                 "ectopicAtrial",                0, 0, -50, 0, 40, 220),
            new EcgTypes("asystoleIdioventricular", Params.resTranslate("Idioventricular"),            "asystoleIdioventricular" , 0, 0, -70, 0, 0, 100),   
            new EcgTypes("vt", Params.resTranslate("vt"),                             "vt",                       0, 0, -180, 0, 120, 240),
            new EcgTypes("vt2", Params.resTranslate("vt2"),                            "vt2",                      0, 0,-180,0, 120, 240),
            new EcgTypes("torsadeDePoint", Params.resTranslate("torsadeDePoint"),                    "torsadeDePoint",           0, 0, -200, 0, 120, 320),
            new EcgTypes("vf", Params.resTranslate("vf"),                            "vf",                       0, 0, 0, 0, 0, 0),		
            new EcgTypes("asystole", Params.resTranslate("ecgasystole"),                         "asystole",                 0, 0, 0, 0, 0, 8),
            new EcgTypes("pacerVVI", Params.resTranslate("pacerVVI"),                        "pacerVVI",                 0, 0, -80, 0, 50, 150),
            new EcgTypes("pacerDDD", Params.resTranslate("pacerDDD"),                        "pacerDDD",                 0, 0, -80, 0, 50, 150),
            new EcgTypes("pacerVVIMalefunction", Params.resTranslate("pacerVVIMalefunction"),        "pacerVVIMalefunction",     0, 0, -80, 0, 50, 150)
        };

        /// <summary>
        /// Row order is significant: the methods that take an EcgVesSvesType cast it to int and use
        /// it as the row index. Row 0 is all zeros, so haveVes and haveSves both return false for
        /// it.
        /// </summary>
        public ExtraSet[] extraSets = {
            new ExtraSet(0, 0.00, 0, 0.00, 0.00, 0.00, 0,    0.0,  0, "None", "None"),
            new ExtraSet(1, 0.25, 0, 0.00, 0.00, 0.00, 0,    0.0,  0, "Unifocal PVC", "Unifocal PVC"),
            new ExtraSet(1, 0.25, 0, 0.00, 1.00, 0.00, 0,    0.0,  0, "Coupled PVC", "Coupled PVC"),
            new ExtraSet(1, 0.25, 0, 0.00, 0.00, 1.00, 0,    0.0,  0, "PVC R on T", "PVC RonT"),
            new ExtraSet(0, 0.00, 1, 0.25, 0.00, 0.00, 0,    0.0,  0, "PAC / PJC", "SVES")
        };

        /// <summary>
        /// Rows are scanned top to bottom and the first match wins. Name strings are compared
        /// exactly, trailing spaces included, so "V.fibr. coarse " does not match "V.fibr. coarse".
        /// A QRS type of " " in a row matches any requested QRS type.
        /// </summary>
        private SimManToMoldEcg[] ecgMap  = {
//                                   Rytm           QRS     rate
            new SimManToMoldEcg("Sinus", "A", -1,  "sinus",   "sinus",              -1),
            new SimManToMoldEcg("Sinus", "B", -1,  "sinusIschaemia",  "sinusIschaemia", -1),
            new SimManToMoldEcg("Sinus", "C", -1,  "sinusAMIInferior",   "inf_early_st_medium", -1),
            new SimManToMoldEcg("Sinus", "D", -1,  "sinusLBBB",    "sinusLBBB",            -1),
            new SimManToMoldEcg("Sinus", "E", -1,  "sinusRBBB",    "sinusLBBB",            -1),
            new SimManToMoldEcg("Sinus", "F", -1,  "sinusRBBB",   "sinusRBBB",             -1),
            new SimManToMoldEcg("Sinus", "G", -1,  "sinusRBBB",   "sinusRBBB",             -1),
            new SimManToMoldEcg("A. tach.", " ", -1,  "svt",      "ectopicAtrial",         -1),
            new SimManToMoldEcg("A. flutt.", " ", 150,"aFlutter",   "aFlutter2to1", 3),
            new SimManToMoldEcg("A. flutt.", " ", 100,"aFlutter",   "aFlutter3to1", 2),
            new SimManToMoldEcg("A. flutt.", " ", 75,"aFlutter",   "aFlutter", 1),
            new SimManToMoldEcg("A. fib.", " ", -1,  "aFib",      "aFib",                  -1),
            new SimManToMoldEcg("Junct.", " ", -1,  "wanderingPacemaker",      "wanderingPacemaker",                  -1),
            new SimManToMoldEcg("V.tach", " ", -1,  "vt",         "vt",                    -1),
            new SimManToMoldEcg("Torsade de Pointes", " ", -1,  "torsadeDePoint","torsadeDePoint",-1),
            new SimManToMoldEcg("V.fibr. very coarse", " ", -1,  "vf",         "vf",       150),
            new SimManToMoldEcg("V.fibr. coarse ", " ", -1,  "vf",         "vf",       117),
            new SimManToMoldEcg("V.fibr.", " ", -1,  "vf",         "vf",                85),
            new SimManToMoldEcg("V.fibr. fine ", " ", -1,  "vf",         "vf",          52),
            new SimManToMoldEcg("V.fibr. very fine ", " ", -1,  "vf",         "vf",     20),
            new SimManToMoldEcg("Asystole", " ", -1,  "asystole",   "asystole", 1),
            new SimManToMoldEcg("Agonal rhythm", " ", -1,  "asystole",   "asystoleIdeoventricular", 3),
            new SimManToMoldEcg("Ventr. standstill", " ", -1,  "asystole",   "asystoleVentricular", 2),
            new SimManToMoldEcg("Idiov.", " ", -1,  "asystole",   "asystoleIdeoVentricular", 3),
            new SimManToMoldEcg("1o AVB", " ", -1,  "avBlock1",     "avBlock1",              -1),

            new SimManToMoldEcg("2o AVB Type-I", " ", 50,  "avBlock2I",    "avBlock2I5to4", 3),
            new SimManToMoldEcg("2o AVB Type-I", " ", 60,  "avBlock2I",    "avBlock2I",      2),
            new SimManToMoldEcg("2o AVB Type-I", " ", 75,  "avBlock2I",    "avBlock2I3to2",  1),
            
            new SimManToMoldEcg("2o AVB Type-2", " ", 60,  "avBlock2II",   "avBlock2II",        3),
            new SimManToMoldEcg("2o AVB Type-2", " ", 70,  "avBlock2II",   "avBlock2II3to2",     2),
            new SimManToMoldEcg("2o AVB Type-2", " ", 90,  "avBlock2II",   "avBlock2II2to1",  1),

            new SimManToMoldEcg("3o AVB", " ", -1,  "avBlock3",     "avBlock3",            -1),
            new SimManToMoldEcg("Pacemaker Atr.", " ", -1,  "pacerDDD",    "pacerDDD",       -1),
            new SimManToMoldEcg("Pacemaker A-V seq.", " ", -1,  "pacerDDD",    "pacerDDD",       -1),
            new SimManToMoldEcg("Pacemaker LOC ", " ", -1,  "pacerVVIMalefunction","pacerVVIMaleFunction",-1),
            new SimManToMoldEcg("Pacemaker No Ps", " ", -1,  "pacerVVI",   "pacerVVI",       -1),
            new SimManToMoldEcg("Pacemaker P=90 Q=80", " ", -1,  "pacerVVI",   "pacerVVI",   -1),
            new SimManToMoldEcg("Pacemaker P=90 Q=100", " ", -1,  "pacerVVI",   "pacerVVI",  -1),
            new SimManToMoldEcg("Pacemaker A.fib", " ", -1,  "pacerVVI",   "pacerVVI",       -1)
        };
        public EcgUtilFuncs() { }
        /// <summary>
        /// The mode is checked on every call rather than once, so a mode change takes effect on the
        /// next query without rebuilding this object.
        /// </summary>
        public EcgTypes[] getEcgs()
        {
            if (RuntimeModeController.IsSimBabyMode())
                return ecgsSimBaby;
            else
                if (RuntimeModeController.IsSimManMode())
                    return ecgsSimMan;
            // Reached when neither mode check is true, so any other mode also reads the SimMan
            // table.
            return ecgsSimMan;
        }

        /// <summary>
        /// Used as the upper bound by every rhythm getter, so its count follows the table chosen by
        /// the current mode.
        /// </summary>
        public int numberEcgs()
        {
            return this.getEcgs().Length;
        }

  	    //Returnerar indexet för en ekg,
  	    public int findEcgIndex(string ecgType)
	    {
            // Linear scan that returns the first position whose ecgType equals the argument by
            // ordinal value; an unknown name or a null argument gives -1, and the getters turn -1
            // into their default value.
            for (int i = 0; i < numberEcgs(); ++i)
                if (ecgType == getEcgType(i))
                    return i;
            return -1;
	    }

	    //Getters to things anyone might want

	    public string getEcgType(int i)
	    {
		    // Out-of-range indexes, including the -1 from findEcgIndex, return an empty string
		    // instead of throwing.
		    if (0 > i || i >= numberEcgs())
			    return "";
		    return getEcgs()[i].ecgType;
	    }

        //Default heart rate

        public int getDefaultHr(int ecgIndex)
        {
            // Returns 0 when the index is out of range. Rows such as vf and asystole also store 0,
            // so a 0 result does not by itself show an invalid index. Otherwise the stored value
            // comes back with its sign, for example -120 for sinus in SimBaby mode and -80 in
            // SimMan mode.
            if (ecgIndex < 0 || ecgIndex >= numberEcgs())
                return 0;
            return getEcgs()[ecgIndex].heartRate;
        }

        //Min/Max hr

        public int getMinHr(int ecgIndex)
        {
            // Out-of-range gives 0, which matches the stored minimum of several rows, such as
            // asystoleIdioventricular.
            if (ecgIndex < 0 || ecgIndex >= numberEcgs())
                return 0;
            return getEcgs()[ecgIndex].minHR;
        }

        public int getMaxHr(int ecgIndex)
        {
            // Out-of-range gives 0. Example: asystole gives 0 in SimBaby mode and 8 in SimMan
            // mode.
            if (ecgIndex < 0 || ecgIndex >= numberEcgs())
                return 0;
            return getEcgs()[ecgIndex].maxHR;
        }

        public int getAtrial(int ecgIndex)
        {
            // In both tables only avBlock2I and avBlock2II store 1 here; every other row stores 0,
            // and 0 is also the out-of-range result.
            if (ecgIndex < 0 || ecgIndex >= numberEcgs())
                return 0;
            return getEcgs()[ecgIndex].atrial;
        }

	    public string getEcgDesc(int i)
	    {
		    // Out-of-range gives an empty string; otherwise the description that was translated
		    // when this object was constructed.
		    if (0 > i || i >= numberEcgs())
			    return "";
            return getEcgs()[i].ecgDesc;
	    }

        //Hårdkoder in namn för ext sys
        public bool allowVes(int i)
        {
            // Tests bit 1 of the row's bit set. Example: a row storing 9 gives true, and a row
            // storing 0 gives false.
            if (i < 0 || i >= numberEcgs())
               return false;
            return (getEcgs()[i].allowsSvesOrVes & 1) != 0;
        }

        public bool allowSves(int i)
        {
            // Tests bit 2. Rows storing 9 (avBlock2I, avBlock2II) give false even though allowVes
            // gives true for them.
            if (i < 0 || i >= numberEcgs())
                return false;
            return (getEcgs()[i].allowsSvesOrVes & 2) != 0;
        }

        public bool allowMultifocalPVC(int i)
        {
            // Tests bit 8, which is set in every row storing 11 or 9.
            if (i < 0 || i >= numberEcgs())
                return false;
            return (getEcgs()[i].allowsSvesOrVes & 8) != 0;
        }

        //Fixa text om ext sys.
        public string getExtrasystole(int vesFrequency, double vesProbability,
            int svesFrequency, double svesProbability, double doubleVesProbability, double pOnTProbability)
        {
            // The default stays "None" when no row matches the four compared values.
            string retString = "None";
            for (int i = 0; i < extraSets.Length; ++i)
            {
                // Only four of the six arguments are compared: vesProbability and svesProbability
                // are accepted but not used. Doubles are compared for exact equality. There is no
                // break, so if several rows matched, the last one would win. Example: (1, any, 0,
                // any, 1.0, 0.0) matches only row 2 and gives "Coupled PVC".
                if (extraSets[i].vesFrequency == vesFrequency &&
                    extraSets[i].svesFrequency == svesFrequency &&
                    extraSets[i].doubleVesProbability == doubleVesProbability &&
                    extraSets[i].pOnTProbability == pOnTProbability)
                {
                    retString = extraSets[i].description;
                }
            }
            return retString;
        }


        //******************
        //New version of the same old commands

        public bool haveVes(EcgVesSvesType ecgVesSvesType)
        {
            // Accepts only values from 0 up to, but not including, lastVesSvesType, which also
            // rejects the not-found result of getEcgVesSvesTypeFromSystemName. lastVesSvesType
            // must not exceed the length of extraSets, or a value that passes this check would
            // index past the end of the array.
            if ((int)ecgVesSvesType < 0 || ecgVesSvesType >= EcgVesSvesType.lastVesSvesType)
                return false;
            // Decided by the probability, not the frequency: row 1 has 0.25 and gives true, and
            // row 4 has 0 and gives false.
            return extraSets[(int)ecgVesSvesType].vesProbability > 0;
        }

        public bool haveSves(EcgVesSvesType ecgVesSvesType)
        {
            // Row 4 ("SVES") is the only row with an svesProbability above zero, so in-range
            // values give true only for that row.
            if ((int)ecgVesSvesType < 0 || ecgVesSvesType >= EcgVesSvesType.lastVesSvesType)
                return false;
            return extraSets[(int)ecgVesSvesType].svesProbability > 0;
        }

        public bool haveMultifocalPVC(EcgVesSvesType ecgVesSvesType)
        {
            // Returns true only when the row has both an svesProbability and a vesProbability
            // above zero.
            if ((int)ecgVesSvesType < 0 || ecgVesSvesType >= EcgVesSvesType.lastVesSvesType)
                return false;
            return (extraSets[(int)ecgVesSvesType].svesProbability > 0  &&
                extraSets[(int)ecgVesSvesType].vesProbability > 0);
        }

        public string getVesSvesName(EcgVesSvesType ecgVesSvesType)
        {
            // Returns the description text, such as "PVC R on T"; getVesSvesSystemName returns the
            // name text instead ("PVC RonT").
            if ((int)ecgVesSvesType < 0 || ecgVesSvesType >= EcgVesSvesType.lastVesSvesType)
                return "";
            return extraSets[(int)ecgVesSvesType].description;        
        }

        public string getVesSvesSystemName(EcgVesSvesType ecgVesSvesType)
        {
            // The name is the key that getEcgVesSvesTypeFromSystemName searches for, so this
            // method and that one convert in opposite directions.
            if ((int)ecgVesSvesType < 0 || ecgVesSvesType >= EcgVesSvesType.lastVesSvesType)
                return "";
            return extraSets[(int)ecgVesSvesType].name;
        }

        public EcgVesSvesType getEcgVesSvesTypeFromSystemName(string strArg)
        {
            // Returns the first row whose name is an exact, case-sensitive match. Example:
            // "Coupled PVC" gives the value 2.
            for (int i = 0; i < (int)EcgVesSvesType.lastVesSvesType; ++i)
                if (strArg == extraSets[i].name)
                    return (EcgVesSvesType)i;
            // Not-found sentinel; every method in this class that takes an EcgVesSvesType rejects
            // it as out of range.
            return EcgVesSvesType.lastVesSvesType;
        }


        //******************
        //Mold-ecg
        //******************


        public int getMapIndex(string secg, string sqrsType, int srate)
        {
            // Three tests are applied in order: exact name, then QRS type (equal, or the row holds
            // " "), then rate (the row holds -1, or the rate is equal). Example: ("A. flutt.",
            // "X", 100) skips row 8, whose rate is 150, and returns 9. A rate of 120 matches none
            // of the three flutter rows and gives -1.
            for (int i = 0; i < ecgMap.Length; ++i)
                if (secg == ecgMap[i].S_ecg)
                    if (sqrsType == ecgMap[i].S_qrsType || ecgMap[i].S_qrsType == " ")
                        if (ecgMap[i].S_rate == -1)
                            return i;
                        else
                            if (srate == ecgMap[i].S_rate)
                                return i;
            // -1 also results for a sinus QRS type outside A to G, because the sinus rows give
            // explicit letters and not the " " wildcard.
            return -1;
        }
        /// <summary>
        /// The index is used without a range check, so the -1 from getMapIndex must be handled
        /// before calling this or the two getters below. Example: row 9 returns amplitude 2.
        /// </summary>
        public int getAmplitude(int MapIndex)
        {
            return ecgMap[MapIndex].M_amplitude;
        }
        /// <summary>
        /// Returns the base rhythm of the row. In rows such as the "Idiov." and asystole rows it
        /// differs from the curve form returned by getCurveForm.
        /// </summary>
        public string getBaseRhythm(int MapIndex)
        {
            return ecgMap[MapIndex].M_baseRhythm;
        }
        /// <summary>
        /// Returns the curve form of the row. For row 9 it is "aFlutter3to1", while getBaseRhythm
        /// gives "aFlutter".
        /// </summary>
        public string getCurveForm(int MapIndex)
        {
            return ecgMap[MapIndex].M_curveForm;
        }


    }
}
