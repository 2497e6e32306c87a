/*
 * Holds one scenario license entry. ReadXml fills it from an element of a license XML document,
 * and WriteXml writes the same shape back: required attributes are checked on read and optional
 * ones get defaults. ResolveFiles then turns the stored file names into paths through the
 * LicenseManager for this license file. ValidateRevision opens the resolved scenario archive with
 * ReadHeader to check its guid and take its revision. ToScenarioInfo and ToPatientCaseInfo turn
 * the record into client display objects, and the static helpers read and write the encrypted zip
 * archives.
 */
using System;
using System.IO;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using System.Globalization;
using Simbox;
using Simbox.Client;
using Simbox.Scenario;
using System.Text;
using Resources.Strings;

namespace Licensing
{
    /// <summary>
    ///  Simbox Scenario License
    /// </summary>
    internal sealed class ScenarioRecord
    {
        // delivered in xml
        public string Guid;
        public int Version;
        public string Group;
        public string Sku;
        /// <summary>
        /// A UTC instant; DateTime.MaxValue when the XML has no expiry attribute, which keeps the
        /// record out of IsStale and out of the date display.
        /// </summary>
        public DateTime Expiry;
        public string LicenseId;
        public string PatientCaseId;
        public string ScenarioTitle;
        public string ScenarioChecksum;
        public string ScenarioFileName;
        public string MaterialTitle;
        public string MaterialChecksum;
        public string MaterialFileName;
        /// <summary>
        /// Not read from the XML; ReadXml derives it from the extension of ScenarioFileName.
        /// </summary>
        public bool IsScenarioArchive;

        /// <summary>
        /// Passed to LicenseManager.GetInstance on every GetManager call to pick the manager for
        /// this license file.
        /// </summary>
        private string licenseFileName;

        /// <summary>
        /// Filled after reading: ResolveFiles sets the two paths, and ValidateRevision sets
        /// Revision from the archive header.
        /// </summary>
        public int Revision;
        public string ScenarioPath;
        public string MaterialPath;
        public const string StoreFileName = "simstore.xml.cy8";

        public ScenarioRecord(string filenameOnDisk)
        {
            licenseFileName = filenameOnDisk;
        }

        private LicenseManager GetManager()
        {
            return LicenseManager.GetInstance(licenseFileName);
        }
        /// <summary>
        /// A record turns stale only once more than 24 hours have passed since Expiry, so it stays
        /// usable for a day after expiry. For example, Expiry at 10:00 UTC and now at 10:30 the
        /// next day gives 24.5 hours, which is stale. With Expiry at DateTime.MaxValue the
        /// difference is negative, so it is never stale.
        /// </summary>
        public bool IsStale()
        {
            return (DateTime.UtcNow - this.Expiry).TotalHours > 24d;
        }

        /// <summary>
        /// The expiry text has three cases. A stale record gets the GetText153 text. Otherwise, if
        /// fewer than 400 days remain (this includes the negative days of the 24-hour grace), it
        /// gets GetText154 followed by the local-time expiry formatted with GetText155. In every
        /// other case, such as a DateTime.MaxValue expiry, it gets the GetText4 value and no date
        /// is formatted.
        /// </summary>
        public ScenarioInfo ToScenarioInfo()
        {
            ScenarioInfo si = new ScenarioInfo();
            si.guid = this.Guid;
            si.name = Path.GetFileNameWithoutExtension(this.ScenarioFileName);
            si.group = this.Group;
            si.expired = this.IsStale();
            if (si.expired)
            {
                si.expireInfo = StringTable.GetText153();
            }
            else if ((this.Expiry - DateTime.UtcNow).TotalDays < 400d)
            {
                si.expireInfo = StringTable.GetText154() + this.Expiry.ToLocalTime().ToString(StringTable.GetText155(), CultureInfo.CurrentCulture);
            }
            else
            {
                si.expireInfo = StringTable.GetText4();
            }

            // These paths come from ResolveFiles, so call it first; before that they are null, and
            // a missing file gives the GetText4 value.
            si.scenarioFilenameOnDisk = this.ScenarioPath;
            si.materialFilenameOnDisk = this.MaterialPath;

            return si;
        }

        /// <summary>
        /// Uses the same expiry rules as ToScenarioInfo. The id is the GetText4 value rather than
        /// PatientCaseId, and no material path is carried.
        /// </summary>
        public PatientCaseInfo ToPatientCaseInfo()
        {
            PatientCaseInfo pi = new PatientCaseInfo();
            pi.guid = this.Guid;
            pi.name = Path.GetFileNameWithoutExtension(ScenarioFileName);
            pi.id = StringTable.GetText4();
            pi.expired = this.IsStale();
            if (pi.expired)
            {
                pi.expireInfo = StringTable.GetText153();
            }
            else if ((Expiry - DateTime.UtcNow).TotalDays < 400d)
            {
                pi.expireInfo = StringTable.GetText154() + Expiry.ToLocalTime().ToString(StringTable.GetText155(), CultureInfo.CurrentCulture);
            }
            else
            {
                pi.expireInfo = StringTable.GetText4();
            }

            pi.scenarioFilenameOnDisk = this.ScenarioPath;

            return pi;
        }

