/*
 * Exposes a command string and its argument list through an interface.
 */
namespace Telravio.Common.Logger.Utils
{
    public interface ICommandLine
    {
        string Cmd { get; }

        string[] GetCommandLineArgs();
    }
}
