/*
 * Deserializes per-manikin default responses from an embedded XML resource into a map keyed by
 * name. The map is built lazily by the first AddToFrame call and then kept. AddToFrame merges one
 * manikin's defaults into an execution element's single-value responses, creating any missing
 * containers. It adds only ids not already present, so existing values take precedence.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Zalrevel.ScenarioFileLib;

namespace SimMan.midero_common_scenario_files
{
public class Response
{
    /// <summary>
    /// XmlSerializer reads Id and Name from attributes; Value and the lists come from child
    /// elements.
    /// </summary>
    [XmlAttribute]
    public string Id;

    public string Value;
}

public class Manikin
{
    [XmlAttribute]
    public string Name;

    public List<Response> Responses = new List<Response>();
}

public class InitialLegacyValues
{
    public List<Manikin> Manikins = new List<Manikin>();
}

internal class InitialLegacyValuesManager
{
    private static void Initialize()
    {
        InitialLegacyValues initializer;
        XmlSerializer deserializer = new XmlSerializer(typeof(InitialLegacyValues));
        using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SimMan.Resources.InitialLegacyValues.xml"))
        {
            initializer = (InitialLegacyValues)deserializer.Deserialize(stream);
        }

        manikin2InitialLegacyValuesMap = new Dictionary<string, Manikin>();
        foreach (Manikin manikin in initializer.Manikins)
        {
            // Dictionary.Add throws if two manikins in the resource share a name.
            manikin2InitialLegacyValuesMap.Add(manikin.Name, manikin);
        }
    }

    public static void AddToFrame(string manikin, ExecutionElementType ee)
    {
        if (manikin2InitialLegacyValuesMap == null)
        {
            Initialize();
        }

        // A manikin name that is not in the resource leaves the element untouched, though the map
        // is still loaded.
        if (!manikin2InitialLegacyValuesMap.ContainsKey(manikin))
        {
            return;
        }

        foreach (Response response in manikin2InitialLegacyValuesMap[manikin].Responses)
        {
            bool idFound = false;
            if (ee.EntryResponse.Responses == null)
            {
                ee.EntryResponse.Responses = new ResponsesType();
            }
            if (ee.EntryResponse.Responses.SingleValueResponses == null)
            {
                ee.EntryResponse.Responses.SingleValueResponses = new SingleValueResponsesType();
            }

            foreach (SingleValueResponseType svResponse in ee.EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol)
            {
                if (svResponse.Id == response.Id)
                {
                    idFound = true;
                    break;
                }
            }
            // Example: existing ids {A} and defaults {A, B} add only B, and A keeps its current
            // value.
            if (!idFound)
            {
                ee.EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol.Add(
                    new SingleValueResponseType {
                    Id = response.Id,
                    NewValue = response.Value
                    });
            }
        }
    }

    /// <summary>
    /// This is null until Initialize runs and is never reset afterward.
    /// </summary>
    private static Dictionary<string, Manikin> manikin2InitialLegacyValuesMap;
}
}
