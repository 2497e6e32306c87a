/*
 * A console tool that repairs the hardware id for the product named by its single argument. Main
 * forces the invariant culture, calls command and returns its result as the process exit code.
 * command checks the argument count and calls executeCommandHardwareId with Repair. That method
 * builds a Licensing object for the product and either repairs or prints the ids, then reports the
 * object's error and info state. correctArguments and getArgument locate arguments relative to the
 * position of a command word.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Globalization;
using System.Diagnostics;

namespace Simbox
{
    using Simbox.Client; // inside the namespace, so Licensing names this class, not 011's namespace Licensing

    class Program
    {
        #region Enums

        /// <summary>
        /// Of these values, executeCommandHardwareId tests only Repair, EnigmaId and ExternalIds;
        /// any other value takes the id-printing path.
        /// </summary>
        enum Command
        {
            Pause,
            Encrypt,
            Decrypt,
            EncryptCY9,
            DecryptCY9,
            Register,
            RegisterAdmin,
            Info,
            Protect,
            Unprotect,
            HardwareId,
            EnigmaId,
            ExternalIds,
            Repair,
            DecodeDeviceKey,
            PatientCase,
            ConvertTime,
            Debug
        }

        #endregion

        #region Main

        static int Main(string[] args)
        {
            // This fixes a few crashes on Windows when using Dutch regional
            // settings (and possibly Finnish settings as well).
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
            bool pause = false;
            // pause is passed by reference so command can ask Main to wait for a key before the
            // console closes.
            int ret = Program.command(System.Console.Out, args, ref pause);
            if (pause)
            {
                Console.WriteLine("Press any key to contunue");
                Console.ReadKey(true);
            }
            return ret;
        }

        /// <summary>
        /// Returns 1 when the repair fails or the licensing object reports an error, and 0
        /// otherwise; info messages alone never change the result.
        /// </summary>
        private static int executeCommandHardwareId(TextWriter w, Command command, string product)
        {
            int ret = 0;

            Licensing l = new Licensing(product);
            l.debugBuildsAlwaysRepairs = false;

            if (command == Command.Repair)
            {
                if (l.repairHardwareId())
                {
                    w.WriteLine("Repair ok");
                }
                else
                {
                    w.WriteLine("Repair failed");
                    ret = 1;
                }
            }
            else
            {
                Guid? hardwareId;
                List<String> externalIds;
                l.getHardwareIds(out hardwareId, out externalIds);
                // When no hardware id is found, neither it nor the EnigmaId is printed, but
                // external ids are still listed for ExternalIds.
                if (hardwareId != null)
                {
                    w.WriteLine("HardwareId = " + hardwareId.ToString());

                    if (command == Command.EnigmaId || command == Command.ExternalIds)
                    {
                        // X4 gives at least four uppercase hex digits, so a short value of 0x2F
                        // prints as 002F.
                        w.WriteLine("EnigmaId = " + Licensing.convertHardwareId2Short(hardwareId.Value).ToString("X4"));
                    }
                }

                if (command == Command.ExternalIds)
                {
                    // A null list and an empty list both print the same Empty line.
                    if (externalIds == null || externalIds.Count == 0)
                    {
                        w.WriteLine("External Ids: Empty");
                    }
                    else
                    {
                        int index = 0;
                        foreach (string e in externalIds)
                        {
                            // The post-increment shows the first id as [0].
                            w.WriteLine("External Id[" + index++ + "] = " + e);
                        }
                    }
                }
            }

            // Checked on both paths, so a lookup that printed ids can still return 1.
            if (!Error.ok(l.Error))
            {
                w.WriteLine("Errros:");
                w.WriteLine(Error.message(l.Error));
                ret = 1;
            }
            if (!Error.ok(l.Info))
            {
                w.WriteLine("Info:");
                w.WriteLine(Error.message(l.Info));
            }
            return ret;
        }
        #endregion

        #region Utility functions

        /// <summary>
        /// Arguments follow the command word, so argumentIndex 0 maps to args[commandIndex + 1];
        /// with commandIndex 0 and argumentIndex 1 this reads args[2]. There is no bounds check, so
        /// callers need correctArguments to pass first.
        /// </summary>
        private static String getArgument(string[] args, int commandIndex, int argumentIndex)
        {
            return args[commandIndex + 1 + argumentIndex];
        }

        private static bool correctArguments(TextWriter w, Command command, string[] args, int commandIndex, int required)
        {
            return correctArguments(w, command, args, commandIndex, required, required);
        }

        /// <summary>
        /// Accepts between requiredMin and requiredMax arguments after the command word; with
        /// commandIndex 0, min 1 and max 2, args.Length must be 2 or 3. On failure, the message
        /// states only requiredMin and is followed by the usage text.
        /// </summary>
        private static bool correctArguments(TextWriter w, Command command, string[] args, int commandIndex, int requiredMin, int requiredMax)
        {
            if (args.Length >= commandIndex + requiredMin + 1 && args.Length <= commandIndex + requiredMax + 1)
            {
                return true;
            }
            w.WriteLine("Command \"" + command + "\" expects {0} argument{1}", requiredMin, requiredMin == 1 ? "" : "s");
            writeUsage(w);
            return false;
        }

        #endregion

        #region Command functions

        static int command(TextWriter w, string[] args, ref bool pause)
        {
            // Exactly one argument, the product name, is required; none or several print the usage
            // and return 1.
            if (args.Length != 1)
            {
                writeUsage(w);
                return 1;
            }

            // The product name goes to Licensing unchecked; the usage text lists the accepted
            // names.
            return executeCommandHardwareId(w, Command.Repair, args[0]);
        }

        #endregion

        #region Misc

        static void writeUsage(TextWriter w)
        {
            w.WriteLine("simbox_repair");
            w.WriteLine("This tool will try to repair a broken hardware id");
            w.WriteLine("Usage:");
            w.WriteLine("simbox_repair (simman|simbaby|simnewb|simman3g|alsia|simmom|simjunior|");
            w.WriteLine("               simsw|simpad)");
            w.WriteLine("Example:");
            w.WriteLine("  simbox_repair simbaby");
        }

        #endregion
    }
}
