/*
 * Specializes the double value response for whole-number values and flags which ids need unit
 * conversion: ICP and EtCO2 do, each with its own flag.
 */
using Zalrevel.ScenarioFileLib;

namespace SimDesigner.ViewModels
{
    public class IntegerResponse: DoubleResponse
    {
        public IntegerResponse(Zalrevel.ManikinCapabilitiesLib.Enumerations.PlatformNameEnum platform, Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum manikinName, string displayName, SingleValueResponseType responseData, DeleteResponseDelegate delete) 
            : base(platform, manikinName, displayName, responseData, delete)
        {
        }

        public bool RequiresUnitConversion => Id == IdType.ICP || Id == IdType.EtCO2;
        public bool RequiresCapnometerUnitConversion => Id == IdType.EtCO2; // EtCO2
        public bool RequiresICPUnitConversion => Id == IdType.ICP; // Intracranial Pressure ICP
    }
}
