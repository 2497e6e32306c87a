/*
 * Plain data classes used on the client side. ScenarioInfo and PatientCaseInfo are filled from a
 * license record by ScenarioRecord.ToScenarioInfo and ToPatientCaseInfo. BasicScenarioInfo carries
 * fuller per-scenario details, and WhitelistSyncArgs pairs two lists of them.
 */
using System.Security.Cryptography;

using System.Collections.Generic;

using ICSharpCode.SharpZipLib.Zip;
using Simbox;
using Simbox.Scenario;
using Simbox.Client;

namespace Simbox.Client
{
    public class WhitelistSyncArgs
    {
        public List<BasicScenarioInfo> ExistingScenarios;
        public List<BasicScenarioInfo> MissingScenarios;

        /// <summary>
        /// Keeps the list references it is given, not copies, so later changes to those lists show
        /// through these fields.
        /// </summary>
        public WhitelistSyncArgs(List<BasicScenarioInfo> existingScenarios, List<BasicScenarioInfo> missingScenarios)
        {
            ExistingScenarios = existingScenarios;
            MissingScenarios = missingScenarios;
        }
    }

    public class BasicScenarioInfo
    {
        public string guid;
        public bool isPatientCase;
        public bool practice;
        public bool expired;
        public string expireInfo;
        public int revision;
        public double Percentage;

        public string scenarioName;
        public string scenarioZipName;
        public string scenarioFilenameOnDisk;

        public string licenseId;
        public string sku;
        public string patientcaseId;

        public string group; // outfilter group

        public bool hasMaterial;
        public string materialName;
        public string materialZipName;
        public string materialFilenameOnDisk;
    }

    public class ScenarioInfo
    {
        public string guid;
        public string name;
        public string group;

        public bool expired;
        public string expireInfo;

        public string scenarioFilenameOnDisk;
        public string materialFilenameOnDisk;
        /// <summary>
        /// Neither ToScenarioInfo nor ToPatientCaseInfo sets practice, so it stays false for
        /// objects built from a license record.
        /// </summary>
        public bool practice = false;
    }

    public class PatientCaseInfo
    {
        public string guid;
        public string name;
        public string id;

        public bool expired;
        public string expireInfo;

        public string scenarioFilenameOnDisk;
        public bool practice = false;
    }
}
