using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class IntegerResponse: DoubleResponse
    {
        public IntegerResponse(Zalrevel.ManikinCapabilitiesLib.Enumerations.PlatformNameEnum platform, Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum manikinName, string displayName, SingleValueResponseType responseData, DeleteResponseDelegate delete) 
            : base(platform, manikinName, displayName, responseData, delete)
        {
        }

        /// <summary>
        /// ICP and EtCO2 values are shown in a converted unit.
        /// </summary>
        public bool RequiresUnitConversion => Id == AllResponsesEnum.ICP || Id == AllResponsesEnum.CapnometerMeasured;
        public bool RequiresCapnometerUnitConversion => Id == AllResponsesEnum.CapnometerMeasured; // EtCO2
        public bool RequiresICPUnitConversion => Id == AllResponsesEnum.ICP; // Intracranial Pressure ICP
    }
}
