using System;
using Microsoft.Win32;

namespace Setup
{
	/// <summary>
	/// The user profile settings shared by the SimMan programs, kept in the current user's
	/// registry under Software\Zalrevel Medical\SimMan\Setup: the active profile's name
	/// ("CurrentProfile") and, per profile, the grade scale of debriefing comments
	/// (Profiles\&lt;profile&gt;\CommentScale).
	/// </summary>
	public static class SimManSetup
	{
		public const string SetupKey = @"Software\Zalrevel Medical\SimMan\Setup";
		private const string ProfileValue = "CurrentProfile";
		private const string CommentScaleValue = "CommentScale";

		/// <summary>
		/// The active profile, or null when none is set.
		/// </summary>
		public static string getCurrentProfile()
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SetupKey))
			{
				string name = key == null ? null : key.GetValue(ProfileValue) as string;
				return string.IsNullOrEmpty(name) ? null : name;
			}
		}

		/// <summary>
		/// The comment grade scale saved for the active profile, or null when none is saved.
		/// </summary>
		public static string getCommentScaleForCurrentProfile()
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(profileKey()))
			{
				return key == null ? null : key.GetValue(CommentScaleValue) as string;
			}
		}

		public static void setCommentScaleForCurrentProfile(string scale)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(profileKey()))
			{
				key.SetValue(CommentScaleValue, scale ?? "");
			}
		}

		private static string profileKey()
		{
			return SetupKey + @"\Profiles\" + (getCurrentProfile() ?? "default");
		}
	}
}
