using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// The response ids whose values are shown in a unit chosen in the settings: intracranial
    /// pressure (ICP) and end-tidal CO2, which the capnometer measures.
    /// </summary>
    public static class IdType
    {
        public const AllResponsesEnum ICP = AllResponsesEnum.ICP;
        public const AllResponsesEnum EtCO2 = AllResponsesEnum.CapnometerMeasured;
    }
}
