/*
 * Tests ManikinCapabilitiesModel, always reached through the instance returned by get(), and the
 * static enum maps. An enum map translates in both directions between a display value and its
 * stored value. LookUp gives null for an unknown key, and ValueExist ignores case. A numeric map
 * snaps a reverse lookup to the nearest listed value. Ranges and compatibility depend on the
 * manikin. The unified text format must not depend on the thread culture, which is why one test
 * switches to de-DE and restores the old culture in finally.
 */
using System;
using System.Globalization;
using System.Threading;
using LiquidTechnologies.Runtime;
using Xunit;
using Zalrevel.ManikinCapabilitiesHelper;
using Zalrevel.ManikinCapabilitiesLib;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace ManikinCapabilitiesHelper.Tests
{
    public class ManikinCapabilitiesModelTests
    {
        /// <summary>
        /// Calls get() each time the property is read.
        /// </summary>
        private static ManikinCapabilitiesModel Model => ManikinCapabilitiesModel.get();

        [Fact]
        public void StaticEnumMapLooksUpAndReverseLooksUp()
        {
            IEnumMap map = StaticEnumMaps.GetMap("ZalrevelResponseFontanelleIsFull");

            Assert.Equal("true", map.LookUp("Full"));
            // "False" is expected to match the stored "false" in spite of the case difference and
            // to give back the display value "Normal".
            Assert.Equal("Normal", map.ReverseLookUp("False"));
            Assert.True(map.ValueExist("TRUE"));
            // An unknown key gives null, not an exception.
            Assert.Null(map.LookUp("Bulging"));
        }

        [Fact]
        public void NumericEnumMapFromModelReverseLooksUpNearestValue()
        {
            string default_;
            // The platform is left NotSet; the default comes back through the out parameter as
            // "150".
            IEnumMap map = Model.GetEnumMap(AllResponsesEnum.DefaultShockThreshold_Joule, out default_, PlatformNameEnum.PlatformNameEnum_NotSet, ManikinNameEnum.SimMan3G);

            Assert.Equal("150", default_);
            Assert.Equal("200", map.LookUp("200"));
            // 149.6 is not a listed value; the reverse lookup is expected to return the nearest
            // one, "150".
            Assert.Equal("150", map.ReverseLookUp("149.6"));
        }

        [Fact]
        public void RangeDependsOnManikin()
        {
            // Same response and platform: SimNewB's default heart rate is 140, SimMan3G's is 80.
            Assert.Equal(140, Model.GetRange(AllResponsesEnum.CurrentHr, PlatformNameEnum.PlatformNameEnum_SimPad, ManikinNameEnum.SimNewB).Default);
            Assert.Equal(80, Model.GetRange(AllResponsesEnum.CurrentHr, PlatformNameEnum.PlatformNameEnum_SimPad, ManikinNameEnum.SimMan3G).Default);
            // SPEECH has no numeric range, so GetRange gives null.
            Assert.Null(Model.GetRange(AllResponsesEnum.SPEECH, PlatformNameEnum.PlatformNameEnum_SimPad, ManikinNameEnum.SimMan3G));
        }

        [Fact]
        public void UnifiedFormatIsCultureIndependentBothWays()
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            // de-DE writes 1.5 as "1,5". The "1.5" round trip below passes only if both
            // conversions use a fixed format.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("1.5", ManikinCapabilitiesModel.ToUnifiedFormat(1.5));
                Assert.Equal(1.5, ManikinCapabilitiesModel.FromUnifiedFormat("1.5"));
                Assert.Equal("true", ManikinCapabilitiesModel.ToUnifiedFormat(true));
                // A bool written as "TRUE" reads back as the number 1.
                Assert.Equal(1, ManikinCapabilitiesModel.FromUnifiedFormat("TRUE"));
                // Text that does not fully parse, such as "1,5x", throws FormatException.
                Assert.Throws<FormatException>(() => ManikinCapabilitiesModel.FromUnifiedFormat("1,5x"));
                string default_;
                // "150.0" counts as an existing value although the map holds "150", so values are
                // compared as numbers.
                Assert.True(Model.GetEnumMap(AllResponsesEnum.DefaultShockThreshold_Joule, out default_, PlatformNameEnum.PlatformNameEnum_SimPad, ManikinNameEnum.SimMan3G).ValueExist("150.0"));
            }
            finally
            {
                // The thread's culture is restored so that later tests on this thread see the
                // culture they started with.
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void IsCompatibleChecksFeatureValueAndRange()
        {
            // For SimMan3G's heart rate, 120 is in range, 301 is out of range, and "{HR}+10" is
            // reported as an expression rather than as a number.
            Assert.Equal(CompatibilityStatusEnum.Compatible, Model.IsCompatible(AllResponsesEnum.CurrentHr, PlatformNameEnum.PlatformNameEnum_SimPad, ManikinNameEnum.SimMan3G, SetTypeEnum.SET_ABSOLUTE, "120", null));
            Assert.Equal(CompatibilityStatusEnum.IncompatibleValueOutOfRange, Model.IsCompatible(AllResponsesEnum.CurrentHr, PlatformNameEnum.PlatformNameEnum_SimPad, ManikinNameEnum.SimMan3G, SetTypeEnum.SET_ABSOLUTE, "301", null));
            Assert.Equal(CompatibilityStatusEnum.CompatibleContainsExpression, Model.IsCompatible(AllResponsesEnum.CurrentHr, PlatformNameEnum.PlatformNameEnum_SimPad, ManikinNameEnum.SimMan3G, SetTypeEnum.SET_ABSOLUTE, "{HR}+10", null));
            Assert.Equal(CompatibilityStatusEnum.IncompatibleFeatureNotSupported, Model.IsCompatible(AllResponsesEnum.SPEECH, PlatformNameEnum.PlatformNameEnum_SimPad, ManikinNameEnum.SimBaby, SetTypeEnum.SET_ABSOLUTE, "x", null));
            // The remaining cases cover a feature the manikin lacks, an optional feature, an
            // optional value and a value the manikin does not support.
            Assert.Equal(CompatibilityStatusEnum.CompatibleOptionalFeature, Model.IsCompatible(AllResponsesEnum.BOWEL_NOISE, PlatformNameEnum.PlatformNameEnum_SimPad, ManikinNameEnum.SimMom, SetTypeEnum.SET_ABSOLUTE, "x", null));
            Assert.Equal(CompatibilityStatusEnum.CompatibleOptionalValue, Model.IsCompatible(AllResponsesEnum.FETAL_PRESENTATION_301, PlatformNameEnum.PlatformNameEnum_SimPad, ManikinNameEnum.SimMom, SetTypeEnum.SET_ABSOLUTE, "face", null));
            Assert.Equal(CompatibilityStatusEnum.IncompatibleValueNotSupported, Model.IsCompatible(AllResponsesEnum.FETAL_PRESENTATION_301, PlatformNameEnum.PlatformNameEnum_SimPad, ManikinNameEnum.SimMom, SetTypeEnum.SET_ABSOLUTE, "shoulder", null));
        }

        [Fact]
        public void EnumChoicesFollowTheValueTheyDependOn()
        {
            // The delegate gives the current value of each response the choices depend on. Here
            // only FETAL_PRESENTATION_301 has a value, "breech", which leaves LeftAnteriorDorsal
            // as the only position.
            var choices = Model.GetEnumChoices(typeof(FetalPositionEnum), AllResponsesEnum.FETAL_POSITION_302, ManikinNameEnum.SimMom, d => d == AllResponsesEnum.FETAL_PRESENTATION_301 ? "breech" : "");

            Assert.Equal(new Enum[] { FetalPositionEnum.LeftAnteriorDorsal }, choices);
        }

        [Fact]
        public void ObsoleteSimulatorIsReplaced()
        {
            Assert.True(ManikinCapabilitiesModel.IsObsoleteSimulator("VitalSimInfant"));
            // An obsolete simulator name maps to its replacement, and an unknown name maps to
            // Unknown.
            Assert.Equal(ManikinNameEnum.SimBaby, ManikinCapabilitiesModel.GetFilteredManikinEnumFromString("VitalSimInfant"));
            Assert.Equal(ManikinNameEnum.Unknown, ManikinCapabilitiesModel.GetFilteredManikinEnumFromString("NoSuchSimulator"));
        }

        [Fact]
        public void MalformedCapabilitiesThrowValidationException()
        {
            // The capabilities XML stops halfway through, and FromXml must reject it with
            // LtValidationException.
            Assert.Throws<LtValidationException>(() => new ManikinCapabilities().FromXml("<ManikinCapabilities><Events>"));
        }
    }
}
