/*
 * Reads a product name, a patch name and an optional mode from "key=value" style arguments, then
 * queries or changes that patch's state through the shared InstallationManager instance. With
 * blocks or unblocks given, it records that the patch blocks or unblocks a comma-separated list of
 * other patches. With remove or add, it marks the patch itself as removed or added. Otherwise it
 * reports whether the patch is blocked and, if an XML file is given, whether the patch's
 * definition in that file meets its requirements. The process exit code is 0 for success or "not
 * blocked" and 1 for usage errors, unknown names, a blocked patch or a failed XML check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnifiedTools;
using static UnifiedTools.InstallationManager;
using UnifiedTools_CS;

namespace PatchBlocker
{
    class Program
    {
        static int Main(string[] args)
        {
            string product = null;
            string blocks = null;
            string unblocks = null;
            string patch = null;
            string remove = null;
            string add = null;
            string xml = null;

            // Each argument is tested against every prefix on its own, so one argument could set
            // more than one option. A repeated option keeps the value of the last occurrence.
            foreach (string arg in args)
            {
                if (arg.StartsWith("product="))
                    product = arg.Substring("product=".Length);
                if (arg.StartsWith("blocks="))
                    blocks = arg.Substring("blocks=".Length);
                if (arg.StartsWith("unblocks="))
                    unblocks = arg.Substring("unblocks=".Length);
                // These two prefixes have no '=' so a bare "remove" or "add" sets the value to an
                // empty string. Later code only checks whether the value is non-null, so any text
                // after the word is ignored.
                if (arg.StartsWith("remove"))
                    remove = arg.Substring("remove".Length);
                if (arg.StartsWith("add"))
                    add = arg.Substring("add".Length);
                if (arg.StartsWith("patch="))
                    patch = arg.Substring("patch=".Length);
                if (arg.StartsWith("xml="))
                    xml = arg.Substring("xml=".Length);
            }

            // Both patch and product are required, and blocks and unblocks cannot be combined.
            // When both lists are given, the usage text is printed without a specific "!" message,
            // and the exit code is 1.
            if (patch == null || product == null || (blocks != null && unblocks != null))
            {
                Console.WriteLine("PatchBlocker");
                Console.WriteLine("Block or unblocks patches for backwards and forwards compatibility");
                Console.WriteLine("");
                Console.WriteLine("Usage: PatchBlocker \"product=PRODUCT\" \"patch=PATCHINDEX\" (\"xml=XML\")|(\"blocks=BLOCKLIST\")|(\"unblocks=BLOCKLIST\")|(\"remove\")|(\"add\")");
                Console.WriteLine("");
                Console.Write("Available products: ");
                Console.WriteLine(string.Join(", ", InstallationManager.Instance.UnifiedProducts));

                Console.WriteLine("");
                Console.Write("Available patches: ");

                // These enum names are the exact spellings Enum.Parse accepts below, both for the
                // patch argument and for each entry in a blocks or unblocks list.
                Console.WriteLine(string.Join(", ", Enum.GetNames(typeof(PatchProductInfo.PatchEnum))));
                Console.WriteLine("");
                Console.WriteLine("Example:");
                Console.WriteLine(" Check if a patch is blocked:");
                Console.WriteLine("  PatchBlocker \"product=SimDesigner\" \"patch=ELO_1_1\" ");
                Console.WriteLine(" Check if a patch is blocked by xml requirements:");
                Console.WriteLine("  PatchBlocker \"product=SimDesigner\" \"patch=ELO_1_1\" \"xml=somefile.xml\" ");
                Console.WriteLine(" Used by a new patch that blocks previous patches:");
                Console.WriteLine("  PatchBlocker \"product=SimDesigner\" \"patch=ELO_1_1\" \"blocks=VCA,MU\" ");
                Console.WriteLine(" The same patch unblocking the same patches:");
                Console.WriteLine("  PatchBlocker \"product=SimDesigner\" \"patch=ELO_1_1\" \"unblocks=VCA,MU\"");
                Console.WriteLine(" The same patch removing itself (does not unblock, only remove name):");
                Console.WriteLine("  PatchBlocker \"product=SimDesigner\" \"patch=ELO_1_1\" remove");
                Console.WriteLine("");

                if (patch == null)
                    Console.WriteLine("! You must enter an patch name");

                if (product == null)
                    Console.WriteLine("! You must enter an product name");

                return 1;
            }
            

            InstallationEnum realProduct;
            PatchProductInfo.PatchEnum realPatch;
            // Modes are chosen in a fixed order: blocks/unblocks, then remove, then add, then the
            // check. If remove and add are both given, only remove runs. The xml argument is only
            // used by the final check.
            if (blocks != null || unblocks != null)
            {
                if (blocks != null)
                {
                    Console.WriteLine("Adding blocks");
                    Console.WriteLine("Patch " + patch + " blocks " + blocks);
                }
                else
                {
                    Console.WriteLine("Removing blocks");
                    Console.WriteLine("Patch " + patch + " unblocks " + unblocks);
                }

                try
                {
                    // Enum.Parse without the ignoreCase flag is case-sensitive, so "simdesigner"
                    // fails where "SimDesigner" succeeds. It also accepts a numeric string, which
                    // it converts to the matching underlying value.
                    realProduct = (InstallationEnum)Enum.Parse(typeof(InstallationEnum), product);
                }
                catch
                {

                    Console.WriteLine("! Unknown product " + product);
                    return 1;
                }

                try
                {
                    realPatch = (PatchProductInfo.PatchEnum)Enum.Parse(typeof(PatchProductInfo.PatchEnum), patch);
                }
                catch
                {

                    Console.WriteLine("! Unknown patch " + patch);
                    return 1;
                }

                List<PatchProductInfo.PatchEnum> blockedList = new List<PatchProductInfo.PatchEnum>();

                // Only one of the two lists can be non-null here because of the earlier check. For
                // example, "VCA,,MU," splits into "VCA", "", "MU" and "". The empty entries are
                // skipped, which leaves VCA and MU.
                foreach (string block in (blocks ?? unblocks).Split(new char[] { ',' }))
                {
                    // The skip only catches entries that are exactly empty. An entry of spaces is
                    // trimmed to empty only after this test, so it reaches Enum.Parse, fails, and
                    // is reported as unknown.
                    if (block == "")
                        continue;

                    PatchProductInfo.PatchEnum realBlock;
                    try
                    {
                        realBlock = (PatchProductInfo.PatchEnum)Enum.Parse(typeof(PatchProductInfo.PatchEnum), block.Trim());
                    }
                    catch
                    {

                        // Any bad entry ends the run before SetPatchBlocked is called, so no part
                        // of the list is applied.
                        Console.WriteLine("! Unknown patch " + block);
                        return 1;
                    }
                    blockedList.Add(realBlock);
                }

                // The final flag is true when the blocks list was given and false for unblocks.
                // The same list and call are used in both directions.
                InstallationManager.Instance.SetPatchBlocked(realProduct, realPatch, blockedList, blocks != null);
                return 0;
            }
            else if (remove != null)
            {
                InstallationEnum remproduct;
                PatchProductInfo.PatchEnum rempatch;

                try
                {
                    remproduct = (InstallationEnum)Enum.Parse(typeof(InstallationEnum), product);
                }
                catch
                {

                    Console.WriteLine("! Unknown product " + product);
                    return 1;
                }

                try
                {
                    rempatch = (PatchProductInfo.PatchEnum)Enum.Parse(typeof(PatchProductInfo.PatchEnum), patch);
                }
                catch
                {

                    Console.WriteLine("! Unknown patch " + patch);
                    return 1;
                }

                Console.WriteLine("Removing the patch named " + patch + " from " + product);
                // Only the patch's own removed state changes here. Patches it blocked earlier stay
                // blocked until an unblocks run.
                Console.WriteLine("Note: Does not unblock other patches");

                InstallationManager.Instance.SetPatchRemoved(remproduct, rempatch);
                return 0;
            }
            else if (add != null)
            {
                InstallationEnum addproduct;
                PatchProductInfo.PatchEnum addpatch;

                try
                {
                    addproduct = (InstallationEnum)Enum.Parse(typeof(InstallationEnum), product);
                }
                catch
                {

                    Console.WriteLine("! Unknown product " + product);
                    return 1;
                }

                try
                {
                    addpatch = (PatchProductInfo.PatchEnum)Enum.Parse(typeof(PatchProductInfo.PatchEnum), patch);
                }
                catch
                {

                    Console.WriteLine("! Unknown patch " + patch);
                    return 1;
                }

                Console.WriteLine("Adding the patch named " + patch + " from " + product);
                Console.WriteLine("Note: Does not block other patches");

                // Marks the patch as added without blocking anything. Blocking needs a separate
                // blocks run.
                InstallationManager.Instance.SetPatchAdded(addproduct, addpatch);
                return 0;
            }
            else
            {
                // Check mode: this runs when no block, unblock, remove or add option was given.
                InstallationEnum thisprod;

                try
                {
                    thisprod = (InstallationEnum)Enum.Parse(typeof(InstallationEnum), product);
                }
                catch
                {
                    Console.WriteLine("! Unknown product " + product);
                    return 1;
                }

                PatchProductInfo.PatchEnum thispatch;
                try
                {
                    thispatch = (PatchProductInfo.PatchEnum)Enum.Parse(typeof(PatchProductInfo.PatchEnum), patch);
                }
                catch
                {

                    Console.WriteLine("! Unknown patch " + patch);
                    return 1;
                }

                // A blocked patch exits with 1 straight away, and the XML file is never read in
                // that case.
                if (InstallationManager.Instance.IsPatchBlocked(thisprod, thispatch))
                {
                    Console.WriteLine("Patch is BLOCKED");
                    return 1;
                }
                else if (xml != null)
                {
                    if (!File.Exists(xml))
                    {
                        Console.WriteLine("Given XML not found");
                        return 1;
                    }

                    try
                    {
                        Console.WriteLine("Checking given patch XML");

                        bool found = false;
                        // Patch definitions in the XML are matched by their numeric PatchID
                        // against the enum's underlying value, not by name.
                        foreach (var pi in InstallationManager.Instance.LoadPatchesFromString(File.ReadAllText(xml)).Patches)
                        {
                            if(pi.PatchID == (int)thispatch)
                            {
                                found = true;
                                // Every matching definition must pass IsValid. The first one that
                                // fails ends the check with exit code 1.
                                if (!pi.IsValid(true, false))
                                {
                                    Console.WriteLine("Patch is NOT valid (requirements not met)");
                                    return 1;
                                }
                            }
                        }
                        // If the XML has no definition for this patch, the check counts as failed,
                        // not as passed.
                        if(!found)
                        {
                            Console.WriteLine("Couldn't find definition for patch inside the XML");
                            return 1;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Error reading xml: " + ex.ToString());
                        return 1;
                    }
                }

                // This line is reached when the patch is not blocked and either no XML was given
                // or the XML check passed.
                Console.WriteLine("Patch is not blocked");

                return 0;
            }
        }
    }
}
