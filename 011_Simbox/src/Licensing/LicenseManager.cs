/*
 * Keeps one licensing context per device type and works out where that device's data, log, cache
 * and license files live. GetInstance normalizes a device type, looks up its version and runs
 * Activate once before caching the instance. Activate asks the LicenseFactory for hardware ids and
 * builds the device string that GetDeviceString, GetHardwareIdList and RegisterExternalIds rely on
 * afterwards. The directory helpers combine special folders, registry values and app.config
 * settings read through GetAppSetting, and they create each directory before returning it. The
 * licensed flag and the config-backed settings are static, so every instance shares them.
 */
using Telravio.Common.Abstractions;
using Resources.Strings;
using Simbox;
using Simbox.Client;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Licensing
{
	internal sealed class LicenseManager
	{
		/// <summary>
		/// Process-wide flag shared by every instance; it is only changed through SetLicensed.
		/// </summary>
		private static bool licensed;

		/// <summary>
		/// Set to true only at the end of Activate; the accessors that need activation throw
		/// LicenseInvalidException while it is false.
		/// </summary>
		private bool initialized;

		/// <summary>
		/// A null device type returns a lazily created default instance, which is built without
		/// calling Activate. Any other type is first mapped through one alias (GetText0 becomes
		/// GetText1), then it is activated once and cached per key. A type missing from
		/// deviceVersions is activated with version 0.0, because TryGetValue leaves the out value
		/// at its default.
		/// </summary>
		public static LicenseManager GetInstance(string deviceType = null)
		{
			if (deviceType == null)
			{
				if (defaultInstance == null)
				{
					defaultInstance = new LicenseManager();
				}
				return LicenseManager.defaultInstance;
			}
			string key = deviceType;
			if (key == StringTable.GetText0())
			{
				key = StringTable.GetText1();
			}
			if (!LicenseManager.instances.ContainsKey(key))
			{
				LicenseManager manager = new LicenseManager();
				double version = 0.0;
				LicenseManager.deviceVersions.TryGetValue(key, out version);
				// Activate runs before the instance is stored. If Activate exits the process,
				// nothing is cached.
				manager.Activate(key, version);
				LicenseManager.instances.Add(key, manager);
			}
			return LicenseManager.instances[key];
		}

		/// <summary>
		/// Returns CommonApplicationData/GetText5/deviceName/subFolder. For the one device name
		/// matched in lowercase, the path comes from an app setting instead, and subFolder is
		/// ignored. deviceName must be non-null because ToLower is called on it.
		/// </summary>
		private string GetAppSubDirectory(string subFolder)
		{
			string text;
			if (this.deviceName.ToLower() == StringTable.GetText2())
			{
				text = LicenseManager.GetAppSetting(StringTable.GetText3(), StringTable.GetText4());
			}
			else
			{
				text = Path.Combine(new string[]
				{
					Path.Combine(new string[]
					{
						Path.Combine(new string[]
						{
							Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
							StringTable.GetText5()
						}),
						this.deviceName
					}),
					subFolder
				});
			}
			// CreateDirectory also succeeds when the folder already exists, so callers can always
			// write into the returned path.
			Directory.CreateDirectory(text);
			return text;
		}

		/// <summary>
		/// The result starts as a path in the user profile. It is replaced only if a config file
		/// can be found and read and the text between its markers resolves to a full path. Any
		/// exception along the way leaves that default in place.
		/// </summary>
		public static string ResolveLicensePath()
		{
			string text = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + Path.DirectorySeparatorChar.ToString() + StringTable.GetText6();
			try
			{
				string value;
				try
				{
					value = (RegistryAccessor.GetValue(StringTable.GetText7(), StringTable.GetText8(), null) as string);
				}
				catch (Exception)
				{
					value = null;
				}
				// A registry value naming a file that does not exist is treated the same as no
				// value, and the fixed file under CommonApplicationData is used.
				if (value == null || !File.Exists(value))
				{
					value = Path.Combine(new string[]
					{
						Path.Combine(new string[]
						{
							Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
							StringTable.GetText5()
						}),
						StringTable.GetText9(),
						StringTable.GetText10()
					});
				}
				string content = File.ReadAllText(value);
				// The text is cut to start at the first GetText11 marker, and then the part
				// between the end of GetText12 and the start of GetText13 is taken. If the first
				// marker is missing, IndexOf gives -1 and Substring throws, which lands in the
				// outer catch.
				int num = content.IndexOf(StringTable.GetText11());
				content = content.Substring(num);
				int num2 = content.IndexOf(StringTable.GetText12()) + StringTable.GetText12().Length;
				int num3 = content.IndexOf(StringTable.GetText13());
				content = content.Substring(num2, num3 - num2);
				// A leading {Name} is read as an Environment.SpecialFolder name. For example,
				// "{MyDocuments}Data" becomes the MyDocuments path plus a separator plus "Data".
				// An unknown name leaves the braces in the text.
				if (content.IndexOf('{') == 0)
				{
					int num4 = content.IndexOf('}');
					Environment.SpecialFolder specialFolder;
					if (Enum.TryParse<Environment.SpecialFolder>(content.Substring(1, num4 - 1), out specialFolder))
					{
						string folderPath = Environment.GetFolderPath(specialFolder);
						content = folderPath + Path.DirectorySeparatorChar.ToString() + content.Substring(num4 + 1);
					}
				}
				text = Path.GetFullPath(content);
			}
			catch (Exception)
			{
			}
			return text;
		}

		/// <summary>
		/// Chooses the data folder by device name: two names use fixed locations, one uses an app
		/// setting, and all others use an install root read from the registry.
		/// </summary>
		public string GetDataDirectory()
		{
			string text = StringTable.GetText4();
			if (this.deviceName.ToLower() == StringTable.GetText14())
			{
				text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), StringTable.GetText15());
			}
			else if (this.deviceName.ToLower() == StringTable.GetText16())
			{
				text = Path.Combine(LicenseManager.ResolveLicensePath(), StringTable.GetText17());
			}
			else if (this.deviceName.ToLower() == StringTable.GetText2())
			{
				text = LicenseManager.GetAppSetting(StringTable.GetText18(), StringTable.GetText4());
			}
			else
			{
				try
				{
					// If the subkey is missing, OpenSubKey returns null and .Name throws. The
					// catch then leaves text at its initial value, which sends the code into the
					// Personal-folder fallback below.
					text = (string)RegistryAccessor.GetValue(RegistryAccessor.LocalMachine.OpenSubKey(StringTable.GetText19(), false).Name, StringTable.GetText20(), StringTable.GetText4());
					text = Path.Combine(new string[]
					{
						Path.Combine(new string[]
						{
							Path.Combine(new string[]
							{
								text,
								StringTable.GetText5()
							}),
							this.deviceName
						}),
						StringTable.GetText21()
					});
				}
				catch (Exception)
				{
				}
				// This fallback can only apply when the registry read failed or returned the
				// default; a combined path never equals it.
				if (text == null || text == StringTable.GetText4())
				{
					text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), StringTable.GetText22());
				}
			}
			Directory.CreateDirectory(text);
			return text;
		}

		public string GetLogDirectory()
		{
			return this.GetAppSubDirectory(StringTable.GetText23());
		}

		public string GetCacheDirectory()
		{
			return this.GetAppSubDirectory(StringTable.GetText24());
		}

		public string GetLicenseFilePath()
		{
			// Uses GetAppSubDirectory with the GetText4 value as the subfolder and adds the
			// license file name to that directory.
			return Path.Combine(this.GetAppSubDirectory(StringTable.GetText4()), StringTable.GetText25());
		}

		public static string GetTempDirectory()
		{
			string tempPath = Path.GetTempPath();
			Directory.CreateDirectory(tempPath);
			return tempPath;
		}

		/// <summary>
		/// A key missing from app.config returns defaultValue. DecodeFailedException passes through
		/// unchanged, and any other failure is logged with the key and default and then turned into
		/// DecodeFailedException, so callers only need to handle that one exception type.
		/// </summary>
		public static string GetAppSetting(string key, string defaultValue)
		{
			string result;
			try
			{
				string text = ConfigurationManager.AppSettings[key];
				result = ((text == null) ? defaultValue : text);
			}
			catch (DecodeFailedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				Logger.LogExceptionWithContext(ex, string.Format(StringTable.GetText26(), key, defaultValue));
				throw new DecodeFailedException();
			}
			return result;
		}

		public static int TimeoutSeconds()
		{
			// int.Parse throws FormatException if the setting is not an integer. DownloadQueue
			// multiplies this value by 1000 to get a timeout in milliseconds.
			return int.Parse(LicenseManager.GetAppSetting(StringTable.GetText27(), StringTable.GetText28()));
		}

		public static bool IsTestMode()
		{
			// The setting is lowercased with the invariant culture before the comparison, so a
			// difference only in case still counts as test mode.
			return LicenseManager.GetAppSetting(StringTable.GetText29(), StringTable.GetText30()).ToLowerInvariant() == StringTable.GetText31();
		}

		public static bool IsLicensed()
		{
			return LicenseManager.licensed;
		}

		public static void SetLicensed(bool value)
		{
			LicenseManager.licensed = value;
		}

		public static string ServerAddress()
		{
			return LicenseManager.GetAppSetting(StringTable.GetText32(), StringTable.GetText33());
		}

		public static string LicenseFileName()
		{
			return LicenseManager.GetAppSetting(StringTable.GetText34(), StringTable.GetText35());
		}

		public static string ConfigStartMarker()
		{
			return LicenseManager.GetAppSetting(StringTable.GetText36(), StringTable.GetText37());
		}

		public static string ConfigEndMarker()
		{
			return LicenseManager.GetAppSetting(StringTable.GetText38(), StringTable.GetText39());
		}

		public static bool IsHardwareAvailable(string deviceType)
		{
			// Creates a new licensing object from the factory on every call and reports only
			// whether a primary hardware id exists.
			return LicenseFactory.GetFactory()(deviceType).getHardwareId() != null;
		}

		/// <summary>
		/// Resets initialized and deviceString, then fills hardwareIds and the device string from
		/// the factory. If no hardware id is found, it falls back to the machine UUID check and
		/// dialogs below. initialized becomes true at the end on every path that returns.
		/// </summary>
		public void Activate(string deviceType, double version)
		{
			Logger.WriteLine(StringTable.GetText40() + ((deviceType == null) ? StringTable.GetText41() : deviceType));
			this.initialized = false;
			this.deviceString = StringTable.GetText4();
			this.deviceName = deviceType;
			ILicensing licensing = LicenseFactory.GetFactory()(deviceType);
			Guid? hardwareId;
			List<string> list;
			licensing.getHardwareIds(out hardwareId, out list);
			if (hardwareId != null)
			{
				this.hardwareIds = list;
				Device device = new Device();
				device.version = version;
				device.deviceType = Device.deviceTypeFromString(deviceType);
				device.hardwareId = hardwareId.Value;
				// The device string packs version, device type and hardware id. IsMatchingDevice
				// later compares only the type and the id.
				this.deviceString = device.asString();
			}
			else
			{
				Logger.WriteLine(StringTable.GetText42() + ((deviceType == null) ? StringTable.GetText41() : deviceType) + StringTable.GetText43() + Error.message(licensing.Error));
				// Locking on the shared default instance serializes the fallback checks and
				// dialogs across concurrent activations.
				lock (LicenseManager.defaultInstance)
				{
					string text = null;
					try
					{
						text = HardwareValues.getUuid();
					}
					catch (Exception)
					{
					}
					// A UUID that is null, equal to one of the listed values (the last compared
					// case-insensitively), or unreadable is handled as "no usable machine id".
					// Both branches write a report, show a modal OK dialog and exit the process
					// when it returns OK.
					if (text == null || text == StringTable.GetText4() || text == StringTable.GetText44() || text.Equals(StringTable.GetText45(), StringComparison.InvariantCultureIgnoreCase))
					{
						Logger.WriteLine(StringTable.GetText46());
						this.WriteErrorReport(StringTable.GetText47());
						if (MessageBox.Show(StringTable.GetText48() + Environment.NewLine + StringTable.GetText49() + Environment.NewLine + StringTable.GetText50() + Environment.NewLine + Environment.NewLine + StringTable.GetText51() + Environment.NewLine + Environment.NewLine + StringTable.GetText52() + Environment.NewLine + StringTable.GetText53() + Environment.NewLine + StringTable.GetText54() + Environment.NewLine + StringTable.GetText55() + Environment.NewLine + StringTable.GetText56() + Environment.NewLine + Environment.NewLine, StringTable.GetText4(), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly & 0) == DialogResult.OK)
						{
							Logger.WriteLine(StringTable.GetText57());
							Environment.Exit(0);
						}
					}
					else
					{
						Logger.WriteLine(StringTable.GetText58() + ((deviceType == null) ? StringTable.GetText41() : deviceType) + StringTable.GetText59());
						this.WriteErrorReport(StringTable.GetText58() + ((deviceType == null) ? StringTable.GetText41() : deviceType) + StringTable.GetText59());
						if (MessageBox.Show(StringTable.GetText60() + Environment.NewLine + Environment.NewLine + StringTable.GetText61() + Environment.NewLine + StringTable.GetText62() + Environment.NewLine + Environment.NewLine + StringTable.GetText63() + Environment.NewLine + StringTable.GetText64() + Environment.NewLine + Environment.NewLine + StringTable.GetText52() + Environment.NewLine + StringTable.GetText53() + Environment.NewLine + StringTable.GetText54() + Environment.NewLine + StringTable.GetText55() + Environment.NewLine + StringTable.GetText56() + Environment.NewLine + Environment.NewLine, StringTable.GetText4(), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly & 0) == DialogResult.OK)
						{
							Logger.WriteLine(StringTable.GetText57());
							Environment.Exit(0);
						}
					}
				}
			}
			// Informational status from the licensing layer is only logged and does not stop
			// activation.
			if (!Error.ok(licensing.Info))
			{
				Logger.WriteLine(StringTable.GetText65() + ((deviceType == null) ? StringTable.GetText41() : deviceType) + StringTable.GetText43() + Error.message(licensing.Info));
			}
			this.initialized = true;
		}

		/// <summary>
		/// Writes an XML error record and copies several installation files into one report folder,
		/// each under a timestamped name. The steps run in order, so if one copy fails (for
		/// example, a missing source file) the remaining copies are skipped, and the exception is
		/// only logged.
		/// </summary>
		protected void WriteErrorReport(string message)
		{
			try
			{
				string text = Path.Combine(new string[]
				{
					Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
					StringTable.GetText5(),
					StringTable.GetText9(),
					StringTable.GetText66()
				});
				string text2 = Path.Combine(new string[]
				{
					Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
					StringTable.GetText5(),
					StringTable.GetText9()
				});
				string text3 = Path.Combine(new string[]
				{
					Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
					StringTable.GetText67(),
					StringTable.GetText68()
				});
				if (!Directory.Exists(text))
				{
					Directory.CreateDirectory(text);
				}
				string path = StringTable.GetText69() + DateTime.Now.ToString(StringTable.GetText70()) + StringTable.GetText71();
				string path2 = StringTable.GetText69() + DateTime.Now.ToString(StringTable.GetText70()) + StringTable.GetText72();
				string path3 = StringTable.GetText69() + DateTime.Now.ToString(StringTable.GetText70()) + StringTable.GetText73();
				string path4 = StringTable.GetText69() + DateTime.Now.ToString(StringTable.GetText70()) + StringTable.GetText74();
				string path5 = StringTable.GetText69() + DateTime.Now.ToString(StringTable.GetText70()) + StringTable.GetText75();
				// This name uses a different date format (GetText76) from the other five.
				string path6 = StringTable.GetText69() + DateTime.Now.ToString(StringTable.GetText76()) + StringTable.GetText77();
				LicenseErrorData licenseErrorData = new LicenseErrorData();
				licenseErrorData.DateTime = DateTime.Now.ToString(StringTable.GetText78());
				licenseErrorData.Message = message;
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(LicenseErrorData));
				using (StreamWriter streamWriter = File.CreateText(Path.Combine(text, path)))
				{
					xmlSerializer.Serialize(streamWriter, licenseErrorData);
				}
				File.Copy(Path.Combine(new string[]
				{
					text2,
					StringTable.GetText79()
				}), Path.Combine(text, path4), true);
				File.Copy(Path.Combine(new string[]
				{
					text2,
					StringTable.GetText80()
				}), Path.Combine(text, path2), true);
				File.Copy(Path.Combine(new string[]
				{
					text3,
					StringTable.GetText81()
				}), Path.Combine(text, path3), true);
				File.Copy(Path.Combine(new string[]
				{
					text2,
					StringTable.GetText25()
				}), Path.Combine(text, path5), true);
				File.Copy(Path.Combine(new string[]
				{
					text2,
					StringTable.GetText82(),
					StringTable.GetText83(),
					StringTable.GetText84()
				}), Path.Combine(text, path6), true);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}
		}

		/// <summary>
		/// Two device strings match when their hardware id and device type are equal; the version
		/// is not compared.
		/// </summary>
		public bool IsMatchingDevice(string other)
		{
			Device device = new Device();
			device.fromString(other);
			Device device2 = new Device();
			device2.fromString(this.deviceString);
			return device.hardwareId == device2.hardwareId && device.deviceType == device2.deviceType;
		}

		/// <summary>
		/// Asks the factory again instead of using the cached device string, so the result reflects
		/// the current hardware. It returns null when no id is found.
		/// </summary>
		public string GetHardwareIdString()
		{
			Guid? guid;
			List<string> list;
			LicenseFactory.GetFactory()(this.deviceName).getHardwareIds(out guid, out list);
			if (guid != null)
			{
				return guid.ToString();
			}
			return null;
		}

		public string GetDeviceString()
		{
			if (!this.initialized)
			{
				Logger.WriteLine(StringTable.GetText85());
				throw new LicenseInvalidException();
			}
			return this.deviceString;
		}

		/// <summary>
		/// Requires activation. If the factory accepts the external ids, hardwareIds is reloaded
		/// from the factory. Then, for each device type that has a hardware id, the first four
		/// characters of the hash of the Guid's string are appended to hardwareIds and stored in
		/// hashedIds under that type. When hardwareIds is not reloaded, the entries from earlier
		/// calls stay in the list.
		/// </summary>
		public void RegisterExternalIds(List<string> externalIds, List<string> deviceTypes)
		{
			if (!this.initialized)
			{
				Logger.WriteLine(StringTable.GetText85());
				throw new LicenseInvalidException();
			}
			if (LicenseFactory.GetFactory()(this.deviceName).createExternalHardwareId(externalIds))
			{
				Guid? guid;
				List<string> list;
				LicenseFactory.GetFactory()(this.deviceName).getHardwareIds(out guid, out list);
				if (guid != null)
				{
					this.hardwareIds = list;
				}
			}
			this.hashedIds.Clear();
			if (deviceTypes != null)
			{
				foreach (string text in deviceTypes)
				{
					Guid? hardwareId = LicenseFactory.GetFactory()(text).getHardwareId();
					if (hardwareId != null)
					{
						// Guid.ToString() uses the default hyphenated format, so the same id
						// always produces the same four-character tag.
						string text2 = LicenseManager.ComputeHashHex(hardwareId.Value.ToString()).Substring(0, 4);
						this.hardwareIds.Add(text2);
						this.hashedIds[text] = text2;
					}
				}
			}
		}

		/// <summary>
		/// Hashes the ASCII bytes of value with MD5 and appends each of the 16 digest bytes, in
		/// order, using the StringTable format string.
		/// </summary>
		private static string ComputeHashHex(string value)
		{
			MD5 mD = MD5.Create();
			byte[] bytes = Encoding.ASCII.GetBytes(value);
			byte[] array = mD.ComputeHash(bytes);
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < array.Length; i++)
			{
				stringBuilder.Append(array[i].ToString(StringTable.GetText86()));
			}
			return stringBuilder.ToString();
		}

		public List<string> GetHardwareIdList()
		{
			if (!this.initialized)
			{
				Logger.WriteLine(StringTable.GetText85());
				throw new LicenseInvalidException();
			}
			// Returns the list itself rather than a copy, so later additions from
			// RegisterExternalIds are visible to anyone holding it.
			return this.hardwareIds;
		}

		public string GetErrorLogPath()
		{
			return Path.Combine(this.GetCacheDirectory(), StringTable.GetText84());
		}

		/// <summary>
		/// Places the separator text and the suffix between the base name and the extension. For
		/// example, "data.xml" with suffix "2" becomes "data" + GetText87 + "2" + ".xml".
		/// </summary>
		public static string BuildFileName(string fileName, string suffix)
		{
			return Path.GetFileNameWithoutExtension(fileName) + StringTable.GetText87() + suffix + Path.GetExtension(fileName);
		}

		public string GetDataFilePath(string fileName, string suffix)
		{
			return Path.Combine(this.GetDataDirectory(), LicenseManager.BuildFileName(fileName, suffix));
		}

		public string GetBackupFilePath(string fileName, string suffix)
		{
			// Same name scheme as GetDataFilePath, but placed in the log directory.
			return Path.Combine(this.GetLogDirectory(), LicenseManager.BuildFileName(fileName, suffix));
		}

		private string deviceString = StringTable.GetText4();

		private string deviceName = StringTable.GetText4();

		private List<string> hardwareIds = new List<string>();

		/// <summary>
		/// Maps each device type from the last RegisterExternalIds call to its four-character hash
		/// tag. The dictionary is cleared at the start of each call.
		/// </summary>
		public Dictionary<string, string> hashedIds = new Dictionary<string, string>();

		/// <summary>
		/// Version used when activating each device type. GetInstance looks it up after alias
		/// mapping, and types not listed get 0.0.
		/// </summary>
		private static Dictionary<string, double> deviceVersions = new Dictionary<string, double>
		{
			{
				StringTable.GetText88(),
				2.3
			},
			{
				StringTable.GetText89(),
				3.5
			},
			{
				StringTable.GetText90(),
				3.5
			},
			{
				StringTable.GetText91(),
				1.4
			},
			{
				StringTable.GetText1(),
				1.1
			},
			{
				StringTable.GetText92(),
				1.0
			},
			{
				StringTable.GetText93(),
				1.0
			}
		};

		private static LicenseManager defaultInstance = null;

		/// <summary>
		/// Activated instances keyed by device type after alias mapping; the default instance is
		/// kept separately.
		/// </summary>
		private static Dictionary<string, LicenseManager> instances = new Dictionary<string, LicenseManager>();
	}
}

namespace Simbox.Client
{
	/// <summary>
	/// Error record serialized by XmlSerializer in WriteErrorReport, which needs the public
	/// parameterless constructor and public read/write properties.
	/// </summary>
	public class LicenseErrorData
	{
		public string DateTime { get; set; }

		public string Message { get; set; }
	}
}
