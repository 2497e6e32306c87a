/*
 * Tracks installed products and their patch state in HKLM under each product's key. Patches that
 * have been added are kept as value names under "Patches". A block is stored under
 * "BlockedPatches\<blocked patch>" as a value named after the patch that blocks it, so several
 * patches can block the same one and each can withdraw only its own entry. The block entries are
 * independent of the added list and must be withdrawn separately. Patch definitions come from an
 * XML string parsed into a PatchList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using Telravio.Common.Abstractions;
using UnifiedTools_CS;

namespace UnifiedTools
{
    /// <summary>
    /// Knows the installed products and the patch state kept under each product's registry key
    /// (HKLM\SOFTWARE\Zalrevel Medical\&lt;Product&gt;):
    /// "Patches" holds one value per added patch, "BlockedPatches\&lt;Patch&gt;" one value per patch
    /// that blocks it. A patch is blocked while its BlockedPatches key holds any value.
    /// </summary>
    public partial class InstallationManager
    {
        /// <summary>
        /// These names are used as registry subkey names and are parsed from the XML Product
        /// attributes, so renaming one would cut it off from entries that already exist.
        /// </summary>
        public enum InstallationEnum
        {
            SimDesigner,
            SimMan,
            InstructorApplication,
            PatientMonitor,
            TrainingUltrasoundMonitor
        }

        public const string CompanyRegistryPath = @"SOFTWARE\Zalrevel Medical";
        private const string PatchesKey = "Patches";
        private const string BlockedPatchesKey = "BlockedPatches";

        private static InstallationManager instance;
        /// <summary>
        /// Created on first access and shared after that.
        /// </summary>
        public static InstallationManager Instance => instance ?? (instance = new InstallationManager());

        /// <summary>
        /// Lists every enum value, in declaration order.
        /// </summary>
        public List<InstallationEnum> UnifiedProducts { get; } = Enum.GetValues(typeof(InstallationEnum)).Cast<InstallationEnum>().ToList();

        public InstallationProductInfo GetInstallation(InstallationEnum product)
        {
            // Builds a new info object on every call; nothing is cached here.
            return new InstallationProductInfo(product);
        }

        public static string GetProductRegistryPath(InstallationEnum product)
        {
            // For example, PatientMonitor gives CompanyRegistryPath + "\PatientMonitor", which is
            // opened under LocalMachine.
            return CompanyRegistryPath + @"\" + product;
        }

        /// <summary>
        /// Records (blocked true) or withdraws (false) that patch blocks each of the given patches.
        /// </summary>
        public void SetPatchBlocked(InstallationEnum product, PatchProductInfo.PatchEnum patch, IEnumerable<PatchProductInfo.PatchEnum> patches, bool blocked)
        {
            foreach (var other in patches)
            {
                // If patch P blocks Q, the path ends in BlockedPatches\Q and the value written is
                // named P.
                string path = GetProductRegistryPath(product) + @"\" + BlockedPatchesKey + @"\" + other;
                if (blocked)
                {
                    // CreateSubKey creates any missing keys in the path or opens the existing one
                    // for writing; only the presence of the value counts, not the "1" stored in
                    // it.
                    using (var key = RegistryAccessor.LocalMachine.CreateSubKey(path))
                        key.SetValue(patch.ToString(), "1");
                }
                else
                {
                    using (var key = RegistryAccessor.LocalMachine.OpenSubKey(path, true))
                    {
                        if (key == null)
                            continue;
                        // Passing false means a block that was never recorded is ignored rather
                        // than raising an error.
                        key.DeleteValue(patch.ToString(), false);
                        // Other patches still block this one, so the key has to stay.
                        if (key.ValueCount > 0)
                            continue;
                    }
                    // The using block has already closed the key, so the now empty key is deleted
                    // here; false ignores a key that is already gone.
                    RegistryAccessor.LocalMachine.DeleteSubKey(path, false);
                }
            }
        }

        public void SetPatchAdded(InstallationEnum product, PatchProductInfo.PatchEnum patch)
        {
            using (var key = RegistryAccessor.LocalMachine.CreateSubKey(GetProductRegistryPath(product) + @"\" + PatchesKey))
                key.SetValue(patch.ToString(), "1");
        }

        /// <summary>
        /// Removes the patch's name only; the blocks it set stay.
        /// </summary>
        public void SetPatchRemoved(InstallationEnum product, PatchProductInfo.PatchEnum patch)
        {
            // When the Patches key does not exist, key is null and nothing is done.
            using (var key = RegistryAccessor.LocalMachine.OpenSubKey(GetProductRegistryPath(product) + @"\" + PatchesKey, true))
                key?.DeleteValue(patch.ToString(), false);
        }

        public bool IsPatchBlocked(InstallationEnum product, PatchProductInfo.PatchEnum patch)
        {
            // A key that exists but holds no values counts as not blocked, the same as a missing
            // key.
            using (var key = RegistryAccessor.LocalMachine.OpenSubKey(GetProductRegistryPath(product) + @"\" + BlockedPatchesKey + @"\" + patch, false))
                return key != null && key.ValueCount > 0;
        }

        /// <summary>
        /// Reads patch definitions:
        /// &lt;Patches&gt;&lt;Patch ID="3" Product="SimDesigner"&gt;&lt;Requires Product="SimDesigner" MinVersion="1.2"/&gt;&lt;/Patch&gt;&lt;/Patches&gt;
        /// </summary>
        public PatchList LoadPatchesFromString(string xml)
        {
            var list = new PatchList();
            // Bad XML, a missing ID or Product, or an unknown product name throws out of this
            // method, and none of the patches are returned.
            foreach (var element in XDocument.Parse(xml).Root.Elements("Patch"))
            {
                var patch = new PatchProductInfo
                {
                    PatchID = int.Parse((string)element.Attribute("ID")),
                    Product = (InstallationEnum)Enum.Parse(typeof(InstallationEnum), (string)element.Attribute("Product"))
                };
                foreach (var requires in element.Elements("Requires"))
                {
                    // MinVersion is optional; "1.2" becomes Version 1.2, and a missing attribute
                    // leaves MinVersion null.
                    patch.Requirements.Add(new PatchProductInfo.Requirement
                    {
                        Product = (InstallationEnum)Enum.Parse(typeof(InstallationEnum), (string)requires.Attribute("Product")),
                        MinVersion = requires.Attribute("MinVersion") == null ? null : new Version((string)requires.Attribute("MinVersion"))
                    });
                }
                list.Patches.Add(patch);
            }
            return list;
        }
    }
}
