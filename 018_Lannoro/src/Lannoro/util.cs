/*
 * Static helpers used by the package code: the fixed zip password Scenario uses for reading and
 * writing archives, Unix-time conversions and default XML writer settings.
 */
using System;

namespace Simbox
{   
	/// <summary>
	/// Misc Stuff needed by other production classes.
	/// </summary>
	public class Util
	{
		public static string GetZipPassword()
		{
			return "K!RmQyBQ}=z-6Mu";
		}

		public static long DateTimeToUnixTime(DateTime datetime)
		{
			return (long)(datetime - new DateTime(1970, 1, 1)).TotalSeconds;
		}

		public static DateTime UnixTimeToDateTime(long unixtime)
		{
			TimeSpan timeSpan = new TimeSpan(TimeSpan.TicksPerSecond * unixtime);
			return DateTime.SpecifyKind(new DateTime(1970, 1, 1) + timeSpan, DateTimeKind.Utc);
		}

        /// <summary>
        /// Builds a new tab-indented UTF-8 settings object on every access, so callers may change
        /// it without affecting others.
        /// </summary>
        public static System.Xml.XmlWriterSettings DefaultXmlWriterSettings
        {
            get
            {
                System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
                settings.Encoding = System.Text.UTF8Encoding.UTF8;
                settings.Indent = true;
                settings.IndentChars = "\t";
                return settings;
            }
        }
	}	
}
