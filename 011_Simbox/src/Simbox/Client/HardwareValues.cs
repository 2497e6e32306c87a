using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;

namespace Simbox.Client
{
	/// <summary>
	/// Reads this machine's hardware values for the hardware id profiles. On Windows through
	/// WMI, elsewhere from /proc and /sys. A value the machine does not offer is null (a list
	/// is empty); a failing read throws.
	/// </summary>
	public static class HardwareValues
	{
		private static bool IsWindows
		{
			get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
		}

		public static string getCpuId()
		{
			if (IsWindows) return wmi("SELECT ProcessorId FROM Win32_Processor", "ProcessorId").FirstOrDefault();
			string[] keys = { "vendor_id", "cpu family", "model", "stepping", "CPU implementer", "CPU architecture", "CPU variant", "CPU part", "CPU revision" };
			var values = new List<string>();
			foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
			{
				if (line.Trim().Length == 0 && values.Count > 0) break; // first processor only
				int colon = line.IndexOf(':');
				if (colon > 0 && keys.Contains(line.Substring(0, colon).Trim()))
					values.Add(line.Substring(0, colon).Trim() + "=" + line.Substring(colon + 1).Trim());
			}
			return values.Count == 0 ? null : string.Join(";", values);
		}

		public static string getMemory()
		{
			if (IsWindows) return wmi("SELECT TotalPhysicalMemory FROM Win32_ComputerSystem", "TotalPhysicalMemory").FirstOrDefault();
			string line = File.ReadAllLines("/proc/meminfo").FirstOrDefault(l => l.StartsWith("MemTotal:"));
			return line == null ? null : (long.Parse(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[1]) * 1024).ToString();
		}

		public static string[] getMacAddress()
		{
			return NetworkInterface.GetAllNetworkInterfaces()
				.Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
				.Select(n => n.GetPhysicalAddress().GetAddressBytes())
				.Where(b => b.Length == 6 && b.Any(x => x != 0))
				.Select(b => BitConverter.ToString(b))
				.Distinct().ToArray();
		}

		/// <summary>
		/// The serial of the system volume: on Windows the volume serial number, elsewhere the
		/// UUID of the root file system when it is an ext2/3/4 volume.
		/// </summary>
		public static string getSystemDrive()
		{
			if (IsWindows)
				return wmi("SELECT VolumeSerialNumber FROM Win32_LogicalDisk WHERE DeviceID = " + wqlString(Environment.GetEnvironmentVariable("SystemDrive")), "VolumeSerialNumber").FirstOrDefault();
			string device = File.ReadAllLines("/proc/mounts").Select(l => l.Split(' ')).Where(f => f.Length > 1 && f[1] == "/").Select(f => f[0]).LastOrDefault();
			if (device == null || !device.StartsWith("/dev/") || !File.Exists(device)) return null;
			byte[] super = new byte[1024];
			try
			{
				using (FileStream fs = new FileStream(device, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					fs.Seek(1024, SeekOrigin.Begin);
					if (fs.Read(super, 0, super.Length) != super.Length) return null;
				}
			}
			catch (UnauthorizedAccessException) { return null; } // the volume is not readable here
			if (super[56] != 0x53 || super[57] != 0xEF) return null; // not an ext file system
			return BitConverter.ToString(super, 104, 16).Replace("-", "");
		}

		/// <summary>
		/// Ids of the devices of one device setup class: on Windows the PnP ids of that class,
		/// elsewhere the PCI devices of base class pciClass (and one of pciSubclasses, when given);
		/// with no pciClass, the optical drives.
		/// </summary>
		public static string[] getHardwareId(string classGuid, string pciClass, string[] pciSubclasses)
		{
			if (IsWindows) return wmi("SELECT PNPDeviceID FROM Win32_PnPEntity WHERE ClassGuid = " + wqlString(classGuid), "PNPDeviceID");
			var ids = new List<string>();
			if (pciClass == null)
			{
				foreach (string dev in dirs("/sys/class/block", "sr*"))
					ids.Add((read(Path.Combine(dev, "device/vendor")) + " " + read(Path.Combine(dev, "device/model"))).Trim());
				return ids.ToArray();
			}
			foreach (string dev in dirs("/sys/bus/pci/devices", "*"))
			{
				string cls = read(Path.Combine(dev, "class")); // 0xCCSSPP
				if (cls == null || cls.Length < 6) continue;
				string baseClass = cls.Substring(2, 2), subClass = cls.Substring(4, 2);
				if (string.Compare(baseClass, pciClass, StringComparison.OrdinalIgnoreCase) != 0) continue;
				if (pciSubclasses != null && pciSubclasses.Length != 0 && !pciSubclasses.Any(s => string.Compare(s, subClass, StringComparison.OrdinalIgnoreCase) == 0)) continue;
				ids.Add(("PCI\\VEN_" + read(Path.Combine(dev, "vendor")).Substring(2) + "&DEV_" + read(Path.Combine(dev, "device")).Substring(2)).ToUpperInvariant());
			}
			return ids.ToArray();
		}

		public static string[] getMotherboardIds()
		{
			if (IsWindows) return wmi("SELECT Manufacturer, Product, SerialNumber FROM Win32_BaseBoard", "Manufacturer", "Product", "SerialNumber");
			return new[] { "/sys/class/dmi/id/board_vendor", "/sys/class/dmi/id/board_name", "/sys/class/dmi/id/board_serial", "/proc/device-tree/model", "/proc/device-tree/serial-number" }
				.Select(read).Where(v => !string.IsNullOrEmpty(v)).ToArray();
		}

		public static string getUuid()
		{
			if (IsWindows) return wmi("SELECT UUID FROM Win32_ComputerSystemProduct", "UUID").FirstOrDefault();
			return read("/sys/class/dmi/id/product_uuid");
		}

		// Values of the properties of every object the query finds, nulls left out.
		private static string[] wmi(string query, params string[] properties)
		{
			var values = new List<string>();
			using (var searcher = new ManagementObjectSearcher(query))
			{
				foreach (ManagementBaseObject o in searcher.Get())
				{
					foreach (string p in properties)
					{
						object v = o[p];
						if (v != null) values.Add(v.ToString().Trim());
					}
				}
			}
			return values.ToArray();
		}

		// A value as a WQL string literal: WQL takes no parameters, so backslashes and quotes are escaped.
		private static string wqlString(string value)
		{
			return "'" + (value ?? "").Replace("\\", "\\\\").Replace("'", "\\'") + "'";
		}

		// Content of a small system file, trimmed; null when it is not there or not readable.
		private static string read(string path)
		{
			try { return File.Exists(path) ? File.ReadAllText(path).Trim('\0', ' ', '\n', '\r', '\t') : null; }
			catch (UnauthorizedAccessException) { return null; }
			catch (IOException) { return null; }
		}

		private static string[] dirs(string path, string pattern)
		{
			return Directory.Exists(path) ? Directory.GetFileSystemEntries(path, pattern) : new string[0];
		}
	}
}