        /// <summary>
        /// Writes the record as one element whose attributes mirror those ReadXml reads, with
        /// Expiry as Unix time. Two child elements of the same name follow, told apart by the
        /// GetText165 attribute: the scenario one carries the record's own element name as its
        /// value, and the material one carries GetText169.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            try
            {
                writer.WriteStartElement(StringTable.GetText156());
                writer.WriteAttributeString(StringTable.GetText157(), Guid);
                writer.WriteAttributeString(StringTable.GetText158(), Version.ToString());
                writer.WriteAttributeString(StringTable.GetText159(), Group);
                writer.WriteAttributeString(StringTable.GetText160(), Sku);
                writer.WriteAttributeString(StringTable.GetText161(), Util.DateTimeToUnixTime(Expiry).ToString());
                // LicenseId and PatientCaseId are left out when they hold the GetText4 value,
                // which is the default ReadXml gives them when absent.
                if (LicenseId != StringTable.GetText4()) writer.WriteAttributeString(StringTable.GetText162(), LicenseId);
                if (PatientCaseId != StringTable.GetText4()) writer.WriteAttributeString(StringTable.GetText163(), PatientCaseId);

                writer.WriteStartElement(StringTable.GetText164());
                writer.WriteAttributeString(StringTable.GetText165(), StringTable.GetText156());
                writer.WriteAttributeString(StringTable.GetText166(), ScenarioTitle);
                writer.WriteAttributeString(StringTable.GetText167(), ScenarioChecksum);
                writer.WriteAttributeString(StringTable.GetText168(), ScenarioFileName);
                writer.WriteEndElement();

                writer.WriteStartElement(StringTable.GetText164());
                writer.WriteAttributeString(StringTable.GetText165(), StringTable.GetText169());
                writer.WriteAttributeString(StringTable.GetText166(), MaterialTitle);
                writer.WriteAttributeString(StringTable.GetText167(), MaterialChecksum);
                writer.WriteAttributeString(StringTable.GetText168(), MaterialFileName);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
            catch (Exception ex)
            {
                // Any writer failure is logged and surfaced as AccessDeniedException, so callers
                // see a single exception type.
                Logger.LogException(ex);
                throw new AccessDeniedException();
            }
        }

