using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Simbox.Client {
  /// <summary>
  /// The result or error.
  /// </summary>
  public enum Result {
    /// <summary>
    /// All good.
    /// </summary>
    Ok = 0,

    /// <summary>
    /// Missing connection.
    /// </summary>
    NoConnection = 1,

    /// <summary>
    /// Unknown device.
    /// </summary>
    UnknownDevice = 2,

    /// <summary>
    /// Unsupported version (simstore).
    /// </summary>
    UnsupportedVersion = 3,

    /// <summary>
    /// The data are corrupted.
    /// </summary>
    CorruptedData = 4,

    /// <summary>
    /// File not found.
    /// </summary>
    FileNotFound = 5,

    /// <summary>
    /// Missing reading permission to files or folders.
    /// </summary>
    AccessDenied = 6,

    /// <summary>
    /// Local machine time is not correct.
    /// </summary>
    ClockError = 7,

    /// <summary>
    /// Authentication or license is broken.
    /// </summary>
    ValidationError = 8,

    /// <summary>
    /// License has expired.
    /// </summary>
    ExpiredError = 9,

    /// <summary>
    /// It is required to synchronize with the license server.
    /// </summary>
    SyncRequired = 10,

    /// <summary>
    /// Missing license.
    /// </summary>
    NoLicense = 11,

    /// <summary>
    /// License is locked to other device.
    /// </summary>
    IsLocked = 12,

    /// <summary>
    /// Operation was aborted.
    /// </summary>
    Aborted = 13,

    /// <summary>
    /// Connection to license server failed.
    /// </summary>
    ConnectionFailed = 14,

    /// <summary>
    /// Downloading license updates from the license server failed.
    /// </summary>
    DownloadFailed = 15,

    /// <summary>
    /// Missing a valid simstore manifest for the specified resource.
    /// </summary>
    NotSimStore = 16,

    /// <summary>
    /// Another synchronization routine is currently in progress.
    /// </summary>
    SyncInProgress = 17,

    /// <summary>
    /// issue with the devices ID number
    /// </summary>
    DeviceIDError = 18,

    /// <summary>
    /// White list not found, must sync!
    /// </summary>
    WhiteListNotFound = 19,

    /// <summary>
    /// The only negative code, outside the 0 to 19 range of the others; an unset Result defaults to
    /// Ok (0), not Unknown.
    /// </summary>
    Unknown = -1
  }

  /// <summary>
  /// The answer from the client when being asked about whether to synchronize.
  /// </summary>
  public enum SyncAnswer {
    /// <summary>
    /// Synchronize.
    /// </summary>
    Yes = 0,

    /// <summary>
    /// Abort.
    /// </summary>
    No = 1,

    /// <summary>
    /// Remember the last answer.
    /// </summary>
    Cancel = 2,
  }

  /// <summary>
  /// A telravio-based licensing implementation.
  /// </summary>
  public interface ILicensing {

    /// <summary>
    /// Error and Info share one type and both have setters, so callers can replace either one.
    /// </summary>
    Error Error { get; set; }

    Error Info { get; set; }

    /// <summary>
    /// Fetches the current hardware identifier from telravio by using the registry
    /// as cache for the repairing routine.
    /// </summary>
    /// <returns>Null on error.</returns>
    Guid? getHardwareId();

    /// <summary>
    /// Fetches the current hardware identifier from telravio and external hardware
    /// identifiers by using the registry as cache for the repairing routine.
    /// </summary>
    void getHardwareIds(out Guid? hardwareGuid, out List<string> externalIds);

    /// <summary>
    /// Repairs a broken hardware identifier from the cached registry value.
    /// </summary>
    bool repairHardwareId();

    /// <summary>
    /// Takes the legacy identifiers already in use; only a bool comes back, never the created
    /// identifier.
    /// </summary>
    bool createExternalHardwareId(List<string> legacyHardwareIdsInUse);

    /// <summary>
    /// Gives text, not a Result code.
    /// </summary>
    string getLastError();
  }
}
