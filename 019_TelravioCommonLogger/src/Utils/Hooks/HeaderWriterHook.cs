using System;
using System.IO;
using System.Text;
using Serilog.Sinks.File;

namespace Telravio.Common.Logger.Utils.Hooks
{
    /// <summary>
    /// Serilog file hook that writes one header line at the start of each new (empty) log file.
    /// With isEncrypt the file is wrapped in an EncryptionStream first, so the header and all
    /// that follows are encrypted.
    /// </summary>
    public class HeaderWriterHook : FileLifecycleHooks
    {
        private readonly Func<string> headerFactory;
        private readonly bool isEncrypt;

        public HeaderWriterHook(Func<string> headerFactory, bool isEncrypt)
        {
            this.headerFactory = headerFactory;
            this.isEncrypt = isEncrypt;
        }

        public override Stream OnFileOpened(string path, Stream underlyingStream, Encoding encoding)
        {
            Stream stream = isEncrypt ? new EncryptionStream(underlyingStream, true, path) : underlyingStream;
            if (underlyingStream.Length == 0)
            {
                var header = encoding.GetBytes(headerFactory() + Environment.NewLine);
                stream.Write(header, 0, header.Length);
                stream.Flush();
            }
            return stream;
        }
    }
}