        /// <summary>
        /// Expects the reader positioned on the record element: attributes are read from the
        /// current node, then Read walks through the child elements until the matching end element.
        /// Guid, Version and Sku are required, and a missing one or one equal to the GetText4 value
        /// throws CorruptedDataException. Group, LicenseId and PatientCaseId default to the
        /// GetText4 value.
        /// </summary>
        public void ReadXml(XmlTextReader reader)
        {
            try
            {
                Guid = reader.GetAttribute(StringTable.GetText157());
                if (Guid == null || Guid == StringTable.GetText4())
                {
                    Logger.WriteLine(StringTable.GetText170());
                    throw new CorruptedDataException();
                }
                // validate as guid
                new System.Guid(Guid);

                var val = reader.GetAttribute(StringTable.GetText158());
                if (val == null || val == StringTable.GetText4())
                {
                    Logger.WriteLine(StringTable.GetText171());
                    throw new CorruptedDataException();
                }
                // Convert.ToInt32 throws on non-numeric text; the outer catch turns that, like a
                // malformed Guid, into CorruptedDataException.
                Version = Convert.ToInt32(val);

                Sku = reader.GetAttribute(StringTable.GetText160());
                if (Sku == null || Sku == StringTable.GetText4())
                {
                    Logger.WriteLine(StringTable.GetText172());
                    throw new CorruptedDataException();
                }

                Group = reader.GetAttribute(StringTable.GetText159()) ?? StringTable.GetText4();

                // An absent or empty expiry means no expiry, stored as DateTime.MaxValue;
                // otherwise the number is converted by Util.UnixTimeToDateTime.
                var t = reader.GetAttribute(StringTable.GetText161());
                if (string.IsNullOrEmpty(t))
                {
                    Expiry = DateTime.MaxValue;
                }
                else
                {
                    Expiry = Util.UnixTimeToDateTime(Convert.ToInt64(t));
                }

                LicenseId = reader.GetAttribute(StringTable.GetText162()) ?? StringTable.GetText4();

                PatientCaseId = reader.GetAttribute(StringTable.GetText163()) ?? StringTable.GetText4();
                // loop reader until end element
                while (reader.Read())
                {
                    // Child elements are matched by their GetText165 attribute; a later element of
                    // the same type overwrites the values taken from an earlier one.
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == StringTable.GetText164())
                    {
                        if (reader.GetAttribute(StringTable.GetText165()) == StringTable.GetText156())
                        {
                            ScenarioTitle = reader.GetAttribute(StringTable.GetText166());
                            ScenarioChecksum = reader.GetAttribute(StringTable.GetText167());
                            ScenarioFileName = reader.GetAttribute(StringTable.GetText168());
                        }
                        if (reader.GetAttribute(StringTable.GetText165()) == StringTable.GetText169())
                        {
                            MaterialTitle = reader.GetAttribute(StringTable.GetText166());
                            MaterialChecksum = reader.GetAttribute(StringTable.GetText167());
                            MaterialFileName = reader.GetAttribute(StringTable.GetText168());
                        }
                    }

                    // end reached
                    if (reader.NodeType == XmlNodeType.EndElement && reader.Name == StringTable.GetText156())
                        break;
                }

                // After the loop only the scenario file name is required. Titles, checksums and
                // all material fields fall back to the GetText4 value, so a record without
                // material still reads successfully.
                if (ScenarioTitle == null) ScenarioTitle = StringTable.GetText4();
                if (ScenarioChecksum == null) ScenarioChecksum = StringTable.GetText4();

                if (ScenarioFileName == null || ScenarioFileName == StringTable.GetText4())
                {
                    Logger.WriteLine(string.Format(StringTable.GetText173(), Guid));
                    throw new CorruptedDataException();
                }

                if (MaterialTitle == null) MaterialTitle = StringTable.GetText4();
                if (MaterialChecksum == null) MaterialChecksum = StringTable.GetText4();
                if (MaterialFileName == null) MaterialFileName = StringTable.GetText4();

                // ToLower makes the extension comparison with GetText174 ignore case.
                IsScenarioArchive = Path.GetExtension(ScenarioFileName).ToLower() == StringTable.GetText174();
            }
            catch (CorruptedDataException)
            {
                // A CorruptedDataException is rethrown unchanged so it is not logged twice; every
                // other failure is logged and converted.
                throw;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                throw new CorruptedDataException();
            }
        }

        /// <summary>
        /// Asks the LicenseManager for this license file to build the data path and backup path
        /// from each file name and the Guid. A path whose file does not exist is replaced by the
        /// GetText4 value, which ValidateRevision treats as nothing to check.
        /// </summary>
        public void ResolveFiles(string licenselocation, string licenseTokenLocation)
        {
            ScenarioPath = GetManager().GetDataFilePath(ScenarioFileName, Guid);
            if (!File.Exists(ScenarioPath))
            {
                ScenarioPath = StringTable.GetText4();
            }
            MaterialPath = GetManager().GetBackupFilePath(MaterialFileName, Guid);
            if (!File.Exists(MaterialPath))
            {
                MaterialPath = StringTable.GetText4();
            }
        }

        /// <summary>
        /// Requires ResolveFiles first. Fails with CorruptedDataException when the archive header's
        /// guid differs from this record's Guid, so an archive belonging to another record is
        /// rejected. Only on a match is Revision taken from the header.
        /// </summary>
        public void ValidateRevision()
        {
            if (ScenarioPath == StringTable.GetText4())
                return;
            ScenarioHeader header = ReadHeader(ScenarioPath);
            if (header == null)
            {
                throw new CorruptedDataException();
            }
            if (header.guid != new System.Guid(Guid))
            {
                Logger.WriteLine(string.Format(StringTable.GetText175(), StringTable.GetText176(), ScenarioPath));
                throw new CorruptedDataException();
            }
            Revision = header.revision;
        }

        /// <summary>
        /// Opens the zip with the password from Util.GetZipPassword, reads the GetText176 entry
        /// through a decrypting Crypt stream, and parses it with fromXml. A false result from
        /// fromXml or FlushFinal counts as corruption. Every failure ends as
        /// CorruptedDataException; other exceptions are first logged with the path.
        /// </summary>
        public static ScenarioHeader ReadHeader(string instancePath)
        {
            ScenarioHeader header = new ScenarioHeader();

            try
            {
                using (ZipFile zip = new ZipFile(instancePath)) {
                zip.Password = Util.GetZipPassword();
                using (Stream instanceStream = ZipHelper.OpenEntryStream(zip, StringTable.GetText176()))
                {
                    using (Crypt crypt = new Crypt(instanceStream, Crypt.Direction.Decrypt))
                    {
                        if (!header.fromXml(new XmlTextReader(crypt)))
                        {
                            throw new CorruptedDataException();
                        }
                        if (!crypt.FlushFinal()) throw new CorruptedDataException();
                    }
                }
                }
            }
            catch (CorruptedDataException)
            {
                throw;
            }
            catch
            {
                Logger.WriteLine(StringTable.GetText177() + instancePath);
                throw new CorruptedDataException();
            }
            return header;
        }

