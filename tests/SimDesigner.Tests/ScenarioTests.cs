using System.Linq;
using SimDesigner.DataModels;
using Xunit;

// Rules of the Scenario data model (013/src/DataModels) that run without WPF.
public class ScenarioTests
{
    static string ScenarioWithVariables(params string[] names) =>
        @"<s:ScenarioFile xmlns:s=""http://www.zalrevel.com/Scenario"" Version=""8""><StartExecutionElementStorageId>1</StartExecutionElementStorageId>
<EventViews><EventView><DisplayName Lang="""">Phase 1</DisplayName></EventView></EventViews><UserDefinedVariables>"
        + string.Concat(names.Select(n => @"<VariableDefinition><Name Lang="""">" + n + "</Name><Type>DYNAMIC</Type></VariableDefinition>"))
        + "</UserDefinedVariables></s:ScenarioFile>";

    static string VariableNames(Scenario scenario) => string.Join(" ", scenario.UserDefinedVariables.Select(v => v.Name.PrimitiveValue));

    [Fact]
    public void VariablesAreThoseOfTheScenarioLoadedLastEvenWhenTheirCountIsTheSame()
    {
        // The shell keeps one Scenario and loads each opened file into its ScenarioFile.
        var scenario = new Scenario();
        scenario.ScenarioFile.FromXml(ScenarioWithVariables("b", "a"));
        Assert.Equal("a b", VariableNames(scenario));

        scenario.ScenarioFile.FromXml(ScenarioWithVariables("d", "c"));
        Assert.Equal("c d", VariableNames(scenario));
    }
}
