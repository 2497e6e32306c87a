/*
 * Exercises the Simbox crypto pieces one after another. Only the header is shared between steps:
 * it is reused for both encryptScenario calls. Results are reported as Error values read through
 * Error.ok and Error.message. Decrypt wraps a byte array in a decrypting Crypt and reports the
 * text only when FlushFinal returns true.
 */
using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Simbox;
using Simbox.Scenario;

namespace Examples
{
    /// <summary>
    /// 018 scenario crypto core (namespace Simbox): encrypts and decrypts a stream with its hash
    /// check (and a tampered copy), makes a device string and reads it back, reads a package's
    /// info (data/018/package.zip), turns a plain archive (data/018/plain.zip) into an encrypted
    /// package and refuses one that starts with "LAS" (data/018/las.bin).
    /// </summary>
    static class LannoroExample
    {
        public static int Run(string[] args)
        {
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "018");

            var encrypted = new MemoryStream();
            // FlushFinal is called after all plaintext is written and before the Crypt is
            // disposed.
            using (var crypt = new Crypt(encrypted, Crypt.Direction.Encrypt))
            {
                byte[] plain = Encoding.UTF8.GetBytes("scenario text");
                crypt.Write(plain, 0, plain.Length);
                crypt.FlushFinal();
            }
            // MemoryStream.ToArray still works if the stream was closed along with the Crypt.
            byte[] bytes = encrypted.ToArray();
            Console.WriteLine($"Encrypted {bytes.Length} bytes; decrypted: {Decrypt(bytes)}");
            // Flips the lowest bit of the last byte in place, so the second Decrypt sees data that
            // differs from what was encrypted.
            bytes[bytes.Length - 1] ^= 1;
            Console.WriteLine($"Tampered copy; decrypted: {Decrypt(bytes)}");

            // The hardware id is a new Guid on each run, so the device string differs between
            // runs.
            var device = new Device { version = 8.0, deviceType = Device.deviceTypeFromString("BioTutor"), hardwareId = Guid.NewGuid() };
            string code = device.asString();
            var back = new Device();
            // fromString fills back from the string and returns an Error instead of throwing.
            Error error = back.fromString(code);
            Console.WriteLine($"Device string {code} -> type {back.deviceType}, hardware id {back.hardwareId}, ok {Error.ok(error)}");

            using (var fs = File.OpenRead(Path.Combine(data, "package.zip")))
            {
                // info is printed whatever the returned error is.
                error = Scenario.getInfo(fs, out Scenario.Info info);
                Console.WriteLine($"package.zip: type {info.codeType}, version {info.codeVersion}, editor {info.editorBuild}, ok {Error.ok(error)}");
            }

            // The same header serves both encryptScenario calls below.
            var header = new ScenarioHeader { guid = Guid.NewGuid(), revision = 1, practice = true };
            string output = Path.Combine(Path.GetTempPath(), "plain-encrypted.zip");
            using (var input = File.OpenRead(Path.Combine(data, "plain.zip")))
            using (var outStream = File.Create(output))
            {
                error = Scenario.encryptScenario(header, input, outStream);
            }
            Console.WriteLine($"plain.zip -> {output}: ok {Error.ok(error)} {Error.message(error)}");
            // The output file is opened only after the using above has closed it.
            using (var zip = new ZipFile(output))
                foreach (ZipEntry entry in zip)
                    Console.WriteLine($"  entry {entry.Name} ({entry.Size} bytes, encrypted zip entry: {entry.IsCrypted})");

            using (var input = File.OpenRead(Path.Combine(data, "las.bin")))
            {
                // The encrypted output goes to a throwaway MemoryStream; only the error message is
                // shown.
                error = Scenario.encryptScenario(header, input, new MemoryStream());
                Console.WriteLine($"las.bin: {Error.message(error)}");
            }
            return 0;
        }

        static string Decrypt(byte[] bytes)
        {
            using (var crypt = new Crypt(new MemoryStream(bytes), Crypt.Direction.Decrypt))
            {
                string text = new StreamReader(crypt, Encoding.UTF8).ReadToEnd();
                // FlushFinal comes after ReadToEnd, once all input has passed through; its result
                // decides between the text and the failure message.
                return crypt.FlushFinal() ? $"\"{text}\", hash check ok" : "hash check failed";
            }
        }
    }
}
