/*
 * These xUnit tests check that scenario and patient documents keep their content through a load,
 * change, save and load cycle, that unknown enum text fails validation, and that an older-format
 * handler element loads and saves unchanged. Each test reads its input from a Data folder beside
 * the test assembly. SaveAndLoad writes an object to a stream with fixed settings and fills a
 * fresh object from that stream. The tests then compare the ToXml output of the original and the
 * copy.
 */
using System.IO;
using System.Text;
using System.Xml;
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFileLib;
using Xunit;

public class ScenarioFileTests
{
    /// <summary>
    /// The path is built from the application base directory, so the Data files must be copied to
    /// the build output.
    /// </summary>
    static string Data(string name) => File.ReadAllText(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Data", name));

    // Saved the way the editor saves (no indent, LF, no type attributes asked for), then read back.
    static T SaveAndLoad<T>(T o) where T : XmlObjectBase, new()
    {
        var context = new SerializationContext { WriteDefaultElementValues = true, WriteTypeAttribute = false };
        var loaded = new T();
        // The new T is filled only from the stream, so a field that the chosen settings fail to
        // write shows up as a difference after loading.
        using (Stream s = o.ToXmlStream(true, Formatting.None, Encoding.UTF8, EOLType.LF, context))
            loaded.FromXmlStream(s);
        return loaded;
    }

    [Fact]
    public void ScenarioAndPatientLoadChangeSaveAndLoadEqual()
    {
        var scenario = new ScenarioFile();
        scenario.FromXml(Data("Scenario.xml"), SerializationContext.Default);
        var patient = new ScenarioPatient();
        patient.FromXml(Data("ScenarioPatient.xml"));

        // The cast assumes the first event view's Frames holds execution elements; any other
        // frames type throws InvalidCastException.
        var frame = ((ExecutionElementsType)scenario.EventViews.EventViewCol[0].Frames).ExecutionElementCol[0];
        Assert.IsType<SimpleConditionType>(frame.Conditions.ConditionCol[0].EventCondition);
        Assert.Equal(60u, frame.Conditions.ConditionCol[1].TimeoutCondition.Seconds);
        Assert.Equal("Airway handler", frame.EntryResponse.Responses.HandlerResponse.HandlerCol[0].Name);
        Assert.Equal("Airway handler", scenario.Handlers.HandlerCol[0].Name.PrimitiveValue);
        // These edits happen before saving, so the checks on the copies prove that changed values
        // are written as well as read back.
        frame.EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol[0].NewValue = "120";
        patient.Weight = 81.25;

        var scenario2 = SaveAndLoad(scenario);
        var patient2 = SaveAndLoad(patient);

        // Comparing the full serialized text catches any lost or altered field, not just the few
        // checked below.
        Assert.Equal(scenario.ToXml(), scenario2.ToXml());
        Assert.Equal(patient.ToXml(), patient2.ToXml());
        var frame2 = ((ExecutionElementsType)scenario2.EventViews.EventViewCol[0].Frames).ExecutionElementCol[0];
        Assert.Equal("120", frame2.EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol[0].NewValue);
        var viewItem = scenario2.EventViews.EventViewCol[0].Categories.CategoryCol[0].ViewItemsCol[0].ViewItemCol[0];
        Assert.Equal("HeartRateCheck", Assert.IsType<IntEventType>(viewItem.event_).Id);
        Assert.Equal(81.25, patient2.Weight);
        Assert.False(patient2.ShowAgeInLearnerBrief);
    }

    [Fact]
    public void UnknownEnumTextIsRejected()
    {
        // If the data file did not contain this exact text, nothing would be replaced and no
        // exception would be thrown.
        string xml = Data("ScenarioPatient.xml").Replace("<Sex>FEMALE</Sex>", "<Sex>ALIEN</Sex>");

        Assert.Throws<LtValidationException>(() => new ScenarioPatient().FromXml(xml));
    }

    // A handler element of the older format (id, execute count, timer and responses under
    // Execute, a list of responses) loads, so the editor can convert it, and saves unchanged.
    [Fact]
    public void OlderFormatElementLoadsAndSavesUnchanged()
    {
        const string element =
            "<ExecutionElement xmlns:sf=\"http://www.zalrevel.com/Scenario\" sf:StorageId=\"3\" sf:Id=\"PAUSE\" ExecuteCount=\"0\">" +
            "<Execute><Timer TimerBehavior=\"stop_interrupt\" /><SingleValueResponses><SingleValueResponse sf:Id=\"HR\" NewValue=\"60\" /></SingleValueResponses></Execute>" +
            "<Responses><Response><SingleValueResponses><SingleValueResponse sf:Id=\"DEPRECATED_RETRACTION\" NewValue=\"MILD\" /></SingleValueResponses></Response></Responses>" +
            "</ExecutionElement>";
        var loaded = new ExecutionElementType();
        loaded.FromXml(element);
        var saved = new ExecutionElementType();
        // The second load reads the first's output, so the checks below confirm that the old Timer
        // attribute and the deprecated response id survive a save.
        saved.FromXml(loaded.ToXml());

        Assert.Equal(loaded.ToXml(), saved.ToXml());
        Assert.Contains("TimerBehavior=\"stop_interrupt\"", saved.ToXml());
        Assert.Contains("\"DEPRECATED_RETRACTION\"", saved.ToXml());
    }
}
