/*
 * Builds the fixed set of vital sign view models over one SingleValueResponses object and defines
 * the WP sign. CreateContainer adds 25 signs that share the same data. Only the BP sign depends on
 * platform and manikin: it gets two capability flags for the upper-arm and forearm cuff features.
 */
using Zalrevel.ScenarioFileLib;
using Zalrevel.ManikinCapabilitiesLib;
using SimDesigner.DataModels;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using static Zalrevel.ScenarioFileLib.Enumerations;
using ManikinCapabilitiesHelperCsNet;

namespace SimDesigner.ViewModels
{
    public static class VitalSignFactory
    {
        public static VitalSignContainer CreateContainer(SingleValueResponses data, PlatformNameEnum platform, ManikinNameEnum manikin)
        {
            VitalSignContainer result = new VitalSignContainer(data);
            result.Add(new ECGVitalSignViewModel(data));
            result.Add(new HRVitalSignViewModel(data));
            // The two flags are evaluated for the given platform and manikin at creation time, so
            // a container built for one manikin does not follow a later change of manikin.
            result.Add(new BPVitalSignViewModel(data,
                SimDesignerManikinCapabilitiesModel.get().HasFeature(AllResponsesEnum.BPNOTAPPLICABLEAPPEARANCE_GETRIDOFUPPERARMCUFF, platform, manikin),
                SimDesignerManikinCapabilitiesModel.get().HasFeature(AllResponsesEnum.BPNOTAPPLICABLEAPPEARANCE_GETRIDOFFOREARMCUFF, platform, manikin)));
            result.Add(new CVPVitalSignViewModel(data));
            result.Add(new RRVitalSignViewModel(data));
            result.Add(new WPVitalSignViewModel(data));
            result.Add(new PAPDIAVitalSignViewModel(data));
            result.Add(new PAPSYSVitalSignViewModel(data));
            result.Add(new ETCO2VitalSignViewModel(data));
            result.Add(new ICPVitalSignViewModel(data));
            result.Add(new PHVitalSignViewModel(data));
            result.Add(new COVitalSignViewModel(data));
            result.Add(new TBLOODVitalSignViewModel(data));
            result.Add(new TPERIVitalSignViewModel(data));
            result.Add(new INO2VitalSignViewModel(data));
            result.Add(new ETO2VitalSignViewModel(data));
            result.Add(new SPO2VitalSignViewModel(data));
            result.Add(new CYANOSISVitalSignViewModel(data));
            result.Add(new INN2OVitalSignViewModel(data));
            result.Add(new ETN2OVitalSignViewModel(data));
            result.Add(new INAGTVitalSignViewModel(data));
            result.Add(new ETAGTVitalSignViewModel(data));
            result.Add(new TOFVitalSignViewModel(data));
            result.Add(new TOFPCTVitalSignViewModel(data));
            result.Add(new PTCVitalSignViewModel(data));
            return result;
        }
    }

    #region WPVitalSignViewModel
    public class WPVitalSignViewModel : FlatlineVitalSignViewModel
    {
        /// <summary>
        /// The Id "WP" keys this sign in the container and is used in its title translation keys.
        /// </summary>
        public WPVitalSignViewModel(SingleValueResponses signs) : base("WP", AllResponsesEnum.CVPRATE_SETUPPERBOUNDARY,
            AllResponsesEnum.VSCVPRATE_ENABLEHEMODYNAMIC, signs)
        {
        }

        /// <summary>
        /// A false result makes EditValues remove this sign's values on close, whatever the dialog
        /// result. For example, closing the dialog untouched leaves VitalSignChange false and the
        /// flatline value null, so the sign is cleared.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                // Value has been changed,
                // or flat-line has been ticked/unticked
                return PrimaryResponse.VitalSignChange
                    || FlatlineResponse.Value != null;
            }
        }

        /// <summary>
        /// Wraps a copy of the response data, so dialog edits reach the original only through
        /// CopyFrom.
        /// </summary>
        public override VitalSignBaseViewModel Clone()
        {
            return new WPVitalSignViewModel(
                this.Signs.Clone()
                );
        }
    }
    #endregion
}
