using System;

namespace Zalrevel.ManikinCapabilitiesLib
{
    /// <summary>
    /// Enumerations of the manikin capabilities data and their conversions to and from the names
    /// used in scenario and capabilities files.
    /// </summary>
    public static class Enumerations
    {
        /// <summary>
        /// Simulator (manikin) models. The file name of a model is the enum name.
        /// </summary>
        public enum ManikinNameEnum
        {
            Unknown,
            ALS,
            AdultRescueNewborn,
            BLUE_SIM_ALEF_BIRTH,
            BLUE_SIM_VERSION,
            GBInjection,
            GoodBaby,
            HeartAssessmentAndTraining_int,
            IO_SimBaby,
            IStanSim2G,
            InfantManikin,
            Junior,
            LSTARBaby,
            Lemonie,
            LifeCycleAdult,
            LifeCycleBaby,
            LifeCycleChild,
            LittleANNE,
            NRB_HAL_S3010,
            NRP_S,
            NewBorn,
            NewbornInside,
            NewbornOutside,
            NewbornSpecial,
            NewbornWS,
            Noelle_4,
            OB,
            OB67,
            OB83,
            OB_NURSE,
            PedSimBaby,
            PedSimMom,
            PediatricTraumaJunior,
            ResusMan,
            SL_03X,
            START_Grade,
            SimBaby,
            SimBaby4,
            SimBaby_WS,
            SimJrNeo,
            SimJrNeo4,
            SimJunior,
            SimMan,
            SimMan3G,
            SimMan3GTrauma,
            SimManBabyAdvanced,
            SimManPlus,
            SimManWO,
            SimManWOLung,
            SimManWOLungSim4,
            SimMom,
            SimMom3GMD,
            SimMom3Point0,
            SimMom4,
            SimMomAdvanced,
            SimMomAdvancedBreech,
            SimMomAdvancedCorpus,
            SimMomAdvancedEL,
            SimMomAdvancedFL,
            SimMomAdvancedOL,
            SimMomAdvancedTemp,
            SimMomEmbolismGroup,
            SimMomHemorrage,
            SimMomInverted,
            SimMomObgynEs,
            SimMomRetained,
            SimMomRupture,
            SimMomShoulderDystocia,
            SimMom_Basic,
            SimMom_Birthing,
            SimNeoN,
            SimNeoN3,
            SimNeoN3GMD,
            SimNewB,
            SimNewB2,
            SimNewbAdvanced,
            SimNewborn,
            SimNewbornLabor,
            SimPad,
            Simone,
            SmartCPR_Advanced,
            StmSimService_LungUpper,
            Themiss,
            VST_SimBaby_LIS,
            VitalSimChild,
            VitalSimFemale,
            VitalSimInfant,
            VitalSimMale,
            ZalrevelSimMan3G,
            iStan,
            iStan95,
            iStanInfant,
            iStanJunior,
        }

        /// <summary>
        /// The platform a scenario runs on: not yet known, a PC, or the simulator's own device.
        /// </summary>
        public enum PlatformNameEnum
        {
            PlatformNameEnum_NotSet,
            PlatformNameEnum_PC,
            PlatformNameEnum_SimPad,
            ADULT,
        }

        /// <summary>
        /// Result of checking a response value against a manikin's capabilities.
        /// </summary>
        public enum CompatibilityStatusEnum
        {
            Compatible,
            CompatibleOptionalFeature,
            CompatibleOptionalValue,
            CompatibleContainsExpression,
            CompatibleContainsVer5Expression,
            IncompatibleFeatureNotSupported,
            IncompatibleValueNotSupported,
            IncompatibleValueOutOfRange,
        }

        /// <summary>
        /// How a manikin supports a feature.
        /// </summary>
        public enum SupportEnum
        {
            Supported,
            Optional,
            NotSupported,
        }

        /// <summary>
        /// Name to enum; throws ArgumentException for a name that is no manikin.
        /// </summary>
        public static ManikinNameEnum ManikinNameEnumFromString(string name)
        {
            return FromString<ManikinNameEnum>(name);
        }

        /// <summary>
        /// Enum to name.
        /// </summary>
        public static string ManikinNameEnumToString(ManikinNameEnum value)
        {
            return value.ToString();
        }

        /// <summary>
        /// Enum to name.
        /// </summary>
        public static string PlatformNameEnumToString(PlatformNameEnum value)
        {
            switch (value)
            {
                case PlatformNameEnum.PlatformNameEnum_NotSet: return "PlatformNameEnum_NotSet";
                case PlatformNameEnum.PlatformNameEnum_PC: return "PlatformNameEnum_PC";
                case PlatformNameEnum.PlatformNameEnum_SimPad: return "PlatformNameEnum_SimPad";
                default: return value.ToString();
            }
        }

        private static T FromString<T>(string name) where T : struct
        {
            T value;
            if (name == null || !Enum.TryParse(name, false, out value) || !Enum.IsDefined(typeof(T), name))
            {
                throw new ArgumentException("'" + name + "' is not a valid value for " + typeof(T).Name);
            }
            return value;
        }
    }
}
