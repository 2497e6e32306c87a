/*
 * Accepts log messages through a static method that discards them.
 */
namespace UtilLib
{
	public class LogStream 
	{
		public static void Log(string logMessage)
		{
		}
	} // class LogStream
}
