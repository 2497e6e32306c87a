using System;
using System.Collections.Generic;
using UnifiedTools;

namespace UnifiedTools_CS
{
    /// <summary>
    /// One patch definition from a patch xml (see InstallationManager.LoadPatchesFromString).
    /// PatchID carries the numeric value of PatchEnum.
    /// </summary>
    public class PatchProductInfo
    {
        public enum PatchEnum
        {
            VCA = 1,
            MU = 2,
            ELO_1_1 = 3
        }

        public class Requirement
        {
            public InstallationManager.InstallationEnum Product { get; set; }
            public Version MinVersion { get; set; }
        }

        public int PatchID { get; set; }
        public InstallationManager.InstallationEnum Product { get; set; }
        public List<Requirement> Requirements { get; } = new List<Requirement>();

        /// <summary>
        /// checkRequirements: every required product is installed, at MinVersion or later.
        /// checkBlocked: the patch is not blocked in its product.
        /// </summary>
        public bool IsValid(bool checkRequirements, bool checkBlocked)
        {
            if (checkRequirements)
            {
                foreach (var requirement in Requirements)
                {
                    var installation = InstallationManager.Instance.GetInstallation(requirement.Product);
                    if (string.IsNullOrEmpty(installation.InstallPath))
                        return false;
                    if (requirement.MinVersion != null &&
                        (!Version.TryParse(installation.Version, out Version installed) || installed < requirement.MinVersion))
                        return false;
                }
            }
            if (checkBlocked && InstallationManager.Instance.IsPatchBlocked(Product, (PatchEnum)PatchID))
                return false;
            return true;
        }
    }

    public class PatchList
    {
        public List<PatchProductInfo> Patches { get; } = new List<PatchProductInfo>();
    }
}
