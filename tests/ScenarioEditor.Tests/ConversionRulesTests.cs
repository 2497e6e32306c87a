using SimMan;
using Xunit;

// The WinForms controls made in this process (here and in MonitorLayoutTextTests) share fontconfig, which is not
// thread-safe under Mono: the test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ConversionRulesTests
{
    [Fact]
    public void LegacyTagsMapToStandardEventsThroughTheAlternateIdMappingElseToCustomEvents()
    {
        Unified.Initialize();
        Assert.Equal("Zalrevel.Event.Cpr.CompressionStarted", Unified.getStandardEventId("CPR"));
        Assert.Equal("Zalrevel.Event.Cpr.VentilationDetected", Unified.getEventIdFromTag("Ventilations"));
        // The tag is looked up mangled (trimmed of space, slash, backslash and dot; inner ones become '_'),
        // and an unknown one stays a custom event under its own text.
        Assert.Equal("Zalrevel.Event.Cpr.CompressionStarted", Unified.getStandardEventId(" CPR. "));
        Assert.Equal("Custom.Event.Give O2/mask", Unified.getStandardEventId("Give O2/mask"));
    }

    [Fact]
    public void AnEcgActionWithoutArtifactClearsTheArtifactBoxesOfTheOneItRestores()
    {
        // Cancel unpacks the snapshot taken before the edit: here a muscular artifact is unticked again ("-").
        RuntimeModeController.SetScenarioVersion(4, 2);
        using (var ecg = new SetECG(new ECGOptionsLoader(new ECGWaveformLookupTable())))
        {
            ecg.UnPackAttributes("sinus;None;-;80;1;M;-;0;0;-;");
            ecg.UnPackAttributes("sinus;None;-;80;1;-;-;0;0;-;");
            Assert.Equal("-", ecg.getAttributes().Split(';')[5]);
        }
    }

    [Fact]
    public void AVitalSimBreathingActionGetsItsCo2SettingBackFromItsAttributes()
    {
        // Cancel unpacks the snapshot taken before the edit, here "CO2 on", which a later save writes again.
        string before = Params.TrendParamXmlPath;
        try
        {
            RuntimeModeController.setRunningMode(RuntimeModeController.RuntimeMode.VITALSIM, false);
            using (var breathing = new BreathingAction())
            {
                breathing.UnPackAttributes("12;X;");
                Assert.Equal("12;X;", breathing.getAttributes());
            }
        }
        finally
        {
            RuntimeModeController.setRunningMode(RuntimeModeController.RuntimeMode.SIMMAN, false);
            Params.TrendParamXmlPath = before;
        }
    }

    [Fact]
    public void TrendsOfOneNameFromTwoFoldersGetNumberedNamesAndKeepThemPerFolder()
    {
        Unified.Initialize();
        string first = Unified.GetTrendName("a/Shock.tnd", "Trends");
        string second = Unified.GetTrendName("b/Shock.tnd", "Trends");
        Assert.NotEqual(first, second);
        Assert.Equal(first, Unified.GetTrendName("a/Shock.tnd", "Trends"));
        Assert.Equal(second, Unified.GetTrendName("b/Shock.tnd", "Trends"));
        Assert.EndsWith(".tnd", second);
    }

    [Fact]
    public void AScenarioOfABatchReadsTheTrendParametersOfItsOwnSimulatorWhateverTheOneBeforeIt()
    {
        // Each scenario of a batch starts in SimMan or SimBaby mode (runningmode) and then takes the mode of its file
        // type, which names the trend parameter file that its trend limits are read from.
        string before = Params.TrendParamXmlPath;
        try
        {
            Params.TrendParamXmlPath = "TrendEditor/TrendParamSimMan.xml";
            RuntimeModeController.setRunningMode(RuntimeModeController.RuntimeMode.SIMJUNIOR, false);
            Assert.Equal("TrendEditor/TrendParamSimJunior.xml", Params.TrendParamXmlPath);
            RuntimeModeController.setRunningMode(RuntimeModeController.RuntimeMode.SIMMAN, false);
            Assert.Equal("TrendEditor/TrendParamSimMan.xml", Params.TrendParamXmlPath);

            RuntimeModeController.setRunningMode(RuntimeModeController.RuntimeMode.SIMBABY, false);
            RuntimeModeController.setRunningMode(RuntimeModeController.RuntimeMode.SIMJUNIOR, false);
            Assert.Equal("TrendEditor/TrendParamSimJunior.xml", Params.TrendParamXmlPath);
            RuntimeModeController.setRunningMode(RuntimeModeController.RuntimeMode.SIMBABY, false);
            Assert.Equal("TrendEditor/TrendParamSimBaby.xml", Params.TrendParamXmlPath);
        }
        finally
        {
            RuntimeModeController.setRunningMode(RuntimeModeController.RuntimeMode.SIMMAN, false);
            Params.TrendParamXmlPath = before;
        }
    }
}
