/*
 * Tests rules of the designer's non-WPF classes. They cover legacy sound preset import, export and
 * round trips; frame and condition positions stored in the scenario, with duplicate ids reported;
 * the newborn vocal sound compatibility check; editor version and event id parsing; the timer
 * response view model; reading a short encrypted scenario; and loading the embedded resources.
 * Each test builds its input in memory from literal XML or objects, so no test reads files from
 * disk. The tests share no state, so they can run in any order.
 */
using System;
using System.Linq;
using System.Windows;
using SimDesigner.DataModels;
using SimDesigner.ViewModels;
using SoundPresets = SimDesigner.ViewModels.SoundPresets;
using Xunit;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using static Zalrevel.ScenarioFileLib.Enumerations;

// 013 is WPF, which does not run here; these are the rules of its classes that run without WPF.
public class SimDesignerTests
{
    // A sound preset file of the legacy format (007's Legacy.soundPresets), volumes 0..100.
    const string LegacyPresets = @"<?xml version=""1.0"" encoding=""utf-8""?>
<soundPresets xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" heartCount=""1"" lungsCount=""0"" leftLungCount=""1"" rightLungCount=""0"" bowelCount=""0"">
  <presets xsi:type=""soundPresetHeart"" myType=""HEART"">
    <Name>Stenosis</Name>
    <HeartWholeVolume>-1</HeartWholeVolume>
    <AorticArea>Aortic Stenosis</AorticArea>
    <AorticVolume>50</AorticVolume>
    <PulmonaryArea>no such sound</PulmonaryArea>
    <PulmonaryVolume>100</PulmonaryVolume>
  </presets>
  <presets xsi:type=""soundPresetLeftLung"" myType=""LEFTLUNG"">
    <Name>Crackles left</Name>
    <LeftUpperLobeAnteriorPresetLungsAudio>Crackles</LeftUpperLobeAnteriorPresetLungsAudio>
    <LeftUpperLobeAnteriorPresetVolumeLungsAudio>80</LeftUpperLobeAnteriorPresetVolumeLungsAudio>
  </presets>
</soundPresets>";

    /// <summary>
    /// Single both finds the sound of an area and fails the test if that area is missing or appears
    /// twice in the preset.
    /// </summary>
    static Sound SoundOf(SoundPreset preset, Legacy.SoundAreaEnum area) => preset.Sounds.Single(s => s.Area == area);

    [Fact]
    public void LegacySoundPresetsImportIntoTheirGroupsWithAreasAndScaledVolumes()
    {
        // The legacy XML shown above is turned into one SoundPreset per <presets> element, grouped
        // by Part.
        var presets = SoundPresets.FromXml_ConvertIfNeeded(LegacyPresets, ManikinNameEnum.SimMan3G);

        var heart = presets.Single(p => p.Part == Legacy.SoundPresetEnum.Heart);
        Assert.Equal("Stenosis", heart.Name);
        // The file names only the aortic, pulmonary and whole-heart entries, yet all five heart
        // areas come back in this fixed order, so conversion fills in areas the file leaves out.
        Assert.Equal("HeartAortic HeartPulmonary HeartTricuspid HeartMitral HeartWhole", string.Join(" ", heart.Sounds.Select(s => s.Area)));
        // Names match without spaces and case; an unknown name is the part's Normal sound.
        Assert.Equal(HeartSoundEnum.AorticStenosis, SoundOf(heart, Legacy.SoundAreaEnum.HeartAortic).ValueEnum);
        Assert.Equal(HeartSoundEnum.Normal, SoundOf(heart, Legacy.SoundAreaEnum.HeartPulmonary).ValueEnum);
        // A file with volumes above 10 is scaled from 0..100 to 0..9, rounded.
        Assert.Equal(5, SoundOf(heart, Legacy.SoundAreaEnum.HeartAortic).Volume);
        // The asserted pairs pin the scaling: 50 becomes 5, 100 becomes the top value 9, and 80
        // becomes 7 on the lung. So a midpoint such as 50 × 9 / 100 = 4.5 must come out as 5.
        Assert.Equal(9, SoundOf(heart, Legacy.SoundAreaEnum.HeartPulmonary).Volume);
        // An unset volume (-1) is not scaled: it stays unset.
        Assert.Equal(-1, SoundOf(heart, Legacy.SoundAreaEnum.HeartWhole).Volume);

        var lung = presets.Single(p => p.Part == Legacy.SoundPresetEnum.LungLeft);
        // Only one lung area is named in the file, but the left-lung preset carries four areas.
        Assert.Equal(4, lung.Sounds.Count);
        // Crackles are no longer a sound of their own: they become coarse crackles.
        Assert.Equal(LungSoundEnum.CoarseCrackles, SoundOf(lung, Legacy.SoundAreaEnum.LungLeftUpperAnterior).ValueEnum);
        Assert.Equal(7, SoundOf(lung, Legacy.SoundAreaEnum.LungLeftUpperAnterior).Volume);

        // A heart or lung noise response offers the presets of its group.
        Assert.Equal("Stenosis", Assert.Single(ResponseFactory.GetSoundPresetItems(presets, Legacy.SoundPresetEnum.HEART_NOISE)).Value);
        // Assert.Single shows that each noise group gets only its own part's presets: the lung
        // preset does not show up for HEART_NOISE, nor the heart preset for LUNG_NOISE.
        Assert.Equal("Crackles left", Assert.Single(ResponseFactory.GetSoundPresetItems(presets, Legacy.SoundPresetEnum.LUNG_NOISE)).Value);
    }

