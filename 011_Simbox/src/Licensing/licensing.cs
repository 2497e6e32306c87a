/*
 * Keeps a per-machine hardware identity for licensing: a GUID plus value lists for several
 * hardware categories, stored in two encrypted XML files under the common application-data folder.
 * One file's path is built from the license name and the other's from the name reversed; the
 * reversed-name file is the reference and the other is its copy. HardwareLicense loads both files
 * and probes the live hardware into a fresh HardwareFingerprint. It then scores the differences
 * with per-category penalties to decide whether the stored GUID still applies, and with repair
 * enabled it rewrites the copy or writes a new GUID to both files. Errors and messages collect in
 * static fields shared by every HardwareLicense, which the nested fingerprint code also appends
 * to.
 */
namespace Licensing
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml;
    using Resources.Strings;
    using Simbox;
    using Simbox.Client;

    /// <summary>
    /// Static forwarder of log text to every callback registered through Register.
    /// </summary>
    internal sealed class Logger
    {
        /// <summary>
        /// Multicast event: each Register call adds another handler, so registering the same
        /// callback twice delivers every line to it twice.
        /// </summary>
        private static event SimboxManager.LogWriteCallback log;

        /// <summary>
        /// Throws instead of dropping text when no callback is registered, so any Logger call made
        /// before Register fails with ApplicationException.
        /// </summary>
        private static void LogWrite(string s)
        {
            if(null == log)
                throw new ApplicationException(StringTable.GetText145());

            log(s);
        }

        public static void Register(SimboxManager.LogWriteCallback callback)
        {
            Logger.log += new SimboxManager.LogWriteCallback(callback);
        }

        public static void WriteLine(string s)
        {
            // Every line gets the same StringTable suffix appended before it is forwarded.
            Logger.LogWrite(s + StringTable.GetText146());
        }

        public static void LogException(Exception e)
        {
            LogExceptionWithContext(e, null);
        }

        public static void LogExceptionWithContext(Exception e, string s)
        {
            // Writes a header with the optional context, where null becomes empty. For a null
            // exception it then writes one placeholder line. Otherwise it writes the exception's
            // message, type and stack trace, then the same three lines for each inner exception,
            // outermost first.
            WriteLine(StringTable.GetText147() + (null == s ? "" : s));

            if(null == e)
            {
                Logger.WriteLine(StringTable.GetText148());
                return;
            }

            Logger.WriteLine(StringTable.GetText149() + e.Message);
            Logger.WriteLine(StringTable.GetText150() + e.GetType().ToString());
            Logger.WriteLine(StringTable.GetText151() + e.StackTrace);

            Exception inner = e;
            // The assignment inside the condition advances inner before each pass, so the outer
            // exception is not repeated and the loop ends at the first null InnerException.
            while(null != (inner = inner.InnerException))
            {
                Logger.WriteLine(StringTable.GetText152() + inner.Message);
                Logger.WriteLine(StringTable.GetText150() + inner.GetType()?.ToString());
                Logger.WriteLine(StringTable.GetText151() + inner.StackTrace);
            }
        }
    }

    internal class LicenseFactory
    {
        /// <summary>
        /// The default factory builds a HardwareLicense. Because the field is static, SetFactory
        /// replaces it for every later caller in the process, and a null passed to SetFactory is
        /// stored as is.
        /// </summary>
        private static Func<string, ILicensing> licensingImplFactory = (name) => new HardwareLicense(name);

        internal static Func<string, ILicensing> GetFactory()
        {
            return licensingImplFactory;
        }

        internal static void SetFactory(Func<string, ILicensing> factory)
        {
            licensingImplFactory = factory;
        }
    }


    /// <summary>
    /// Decides whether this machine's stored hardware GUID is still valid. An instance holds only
    /// the license name; error and info state is static, so instances with different names
    /// overwrite each other's results.
    /// </summary>
    sealed class HardwareLicense : Simbox.Client.ILicensing
    {
        /// <summary>
        /// Read-only check that never writes files: it returns the stored GUID, or null when the
        /// check recorded an error.
        /// </summary>
        public System.Guid? getHardwareId()
        {
            System.Guid? hardwareGuid;
            List<string> externalIds;
            getHardwareIds(out hardwareGuid, out externalIds, false);
            return hardwareGuid;
        }

        /// <summary>
        /// Static, so the Error and Info properties read and write state shared by all instances;
        /// getHardwareIds clears both at the start of every check.
        /// </summary>
        private static Simbox.Error errors;
        private static Simbox.Error info;

        private string name;


        internal HardwareLicense(string name)
        {
            this.name = name;
        }


        public Error Error { get { return errors; } set { errors = value; } }

        public Error Info { get { return info; } set { info = value; } }


        public bool RepairPending;
        
        
        /// <summary>getLastError</summary>
        /// 
        public string getLastError()
        {
            return Simbox.Error.message(Error);
        }


        /// <summary>getHardwareIds</summary>
        /// 
        public void getHardwareIds(
                            out System.Guid? hardwareGuid,
                            out List<string> externalIds)
        {
            // Always passes repairFiles false, so this overload only reads.
            getHardwareIds(out hardwareGuid, out externalIds, false);
        }


        public static short ComputeChecksum(System.Guid guid)
        {
            byte[] bytes = guid.ToByteArray();
            // Even-indexed bytes build high and odd-indexed bytes build low. Because + binds
            // tighter than ^, bytes[6]+bytes[8] and bytes[7]+bytes[9] are summed before being
            // XORed with the rest, so either value can need nine bits and the OR can overlap them.
            // The cast keeps the low 16 bits. Example: bytes[6]=1, bytes[8]=2, every other byte 0
            // gives high 3, low 0, result 0x0300 = 768.
            int high = bytes[0] ^ bytes[2] ^ bytes[4] ^ bytes[6] + bytes[8] ^ bytes[10] ^ bytes[12] ^ bytes[14];
            int low = bytes[1] ^ bytes[3] ^ bytes[5] ^ bytes[7] + bytes[9] ^ bytes[11] ^ bytes[13] ^ bytes[15];
            return (short)(high << 8 | low);
        }


        private void getHardwareIds(        out System.Guid? hardwareGuid,
                                            out List<string> externalIds,
                                            bool repairFiles)
        {
            Error = null;
            Info = null;

            string[] names;
            Simbox.Error[] fileErrors;
            HardwareFingerprint[] ids;

            // Index 0 is the copy at the name-based path and index 1 is the reference at the
            // reversed-name path.
            load(out ids, out fileErrors, out names);
            HardwareFingerprint idResult = new HardwareFingerprint();


            // The live fingerprint takes the reference file's GUID and external ids, so the
            // comparison below measures only name and hardware differences against that file.
            // Probe failures during Initialize go straight into the shared errors field.
            Simbox.Error compareError = idResult.Initialize(name, ids[1].HardwareGuid, ids[1].ExternalIds);

            if(Simbox.Error.ok(compareError))
            {

                bool createMainFile = false;
                bool badFile = false;
                Simbox.Error badMsg = null;

                if(Simbox.Error.ok(fileErrors[1]))
                {
                    Simbox.Error compareMsg = null;
                    // Score of live hardware against the stored reference; a name or GUID mismatch
                    // returns 1000, above either threshold.
                    int diffs = ids[1].Compare(idResult, ref compareMsg);

                    // A score below this threshold keeps the stored GUID. With the default rules,
                    // a different MAC address (5) plus a partially changed video card (1) scores 6
                    // and passes. Adding a partially changed motherboard (2) makes 8, which fails.
                    int acceptable = 7;

                    {
                        string uuid = null;

                        try
                        {
                            uuid = Simbox.Client.HardwareValues.getUuid();
                        }
                        catch(Exception)
                        {
                            // ignored
                        }


                        // If a machine UUID can be read and is none of three excluded StringTable
                        // values, the threshold rises to 100. A different UUID alone costs 100, so
                        // it still fails, while other hardware changes scoring up to 99 now pass.
                        // A failure reading the UUID simply keeps the threshold at 7.
                        if(
                            null != uuid && 
                            uuid != StringTable.GetText4() &&
                            uuid != StringTable.GetText44() &&
                            !uuid.Equals(StringTable.GetText45(), System.StringComparison.InvariantCultureIgnoreCase)
                        )
                        {
                            acceptable = 100;
                        }
                    }

                    if(diffs < acceptable)
                    {
                        if(diffs > 0)
                        {
                            Simbox.Error.append(ref info,
                                StringTable.GetText288() + diffs.ToString());

                            Simbox.Error.append(ref info, compareMsg);
                        }

                        // The copy must then load and match the reference exactly. The score from
                        // this Compare is ignored. Any message marks the copy bad: a name or GUID
                        // mismatch, or a difference in any enabled category, even one whose
                        // penalty is 0.
                        if(Simbox.Error.ok(fileErrors[0]))
                        {
                            Simbox.Error idMatchError = null;
                            ids[0].Compare(ids[1], ref idMatchError);
                            if(null != idMatchError)
                            {
                                Simbox.Error.append(ref badMsg, 
                                    StringTable.GetText289());

                                badFile = true;
                            }
                        }
                        else
                        {
                            // A copy that fails to load is also bad; its path and load error go
                            // into the message.
                            Simbox.Error.append(ref badMsg, StringTable.GetText290() + names[0]);
                            Simbox.Error.append(ref badMsg, fileErrors[0]);
                            badFile = true;
                        }
                    }
                    else
                    {
                        // Too many differences, so the stored identity is abandoned and, when
                        // repairing, a new GUID is created.
                        Simbox.Error.append(ref badMsg, StringTable.GetText291() + diffs.ToString());
                        Simbox.Error.append(ref badMsg, compareMsg);

                        createMainFile = true;
                    }
                }
                else
                {
                    // If the reference file itself fails to load, the outcome is the same as for
                    // too many differences.
                    Simbox.Error.append(ref badMsg, 
                        StringTable.GetText292());

                    Simbox.Error.append(ref badMsg, fileErrors[1]);

                    createMainFile = true;
                }

                // Without repair, the collected problems go into errors, so the check fails and
                // the out values are null. With repair they only become information and the files
                // are rewritten.
                if(repairFiles)
                {
                    Simbox.Error.append(ref info, badMsg);

                    if(createMainFile)
                    {
                        // A new GUID with no external ids is saved to both paths together with
                        // idResult's live hardware values, which become the new stored
                        // fingerprint.
                        idResult.HardwareGuid = System.Guid.NewGuid();
                        idResult.ExternalIds = new List<string>();

                        Simbox.Error.append(ref info, StringTable.GetText293() + idResult.HardwareGuid.ToString());

                        Simbox.Error.append(ref errors, idResult.Save(names[0]));
                        Simbox.Error.append(ref errors, idResult.Save(names[1]));
                    }
                    else if(badFile)
                    {
                        Simbox.Error.append(ref info, 
                            StringTable.GetText294() + names[0] + StringTable.GetText295());

                        // Only the copy is rewritten, from the reference file's stored contents;
                        // the reference file and its GUID stay unchanged.
                        Simbox.Error.append(ref errors, ids[1].Save(names[0]));
                    }
                }
                else
                {
                    Simbox.Error.append(ref errors, badMsg);
                }
            }
            else
            {
                // Reached when Initialize's return value is not ok; the check then fails without
                // looking at either file's result.
                Simbox.Error.append(ref errors, StringTable.GetText296());
                Simbox.Error.append(ref errors, compareError);
            }

            // idResult holds either the reference GUID or the newly created one. Any recorded
            // error yields nulls instead, including probe or save failures appended by the nested
            // code.
            if(Simbox.Error.ok(Error))
            {
                hardwareGuid = idResult.HardwareGuid;
                externalIds = idResult.ExternalIds;
            }
            else
            {
                hardwareGuid = null;
                externalIds = null;
            }
        }


        private void load(out HardwareFingerprint[] ids,
                          out Simbox.Error[] loadErrors,
                          out string[] names)
        {
            // Builds each path as <common app data>/<folder>/<n>/<n><extension>. Folder and
            // extension come from StringTable and differ per index; n is the license name for
            // index 0 and its reverse for index 1. For a name "abc", the second path uses "cba" in
            // both places. Each Load's return value is kept in loadErrors, and its messages go
            // into the shared info field.
            string common =
                    Environment.GetFolderPath(
                            Environment.SpecialFolder.CommonApplicationData);


            names = new string[2];
            loadErrors = new Simbox.Error[2];
            ids = new HardwareFingerprint[2];

            for(int index = 0; index != 2; ++index)
            {
                string shortName = 0 == index ? this.name
                                                : reverseString(this.name);

                names[index] = Path.Combine(common,
                                            Path.Combine(
                                                Path.Combine(
                                                    0 == index
                                                            ? StringTable.GetText5()
                                                            : StringTable.GetText67(),
                                                    shortName),
                                                shortName))
                                + (0 == index ? StringTable.GetText72() : StringTable.GetText73());


                ids[index] = new HardwareFingerprint();

                loadErrors[index] = ids[index].Load(names[index],
                                                    ref info);
            }
        }



        private static string reverseString(string s)
        {
            // Null or empty input gives an empty string; otherwise the characters are reversed, so
            // "abc" becomes "cba".
            if(string.IsNullOrEmpty(s))
                return string.Empty;

            char[] charArray = s.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }


        private static string computeExternalId(System.Guid guid)
        {
            // MD5 of the ASCII bytes of the GUID's default string form. The first two hash bytes
            // are formatted with a StringTable format string, so the id depends only on the GUID.
            byte[] bytes = Encoding.ASCII.GetBytes(guid.ToString());
            byte[] hash = MD5.Create().ComputeHash(bytes);

            if(hash.Length == 0)
                return StringTable.GetText297();

            if(hash.Length == 1)
                return StringTable.GetText141() + hash[0].ToString(StringTable.GetText86());

            return hash[0].ToString(StringTable.GetText86()) + hash[1].ToString(StringTable.GetText86());
        }

        public bool repairHardwareId()
        {
            System.Guid? hardwareGuid;
            List<string> externalIds;
            // Runs the full check with repair enabled. True means a GUID came out with no error
            // recorded after any rewriting.
            getHardwareIds(out hardwareGuid, out externalIds, true);

            return hardwareGuid.HasValue;
        }


        public bool createExternalHardwareId(List<string> legacyHardwareIdsInUse)
        {
            string[] names;

            Simbox.Error[] fileErrors;
            HardwareFingerprint[] ids;

            load(out ids, out fileErrors, out names);

            // External ids are added only once. Both files must have loaded and the reference must
            // have none yet; otherwise nothing is written and false is returned.
            bool hadIds = Simbox.Error.ok(fileErrors[0]) && Simbox.Error.ok(fileErrors[1]);

            if(hadIds 
                && (ids[1].ExternalIds == null 
                || ids[1].ExternalIds.Count == 0))
            {
                Simbox.Error.append(ref info, 
                                    StringTable.GetText287());


                ids[1].ExternalIds = new List<string>();

                // The computed id comes first, then each legacy id not already present, in input
                // order, so duplicates are skipped. A null legacy list makes the foreach throw
                // NullReferenceException.
                ids[1].ExternalIds.Add(computeExternalId(ids[1].HardwareGuid));

                foreach(string s in legacyHardwareIdsInUse)
                {
                    if(!ids[1].ExternalIds.Contains(s))
                        ids[1].ExternalIds.Add(s);
                }

                // Both fingerprints now share one list object, so both files receive identical
                // external ids.
                ids[0].ExternalIds = ids[1].ExternalIds;

                Simbox.Error.append(
                        ref errors, ids[0].Save(names[0]));
                Simbox.Error.append(
                        ref errors, ids[1].Save(names[1]));


                // True is returned once the saves have been attempted; a save failure shows only
                // in the shared errors field.
                return true;
            }

            return false;
        }




        /// <summary>HardwareFingerprint</summary>
        /// 
        sealed class HardwareFingerprint
        {
            public System.Guid HardwareGuid;
            private string shortName;
            private const ProtocolVersion currentProtocolVersion = ProtocolVersion.ProtocolVersion1;
            /// <summary>
            /// Set by load(XmlReader) from the file's version attribute. Save does not use it and
            /// always writes the current version.
            /// </summary>
            private ProtocolVersion protocol_version;
            /// <summary>
            /// May be null. Save then omits the external-id element, and Load replaces the list
            /// only when that element is present.
            /// </summary>
            public List<string>   ExternalIds;


            static HardwareFingerprint()
            {
                // Each rule is (different penalty, partial penalty). The field initializer for
                // defWeight runs before this body, so the table exists here. Because the table is
                // static, a change to a rule affects every comparison in the process.
                defWeight[HardwareType.Cpu]          = new HardwareRule(1, 0);
                defWeight[HardwareType.Memory]       = new HardwareRule(1, 0);
                defWeight[HardwareType.MacAddress]   = new HardwareRule(5, 2);
                defWeight[HardwareType.SystemDrive]  = new HardwareRule(7, 1);
                defWeight[HardwareType.CdRom]        = new HardwareRule(1, 0);
                defWeight[HardwareType.VideoCard]    = new HardwareRule(2, 1);
                defWeight[HardwareType.Scsi]         = new HardwareRule(1, 1);
                defWeight[HardwareType.Ide]          = new HardwareRule(1, 0);
                defWeight[HardwareType.Motherboard]  = new HardwareRule(3, 2);
                defWeight[HardwareType.Uuid]         = new HardwareRule(100, 0);
            }


            public int Compare(HardwareFingerprint other,
                                  ref Simbox.Error e)
            {
                // The names are compared case-insensitively in the current culture.
                if(0 != csc.Compare(this.shortName, other.shortName))
                {
                    Simbox.Error.append(ref e, StringTable.GetText302());
                    
                    // Really large number
                    return 1000; 
                }

                if(this.HardwareGuid != other.HardwareGuid)
                {
                    Simbox.Error.append(ref e, StringTable.GetText301());

                    // Really large number
                    return 1000;
                }


                int ret = 0;

                for(int index = 0; index != (int)HardwareType.Count; ++index)
                {

                    // Both arrays are already sorted with csc by Initialize or Load, which the
                    // merge walk in compare depends on.
                    CompareType t = HardwareFingerprint.compare(other.arrs[index],
                                                                 this.arrs[index]);

                    HardwareType h = (HardwareType)index;

                    HardwareRule w = defWeight[h];

                    // Disabled rules add neither penalty nor message. Enabled rules add a message
                    // for every partial or full difference, even when the penalty is 0, which the
                    // copy check in getHardwareIds relies on.
                    if(null != w && w.Enabled)
                    {
                        if(t == CompareType.Partial)
                        {
                            Simbox.Error.append(ref e,
                                        StringTable.GetText298() + ((HardwareType)index).ToString()
                                        + StringTable.GetText299());

                            ret += w.PartialPenalty;
                        }
                        else if(t == CompareType.Different)
                        {
                            Simbox.Error.append(ref e,
                                        StringTable.GetText298() + ((HardwareType)index).ToString()
                                        + StringTable.GetText300());

                            ret += w.DifferentPenalty;
                        }

                    }
                }

                return ret;
            }


            static private CompareType compare(string[] s, string[] t)
            {
                if((null == s) || (null == t))
                {
                    // Both null gives Same; exactly one null gives Different, even when the other
                    // array is empty.
                    return (null == s && null == t)
                                    ? CompareType.Same : CompareType.Different;
                }


                // Unequal lengths count as a difference before any element is compared, so [a]
                // against [a,b] stops after the first match and is Partial.
                bool bFoundDiffs = s.Length != t.Length;
                bool bFoundSame = false;
                int i = 0;
                int j = 0;

                // Merge walk over two sorted arrays: equal elements advance both sides, otherwise
                // the smaller side advances. The walk stops when either side runs out, or once
                // both a match and a difference are seen, because the result can no longer change.
                // [a,b] vs [a,c] gives Partial; [a] vs [b] gives Different; two empty arrays give
                // Same.
                while((i != s.Length)
                        && (j != t.Length)
                        && !(bFoundDiffs && bFoundSame))
                {
                    int compareString = csc.Compare(s[i], t[j]);
                    if(0 == compareString)
                    {
                        // matching pair -- move on
                        ++i;
                        ++j;
                        bFoundSame = true;
                    }
                    else
                    {
                        bFoundDiffs = true;

                        if(compareString < 0)
                            i++;
                        else
                            j++;
                    }
                }

                return !bFoundDiffs ? CompareType.Same
                                    : bFoundSame ? CompareType.Partial
                                                 : CompareType.Different;
            }


            /// <summary>removeFakeEntries</summary>
            /// 
            static private string[] removeFakeEntries(string[] s)
            {
                // A null array becomes empty, and an array with no nulls is returned as the same
                // instance. Otherwise a new array keeps the non-null entries in order, so
                // [x,null,y] gives [x,y].
                if(null == s)
                    return new string[] { };

                int nullCount = 0;
                foreach(string str in s)
                    if(null == str)
                        ++nullCount;

                if(0 == nullCount)
                    return s;


                string[] ret = new string[s.Length - nullCount];
                int index = 0;

                foreach(string str in s)
                    if(null != str)
                        ret[index++] = str;

                return ret;


            }


            void addHardwareValue(ref Simbox.Error e, 
                                         HardwareType index, 
                                         ProbeCallback E)
            {
                try
                {
                    // A thrown exception is appended, with the category name, to the shared errors
                    // field and leaves the slot unchanged. Initialize later turns such a slot into
                    // an empty array, and the remaining probes still run.
                    arrs[(int)index] = removeFakeEntries(E());
                }
                catch(Exception exception)
                {
                    Simbox.Error.append(ref errors,
                            StringTable.GetText303() + index.ToString());
                    Simbox.Error.append(ref errors, exception);
                }
            }


            public Simbox.Error Initialize(string name,
                                     System.Guid hardwareId,
                                     List<string> externalIds)
            {
                Simbox.Error esSimbox = null;
                // The external-id list is kept as the caller's object, not copied. Probe failures
                // are reported through the shared errors field, not the return value.
                this.shortName = name;
                this.HardwareGuid = hardwareId;
                this.ExternalIds = externalIds;

                // Single-value probes are wrapped in a one-element array; a null value becomes an
                // empty array after removeFakeEntries.
                addHardwareValue(ref errors, HardwareType.Cpu,          () => new string[] {HardwareValues.getCpuId()});
                addHardwareValue(ref errors, HardwareType.Memory,       () => new string[] {HardwareValues.getMemory()});
                addHardwareValue(ref errors, HardwareType.MacAddress,   () => HardwareValues.getMacAddress());
                addHardwareValue(ref errors, HardwareType.SystemDrive,  () => new string[] {HardwareValues.getSystemDrive()});
                addHardwareValue(ref errors, HardwareType.VideoCard,    () => HardwareValues.getHardwareId(StringTable.GetText127(), StringTable.GetText140(),
                                                                                new string[] {}));
                addHardwareValue(ref errors, HardwareType.CdRom,        () => HardwareValues.getHardwareId(StringTable.GetText125(), null,
                                                                                new string[] {}));
                addHardwareValue(ref errors, HardwareType.Scsi,         () => HardwareValues.getHardwareId(StringTable.GetText124(), StringTable.GetText318(),
                                                                                new string[]
                                                                                {
                                                                                    StringTable.GetText141(), StringTable.GetText318(), StringTable.GetText319()
                                                                                }));
                addHardwareValue(ref errors, HardwareType.Ide,          () => HardwareValues.getHardwareId(StringTable.GetText126(), StringTable.GetText318(),
                                                                                new string[] {StringTable.GetText318()}));
                addHardwareValue(ref errors, HardwareType.Motherboard,  () => HardwareValues.getMotherboardIds());
                addHardwareValue(ref errors, HardwareType.Uuid,         () => new string[] {HardwareValues.getUuid()});

                // Sort to make compares pairwise
                for(int index = 0; index != (int)HardwareType.Count; ++index)
                {
                    // Missing slots become empty arrays and every other slot is sorted with csc,
                    // the comparer compare uses. The loop stops before Count, which is only a size
                    // marker.
                    if(null == arrs[index])
                        arrs[index] = new string[0];
                    else
                        System.Array.Sort(arrs[index], csc);
                }

                return esSimbox;
            }



            /// <summary>
            /// Reads the hardware values from an encrypted product file
            /// </summary>
            public Simbox.Error Load(string filename,
                                        ref Simbox.Error messages)
            {
                Simbox.Error esSimbox = null;
                // Resets the name, GUID and every category slot so nothing from an earlier load
                // survives. A null slot afterwards means the file had no entry for that category.
                shortName = null;
                HardwareGuid = new System.Guid();

                for(int index = 0; index != (int)HardwareType.Count; ++index)
                    arrs[index] = null; 


                try
                {
                    using(FileStream f = File.OpenRead(filename))
                    {
                        using(Simbox.Crypt d = new Simbox.Crypt(
                                                        f, Simbox.Crypt.Direction.Decrypt))
                        {

                            using(XmlTextReader file =
                                    new XmlTextReader(
                                        d))
                            {
                                // With no resolver, DTDs or external entities referenced by the
                                // file are not fetched.
                                file.XmlResolver = null;

                                // Every element is examined wherever it sits, so the container
                                // element that Save writes needs no handling here.
                                while(file.Read())
                                {
                                    if(file.NodeType == XmlNodeType.Element)
                                    {
                                        if(file.Name == StringTable.GetText304())
                                        {
                                            shortName = file.GetAttribute(StringTable.GetText305());
                                            // A missing or malformed GUID attribute throws, which
                                            // stops reading and is recorded by the outer handler.
                                            HardwareGuid = new System.Guid(file.GetAttribute(StringTable.GetText204()));

                                            // Reads the version attribute of this same root
                                            // element; an undefined version disables the
                                            // system-drive rule for the whole process.
                                            load(file);

                                        }
                                        else if(file.Name == StringTable.GetText306())
                                        {
                                            string sIndex = file.GetAttribute(StringTable.GetText165());
                                            HardwareType index = HardwareType.Cpu;
                                            List<string> entryList = new List<string>();

                                            try
                                            {
                                                // Category names are the HardwareType member names
                                                // that Save writes, so renaming a member changes the
                                                // file format. An unknown name throws
                                                // ArgumentException, which goes into messages and
                                                // leaves that slot null.
                                                index = (HardwareType)
                                                            Enum.Parse(
                                                                typeof(HardwareType),
                                                                sIndex);

                                                // ReadSubtree wraps the same reader, so file's
                                                // NodeType and Name follow R as it advances.
                                                XmlReader R = file.ReadSubtree();

                                                while(R.Read())
                                                {
                                                    if(file.NodeType == XmlNodeType.Element
                                                            && file.Name == StringTable.GetText307())
                                                    {                                                
                                                        entryList.Add(file.ReadElementString());
                                                    }
                                                }

                                                arrs[(int)index] = entryList.ToArray();
                                                // Sorted with csc, like the live values, so compare
                                                // can walk both sides in the same order.
                                                System.Array.Sort(arrs[(int)index], csc);
                                            }
                                            catch(ArgumentException e)
                                            {
                                                Simbox.Error.append(ref messages, 
                                                    StringTable.GetText308() + sIndex + StringTable.GetText309());
                                                Simbox.Error.append(ref messages, e);
                                            }
                                        }
                                        else if(file.Name == StringTable.GetText310())
                                        {
                                            // Exceptions while reading external ids become
                                            // messages, not errors.
                                            ExternalIds = new List<string>();
                                            try
                                            {
                                                var R = file.ReadSubtree();

                                                while(R.Read())
                                                {
                                                    if(file.NodeType == XmlNodeType.Element
                                                            && file.Name == StringTable.GetText307())
                                                    {
                                                        ExternalIds.Add(file.ReadElementString());
                                                    }
                                                }

                                            }
                                            catch(Exception e)
                                            {
                                                Simbox.Error.append(ref messages, e);
                                            }
                                        }
                                    }
                                }
                            }

                            // FlushFinal runs after the XML reader is disposed; a false result is
                            // recorded in the shared errors field with the file name.
                            if(!d.FlushFinal())
                            {
                                Simbox.Error.append(ref errors,
                                    StringTable.GetText311() + filename + StringTable.GetText309());
                            }
                        }
                    }

                    // A file without the root element leaves shortName null, which is an error.
                    // Categories absent from the file only produce a message and are treated as
                    // empty.
                    if(null == this.shortName)
                        Simbox.Error.append(ref errors, StringTable.GetText312());

                    for(int index = 0; index != (int)HardwareType.Count; ++index)
                    {
                        if(null == arrs[index])
                        {
                            arrs[index] = new string[] { };
                            Simbox.Error.append(ref messages, 
                                StringTable.GetText313()
                                + ((HardwareType)index).ToString()
                                + StringTable.GetText309());
                        }
                    }
                }
                catch(Exception e)
                {
                    // Errors from opening, decrypting or parsing the file are recorded in the
                    // shared errors field with the file name; values read before the failure stay
                    // in place.
                    Simbox.Error.append(ref errors, StringTable.GetText314() + filename + StringTable.GetText309());
                    Simbox.Error.append(ref errors, e);
                }



                return esSimbox;
            }

            /// <summary>load</summary>
            /// 
            void load(XmlReader file)
            {
                string sVer = file.GetAttribute(StringTable.GetText315());

                int version = 0;
                // A missing, non-integer or undefined value becomes ProtocolVersionUndefined. "1"
                // maps to ProtocolVersion1, while "2" or "x" map to undefined.
                bool have_version = (false == string.IsNullOrEmpty(sVer))
                                        && int.TryParse(sVer, out version);

                protocol_version = have_version
                                        ? ConvertIntToVersion(version)
                                        : ProtocolVersion.ProtocolVersionUndefined;

                adjust();
            }

            private ProtocolVersion ConvertIntToVersion(int version)
            {
                if(!Enum.IsDefined(typeof(ProtocolVersion), version))
                    return ProtocolVersion.ProtocolVersionUndefined;

                return (ProtocolVersion)version;
            }

            void adjust()
            {
                if(ProtocolVersion.ProtocolVersionUndefined == this.protocol_version)
                    adjust_early_version();
            }
            

            void adjust_early_version()
            {
                HardwareRule w = defWeight[HardwareType.SystemDrive];
                if(null == w)
                    return;

                // Changes the static rule, so every later Compare in the process ignores
                // system-drive differences, including comparisons of files that carry a version.
                // None of these classes re-enable it.
                defWeight[HardwareType.SystemDrive].Enabled = false;
            }


            /// <summary>Save</summary>
            /// 
            public Simbox.Error Save(string filename)
            {
                Simbox.Error esSimbox = null;
                try
                {
                    // Just in case the directory doesn't exist
                    // We'll deal with errors when we create the file
                    System.IO.Directory.CreateDirectory(
                                    System.IO.Path.GetDirectoryName(filename)
                                );

                    using(Stream f = File.Create(filename))
                    {
                        using(Simbox.Crypt file = new Simbox.Crypt(
                                                           f, Simbox.Crypt.Direction.Encrypt))
                        {
                            using(XmlWriter data =
                                                XmlWriter.Create(file,
                                                    Simbox.Util.DefaultXmlWriterSettings))
                            {

                                // Layout: a root element with version, name and GUID attributes,
                                // then a container element, the optional external-id list, and one
                                // element per category, named by its HardwareType member, holding
                                // one entry element per value.
                                data.WriteStartElement(StringTable.GetText304());
                                // Always writes the current version, so later loads of a file
                                // saved here no longer trigger the early-version adjustment.
                                data.WriteAttributeString(StringTable.GetText315(), ((int)currentProtocolVersion).ToString());
                                data.WriteAttributeString(StringTable.GetText305(), shortName);
                                data.WriteAttributeString(StringTable.GetText204(), this.HardwareGuid.ToString());
                                data.WriteStartElement(StringTable.GetText316());

                                if (ExternalIds != null)
                                {
                                    data.WriteStartElement(StringTable.GetText310());
                                    foreach(string s in ExternalIds)
                                    {
                                        data.WriteStartElement(StringTable.GetText307());
                                        data.WriteString(s);
                                        data.WriteEndElement();
                                    }

                                    data.WriteEndElement();
                                }

                                for(int index = 0; index != (int)HardwareType.Count; ++index)
                                {
                                    data.WriteStartElement(StringTable.GetText306());
                                    data.WriteAttributeString(StringTable.GetText165(), ((HardwareType)index).ToString());

                                    // A null category becomes an element with no entries. A null
                                    // value becomes an empty entry element, which Load reads back
                                    // as an empty string.
                                    if(arrs[index] != null)
                                    {
                                        foreach(string s in arrs[index])
                                        {
                                            data.WriteStartElement(StringTable.GetText307());
                                            if(null != s)
                                                data.WriteValue(s);

                                            data.WriteEndElement();
                                        }
                                    }

                                    data.WriteEndElement();
                                }

                                // Closes the container, then the root.
                                data.WriteEndElement();
                                data.WriteEndElement();
                            } // using XmlWriter

                            // The XmlWriter's using block has already disposed it, so all XML has
                            // reached the crypt stream before this final flush.
                            file.FlushFinal();

                        }
                    }
                }
                catch(Exception e)
                {
                    // Failures go to the shared errors field; the returned value does not carry
                    // them.
                    Simbox.Error.append(ref errors,
                            StringTable.GetText317());
                    
                    Simbox.Error.append(ref errors, e);
                }


                return esSimbox;
            }


            /// <summary>
            /// Penalty pair for one category: the first constructor argument applies when the
            /// values share nothing, the second when they overlap partly. Every rule starts
            /// enabled.
            /// </summary>
            private class HardwareRule
            {
                public int DifferentPenalty;
                public int PartialPenalty;
                public bool Enabled;


                public HardwareRule(int w, int f)
                {
                    this.DifferentPenalty = w;
                    this.PartialPenalty = f;
                    this.Enabled = true;
                }
               
            }


            private delegate string[] ProbeCallback();

            private enum CompareType
            {
                Same = 0,
                Partial = 1,
                Different = 2
            }

            /// <summary>
            /// Indexes arrs and defWeight. Count is the sentinel used for sizes and loop bounds and
            /// has no probe or rule. Member names are stored in the files.
            /// </summary>
            private enum HardwareType
            {
                Cpu = 0,
                Memory,
                MacAddress,
                SystemDrive,
                CdRom,
                VideoCard,
                Scsi,
                Ide,
                Motherboard,
                Uuid,
                Count
            }

            /// <summary>
            /// Stored as an integer in the version attribute; values not defined here load as
            /// undefined.
            /// </summary>
            private enum ProtocolVersion
            {
                ProtocolVersionUndefined = 0,
                ProtocolVersion1 = 1
            }

            static Dictionary<HardwareType, HardwareRule> defWeight
                                    = new Dictionary<HardwareType, HardwareRule>();

            /// <summary>
            /// Used for every sort and every name or value comparison. Because it follows the
            /// current culture, ordering and case folding can differ between cultures.
            /// </summary>
            static StringComparer csc
                        = StringComparer.CurrentCultureIgnoreCase;

            /// <summary>
            /// One sorted value array per category, indexed by HardwareType. A slot is null only
            /// between a Load reset and the end of loading, or before Initialize fills it.
            /// </summary>
            string[][]  arrs = new string[(int)HardwareType.Count][];
        }
    }
}
