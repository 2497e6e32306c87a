using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace SimMan.midero_common_scenario_files
{
	/// <summary>
	/// Icons of the vocal sound list (favourite / not favourite), read from the embedded
	/// resources "SimMan.Resources.Starred.ico" and "SimMan.Resources.Unstarred.ico" (blank
	/// 16 x 16 placeholders: the art is not in this repository).
	/// </summary>
	internal static class IconResources
	{
		private static Icon starred;
		private static Icon unstarred;

		internal static Icon Starred
		{
			get { return starred ?? (starred = load("Starred")); }
		}

		internal static Icon Unstarred
		{
			get { return unstarred ?? (unstarred = load("Unstarred")); }
		}

		private static Icon load(string name)
		{
			using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("SimMan.Resources." + name + ".ico"))
			{
				return new Icon(s);
			}
		}
	}
}
