/*
 * Serilog file hook that wraps each log file stream in an EncryptionStream as the file opens. If
 * wrapping throws, the error goes to Serilog's SelfLog and is written as plain UTF-8 text into the
 * file, and the unwrapped stream is returned so logging continues without encryption.
 */
using System;
using System.IO;
using System.Text;
using Serilog.Debugging;
using Serilog.Sinks.File;

namespace Telravio.Common.Logger.Utils.Hooks
{
    public class StreamEncryptionHook : FileLifecycleHooks
    {
        public override Stream OnFileOpened(string path, Stream underlyingStream, Encoding encoding)
        {
            try
            {
                return new EncryptionStream(underlyingStream, true, path);
            }
            catch (Exception ex)
            {
                var message = $"StreamEncryptionHook: Error Opening file stream for encryption: {ex}.";

                SelfLog.WriteLine(message);

                var data = Encoding.UTF8.GetBytes(message);
                // The error text goes into the raw stream before any log events, so the file then
                // begins with readable text.
                underlyingStream.Write(data, 0, data.Length);

                return underlyingStream;
            }
        }
    }
}
