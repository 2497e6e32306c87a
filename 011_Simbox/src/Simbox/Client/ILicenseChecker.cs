/*
 * Declares a single yes-or-no check of a license given by a file string.
 */
namespace Simbox.Client {
  public interface ILicenseChecker {
    /// <summary>
    /// Any failure can only be reported as false, with no reason given.
    /// </summary>
    bool IsLicenseValid(string file);
  }
}
