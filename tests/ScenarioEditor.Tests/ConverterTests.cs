using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using Zalrevel.ScenarioFileLib;

public class ConverterTests : IDisposable
{
    private static readonly string Root = FindRoot();
    private readonly string dir = Path.Combine(Path.GetTempPath(), "ConverterTests" + Guid.NewGuid().ToString("N"));

    public ConverterTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    private static string FindRoot()
    {
        string root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Zalrevel.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
        return root;
    }

    /// <summary>Starts ScenarioEditor.exe as README.md does and returns its exit status (a byte, as the system gives it).</summary>
    private int Convert(string openFile)
    {
        string exe = Path.Combine(Root, "008_SimMan", "bin", "Debug", "net48", "ScenarioEditor.exe");
        var info = new ProcessStartInfo("mono", "\"" + exe + "\" convertMode=UNIFIED \"openFile=" + openFile + "\" autoConvert=true batchMode=true")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        info.EnvironmentVariables["MONO_IOMAP"] = "all";
        // The converter's temp and user folders (LocalApplicationData) are this test's own.
        info.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(dir, "data");
        info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(dir, "config");
        using (var process = Process.Start(info))
        {
            process.ErrorDataReceived += (s, e) => { };
            process.BeginErrorReadLine();
            process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(180000));
            return process.ExitCode & 0xFF;
        }
    }

    /// <summary>Zips a hand-made legacy scenario of Data (Ward: scenario.tcl and its trend) as the legacy editor saved it.</summary>
    private static void MakeLegacyScenario(string path, string sample = "Ward", params string[] files)
    {
        using (var zip = new ZipOutputStream(File.Create(path)))
        {
            foreach (string file in files.Length > 0 ? files : new[] { "scenario.tcl", "Falling.tnd" })
            {
                zip.PutNextEntry(new ZipEntry(file));
                byte[] data = File.ReadAllBytes(Path.Combine(Root, "tests", "ScenarioEditor.Tests", "Data", sample, file));
                zip.Write(data, 0, data.Length);
            }
        }
    }

    private static string ReadEntry(string zipPath, string entry)
    {
        using (var zip = new ZipFile(zipPath))
        using (var reader = new StreamReader(zip.GetInputStream(zip.GetEntry(entry))))
        {
            return reader.ReadToEnd();
        }
    }

    [Fact]
    public void ConvertsAFolderOfLegacyScenariosIntoScxFilesAndStatistics()
    {
        MakeLegacyScenario(Path.Combine(dir, "Ward.sce"));
        Directory.CreateDirectory(Path.Combine(dir, "more"));
        MakeLegacyScenario(Path.Combine(dir, "more", "Ward2.sce"));

        // 1 is the code's "converted" exit code (ScenEdit.OnSave).
        Assert.Equal(1, Convert(Path.Combine(dir, "*.sce")));
        Assert.True(File.Exists(Path.Combine(dir, "more", "Ward2.scx")));
        Assert.False(File.Exists(Path.Combine(dir, "Ward.sce.errlog")));

        var scenario = new ScenarioFile();
        scenario.FromXml(ReadEntry(Path.Combine(dir, "Ward.scx"), "Scenario.xml"));
        Assert.Equal(1u, scenario.StartExecutionElementStorageId);
        var frames = ((ExecutionElementsType)scenario.EventViews.EventViewCol[0].Frames).ExecutionElementCol;
        Assert.Equal(new[] { "Initial State", "Recovered" }, frames.Select(f => f.DisplayName.PrimitiveValue));
        var start = frames[0].EntryResponse.Responses;
        Assert.Equal("97", start.SingleValueResponses.SingleValueResponseCol.Single(r => r.Id == "SpO2InPercent").NewValue);
        Assert.Equal(37.0, double.Parse(start.SingleValueResponses.SingleValueResponseCol.Single(r => r.Id == "BloodTemperatureInDegreeCelcius").NewValue,
            System.Globalization.CultureInfo.InvariantCulture), 1);
        Assert.Equal("Falling.tnd", start.TrendResponse.TrendCol.Single().FileName);
        var onCpr = (SimpleConditionType)frames[0].Conditions.ConditionCol.Single().EventCondition;
        Assert.Equal("Zalrevel.Event.Cpr.CompressionStarted", onCpr.IdToTest);
        Assert.Equal(frames[1].StorageId, onCpr.NextExecutionElementStorageId);
        Assert.Equal("99", frames[1].EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol.Single().NewValue);
        Assert.Equal(File.ReadAllText(Path.Combine(Root, "tests", "ScenarioEditor.Tests", "Data", "Ward", "Falling.tnd")),
            ReadEntry(Path.Combine(dir, "Ward.scx"), "Trends/Falling.tnd"));

        string statistics = File.ReadAllText(Path.Combine(dir, "Statistics.xml"));
        Assert.Contains("Id=\"Zalrevel.Event.Cpr.CompressionStarted\" Category=\"CPR\" UsageCount=\"2\"", statistics);
        Assert.Contains("<User>more/Ward2.sce</User>", statistics);
    }

    [Fact]
    public void ConvertsActionsAndEventsWithTheSuppliedDrugLibraryTrendParametersAndMenus()
    {
        MakeLegacyScenario(Path.Combine(dir, "Treatment.sce"), "Treatment", "scenario.tcl", "commonActions.xml");

        // -1: the drug handler's own file is converted by EventHandlerEditor.exe, which is not here, so it is
        // missing from the .scx; the scenario itself converts.
        Assert.Equal(255, Convert(Path.Combine(dir, "Treatment.sce")));
        string log = File.ReadAllText(Path.Combine(dir, "Treatment.sce.errlog"));
        // The medication action of commonActions.xml went through the drug alias list (no message box) to the
        // drug library (DrugLib.xml), which holds MORPHINE.
        Assert.DoesNotContain("Drug not found", log);
        Assert.Contains("Pain (Medication Handler)", log);

        string xml = ReadEntry(Path.Combine(dir, "Treatment.scx"), "Scenario.xml");
        var scenario = new ScenarioFile();
        scenario.FromXml(xml);
        var frames = ((ExecutionElementsType)scenario.EventViews.EventViewCol[0].Frames).ExecutionElementCol;
        var start = frames[0].EntryResponse.Responses;
        var values = start.SingleValueResponses.SingleValueResponseCol.ToDictionary(r => r.Id, r => r.NewValue);
        // The heart preset 0 of the sound preset template, and the urine flow 'None' of the fluids action.
        Assert.Equal("Normal", values["Sound_AuscultationSoundPresetHeart"]);
        Assert.Equal("None", values["SetUrineFlow"]);
        // The trend limits of SpO2 (curve 1) and of the blood temperature (curve 3, stored times 100).
        Assert.Equal(new[] { "90", "95", "35.5", "38.5" }, new[] { "SatLowerBound", "SatUpperBound", "BodyTemperatureLowerBound", "BodyTemperatureUpperBound" }.Select(id => values[id]));
        var handler = start.HandlerResponse.HandlerCol.Single();
        Assert.Equal("Pain", handler.Name);
        Assert.Equal(Enumerations.OnOffEnum.ON, handler.NewState);

        // The drug event: 5 mg (in g) of morphine as an IV bolus, +/- 1 mg; the menu item event of the legs' menu.
        var conditions = System.Xml.Linq.XDocument.Parse(xml).Descendants().Where(e => e.Attribute("NextExecutionElementStorageId")?.Value == "2").ToList();
        var drug = conditions.Single(e => e.Name.LocalName == "DrugAmountCondition");
        Assert.Equal(new[] { "Zalrevel.Drug.MORPHINE", "IVBolus" }, new[] { (string)drug.Attribute("IdToTest"), (string)drug.Attribute("RouteEnumId") });
        var amount = drug.Elements().Single();
        Assert.Equal(new[] { "EQUAL", "0.005", "0.001" }, new[] { "TestOperator", "DoubleValue", "EqualTolerance" }.Select(a => (string)amount.Attribute(a)));
        Assert.Contains(conditions, e => (string)e.Attribute("IdToTest") == "Custom.Event.Tourniquet/leg");

        // The medication keeps its menu category; defibrillation and the precordial thump are events of their own.
        string statistics = File.ReadAllText(Path.Combine(dir, "Statistics.xml"));
        Assert.Contains("Id=\"Zalrevel.Drug.MORPHINE\" Category=\"Drugs\"", statistics);
        Assert.Contains("Id=\"Custom.Event.Epinephrine\" Category=\"Medications\"", statistics);
        Assert.Contains("Id=\"Custom.Event.Use defibrillator\"", statistics);
        Assert.Contains("Id=\"Custom.Event.Precordial thump\"", statistics);
    }

    [Fact]
    public void ATrendStartedAfterMinutesForMinutesGetsItsOffsetAndDurationInSeconds()
    {
        // The legacy trend action (Data/Trend) starts Falling after 2 minutes for 5 minutes.
        MakeLegacyScenario(Path.Combine(dir, "Trend.sce"), "Trend");
        Assert.Equal(1, Convert(Path.Combine(dir, "Trend.sce")));

        var scenario = new ScenarioFile();
        scenario.FromXml(ReadEntry(Path.Combine(dir, "Trend.scx"), "Scenario.xml"));
        var trend = ((ExecutionElementsType)scenario.EventViews.EventViewCol[0].Frames).ExecutionElementCol.Single().EntryResponse.Responses.TrendResponse.TrendCol.Single();
        Assert.Equal(new[] { 120u, 300u }, new[] { trend.Offset_Seconds, trend.Duration_Seconds });
    }

    [Fact]
    public void ASimBabyPulseLeftUnchangedWritesNoPulseResponse()
    {
        // A .scb converts in SimBaby mode; its pulse action (Data/Baby) leaves the pulse unchanged, so only the
        // vital signs of the frame are written.
        MakeLegacyScenario(Path.Combine(dir, "Baby.scb"), "Baby", "scenario.tcl");
        Assert.Equal(1, Convert(Path.Combine(dir, "Baby.scb")));

        var scenario = new ScenarioFile();
        scenario.FromXml(ReadEntry(Path.Combine(dir, "Baby.scx"), "Scenario.xml"));
        var frame = ((ExecutionElementsType)scenario.EventViews.EventViewCol[0].Frames).ExecutionElementCol.Single();
        Assert.Equal(new[] { "SpO2InPercent", "BloodTemperatureInDegreeCelcius" },
            frame.EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol.Select(r => r.Id));
    }

    [Fact]
    public void ConvertsTheAnaestheticAgentAndThePhOfVitalSignsInTheUnitsOfTheirResponses()
    {
        // The legacy action stores both agent concentrations and the pH times 100: 150 is 1.5 %, 735 is pH 7.35.
        MakeLegacyScenario(Path.Combine(dir, "Agent.sce"), "Agent", "scenario.tcl");

        Assert.Equal(1, Convert(Path.Combine(dir, "Agent.sce")));
        var scenario = new ScenarioFile();
        scenario.FromXml(ReadEntry(Path.Combine(dir, "Agent.scx"), "Scenario.xml"));
        var frames = ((ExecutionElementsType)scenario.EventViews.EventViewCol[0].Frames).ExecutionElementCol;
        var values = frames[0].EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol.ToDictionary(r => r.Id, r => r.NewValue);
        Assert.Equal("1.5", values["AnestheticAgentConcentrationInspiredInPercent"]);
        Assert.Equal("1.5", values["AnestheticAgentConcentrationExpiredInPercent"]);
        Assert.Equal("735", values["pHInHundreds"]);
    }

    [Fact]
    public void ExportsEachPupilSizeToTheResponseOfItsOwnEye()
    {
        // The eyes action (Data/Eyes) sets the right pupil small (1) and the left one large (6).
        MakeLegacyScenario(Path.Combine(dir, "Eyes.sce"), "Eyes", "scenario.tcl");

        Assert.Equal(1, Convert(Path.Combine(dir, "Eyes.sce")));
        var scenario = new ScenarioFile();
        scenario.FromXml(ReadEntry(Path.Combine(dir, "Eyes.scx"), "Scenario.xml"));
        var frame = ((ExecutionElementsType)scenario.EventViews.EventViewCol[0].Frames).ExecutionElementCol.Single();
        var values = frame.EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol.ToDictionary(r => r.Id, r => r.NewValue);
        Assert.Equal(new[] { "Small", "Large" }, new[] { values["Right_Smart_PID01"], values["Left_Smart_PID01"] });
    }

    [Fact]
    public void ExportsTheEcgSeverityOnlyForARhythmThatHasOne()
    {
        // Data/Ecg: a sinus rhythm, which has no severity, saved with the slider's value 2, and vf of amplitude 280.
        MakeLegacyScenario(Path.Combine(dir, "Ecg.sce"), "Ecg", "scenario.tcl");

        Assert.Equal(1, Convert(Path.Combine(dir, "Ecg.sce")));
        var scenario = new ScenarioFile();
        scenario.FromXml(ReadEntry(Path.Combine(dir, "Ecg.scx"), "Scenario.xml"));
        var frames = ((ExecutionElementsType)scenario.EventViews.EventViewCol[0].Frames).ExecutionElementCol;
        var severities = frames.Select(f => f.EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol
            .SingleOrDefault(r => r.Id == "amplitudeSeverity")?.NewValue);
        Assert.Equal(new[] { null, "280" }, severities);
    }

    [Fact]
    public void AVocalSoundWithoutTheDesignersAudioConverterIsLoggedAsSuch()
    {
        // Data/Sound plays Moan.wav; this machine's registry has no designer key naming the audio converter.
        MakeLegacyScenario(Path.Combine(dir, "Sound.sce"), "Sound", "scenario.tcl", "Moan.wav");

        Convert(Path.Combine(dir, "Sound.sce"));
        Assert.Contains("audio conversion application not found", File.ReadAllText(Path.Combine(dir, "Sound.sce.errlog")));
    }

    [Fact]
    public void RefusesAFileItCannotOpenAndAnEncryptedScenarioWithoutLicence()
    {
        File.WriteAllText(Path.Combine(dir, "NotAZip.sce"), "not a scenario");
        Assert.Equal(255, Convert(Path.Combine(dir, "NotAZip.sce")));
        Assert.Contains("File could not be opened: " + Path.Combine(dir, "NotAZip.sce"), File.ReadAllText(Path.Combine(dir, "NotAZip.sce.errlog")));
        Assert.False(File.Exists(Path.Combine(dir, "NotAZip.scx")));

        File.WriteAllBytes(Path.Combine(dir, "Locked.esce"), Encoding.ASCII.GetBytes("encrypted scenario"));
        Assert.Equal(255, Convert(Path.Combine(dir, "Locked.esce")));
        Assert.Contains("No valid license found.", File.ReadAllText(Path.Combine(dir, "Locked.esce.errlog")));

        Convert(Path.Combine(dir, "Missing.sce"));
        Assert.Contains("File was not found: " + Path.Combine(dir, "Missing.sce"), File.ReadAllText(Path.Combine(dir, "Missing.sce.errlog")));
    }
}
