using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFileLib;
using Xunit;

public class OlderFormatTests
{
    // A handler element of the older format: id, execute count, its timer and responses under
    // Execute, and a list of responses; the editor converts these on load.
    const string Element =
        "<ExecutionElement xmlns:sf=\"http://www.zalrevel.com/Scenario\" sf:StorageId=\"3\" sf:Id=\"PAUSE\" ExecuteCount=\"0\">" +
        "<Execute><Timer TimerBehavior=\"stop_interrupt\" /><SingleValueResponses><SingleValueResponse sf:Id=\"HR\" NewValue=\"60\" /></SingleValueResponses></Execute>" +
        "<Responses><Response><SingleValueResponses><SingleValueResponse sf:Id=\"DEPRECATED_RETRACTION\" NewValue=\"MILD\" /></SingleValueResponses></Response></Responses>" +
        "</ExecutionElement>";

    [Fact]
    public void OlderElementReadsConvertsAndSavesItsTimerAndResponses()
    {
        var element = new ExecutionElementType();
        element.FromXml(Element);

        Assert.Equal(Enumerations.AllResponsesEnum.PAUSE, element.IdEnum());
        Assert.Equal(0, element.ExecuteCount);
        Assert.Equal("stop_interrupt", element.Execute.Timer.TimerBehaviorStr);
        Assert.Equal("60", element.GetSingleValueResponses().ExecuteSingleValueResponseType[0].NewValue);
        Assert.Equal("MILD", element.Responses.ResponseCol[0].SingleValueResponsesCol.SingleValueResponseCol[0].NewValue);

        element.Execute.Timer.TimerBehavior = Enumerations.TimerBehaviorEnum.STOP;
        element.Execute.Timer.IsRestart = true;
        var loaded = new ExecutionElementType();
        loaded.FromXml(element.ToXml());

        Assert.Equal(Enumerations.TimerBehaviorEnum.STOP, loaded.Execute.Timer.TimerBehavior);
        Assert.True(loaded.Execute.Timer.IsRestart);
        Assert.Equal(element.ToXml(), loaded.ToXml());
        Assert.Null(new ExecutionElementType().IdEnum());
    }
}
