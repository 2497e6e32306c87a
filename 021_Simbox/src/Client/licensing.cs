/*
 * Decides whether this machine still matches the hardware it was licensed on, and keeps the
 * machine's id in two encrypted XML files. readLicenseFiles loads a primary file and a backup
 * whose path uses the reversed product name. retriveId then fingerprints the current machine into
 * a Hardware object that takes the backup's id and external ids, scores it against the backup with
 * dist, and checks the primary against the backup. On request it rewrites the primary from the
 * backup, or rewrites both files with a new id when the change is major. Errors and notes build up
 * in static Error and Info fields, which every Licensing instance shares and retriveId clears on
 * each call.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Management;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;


namespace Simbox.Client
{
	// -----------------------------------------------------------------------------------------------
	// Licensing
	// -----------------------------------------------------------------------------------------------
	internal sealed class Licensing : ILicensing
	{
		//----------------------------------------------------------------------------------
		private class Weight
		{
			/// <summary>
			/// Points added to the hardware distance when a category is wholly different (diff) or
			/// only partly changed (partial); active is cleared to leave a category out of scoring.
			/// </summary>
			public int diff;
			public int partial;
			public bool active;

			public Weight(int diff, int partial)
			{
				this.diff = diff;
				this.partial = partial;
				this.active = true;
			}
		}

		//----------------------------------------------------------------------------------
		private enum HardwareType
		{
			/// <summary>
			/// Values double as indexes into Hardware.profiles and as the type names written to and
			/// parsed from the licence XML, so renaming or renumbering them changes how existing
			/// files read; Count sizes the arrays.
			/// </summary>
			Cpu = 0,
			Memory = 1,
			MacAddress = 2,
			SystemDrive = 3,
			CdRom = 4,
			VideoCard = 5,
			Scsi = 6,
			Ide = 7,
			Motherboard = 8,
			Uuid = 9,
			Count = 10
		}

		//----------------------------------------------------------------------------------
		private enum ProtocolVersion
		{
			/// <summary>
			/// Version read from a file's license element; a value that is missing, non-numeric or
			/// not listed here maps to Undefined.
			/// </summary>
			ProtocolVersionUndefined = 0,
			ProtocolVersion1 = 1
		}

		//----------------------------------------------------------------------------------
		private sealed class Hardware
		{
			//----------------------------------------------------------------------------------
			private static Dictionary<HardwareType, Weight> weights;
			/// <summary>
			/// Case-insensitive current-culture comparer used for the product check, for sorting
			/// profiles and for the merge in compare, so all three agree on ordering.
			/// </summary>
			private static System.StringComparer hardwareCompare;
			public Guid id;
			private string product;
			/// <summary>
			/// One sorted, null-free value array per HardwareType, indexed by the enum's value.
			/// </summary>
			private string[][] profiles = new string[(int) Licensing.HardwareType.Count][];
			//----------------------------------------------------------------------------------
			private const ProtocolVersion protocolVersion = ProtocolVersion.ProtocolVersion1;
			/// <summary>
			/// Set only by initFromXml through initProtocolVersion; files are written with the
			/// constant version above.
			/// </summary>
			private ProtocolVersion currentProtocolVersion;
			public List<string> externalHardwareIds; // external hardware ids used with external licensing

			//----------------------------------------------------------------------------------
			static Hardware()
			{
				weights = new Dictionary<HardwareType, Weight>();
				hardwareCompare = StringComparer.CurrentCultureIgnoreCase;

				// Weights are static and shared by every Hardware, so disabling one affects all
				// later comparisons in the process. The diff weights of every category except Uuid
				// add up to 22, well under the Uuid weight of 100.
				weights[HardwareType.Cpu] = new Weight(1, 0);
				weights[HardwareType.Memory] = new Weight(1, 0);
				weights[HardwareType.MacAddress] = new Weight(5, 2);
				weights[HardwareType.SystemDrive] = new Weight(7, 1);
				weights[HardwareType.CdRom] = new Weight(1, 0);
				weights[HardwareType.VideoCard] = new Weight(2, 1);
				weights[HardwareType.Scsi] = new Weight(1, 1);
				weights[HardwareType.Ide] = new Weight(1, 0);
				weights[HardwareType.Motherboard] = new Weight(3, 2);	// Motherboard
				weights[HardwareType.Uuid] = new Weight(100, 0);
			}

			//----------------------------------------------------------------------------------
			public int dist(Hardware h2, ref Error diff)
			{
				// A product or id mismatch returns 1000 at once, above either threshold retriveId
				// uses, and skips per-category scoring. Otherwise each active category adds its
				// partial or diff weight: a partly changed MAC list (2) plus a new video card (2)
				// gives 4, and a changed system drive alone gives 7. Every difference, even one
				// weighted 0, appends a message to diff.
				if (hardwareCompare.Compare(product, h2.product) != 0)
				{
					Error.append(ref diff, "product is different");
					return 1000;
				}
				if (id != h2.id)
				{
					Error.append(ref diff, "id is different");
					return 1000;
				}

				Weight weight;
				CompareType compareResult;
				int dist = 0;

				for (int i = 0; i != (int) HardwareType.Count; i++)
				{
					// compare gives the same result whichever array is passed first, so the
					// argument order here does not change the score.
					compareResult = compare(h2.profiles[i], profiles[i]);
					HardwareType t = (HardwareType) i;
					weight = weights[t];
					if (weight != null && weight.active)
					{
						if (compareResult == CompareType.Partial)
						{
							Error.append(ref diff, "The hardware for " + ((HardwareType) i).ToString() + " has changed partially");
							dist += weight.partial;
						}
						else if (compareResult == CompareType.Different)
						{
							Error.append(ref diff, "The hardware for " + ((HardwareType) i).ToString() + " has changed");
							dist += weight.diff;
						}
					}
				}

				return dist;
			}

			private enum CompareType
			{
				Same,
				Partial,
				Different
			}

			//----------------------------------------------------------------------------------
			private static CompareType compare(string[] v1, string[] v2)
			{
				// Both null counts as the same; exactly one null counts as fully different.
				if (v1 == null || v2 == null)
				{
					if (v1 == null && v2 == null)
					{
						return CompareType.Same;
					}
					else
					{
						return CompareType.Different;
					}
				}

				// The arrays are sorted and nulls are removed
				bool diff = (v1.Length != v2.Length);
				// Walks both sorted arrays like a merge: equal entries set find, unequal ones set
				// diff and advance the smaller side, and the loop stops once both flags are set
				// because the result is then Partial. Example: {a,b} vs {a,c} match on a, then
				// differ at b, giving Partial; {a} vs {b} never match, giving Different; two empty
				// arrays give Same.
				Boolean find = false;
				for (int i1 = 0, i2 = 0; i1 != v1.Length && i2 != v2.Length && !(diff && find); )
				{
					int c = hardwareCompare.Compare(v1[i1], v2[i2]); 
					if (c == 0)
					{
						i1++;
						i2++;
						find = true;
					}
					else
					{
						diff = true;
						if (c < 0)
						{
							i1++;
						}
						else
						{
							i2++;
						}
					}
				}

				if (!diff)
				{
					return CompareType.Same;
				}
				else if (find)
				{
					return CompareType.Partial;
				}
				else
				{
					return CompareType.Different;
				}
			}

			//----------------------------------------------------------------------------------
			private static string[] removeNulls(string[] list)
			{
				// A null input becomes an empty array; an input without nulls is returned as the
				// same array, not a copy.
				if (list == null)
				{
					return new string[0];
				}

				int nulls = 0;
				foreach (string s in list)
				{
					if (s == null)
					{
						nulls++;
					}
				}

				if (nulls == 0)
				{
					return list;
				}
				else
				{
					int j = 0;
					string[] l2 = new string[list.Length - nulls];
					foreach (string s in list)
					{
						if (s != null)
						{
							l2[j++] = s;
						}
					}
					return l2;
				}
			}

			//----------------------------------------------------------------------------------
			private delegate string[] MakeProfileDelegate();

			//----------------------------------------------------------------------------------
			private void initProfile(ref Error error, HardwareType type, MakeProfileDelegate makeProfile)
			{
				try
				{
					// An exception leaves this profile null, which initFromHardware later turns
					// into an empty array; the failure is logged to the shared Licensing error,
					// not to the error argument.
					profiles[(int) type] = removeNulls(makeProfile());
				}
				catch (Exception e)
				{
					Error.append(ref Licensing._error, "Failed reading default hardware profile for: " + type.ToString());
					Error.append(ref Licensing._error, e);
				}
			}

			//----------------------------------------------------------------------------------
			// Initialise the current hardware from the local machines values
			public Error initFromHardware(string product, Guid id, List<string> externalHardwareIds)
			{
				Error error = null;

				this.product = product;
				this.id = id;
				this.externalHardwareIds = externalHardwareIds;

				// Single-value sources are wrapped in one-element arrays so every category goes
				// through the same array comparison.
				initProfile(ref Licensing._error, HardwareType.Cpu,
					delegate { return new string[] { HardwareValues.getCpuId() }; });

				initProfile(ref Licensing._error, HardwareType.Memory,
					delegate { return new string[] { HardwareValues.getMemory() }; });

				initProfile(ref Licensing._error, HardwareType.MacAddress,
					delegate { return HardwareValues.getMacAddress(); });

				initProfile(ref Licensing._error, HardwareType.SystemDrive,
					delegate { return new string[] { HardwareValues.getSystemDrive() }; });

				initProfile(ref Licensing._error, HardwareType.VideoCard,
					delegate { return HardwareValues.getHardwareId("{4D36E968-E325-11CE-BFC1-08002BE10318}", "03", new string[0]); });

				initProfile(ref Licensing._error, HardwareType.CdRom,
					delegate { return HardwareValues.getHardwareId("{4D36E965-E325-11CE-BFC1-08002BE10318}", null, new string[0]); });

				initProfile(ref Licensing._error, HardwareType.Scsi,
					delegate { return HardwareValues.getHardwareId("{4D36E97B-E325-11CE-BFC1-08002BE10318}", "01", new string[] {"00", "01", "04"}); });

				initProfile(ref Licensing._error, HardwareType.Ide,
					delegate { return HardwareValues.getHardwareId("{4D36E96A-E325-11CE-BFC1-08002BE10318}", "01", new string[] {"01"}); });

				initProfile(ref Licensing._error, HardwareType.Motherboard,
					delegate { return HardwareValues.getMotherboardIds(); });

				initProfile(ref Licensing._error, HardwareType.Uuid,
					delegate { return new string[] { HardwareValues.getUuid() }; });

				// Sorting is required because compare merges the arrays in hardwareCompare order;
				// a category whose read failed becomes empty, so it matches only another empty
				// profile.
				for (int i = 0; i != (int) HardwareType.Count; i++)
				{
					if (profiles[i] == null)
					{
						profiles[i] = new string[0];
					}
					else
					{
						Array.Sort(profiles[i], hardwareCompare);
					}
				}

				// Read failures are recorded in Licensing._error by initProfile rather than in
				// this return value.
				return error;
			}

			//----------------------------------------------------------------------------------
			// Read the licence file
			public Error initFromXml(string fileName, ref Error warning)
			{
				Error error = null;

				// Resetting first means a file lacking the license element or some profiles leaves
				// product or those profiles null, which the checks after reading report.
				product = null;
				id = new Guid();
				profiles = new string[(int) HardwareType.Count][];

				try
				{
					using (FileStream fs = File.OpenRead(fileName))
					using (Crypt crypt = new Crypt(fs, Crypt.Direction.Decrypt))
					{
						// The XML is parsed straight from the decrypting stream, so the whole file
						// has been read before FlushFinal checks it below.
						using (XmlTextReader reader = new XmlTextReader(crypt))
						{
							while (reader.Read())
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									if (reader.Name == "license")
									{
										product = reader.GetAttribute("product");
										// A missing or malformed id throws here and is caught by
										// the outer handler as a failure to read the whole file.
										id = new Guid(reader.GetAttribute("id"));
										initProtocolVersion(reader);
									}
									else if (reader.Name == "profile")
									{
										string val = reader.GetAttribute("type");
										try
										{
											// An unknown or null type name throws an
											// ArgumentException (ArgumentNullException derives
											// from it), which becomes a warning so the rest of the
											// file still loads.
											HardwareType t = (HardwareType) Enum.Parse(typeof(HardwareType), val);

											List<string> list = new List<string>();

											XmlReader sub = reader.ReadSubtree();
											while (sub.Read())
											{
												if (reader.NodeType == XmlNodeType.Element && reader.Name == "value")
												{
													list.Add(reader.ReadElementString());
												}
											}

											profiles[(int) t] = list.ToArray();

											// Sorted on load because compare needs sorted input,
											// whatever order the file holds.
											Array.Sort(profiles[(int) t], hardwareCompare);
										}
										catch (ArgumentException e)
										{
											Error.append(ref warning, "Unknown hardware type: \"" + val + "\"");
											Error.append(ref warning, e);
										}
									}
									else if (reader.Name == "externalLicensingHardwareId")
									{
										// A later externalLicensingHardwareId element replaces the
										// list rather than extending it; read errors inside it
										// only raise a warning.
										externalHardwareIds = new List<string>();

										try
										{
											XmlReader sub = reader.ReadSubtree();
											while (sub.Read())
											{
												if (reader.NodeType == XmlNodeType.Element && reader.Name == "value")
												{
													externalHardwareIds.Add(reader.ReadElementString());
												}
											}
										}
										catch(Exception e)
										{
											Error.append(ref warning, e);
										}
									}
								}
							}
						}

						// False from FlushFinal means the decrypted content failed its check,
						// which counts as an error, not a warning.
						if (!crypt.FlushFinal())
						{
							Error.append(ref error, "Checksum failed reading from: \"" + fileName + "\"");
						}
					}
					// Validate and complain
					if (product == null)
					{
						Error.append(ref error, "Can not find product attribute");
					}
					// Any category absent from the file becomes an empty profile plus a warning,
					// so dist has an array for every index.
					for (int i = 0; i != (int) HardwareType.Count; i++)
					{
						if (profiles[i] == null)
						{
							profiles[i] = new string[0];
							Error.append(ref warning, "Can not read values for Hardware type: \"" + ((HardwareType) i).ToString() + "\"");
						}
					}
				}
				catch (Exception e)
				{
					Error.append(ref error, "Failed reading from: \"" + fileName + "\"");
					Error.append(ref error, e);
				}

				return error;
			}

			private void initProtocolVersion(XmlReader reader)
			{
				string protocolVersionAttribute = reader.GetAttribute("protocolVersion");
				int protocolVersion = 0;
				// Example: protocolVersion="1" gives ProtocolVersion1; a missing attribute, "abc"
				// or "7" gives Undefined.
				bool hasProtocolVersion = !string.IsNullOrEmpty(protocolVersionAttribute) && int.TryParse(protocolVersionAttribute, out protocolVersion);
				this.currentProtocolVersion = (ProtocolVersion) (hasProtocolVersion ? (int) getProtocolVersionEnum(protocolVersion) : (int) ProtocolVersion.ProtocolVersionUndefined);
				configureProtocolVersion();
			}

			private ProtocolVersion getProtocolVersionEnum(int i)
			{
				if (!Enum.IsDefined(typeof(ProtocolVersion), i)) return ProtocolVersion.ProtocolVersionUndefined;
				return (ProtocolVersion) i;
			}

			private void configureProtocolVersion()
			{
				// For files of undefined version the system drive category stops counting toward
				// the distance.
				if(currentProtocolVersion == ProtocolVersion.ProtocolVersionUndefined)
				{
					configureProtocolVersionDisableSystemDrive();
				}
			}

			private void configureProtocolVersionDisableSystemDrive()
			{
				Weight weight = weights[HardwareType.SystemDrive];
				if(weight == null) return;
				// This changes the static Weight, so it persists for the process and applies to
				// all later dist calls, including ones on files that do carry a version.
				weights[HardwareType.SystemDrive].active = false;
			}

			//----------------------------------------------------------------------------------
			// Write this to disk
			public Error writeToXml(string fileName)
			{
				Error error = null;

				try
				{
					// The parent directory is created first so a first write does not fail on a
					// missing folder.
					Directory.CreateDirectory(Path.GetDirectoryName(fileName));
					FileStream fs = File.Create(fileName);
					using (fs)
					using (Crypt crypt = new Crypt(fs, Crypt.Direction.Encrypt))
					{
						using (XmlWriter writer = XmlWriter.Create(crypt, Util.DefaultXmlWriterSettings))
						{
							// Layout: a license element with protocolVersion, product and id
							// attributes, wrapping a hardware element that holds the optional
							// external id list and one profile per HardwareType in enum order.
							writer.WriteStartElement("license");

							writer.WriteAttributeString("protocolVersion", ((int) protocolVersion).ToString());

							writer.WriteAttributeString("product", product);
							writer.WriteAttributeString("id", id.ToString());

							writer.WriteStartElement("hardware");

							if (externalHardwareIds != null)
							{
								writer.WriteStartElement("externalLicensingHardwareId");

								foreach (string ext in externalHardwareIds)
								{
									writer.WriteStartElement("value");
									writer.WriteString(ext);
									writer.WriteEndElement();
								}

								writer.WriteEndElement();
							}

							for (int i = 0; i != (int) HardwareType.Count; i++)
							{
								writer.WriteStartElement("profile");
								writer.WriteAttributeString("type", ((HardwareType) i).ToString());
								if (profiles[i] != null)
								{
									foreach (string p in profiles[i])
									{
										writer.WriteStartElement("value");
										if (p != null)
										{
											// A null entry is written as an empty value element,
											// which reads back as an empty string.
											writer.WriteValue(p);
										}
										writer.WriteEndElement();
									}
								}
								writer.WriteEndElement();
							}

							writer.WriteEndElement();
							writer.WriteEndElement();
						}
						// Called after the XmlWriter is disposed, so all XML has reached the
						// encrypting stream before it is finalized.
						crypt.FlushFinal();
					}
				}
				catch (Exception e)
				{
					// Failures go to the shared Licensing error; the returned error stays null.
					Error.append(ref Licensing._error, "createLicenseFile failed:");
					Error.append(ref Licensing._error, e);
				}

				return error;
			}
		}

		//----------------------------------------------------------------------------------
		// Licensing
		private static Error _error = null;
		/// <summary>
		/// Both properties front static fields, so every Licensing instance reads and resets the
		/// same Error and Info.
		/// </summary>
		public Error Error
		{
			get
			{
				return _error;
			}
			set
			{
				_error = value;
			}
		}
		private static Error _info = null;
		public Error Info
		{
			get
			{
				return _info;
			}
			set
			{
				_info = value;
			}
		}
		string product;
		public bool debugBuildsAlwaysRepairs = false;

		//----------------------------------------------------------------------------------
		internal Licensing(string product)
		{
			this.product = product;
		}

		//----------------------------------------------------------------------------------
		public Guid? getHardwareId()
		{
			Guid? result;
			
			List<string> ext;
			
			retriveId(out result, out ext, false);
			
			return result;
		}

		// Get the last error
		public string getLastError()
		{
			return Simbox.Error.message(Error);
		}

		// Get both ids
		public void getHardwareIds(out Guid? hardwareGuid, out List<string> externalIds)
		{
			retriveId(out hardwareGuid, out externalIds, false);
		}

		// Converts a System.Guid into a 16bit value by Xor folding the bytes.
		public static short convertHardwareId2Short(Guid hardwareId)
		{
			byte[] bytes = hardwareId.ToByteArray();
			// In C# + binds tighter than ^, so bytes 6 and 8 (and 7 and 9) are summed before being
			// XORed with the rest; c1 becomes the high byte, c0 the low, and the cast keeps 16
			// bits.
			int c1 = bytes[0] ^ bytes[2] ^ bytes[4] ^ bytes[6] + bytes[8] ^ bytes[10] ^ bytes[12] ^ bytes[14];
			int c0 = bytes[1] ^ bytes[3] ^ bytes[5] ^ bytes[7] + bytes[9] ^ bytes[11] ^ bytes[13] ^ bytes[15];
			return (short) ((c1 << 8) | c0);
		}

		// Get the id, repairing if necessary
		public bool repairHardwareId()
		{
			Guid? simStoreId;
			List<string> ignore;

			// Passing true lets retriveId rewrite damaged or mismatched files; a null id
			// afterwards means the call still ended with an error.
			retriveId(out simStoreId, out ignore, true);

			return simStoreId.HasValue;
		}

		/// <summary>
		/// Create a new random id for external licensing hardware and save both id's
		/// </summary>
		/// <returns>true if the new id could be created</returns>
		public bool createExternalHardwareId(List<string> legacyHardwareIdsInUse)
		{
			Error[] errors;
			Hardware[] hardware;
			string[] licenseFileName;

			// Needs both files readable and no external ids already in the backup; otherwise
			// nothing is written and false is returned.
			readLicenseFiles(out hardware, out errors, out licenseFileName);

			if (!Simbox.Error.ok(errors[0]) || !Simbox.Error.ok(errors[1]))
				return false;

			if (hardware[1].externalHardwareIds != null && hardware[1].externalHardwareIds.Count != 0)
				return false;

			Error.append(ref _info, "Adding external hardware ids");

			hardware[1].externalHardwareIds = new List<string>();
			// The hashed id comes first, then each legacy id not already present, so duplicates in
			// the input are skipped.
			hardware[1].externalHardwareIds.Add(convertHardwareId2ExternalId(hardware[1].id));

			foreach (string legacyHardwareInUse in legacyHardwareIdsInUse)
			{
				if (!hardware[1].externalHardwareIds.Contains(legacyHardwareInUse))
					hardware[1].externalHardwareIds.Add(legacyHardwareInUse);
			}

			// Both files get the same list instance and are rewritten; write failures go to Error,
			// and true is returned regardless.
			hardware[0].externalHardwareIds = hardware[1].externalHardwareIds;

			Error.append(ref _error, hardware[0].writeToXml(licenseFileName[0]));
			Error.append(ref _error, hardware[1].writeToXml(licenseFileName[1]));
			
			return true;
		}

		//----------------------------------------------------------------------------------
		// Get the id, repairing if necessary
		private void retriveId(out Guid? simStoreId, out List<string> externalIds, bool repair)
		{
			// Clearing the shared Error and Info makes each call report only its own outcome,
			// which the final ok check depends on.
			this.Error = null;
			Info = null;
			
			Error[] errors;
			Hardware[] hardware;
			string[] licenseFileName;
			
			readLicenseFiles(out hardware, out errors, out licenseFileName);
			
			Hardware currentHardware = new Hardware();
			// The current fingerprint takes its id and external ids from the backup, so dist
			// compares only product and hardware; if the backup could not be read this id is the
			// empty Guid.
			Error hardwareError = currentHardware.initFromHardware(
				product,
				hardware[1].id,
				hardware[1].externalHardwareIds);
			
			if (Simbox.Error.ok(hardwareError))
			{
				bool badFile = false;
				bool destroyed = false;
				Error diffError = null;

				if (Simbox.Error.ok(errors[1]))
				{
					Error diff = null;
					int dist = hardware[1].dist(currentHardware, ref diff);
					
					// With a usable UUID a distance up to 99 is tolerated, otherwise up to 6.
					// Example: a changed system drive (7) is major without a UUID but minor with
					// one, while a changed UUID (100) is major either way.
					int maxAllowedDiff = 7;
					
					string uuid;
					try
					{
						uuid = HardwareValues.getUuid();
					}
					catch(Exception)
					{
						uuid = null;
					}
					
					// Null, empty and the two fixed placeholder strings are treated as no usable
					// UUID.
					if(uuid != null && uuid != "" && uuid != "00000000-00000-00000-00000000" && !uuid.Equals("ffffffff-fffff-fffff-ffffffff", StringComparison.InvariantCultureIgnoreCase))
					{
						// We have a uuid from an operating system install and 
						// can trust it to tell us if we are on the same hardware.
						maxAllowedDiff = 100;
					}
					
					if (dist < maxAllowedDiff)
					{
						if (dist > 0)
						{
							Error.append(ref _info, "Minor Hardware change. Hardware distance=" + dist.ToString());
							Error.append(ref _info, diff);
						}

						if (Simbox.Error.ok(errors[0]))
						{
							Error d = null;
							Hardware tmp = hardware[0];
							// Any difference between primary and backup, even a zero-weight one or
							// a different id, leaves a message in d and marks the primary as bad.
							tmp.dist(hardware[1], ref d);
							if (d != null)
							{
								Error.append(ref diffError, "Files does not contain the same hardware");
								badFile = true;
							}
						}
						else
						{
							Error.append(ref diffError, "Failed reading " + licenseFileName[0]);
							Error.append(ref diffError, errors[0]);
							badFile = true;
						}
					}
					else
					{
						Error.append(ref diffError, "Major Hardware change. Hardware distance=" + dist.ToString());
						Error.append(ref diffError, diff);
						destroyed = true;
					}
				}
				else
				{
					Error.append(ref diffError, "Failed reading backup");
					Error.append(ref diffError, errors[1]);
					destroyed = true;
				}
				
				// Without repair the problems become errors and no id is returned; with repair
				// they are only noted in Info and the files are rewritten.
				if (repair)
				{
					Error.append(ref _info, diffError);

					if (destroyed)
					{
						// A major change or unreadable backup discards the old id and external ids
						// and writes the fresh fingerprint to both files.
						currentHardware.id = Guid.NewGuid();
						currentHardware.externalHardwareIds = new List<string>();
						Error.append(ref _info, "Trying to recreate both files, with new id: " + currentHardware.id.ToString());
						Error.append(ref _error, currentHardware.writeToXml(licenseFileName[0]));
						Error.append(ref _error, currentHardware.writeToXml(licenseFileName[1]));						
					}
					else if (badFile)
					{
						Error.append(ref _info, "Repairing: \"" + licenseFileName[0] + "\" with backup");
						// A primary that is unreadable or disagrees with a good backup is
						// overwritten with the backup's content.
						Error.append(ref _error, hardware[1].writeToXml(licenseFileName[0]));
					}
				}
				else
				{
					Error.append(ref _error, diffError);
				}
			}
			else
			{
				Error.append(ref _error, "Failed retrieving hardware info");
				Error.append(ref _error, hardwareError);
			}
			
			// An id is returned only if no error was recorded during this call, including ones
			// from profile reads and file writes.
			if (Simbox.Error.ok(Error))
			{
				simStoreId = currentHardware.id;
				externalIds = currentHardware.externalHardwareIds;
			}
			else
			{
				simStoreId = null;
				externalIds = null;
			}
		}

		private void readLicenseFiles(out Hardware[] h, out Error[] e, out string[] licenseFileName)
		{
			// Index 0 is the primary file and index 1 the backup. For a product "Abc" the primary
			// is Abc\Abc.sid and the backup cbA\cbA.dis, each under its own folder in the common
			// application data directory. Read warnings from both go into Info.
			string root = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

			licenseFileName = new String[2];
			e = new Error[2];
			h = new Hardware[2];

			for (int i = 0; i != 2; i++)
			{
				string v = (i == 0) ? product : reverseString(product);
				licenseFileName[i] = Path.Combine(root, Path.Combine(Path.Combine((i == 0) ? "Zalrevel Medical" : "Install Tech", v), v)) + ((i == 0) ? ".sid" : ".dis");
				h[i] = new Hardware();
				e[i] = h[i].initFromXml(licenseFileName[i], ref _info);
			}
		}

		private static string reverseString(string s)
		{
			// A null or empty product yields an empty string.
			if (String.IsNullOrEmpty(s))
			{
				return string.Empty;
			}

			char[] chars = s.ToCharArray();
			Array.Reverse(chars);
			return new string(chars);
		}

		private static string convertHardwareId2ExternalId(Guid hardwareId)
		{
			// Hashes the ASCII text of the GUID in its default hyphenated form with MD5 and keeps
			// the first two bytes as four uppercase hex digits, so a hash starting 0x3F 0xA0 gives
			// "3FA0".
			byte[] bytes = Encoding.ASCII.GetBytes(hardwareId.ToString());

			MD5 md5Hasher = MD5.Create();
			
			byte[] md5Hash = md5Hasher.ComputeHash(bytes);

			if (md5Hash.Length <= 0)
			{
				return "0000";
			}

			if (md5Hash.Length == 1)
			{
				return "00" + md5Hash[0].ToString("X2");
			}

			return md5Hash[0].ToString("X2") + md5Hash[1].ToString("X2");
		}
	}
}