    [Fact]
    public void WhatExportWritesImportsAgain()
    {
        var presets = SoundPresets.FromXml_ConvertIfNeeded(LegacyPresets, ManikinNameEnum.SimMan3G);
        // presets[0] is the heart preset because file order is kept, which the name comparison
        // below also relies on. Setting mitral to -1 makes one volume unset for the export check.
        SoundOf(presets[0], Legacy.SoundAreaEnum.HeartMitral).Volume = -1;

        // Export writes the legacy format, the one Import takes; an unset volume is left out of it.
        var legacy = SoundPresets.ToXml(ManikinNameEnum.SimMan3G, presets);
        Assert.Contains("<soundPresets", legacy);
        Assert.DoesNotContain("<MitralVolume>", legacy);
        // Export writes the enum name without spaces, not the original "Aortic Stenosis" text;
        // import still accepts it because names are matched ignoring spaces.
        Assert.Contains("<AorticArea>AorticStenosis</AorticArea>", legacy);

        var again = SoundPresets.FromXml_ConvertIfNeeded(legacy, ManikinNameEnum.SimMan3G);
        Assert.Equal(presets.Select(p => p.Name), again.Select(p => p.Name));
        Assert.Equal(HeartSoundEnum.AorticStenosis, SoundOf(again[0], Legacy.SoundAreaEnum.HeartAortic).ValueEnum);
        // The volume is already on the 0..9 scale when exported (5), and import leaves it at 5, so
        // it is not scaled twice.
        Assert.Equal(5, SoundOf(again[0], Legacy.SoundAreaEnum.HeartAortic).Volume);
        Assert.Equal(LungSoundEnum.CoarseCrackles, SoundOf(again[1], Legacy.SoundAreaEnum.LungLeftUpperAnterior).ValueEnum);
    }

    [Fact]
    public void SoundPresetsOfTheCurrentFormatReadBackAndOtherFilesAreRefused()
    {
        var presets = SoundPresets.FromXml_ConvertIfNeeded(LegacyPresets, ManikinNameEnum.SimMan3G);
        // Passing false selects the current format, whose root is the XmlSerializer default for a
        // list of SoundPreset.
        var xml = SoundPresets.ToXml(ManikinNameEnum.SimMan3G, presets, false);
        Assert.Contains("ArrayOfSoundPreset", xml);

        var again = SoundPresets.FromXml_ConvertIfNeeded(xml, ManikinNameEnum.SimMan3G);
        // The flattened value/volume strings are compared in sequence, so the order of presets and
        // of areas within each must also survive the round trip.
        Assert.Equal(presets.SelectMany(p => p.Sounds).Select(s => s.ValueEnum + "/" + s.Volume), again.SelectMany(p => p.Sounds).Select(s => s.ValueEnum + "/" + s.Volume));

        // XML of neither format is refused with exactly Exception, since Assert.Throws does not
        // accept subtypes.
        Assert.Throws<Exception>(() => SoundPresets.FromXml_ConvertIfNeeded("<presets/>", ManikinNameEnum.SimMan3G));
        // Presets of both lungs at once (lungsCount) are not converted.
        Assert.Throws<Exception>(() => SoundPresets.FromXml_ConvertIfNeeded(LegacyPresets.Replace(@"lungsCount=""0""", @"lungsCount=""1"""), ManikinNameEnum.SimMan3G));
    }

