/*
 * Registers the device with SimboxManager under "SimMan3G" and a version taken from this
 * executable's product version. It does this only in the SIMBABY and SIMMAN3G runtime modes, and
 * any other mode does nothing.
 */
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

using Simbox.Client;

namespace SimMan
{
	public class SimStoreHelper
	{
		public const string ENCRYPTION_EXT = ".cy8";

		private static double SimMan3GVersion
		{
			get
			{
				FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
				// Product version 3.2 gives 3 + 2*0.1 = 3.2, but a minor part of 10 or more
				// carries into the whole number, so 3.10 gives 4.0.
				return fvi.ProductMajorPart + fvi.ProductMinorPart*0.1;
			}
		}

		public static void InitDeviceId(RuntimeModeController.RuntimeMode mode)
		{
			if (RuntimeModeController.RuntimeMode.SIMBABY == mode)
			{
				SimboxManager.InitDeviceId("SimMan3G",SimMan3GVersion);
			}
			else if (RuntimeModeController.RuntimeMode.SIMMAN3G == mode)
			{
				SimboxManager.InitDeviceId("SimMan3G",SimMan3GVersion);
			}
		}
    }
}
