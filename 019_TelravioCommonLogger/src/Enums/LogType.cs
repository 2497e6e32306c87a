/*
 * Lists the nine log categories that a collector can be created for.
 */
namespace Telravio.Common.Logger.Enums
{
    public enum LogType
    {
        APPLICATIONS, EVENT, INSTALLATION, MDT, LICENSE, PROCESS_INFO, OS_INFO, SYSTEM_INFO, VERSIONS
    }
}