    [Fact]
    public void FrameAndConditionPositionsAreSavedInTheScenarioAndRestored()
    {
        var file = new ScenarioFile();
        // A minimal version-8 scenario: two frames with StorageIds 1 and 2, the first holding one
        // timeout condition that leads to the second.
        file.FromXml(@"<s:ScenarioFile xmlns:s=""http://www.zalrevel.com/Scenario"" Version=""8""><StartExecutionElementStorageId>1</StartExecutionElementStorageId>
<EventViews><EventView><DisplayName Lang="""">Phase 1</DisplayName><Frames>
<ExecutionElement s:StorageId=""1""><DisplayName Lang="""">Start</DisplayName><Conditions><Condition><TimeoutCondition TypeOfTimeout=""RELATIVE_EXECUTION_ELEMENT"" Seconds=""60"" NextExecutionElementStorageId=""2"" /></Condition></Conditions></ExecutionElement>
<ExecutionElement s:StorageId=""2""><DisplayName Lang="""">Next</DisplayName></ExecutionElement>
</Frames></EventView></EventViews></s:ScenarioFile>");
        var frames = file.EventViews.EventViewCol[0].Frames.ExecutionElementCol;
        // The fractional x is there to show how positions are stored: 10.7 is saved as 10, cut off
        // rather than rounded to 11.
        frames[0].Location = new Point(10.7, 20);
        frames[0].Conditions.ConditionCol[0].Location = new Point(30, 40);
        frames[1].Location = new Point(50, 60);

        new DesignerLayout().Save(file);
        // GetChangeData lists the saved positions as x:y in frame order, each frame's conditions
        // right after it, joined by newlines.
        Assert.Equal("Patient state position: 10:20\nCondition position: 30:40\nPatient state position: 50:60", DesignerLayout.GetChangeData(file));
        // Zeroing every position proves that Load takes them from the file and not from values
        // still on the objects.
        frames[0].Location = frames[1].Location = frames[0].Conditions.ConditionCol[0].Location = new Point(0, 0);

        var layout = new DesignerLayout();
        layout.Load(file);
        Assert.Equal(new Point(10, 20), frames[0].Location);
        Assert.Equal(new Point(30, 40), frames[0].Conditions.ConditionCol[0].Location);
        Assert.Equal(new Point(50, 60), frames[1].Location);
        // With distinct StorageIds the load reports no duplicates.
        Assert.False(layout.HasDuplicateItems);

        // A second frame with the same StorageId keeps the first position and is reported.
        frames[1].StorageId = 1;
        // Saving again after the ids collide stores two entries under id 1. The same layout
        // instance is then reloaded, so its duplicate state is recomputed by Load.
        new DesignerLayout().Save(file);
        layout.Load(file);
        Assert.True(layout.HasDuplicateItems);
        Assert.Equal("The Id 1 is detected in ('Phase 1' - , 'Start'; 'Next')", Assert.Single(layout.DuplicateItemsDetails));
        // The second frame with id 1 gets the first frame's position, (10, 20), not its own (50,
        // 60).
        Assert.Equal(new Point(10, 20), frames[1].Location);
    }

    [Fact]
    public void TheNewbornVocalSoundsPassTheCompatibilityCheck()
    {
        var scenario = new Scenario();
        scenario.ScenarioFile.FromXml(@"<s:ScenarioFile xmlns:s=""http://www.zalrevel.com/Scenario"" Version=""8""><StartExecutionElementStorageId>1</StartExecutionElementStorageId>
<EventViews><EventView><DisplayName Lang="""">Phase 1</DisplayName><Frames>
<ExecutionElement s:StorageId=""1""><DisplayName Lang="""">Start</DisplayName></ExecutionElement>
</Frames></EventView></EventViews></s:ScenarioFile>");
        var sounds = new VocalSoundResponsesType();
        // The vocal sound list hangs off the start frame's entry response, where the compatibility
        // check finds it.
        scenario.ScenarioFile.EventViews.EventViewCol[0].Frames.ExecutionElementCol[0].EntryResponse = new ResponseGroupType { Responses = new ResponsesType { VocalSoundResponses = sounds } };
        // The converter is built before any sound is added. Since the check below sees the sounds,
        // IsCompatibleWith reads the scenario at call time.
        var converter = new ManikinConverter(scenario);

        // The three sounds every scenario carries are the ones the newborn simulator plays.
        foreach (var name in new[] { "Content.wav", "Grunt.wav", "Weakcry.wav" })
            sounds.VocalSoundResponseCol.Add(new VocalSoundResponseType { FileName = name });
        // The evaluation messages become the failure text, so a failed check explains itself.
        Assert.True(converter.IsCompatibleWith(PlatformNameEnum.PlatformNameEnum_NotSet, ManikinNameEnum.NewbornWS), converter.Evaluation.GetMessages());

        sounds.VocalSoundResponseCol.Add(new VocalSoundResponseType { FileName = "Scream.wav" });
        // One file name outside the three makes the same converter report the scenario as
        // incompatible with NewbornWS.
        Assert.False(converter.IsCompatibleWith(PlatformNameEnum.PlatformNameEnum_NotSet, ManikinNameEnum.NewbornWS));
    }

    [Fact]
    public void OpenedScenarioTellsTheEditorVersionThatSavedIt()
    {
        // The EditorVersion attribute is parsed into a Version: "7.2.1" gives 7.2.1.
        Assert.Equal(new Version(7, 2, 1), Scenario.ExtractScenarioEditorVersion(@"<ScenarioInfo Version=""3"" EditorVersion=""7.2.1"" />"));
        Assert.Null(Scenario.ExtractScenarioEditorVersion(@"<ScenarioInfo Version=""3"" />"));
        // A missing attribute and an unparsable one both yield null instead of throwing.
        Assert.Null(Scenario.ExtractScenarioEditorVersion(@"<ScenarioInfo EditorVersion=""seven"" />"));
    }

    [Fact]
    public void EventIdsLoseTheirLongestPrefix()
    {
        // The longest matching prefix wins: "Zalrevel.Event.Special." is removed here, not just
        // "Zalrevel.Event.". Without a trailing segment, the shorter prefix applies and "Special"
        // is left.
        Assert.Equal("Timer", "Zalrevel.Event.Special.Timer".RemovePrefix());
        Assert.Equal("Special", "Zalrevel.Event.Special".RemovePrefix());
        Assert.Equal("Morphine", "Zalrevel.Drug.Stop.Morphine".RemovePrefix());
        Assert.Equal("Morphine", "Zalrevel.Drug.Morphine".RemovePrefix());
        // An id with no known prefix comes back unchanged.
        Assert.Equal("Zalrevel.Response.HR", "Zalrevel.Response.HR".RemovePrefix());
        Assert.False(IdPrefix.HasValidPrefix("Other.Event.X"));
        Assert.Equal(SpecialEventId.TimeInPhase, IdPrefix.ToEnum("Zalrevel.Event.Special.TimeInPhase"));
        // ToEnum needs the special-event prefix; the same name under the plain event prefix is
        // rejected with ArgumentException.
        Assert.Throws<ArgumentException>(() => IdPrefix.ToEnum("Zalrevel.Event.TimeInPhase"));
    }

    [Fact]
    public void ATimerResponseKeepsTheTimerItNames()
    {
        var number = new VariableDefinitionType { Type = VariableTypeEnum.double_ };
        number.Name.PrimitiveValue = "Dose";
        var timer = new VariableDefinitionType { Type = VariableTypeEnum.TIMER_UP };
        timer.Name.PrimitiveValue = "Timer1";
        var response = new TimerVariableResponseType { Id = "Timer1", NewSecondsValue = 60 };

        // The number variable comes first in the list, so the view model must pick the variable by
        // the response's Id rather than by position.
        var viewModel = new TimerVariableResponse(response, new System.Collections.Generic.List<VariableDefinitionType> { number, timer }, null, null, null);
        // Building the view model leaves the model's Id as it was.
        Assert.Equal("Timer1", response.Id);
        Assert.Equal("Timer1", viewModel.Variable.Name);
    }

    [Fact]
    public void AnEncryptedScenarioShorterThanItsHeaderReadsAsEmpty()
    {
        // A store scenario whose encrypted content is 5 bytes, less than the 16-byte header.
        var read = typeof(SimDesigner.Storage).GetMethod("ReadEncryptedFileStreamAsXMLString", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
        // Encrypt into memory: five zero bytes, then FlushFinal to finish the output before its
        // bytes are taken.
        var file = new System.IO.MemoryStream();
        var crypt = new Simbox.Crypt(file, Simbox.Crypt.Direction.Encrypt);
        crypt.Write(new byte[5], 0, 5);
        crypt.FlushFinal();
        // The private static reader is called by reflection on a fresh stream over the encrypted
        // bytes, positioned at 0.
        var reading = System.Threading.Tasks.Task.Run(() => (string)read.Invoke(null, new object[] { "scenario.xml.cy8", new System.IO.MemoryStream(file.ToArray()) }));
        // Running on a task with a 10-second wait turns a read that never returns into a failed
        // assert instead of a stuck test run.
        Assert.True(reading.Wait(10000), "the read did not end");
        Assert.Equal("", reading.Result);
    }

    [Fact]
    public void TheDataTheProgramReadsFromItsAssemblyLoad()
    {
        var blank = new ScenarioFile();
        blank.FromXml(SimDesigner.Tools.LoadFromEmbeddedResource("SimDesigner.Resources.Scenario.Manikins.SimMan3G_BlankScenario.xml", "SimDesigner.Resources.Scenario.BlankScenario.xml"));
        var initialState = blank.EventViews.EventViewCol[0].Frames.ExecutionElementCol[0];
        // The blank scenario's start id points at the first frame of its first event view.
        Assert.Equal(blank.StartExecutionElementStorageId, initialState.StorageId);
        Assert.NotEmpty(initialState.EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol);
        new ScenarioInfo().FromXml(SimDesigner.Tools.LoadFromEmbeddedResource("SimDesigner.Resources.Scenario.BlankScenarioInfo.xml"));
        new ScenarioPatient().FromXml(SimDesigner.Tools.LoadFromEmbeddedResource("SimDesigner.Resources.Scenario.BlankScenarioPatient.xml"));
        var handler = new ScenarioFile();
        handler.FromXml(SimDesigner.Tools.LoadFromEmbeddedResource("SimDesigner.Resources.Scenario.PerfusionStopHandler.xml"));
        Assert.NotNull(handler.Handlers.HandlerCol[0].ExecutionElementCol[0]);
        var ctg = new CtgPatterns();
        ctg.FromXml(SimDesigner.Tools.LoadFromEmbeddedResource("SimDesigner.Resources.Scenario.ZalrevelCtgPresets.xml"));
        Assert.NotEmpty(ctg.PatternCol);
        var library = new ScenarioFile();
        library.FromXml(SimDesigner.Tools.LoadFromEmbeddedResource("SimDesigner.Resources.Scenario.ZalrevelStandardEventLibrary.xml"));
        Assert.NotEmpty(library.EventViews.EventViewCol[0].Categories.CategoryCol);
        // An unknown resource name throws exactly Exception.
        Assert.Throws<Exception>(() => SimDesigner.Tools.LoadFromEmbeddedResource("SimDesigner.Resources.Scenario.Missing.xml"));
    }
}
