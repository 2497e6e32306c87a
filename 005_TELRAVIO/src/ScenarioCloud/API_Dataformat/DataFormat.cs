using System.Collections.Generic;

namespace TELRAVIO.ScenarioCloud.API_Dataformat
{
    /// <summary>
    /// The organisations (collections) list the cloud answers, read as JSON.
    /// </summary>
    public class CollectionsSimplified
    {
    }

    /// <summary>
    /// Subscription details of the signed-in organisation, read as JSON.
    /// </summary>
    public class Subscription
    {
    }

    /// <summary>
    /// One entry of the scenario whitelist, read as JSON.
    /// </summary>
    public class WhitelistScenario
    {
    }
}
