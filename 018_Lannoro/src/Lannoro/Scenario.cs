/*
 * Reads and writes scenario packages, which are password-protected zip archives whose entries may
 * be encrypted through Crypt. getInfo finds one descriptive entry from a fixed list of names,
 * decrypts it if needed and parses it as text lines or XML into an Info. encryptScenario writes a
 * new archive that begins with an encrypted ScenarioHeader entry and then takes each input entry
 * in order, recursing into nested .seax archives, encrypting scenario files and copying the rest.
 * Both first pass input through checkPackageFormat and collect problems in an Error instead of
 * throwing, for the exception types they catch.
 */
using Hashing;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Simbox.Scenario
{
		/// <summary>
		/// Per-scenario values stored encrypted as encoding.info by encryptScenario; the guid is
		/// also written in front of each encrypted scenario file.
		/// </summary>
		public class ScenarioHeader
		{
			public Guid guid;
			public int revision;
			public bool practice;
			public bool tweakable;
			public bool tweakableTranslation;
			public bool tweaked;
			
			/// <summary>
			/// Emits a self descriptive element.
			/// </summary>
			/// <param name="w"></param>
			public void asXml(XmlWriter w)
			{
				// Flags are written as "1" or "0", the only spellings attributeToBool reads back.
				w.WriteStartElement("scenario");
				w.WriteAttributeString("guid", guid.ToString());
				w.WriteAttributeString("revision", revision.ToString());
				w.WriteAttributeString("practice", practice ? "1" : "0");
				w.WriteAttributeString("tweakable", tweakable ?"1" : "0");
				w.WriteAttributeString("tweakableTranslation", tweakableTranslation ? "1" : "0");
				w.WriteAttributeString("tweaked", tweaked ? "1" : "0");
				w.WriteEndElement();
			}
			
			/// <summary>
			/// Initialize this class with the attributes from
			/// Reader node.
			/// </summary>
			/// <param name="r"></param>
			/// <returns>true on success</returns>
			public bool fromXml(XmlTextReader r)
			{
				// Scans forward to the first scenario element. If reading its attributes throws,
				// e.g. a missing or malformed guid or a non-numeric revision, guid, revision,
				// practice and tweaked are reset and the scan goes on to later elements; the
				// result is true only if one element parsed fully.
				bool found = false;
				while (r.Read()) {
					if (r.NodeType == XmlNodeType.Element && r.Name == "scenario") {
						try {
							this.guid = new Guid(r.GetAttribute("guid"));
							this.revision = Convert.ToInt32(r.GetAttribute("revision"));
							this.tweakable = attributeToBool(r.GetAttribute("tweakable"), false);
							this.tweakableTranslation = attributeToBool(r.GetAttribute("tweakableTranslation"), false);
							this.tweaked = attributeToBool(r.GetAttribute("tweaked"), false);
							this.practice = attributeToBool(r.GetAttribute("practice"), false);
							found = true;
						} catch {
							// encryption broken or not applicable
							this.guid = new Guid();
							this.revision = -1;
							this.practice = false;
							this.tweaked = false;
							// keep going to avoid throwing anything
							continue;
						}
						break;
					}
				}
				return found;
			}
			
			private static bool attributeToBool(string attribValue, bool defaultResult)
			{
				// Only a single "0" or "1" is recognized; null, "true" or "10" give defaultResult.
				if (attribValue != null && attribValue.Length == 1) {
					if (attribValue[0] == '0') {
						return false;
					} else if (attribValue[0] == '1') {
						return true;
					}
				}
				return defaultResult;
			}
		}
	/// <summary>
	/// Scenario help functions.
	/// </summary>
	public static class Scenario
	{
		
		public class Info
		{
			public string codeType;
			public double? codeVersion;
			public double? editorVersion;
			public string editorBuild;
			public string userConversion;
		}
		
		/// <summary>
		/// Get information about the encryption of a simulation.
		/// </summary>
		public static Error getInfo(Stream inputStream, out Info scenarioInfo)
		{
			// Assigned first so the out parameter is set on every path, including errors and
			// caught exceptions.
			scenarioInfo = new Info();
			Error error = null;
			try
			{
				Error.append(ref error, checkPackageFormat(inputStream));
				if (Error.ok(error)) {
					using (ZipFile zFile = new ZipFile(inputStream))
					{
						// The caller keeps inputStream; disposing zFile leaves it open.
						zFile.IsStreamOwner = false;
						zFile.Password = Util.GetZipPassword();

						bool codeTxt = true;
						bool simCode = true;

						// The first name found decides the format: Scenario.seax or
						// Scenario_encrypted.seax means encrypted text, scenario.sea plain text,
						// scenario_encrypted.sea encrypted XML, and simcode.txt plain XML.
						ZipEntry entry = zFile.GetEntry("Scenario.seax");
						if (entry == null) {
							entry = zFile.GetEntry("Scenario_encrypted.seax");
						}
						if (entry == null) {
							entry = zFile.GetEntry("scenario.sea");
							if (entry == null) {
								entry = zFile.GetEntry("scenario_encrypted.sea");
								if (entry == null) {
									entry = zFile.GetEntry("simcode.txt");
									if (entry == null) {
										Error.append(ref error, "No simulation file found");
									}
									else
									{
										simCode = false;
										codeTxt = false;
									}
								}
								else
								{
									simCode = true;
									codeTxt = false;
								}
							}
							else
							{
								simCode = false;
								codeTxt = true;
							}
						}
						else
						{
							simCode = true;
							codeTxt = true;
						}
						
						if (Error.ok(error)) {
							using (Stream entryStream = zFile.GetInputStream(entry))
							{
								using (Stream inputStreamo = simCode ? new Crypt(entryStream, Crypt.Direction.Decrypt) : entryStream)
								{
									if (simCode) {
										// skip guid
										byte[] guidBuffer = new Guid().ToByteArray();
										// Encrypted scenario files begin with the 16 byte guid
										// that encryptScenario writes before the content; it is
										// read and discarded.
										inputStreamo.Read(guidBuffer, 0, guidBuffer.Length);
									}
									
									if (codeTxt) {
										using (StreamReader r = new StreamReader(inputStreamo, Encoding.ASCII, true)) {
											const string simcode = "Lannoro";
											const string apicode = "API";
											const string userConv = "UserConv=";
											int encodeInformation = 0;
											// Each of the three recognized prefixes sets one bit
											// of encodeInformation, and reading stops once all
											// three (1|2|4 = 7) were seen; a missing line leaves
											// its fields null.
											while (false == r.EndOfStream) {
												string line = r.ReadLine();
												if (line.StartsWith(simcode)) {
													// Example: "Lannoro 8.1 - Pro" splits into "8.1 "
													// and " Pro", giving codeVersion 8.1 and codeType
													// "Pro"; anything but two non-empty parts is
													// reported as a wrong encoding line.
													string[] s = line.Substring(simcode.Length).Trim().Split(new char[]{'-'}, StringSplitOptions.RemoveEmptyEntries);
													if (s.Length == 2) {
														try {
															scenarioInfo.codeVersion = double.Parse(s[0].Trim(), System.Globalization.CultureInfo.InvariantCulture);
														}
														catch (FormatException fe)
														{
															Error.append(ref error, "Found wrong product version: " + line);
															Error.append(ref error, fe);
														}
														scenarioInfo.codeType = s[1].Trim();
													} else {
														Error.append(ref error, "Wrong encoding line: " + line);
													}
													encodeInformation |= 1;
												} else if (line.StartsWith(apicode)) {
													// Example: "API 3.2 b77" gives version "3.2 b77", so
													// editorVersion 3.2 and editorBuild "b77"; a value
													// without a space is reported.
													string version = line.Substring(apicode.Length).Trim();
													int iSpace = version.IndexOf(' ');
													if (iSpace < 0) {
														Error.append (ref error, "Wrong SIMCODE.txt API code: " + line);
													}
													else
													{
														scenarioInfo.editorBuild = version.Substring(iSpace + 1).Trim();
														try {
															scenarioInfo.editorVersion = Convert.ToDouble (version.Substring (0, iSpace), System.Globalization.CultureInfo.InvariantCulture);
														} catch (FormatException fe) {
															Error.append (ref error, "Found wrong application version: " + line);
															Error.append (ref error, fe);
														}
													}
													encodeInformation |= 2;
												} else if (line.StartsWith(userConv)) {
													scenarioInfo.userConversion = line.Substring(userConv.Length).Trim();
													encodeInformation |= 4;
												}
												if (encodeInformation == 7) {
													break;
												}
											}
										}
									} else {
										using (XmlTextReader r = new XmlTextReader(inputStreamo)) {
											r.XmlResolver = null;
											while (r.Read()) {
												// Only the first LannoroIndex element is used;
												// editorBuild gets the element name as a marker, and
												// a missing Version attribute converts to 0 rather
												// than failing.
												if (r.NodeType == XmlNodeType.Element && r.Name == "LannoroIndex") {
													scenarioInfo.editorBuild = "LannoroIndex";
													scenarioInfo.codeType = r.GetAttribute("Type");
													try {
														scenarioInfo.codeVersion = Convert.ToDouble(r.GetAttribute("Version"), System.Globalization.CultureInfo.InvariantCulture);
														break;
													} catch (FormatException fe) {
														Error.append(ref error, "Wrong encoding version numbers: ");
														Error.append(ref error, fe);
														break;
													} catch (OverflowException oe) {
														Error.append(ref error, "Wrong encoding version numbers: ");
														Error.append(ref error, oe);
														break;
													}
												}
											}
										}
									}

									// Finishing the decrypting Crypt runs its hash check; the
									// result is not used, so getInfo reports only format and parse
									// errors.
									if ((inputStreamo is Crypt)) {
										((Crypt)inputStreamo).FlushFinal();
									}
								}
							}
						}
					}
				}
			}
			catch (XmlException xe)
			{
				// Only the listed exception types become Error entries; other exceptions reach the
				// caller.
				Error.append(ref error, xe);
			}
			catch (OverflowException oe)
			{
				Error.append(ref error, oe);
			}
			catch (ZipException ze)
			{
				Error.append(ref error, ze);
			}
			catch (IOException ioe)
			{
				Error.append(ref error, ioe);
			}
			catch (InvalidOperationException ioe)
			{
				Error.append(ref error, ioe);
			}
			catch (IndexOutOfRangeException ioore)
			{
				Error.append(ref error, ioore);
			}
			
			return error;
		}
		
		/// <summary>
		/// Take a regular, uncoded Lannoro5 or 8 archive and
		/// transform it into an encrypted Lannoro archive. The
		/// input archive is not modified. Within the output archive
		/// it is guaranteed that the file order stays the same.
		/// </summary>
		/// <param name="scenarioHeader"></param>
		/// <param name="inputStream"></param>
		/// <param name="outputStream"></param>
		/// <returns></returns>
		public static Error encryptScenario(ScenarioHeader scenarioHeader, Stream inputStream, Stream outputStream)
		{
			Error error = null;
			try
			{
				Error.append(ref error, checkPackageFormat(inputStream));
				if (Error.ok(error)) {
					using (ZipOutputStream zOut = new ZipOutputStream(outputStream))
					{
						zOut.Password = Util.GetZipPassword();
						zOut.IsStreamOwner = false;
						zOut.SetLevel(3);
	
						const int CopyBufferSize = 1024;
						byte[] copyBuffer = new byte[CopyBufferSize];
	
						// Copy data in the order it is in the original file.
						using (Stream memoryStream = new MemoryStream())
						{
							// The header is encrypted into memory first, so its full length,
							// including the hash FlushFinal appends, is known and can be stored as
							// the entry size.
							using (Crypt cryptStream = new Crypt(memoryStream, Crypt.Direction.Encrypt))
							{
								using (XmlWriter w = XmlWriter.Create(cryptStream, Util.DefaultXmlWriterSettings))
								{
									scenarioHeader.asXml(w);
								}
								cryptStream.FlushFinal();
							}
							
							ZipEntry entry = new ZipEntry("encoding.info");
							entry.DateTime = DateTime.Now;
							entry.Size = memoryStream.Length;
							zOut.PutNextEntry(entry);
							// Writing left the memory stream at its end; rewind before copying it
							// into the archive.
							memoryStream.Seek(0, SeekOrigin.Begin);
							// writes into zOut.
							ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(memoryStream, zOut, copyBuffer);
							zOut.CloseEntry();
						}

                        using (ZipFile zin = new ZipFile(inputStream))
						{
							zin.IsStreamOwner = false;
							// Entries are visited in archive order and each is written once, so
							// the output keeps the input order after the leading encoding.info.
							foreach (ZipEntry entry in zin) {
								if (entry.IsFile) {
									string name = entry.Name.ToLowerInvariant();
									// .seax entries are handled as nested archives: buffered into
									// a seekable MemoryStream and run through encryptScenario with
									// the same header, so the nested result gets its own
									// encoding.info and its errors are appended here.
									bool isContentFile = isSeaxType(name);
									if (isContentFile) {
										ZipEntry toSimCode = new ZipEntry(entry.Name);
										toSimCode.DateTime = entry.DateTime;
										// Create a new memory stream that will be encrypted
										// and compressed.
										using (MemoryStream encMemoryStream = new MemoryStream()) {
											// Encryption assumed and done on-the-fly.
											// scenario inputstream from memory
											using (Stream contentInputStream = new MemoryStream()) {
												ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(zin.GetInputStream(entry), contentInputStream, copyBuffer);
												contentInputStream.Seek(0, SeekOrigin.Begin);
												Error.append(ref error, encryptScenario(scenarioHeader, contentInputStream, encMemoryStream));
											}
											encMemoryStream.Seek(0, SeekOrigin.Begin);

											// Set the data for output, add it to zOut zip stream
											toSimCode.Size = encMemoryStream.Length;
											toSimCode.IsUnicodeText = true;
											zOut.PutNextEntry(toSimCode);
											ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(encMemoryStream, zOut, copyBuffer);
											zOut.CloseEntry();
										}
									} else {
										// name is lower-cased, so the literal simcode.txt match
										// ignores case, while output entries keep the original
										// entry.Name.
										bool isScenarioFile = name.EndsWith(Localization.Messages.x()) || name == Localization.Messages.Y() || name == "simcode.txt";
										
										// Always encrypt scenario files.
										if (isScenarioFile || name.EndsWith(Localization.Messages.y())) {
											// Create different name with encrypted content anyway
											ZipEntry toOtherSimCode = new ZipEntry(entry.Name + ".encrypted");
											toOtherSimCode.DateTime = entry.DateTime;
											using (MemoryStream memoryStream = new MemoryStream())
											{
												using (Crypt crypt = new Crypt(memoryStream, Crypt.Direction.Encrypt))
												{
													if (isScenarioFile) {
														byte[] guid = scenarioHeader.guid.ToByteArray();
														crypt.Write(guid, 0, guid.Length);
													}
													ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(zin.GetInputStream(entry), crypt, copyBuffer);
													// Flushes the last cipher block and appends the
													// hash; it runs before memoryStream.Length is taken
													// as the entry size.
													crypt.FlushFinal();
												}
												toOtherSimCode.Size = memoryStream.Length;
												toOtherSimCode.IsUnicodeText = true;

												zOut.PutNextEntry(toOtherSimCode);
												memoryStream.Seek(0, SeekOrigin.Begin);
												ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(memoryStream, zOut, copyBuffer);
												zOut.CloseEntry();
											}
										} else {
											// Files of non-scenario type (images, videos) are just
											// copied.
											// Copy decompressed stream to compression stream.
											ZipEntry outEntry = new ZipEntry(entry.Name);
											outEntry.DateTime = entry.DateTime;
											outEntry.Size = entry.Size;
											outEntry.IsUnicodeText = true;
											zOut.PutNextEntry(outEntry);
											ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(zin.GetInputStream(entry), zOut, copyBuffer);
											zOut.CloseEntry();
										}
									}
								}
							}
						}
						// Close writes the archive directory; with IsStreamOwner false,
						// outputStream stays open for the caller.
						zOut.Close();
					}
				}
			}
			catch (ZipException ze)
			{
				Error.append(ref error, ze);
			}
			catch (IOException ioe)
			{
				Error.append(ref error, ioe);
			}
			catch (InvalidOperationException ioe)
			{
				Error.append(ref error, ioe);
			}
			catch (IndexOutOfRangeException ioore)
			{
				Error.append(ref error, ioore);
			}
			
			return error;
		}
		
		// Identify scenario file information format.
		private static bool isSeaxType(string fileName)
		{
			return fileName.EndsWith(".seax");
		}
		
		// Refuse encryption of LAS codes.
		private static Error checkPackageFormat(Stream inputStream)
		{
			Error error = null;
			byte[] maybeLas = new byte[3];
			// Rejects input whose first three bytes match the fixed signature; a first Read
			// returning fewer than three bytes is reported as unreadable. The bytes are consumed
			// without seeking back.
			if (inputStream.Read(maybeLas, 0, 3) == 3) {
				if (maybeLas[0] == 0x4C && maybeLas[1] == 0x41 && maybeLas[2] == 0x53) {
					Error.append(ref error, "LAS Code cannot be changed.");
				}
			} else {
				Error.append(ref error, "Cannot read from file.");
			}
			return error;
		}
	}
}
