using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto;
using Serilog.Debugging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Telravio.Common.Logger.Utils
{
    /// <summary>
    /// Wraps a file stream with ChaCha: on write, a Base64 IV header line is followed by the
    /// ciphertext; on read, the header is parsed and the rest is decrypted.
    /// </summary>
    public class EncryptionStream : Stream
    {
        /// <summary>
        /// One key file per user profile is shared by every stream; whichever stream creates it
        /// first decides the key.
        /// </summary>
        private static string KeyPath { get; set; } = Path.Combine(Constants.APP_DATA_PATH, Constants.ZALREVEL_MEDICAL, Constants.KEY_FILE_NAME);
        private readonly Stream UnderlyingStream;
        private readonly IStreamCipher Cipher;
        private readonly bool IsEncrypt;
        private readonly string FilePath;
        private bool IsIvRead { get; set; }
        private bool IsIvWritten { get; set; }
        private bool IsUnDecryptable { get; set; }
        private ParametersWithIV CipherParams { get; set; }

        public byte[] GetIV() // Used by encryption hooks, only will be run in the writing thread
        {
            return CipherParams.GetIV(); // No reader/decryption hooks currently, so not worrying about IV reads thread safety
        }

        public override bool CanRead => UnderlyingStream.CanRead;

        public override bool CanSeek => UnderlyingStream.CanSeek;

        public override bool CanWrite => UnderlyingStream.CanWrite;

        public override long Length => UnderlyingStream.Length;

        public override long Position
        {
            get => UnderlyingStream.Position;
            set { UnderlyingStream.Position = value; }
        }

        public EncryptionStream(Stream underlyingStream, bool isEncrypt, string filePath = null)
        {
            if (underlyingStream == null)
            {
                SelfLog.WriteLine("Underlying stream is null; cannot init encryption stream. Returning to Serilog.");
                throw new Exception("Underlying stream is null. Cannot init encryption stream.");
            }
            UnderlyingStream = underlyingStream;
            GenerateCipherParams();
            IsEncrypt = isEncrypt;
            FilePath = filePath;
            Cipher = new ChaChaEngine();
            // The cipher is created with a fresh random IV; on read, and on the first write to a
            // file that already holds one, it is re-initialised once the stored IV has been parsed.
            Cipher.Init(isEncrypt, CipherParams);
        }

        public override void Flush()
        {
            UnderlyingStream.Flush();
        }

        public override void Close()
        {
            // Closing the wrapper also closes the underlying file stream.
            UnderlyingStream.Close();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int readBytes;

            // Encryption is primarily used by the async thread containing serilog; only the file writing thread should be able to write/create the IV
            // This shouldn't be an issue for reading, but a long time reader could read while that process is ongoing
            // However, considering the current feature set that is not something that is causing concerns 
            // But it does create a possibility for a race condition
            if (IsEncrypt || IsUnDecryptable)
            {
                readBytes = UnderlyingStream.Read(buffer, offset, count);
            }
            else
            {
                // The local buffer is sized like the caller's buffer and is filled from index zero,
                // so count always fits within it.
                var localBuffer = new byte[buffer.Length]; // Do to an inability to modify the internal buffer, using a local buffer here
                readBytes = UnderlyingStream.Read(localBuffer, 0, count); // Reads data from the underlying stream
                int start = 0;

                if (!IsIvRead) // Read the IV
                {
                    ReadIVFromBufferAndInitCipher(localBuffer, out start, ref readBytes);

                    // If there was no IV, the log most likely wasn't written with encryption; we won't decrypt it at all
                    if (!IsIvRead && buffer.Length + start <= localBuffer.Length)
                    {
                        IsUnDecryptable = true;
                        Array.Copy(localBuffer, 0, buffer, offset, readBytes); // Copy the local buffer to the buffer & return
                        return readBytes;
                    }
                }

                // Decrypts starting just after the header on the first read, and writes at the
                // caller's offset.
                Cipher.ProcessBytes(localBuffer, start, readBytes, buffer, offset); // Decrypt the read data
            }

            return readBytes;
        }

        // Believe seek & length are only used for reads, but they can't be ignored for safety
        public override long Seek(long offset, SeekOrigin origin)
        {
            return UnderlyingStream.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            UnderlyingStream.SetLength(value);
        }

        /// <summary>
        /// The keystream advances with each write, so bytes must reach this method in file order
        /// and exactly once.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {

            if (IsEncrypt)
            {
                // The header is written on the first write to a file without one, so an empty file
                // has no header.
                if (!IsIvWritten) // Writes the first time this method is called
                {
                    // A file reopened for appending keeps its own header: the reader decrypts the
                    // whole file with that IV, so the keystream goes on past the bytes already there.
                    if (FilePath != null && UnderlyingStream.Length > 0)
                    {
                        var head = new byte[Constants.GET_BASE_64_ENCODED_IV_LENGTH()];
                        int headBytes;
                        using (var file = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            headBytes = file.Read(head, 0, head.Length);
                        ReadIVFromBufferAndInitCipher(head, out int headerLength, ref headBytes);
                        var skipped = new byte[4096];
                        for (long left = IsIvRead ? UnderlyingStream.Length - headerLength : 0; left > 0; left -= skipped.Length)
                            Cipher.ProcessBytes(skipped, 0, (int)Math.Min(left, skipped.Length), skipped, 0);
                    }

                    var ivHeader = Constants.IV_HEADER_ENCODING.GetBytes(Constants.IV_INDICATOR).Concat(CipherParams.GetIV()).ToArray(); // [IV]:IV
                    // The header is Base64-encoded so it can never contain a raw line feed, which
                    // lets the reader stop at the first newline.
                    var base64EncodedIV = Constants.IV_HEADER_ENCODING.GetBytes(Convert.ToBase64String(ivHeader)).Concat(Constants.IV_HEADER_ENCODING.GetBytes(Environment.NewLine)).ToArray();
                    if (!IsIvRead)
                        UnderlyingStream.Write(base64EncodedIV, 0, base64EncodedIV.Length);
                    IsIvWritten = true;
                }

                // The ciphertext keeps the caller's offset so the same offset and count can be
                // passed to the underlying write.
                var encryptedBytes = new byte[buffer.Length];
                Cipher.ProcessBytes(buffer, offset, count, encryptedBytes, offset);
                UnderlyingStream.Write(encryptedBytes, offset, count);
            }
            else
            {
                UnderlyingStream.Write(buffer, offset, count);
            }
        }

        /// <summary>
        /// Reads the IV from a buffer and updates the cipher accordingly
        /// </summary>
        /// <param name="buffer"> The buffer that is to be decryted </param>
        /// <param name="offset"> The byte offset for the buffer </param>
        /// <param name="readBytes">The total bytes read in the read method</param>
        public void ReadIVFromBufferAndInitCipher(byte[] buffer, out int offset, ref int readBytes)
        {
            offset = 0;
            IList<byte> ivBytes = new List<byte>();
            int index = 0;

            // Scans only the bytes from this read; a header split across two reads fails to decode
            // and is treated as absent.
            while(index < readBytes)
            {
                var buf = buffer[index];
                ivBytes.Add(buf);
                ++index;
                if (buf == Constants.NEW_LINE_CHAR)
                    break;
            }

            var ivLine = TryConvertingFromBase64(Constants.IV_HEADER_ENCODING.GetString(ivBytes.ToArray()));
            if (ivLine == null)
                return;

            if (Constants.IV_HEADER_ENCODING.GetString(ivLine).StartsWith(Constants.IV_INDICATOR)) // Finds the header indicating the IV
            {
                var iv = new byte[Constants.IV_LENGTH];
                Array.Copy(ivLine, Constants.IV_INDICATOR.Length, iv, 0, Constants.IV_LENGTH); // Retrives the actual IV
                GenerateCipherParams(iv); // Updates the CipherParams with the retrived IV
                Cipher.Init(IsEncrypt, CipherParams); // Reinitializes the Cipher with the new params
                // The offset counts bytes up to and including the newline, so decryption begins
                // right after the header line.
                offset = index; // Equal to the length of the IV header & IV bytes across UTF8 & Base64 are always the same for the purpose of this method
                readBytes = readBytes - offset;
                IsIvRead = true;
            }
        }

        private byte[] TryConvertingFromBase64(string base64String)
        {
            try
            {
                return Convert.FromBase64String(base64String);
            }
            catch (FormatException)
            {
                return null;
            }
        }

        /// <summary>
        /// Generates cipher params, parameterized by an IV
        /// </summary>
        /// <param name="inputIv"> Optional input IV to create cipher params with </param>
        private void GenerateCipherParams(byte[] inputIv = null)
        {
            // A new IV is generated per stream; reusing one with the same key would expose the
            // plaintext.
            var iv = inputIv ?? SystemUtils.GenerateRandomBytes(Constants.IV_LENGTH); // Sets IV to inputted value, or generates if null
            byte[] encryptionKey;

            // A key written under the LocalMachine scope can be read by any account on the
            // machine, but only on this machine.
            if (File.Exists(KeyPath)) // A key from another encryptionStream process exists at this path; not writing a new one
            {
                encryptionKey = SystemUtils.ReadFromProtectedFile(KeyPath, System.Security.Cryptography.DataProtectionScope.LocalMachine);
            }
            else // Key does not exist here; creating & writing to the protected file
            {
                // A 16-byte, 128-bit key; ChaCha also accepts 32 bytes.
                encryptionKey = SystemUtils.GenerateRandomBytes(16);
                SystemUtils.WriteToProtectedFile(encryptionKey, KeyPath, System.Security.Cryptography.DataProtectionScope.LocalMachine);
            }

            var keyParam = new KeyParameter(encryptionKey);
            CipherParams = new ParametersWithIV(keyParam, iv); // IV must be 8 bytes in length (64 bits)
        }
    }
}
