// Stand-in for the vbAccelerator ShellLink class (vbAccelerator.Components.Shell): writes a
// Windows shortcut (.lnk) through the shell's IShellLink / IPersistFile COM objects, with only
// the members the callers use.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace vbAccelerator.Components.Shell
{
	public class ShellLink : IDisposable
	{
		public enum LinkDisplayMode : uint
		{
			edmNormal = 1
		}

		private IShellLinkW link;

		public ShellLink()
		{
			link = (IShellLinkW)new CShellLink();
		}

		public string Target
		{
			get
			{
				StringBuilder sb = new StringBuilder(260);
				link.GetPath(sb, sb.Capacity, IntPtr.Zero, 0);
				return sb.ToString();
			}
			set { link.SetPath(value); }
		}

		public string WorkingDirectory
		{
			set { link.SetWorkingDirectory(value); }
		}

		public string Description
		{
			set { link.SetDescription(value); }
		}

		private string iconPath = "";
		private int iconIndex = 0;

		public string IconPath
		{
			set
			{
				iconPath = value ?? "";
				link.SetIconLocation(iconPath, iconIndex);
			}
		}

		public int IconIndex
		{
			set
			{
				iconIndex = value;
				link.SetIconLocation(iconPath, iconIndex);
			}
		}

		public LinkDisplayMode DisplayMode
		{
			set { link.SetShowCmd((uint)value); }
		}

		/// <summary>
		/// Writes the shortcut file.
		/// </summary>
		public void Save(string linkFile)
		{
			((IPersistFile)link).Save(linkFile, true);
		}

		public void Dispose()
		{
			if (link != null)
			{
				Marshal.ReleaseComObject(link);
				link = null;
			}
		}

		[ComImport, Guid("00021401-0000-0000-C000-000000000046")]
		private class CShellLink
		{
		}

		[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("000214F9-0000-0000-C000-000000000046")]
		private interface IShellLinkW
		{
			void GetPath([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszFile, int cchMaxPath, IntPtr pfd, uint fFlags);
			void GetIDList(out IntPtr ppidl);
			void SetIDList(IntPtr pidl);
			void GetDescription([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszName, int cchMaxName);
			void SetDescription([MarshalAs(UnmanagedType.LPWStr)] string pszName);
			void GetWorkingDirectory([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszDir, int cchMaxPath);
			void SetWorkingDirectory([MarshalAs(UnmanagedType.LPWStr)] string pszDir);
			void GetArguments([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszArgs, int cchMaxPath);
			void SetArguments([MarshalAs(UnmanagedType.LPWStr)] string pszArgs);
			void GetHotkey(out short pwHotkey);
			void SetHotkey(short wHotkey);
			void GetShowCmd(out uint piShowCmd);
			void SetShowCmd(uint iShowCmd);
			void GetIconLocation([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszIconPath, int cchIconPath, out int piIcon);
			void SetIconLocation([MarshalAs(UnmanagedType.LPWStr)] string pszIconPath, int iIcon);
			void SetRelativePath([MarshalAs(UnmanagedType.LPWStr)] string pszPathRel, uint dwReserved);
			void Resolve(IntPtr hwnd, uint fFlags);
			void SetPath([MarshalAs(UnmanagedType.LPWStr)] string pszFile);
		}

		[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0000010b-0000-0000-C000-000000000046")]
		private interface IPersistFile
		{
			void GetClassID(out Guid pClassID);
			[PreserveSig] int IsDirty();
			void Load([MarshalAs(UnmanagedType.LPWStr)] string pszFileName, uint dwMode);
			void Save([MarshalAs(UnmanagedType.LPWStr)] string pszFileName, [MarshalAs(UnmanagedType.Bool)] bool fRemember);
			void SaveCompleted([MarshalAs(UnmanagedType.LPWStr)] string pszFileName);
			void GetCurFile([MarshalAs(UnmanagedType.LPWStr)] out string ppszFileName);
		}
	}
}
