/*
 * Enumerates two hook kinds: header writing and encryption.
 */
namespace Telravio.Common.Logger.Enums
{
    public enum HookType
    {
        HEADER_WRITER_HOOK,
        ENCRYPTION_HOOK
    }
}
