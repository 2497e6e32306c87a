using System.Windows.Forms;

namespace SimMan
{
    #region Enumerations and delegates
    public enum OxygenTherapy
    {
        // !!! NOTE: DO NOT CHANGE ANY OF THE DEFAULT ENUM INITIAL NUMBERS !!!

        MaskMouth_to_mouth              = 0,
        MaskPocketmask                  = 1,
        MaskBVM                         = 2,
        MaskBag                         = 3,
        MaskSimple                      = 4,
        MaskVenturi24                   = 5,
        MaskVenturi28                   = 6,
        MaskVenturi36                   = 7,
        MaskVenturi40                   = 8,
        MaskVenturi60                   = 9,
        MaskPartialRebreathing          = 10,
        Mask_w_reservoir                = 11,
        Mask_w_nebulizer                = 12,
        MaskCPAP                        = 13,
        MaskBiPAP                       = 14,
        MaskNasal                       = 15,

        /// <summary>
        /// Entries below this are masks or devices; the remaining ones are non-device states.
        /// </summary>
        MaskVentilator                  = 16,

        MaskNoMask                      = 17,
        MaskNoVentilation               = 18,
        /// <summary>
        /// Placeholder meaning no choice made yet, kept last.
        /// </summary>
        MaskSelect_Type                 = 19,
    }

    /// <summary>
    /// Airway intervention, incl. no intervention
    /// </summary>
    public enum Intubation
    {
        /// <summary>
        /// Extubated is the "no intervention" value, not zero.
        /// </summary>
        Endotracheal        = 0,
        Combitube           = 1,
        LMA                 = 2,
        LMAFastrach         = 3,
        Oropharyngeal       = 4,
        Nasopharyngeal      = 5,
        Extubated           = 6,
    }

    /// <summary>
    /// Extra/ectopic beat types, incl. none
    /// </summary>
    public enum EcgVesSvesType
    {
        /// <summary>
        /// Zero means no extra beats, so a default-initialized field reads as none.
        /// </summary>
        noVesSves            = 0,
        occasionalVes        = 1,
        occasionalVesCouplets= 2,
        occasionalPOnT       = 3,
        occasionalSves       = 4,
        /// <summary>
        /// Marks the count of real types and acts as an end bound, not a beat type.
        /// </summary>
        lastVesSvesType      = 5,
    }

    // Helperdelegate for Input and Output
    /// <summary>
    /// Used two-way to access a source code file (mainly VitalSigns.cs) depending on the _type parameter
    /// </summary>
    /// <param name="_type">Determines what to do in calling routine. _type values outlined in ScenEdit.helperAction.</param>
    public delegate void InputOutPutHelper(ScenEdit.helperAction _type);

    #endregion Enumerations and delegates
}