        // generates scenario / patientcase info instance
        public static ZipOutputStream WriteArchive(string instancePath, string scenarioFilenameWithoutExt, ScenarioHeader header)
        {
            // Each entry is first encrypted into a MemoryStream so its final Length is known for
            // ZipEntry.Size before PutNextEntry. The zip stream is returned still open, so the
            // caller can add entries and must close it. On a failure other than
            // AccessDeniedException the error is only logged, and the partly written stream is
            // returned, or null if creation failed.
            ZipOutputStream zipOut = null;
            try
            {
                zipOut = ZipHelper.CreateZipStream(instancePath);
                byte[] buf = new byte[256];
                {
                    using (Stream instanceManifestStream = new MemoryStream())
                    {
                        using (Crypt cryptStream = new Crypt(instanceManifestStream, Crypt.Direction.Encrypt))
                        {
                            XmlWriterSettings settings = new XmlWriterSettings();
                            settings.Encoding = System.Text.Encoding.UTF8;
                            settings.Indent = true;
                            settings.IndentChars = StringTable.GetText178();
                            using (XmlWriter writer = XmlWriter.Create(cryptStream, settings))
                            {
                                header.asXml(writer);
                            }
                            // The header entry must finish encrypting: a false FlushFinal raises
                            // AccessDeniedException, which the catch below passes on unchanged.
                            if (!cryptStream.FlushFinal()) throw new AccessDeniedException();
                        }

                        var entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(StringTable.GetText176());
                        entry.DateTime = DateTime.Now;
                        entry.Size = instanceManifestStream.Length;
                        zipOut.PutNextEntry(entry);
                        // Rewinds the buffer, which the writes left at its end, before copying it
                        // into the zip entry.
                        instanceManifestStream.Seek(0, SeekOrigin.Begin);
                        ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(instanceManifestStream, zipOut, buf);
                        zipOut.CloseEntry();
                    }

                    using (Stream guidStream = new MemoryStream())
                    {
                        using (Crypt cryptStream = new Crypt(guidStream, Crypt.Direction.Encrypt))
                        {
                            // The second entry holds the 16 guid bytes followed by the UTF-8 file
                            // name without extension, encrypted together. For a name like "Case"
                            // that is 16 + 4 = 20 bytes before encryption.
                            byte[] guidData = header.guid.ToByteArray();
                            cryptStream.Write(guidData, 0, guidData.Length);

                            byte[] statickeyData = System.Text.Encoding.UTF8.GetBytes(scenarioFilenameWithoutExt);
                            cryptStream.Write(statickeyData, 0, statickeyData.Length);

                            cryptStream.FlushFinal();
                        }

                        var entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(StringTable.GetText179());
                        entry.DateTime = DateTime.Now;
                        entry.Size = guidStream.Length;
                        zipOut.PutNextEntry(entry);
                        guidStream.Seek(0, SeekOrigin.Begin);
                        ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(guidStream, zipOut, buf);
                        zipOut.CloseEntry();
                    }

                }
            }
            catch (AccessDeniedException)
            {
                throw;
            }
            catch(Exception ex)
            {
                Logger.LogExceptionWithContext(ex, StringTable.GetText180());
            }
            return zipOut;
        }

        // reads instance name from guid, aka the original file name
        public static string ReadEntryText(string instanceFilename)
        {
			// Reads the GetText181 entry in 256-byte chunks, decodes each chunk as UTF-8 and
			// appends it, and stops when Read returns 0.
			StringBuilder sb = new StringBuilder ();
            try { 
				Encoding u8Encoding = Encoding.UTF8;

                using (ZipFile zip = new ZipFile(instanceFilename)) {
                zip.Password = Util.GetZipPassword();
                using (Stream guidStream = ZipHelper.OpenEntryStream(zip, StringTable.GetText181()))
                {
                	int read = 0;
	                byte[] buf = new byte[256];

                    do
                    {
                        read = guidStream.Read (buf, 0, 256);
                        if (read == 0)
							break;

						string u8Part = u8Encoding.GetString (buf, 0, read);
						sb.Append (u8Part);
                    }
                    while (read!=0);

                    guidStream.Close ();
                    
                }
                }
            }
            catch (CorruptedDataException) { }
            catch (Exception ex)
            {
                // Other failures are logged with the file name and rethrown as
                // CorruptedDataException.
                Logger.LogExceptionWithContext(ex, StringTable.GetText182() + instanceFilename);
                throw new CorruptedDataException();
            }

            // Reached normally or after a swallowed CorruptedDataException, in which case only the
            // text read so far is returned.
            return sb.ToString();
        }
    }
}
