/*
 * Contract for the licensing client: read the machine's hardware id with or without external ids,
 * repair the stored id, add external ids, and inspect the errors and info left by the last call.
 */
using System;
using System.Collections.Generic;

namespace Simbox {
	namespace Client {
		// -----------------------------------------------------------------------------------------------
		// ILicensing
		// -----------------------------------------------------------------------------------------------
		public interface ILicensing {

			Error Error { get; set; }
			Error Info { get; set; }

			Nullable<Guid> getHardwareId();
			void getHardwareIds(out Nullable<Guid> hardwareGuid, out List<string> externalIds);
			bool createExternalHardwareId(List<string> legacyHardwareIdsInUse);
			string getLastError();
			bool repairHardwareId();
		}
	}
}
