/*
 * Tests the Crypt stream, Device code strings and the scenario package functions. Encrypt and
 * Decrypt wrap a Crypt around a MemoryStream; FlushFinal is called after all data has passed
 * through, and on decryption its result tells whether the trailing hash matched. Zip builds
 * in-memory archives with SharpZipLib, and an entry can itself be a zipped archive, which the
 * package tests use to feed Scenario.getInfo and Scenario.encryptScenario. Several tests pair an
 * accepted input with a rejected one.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using Simbox;
using Simbox.Scenario;
using Xunit;

public class CryptTests
{
    static byte[] Encrypt(byte[] plain)
    {
        var ms = new MemoryStream();
        using (var c = new Crypt(ms, Crypt.Direction.Encrypt)) { c.Write(plain, 0, plain.Length); c.FlushFinal(); }
        // ToArray is read after the Crypt is disposed; MemoryStream.ToArray returns the data even
        // if the stream was closed.
        return ms.ToArray();
    }

    static bool Decrypt(byte[] data, out string text)
    {
        using (var c = new Crypt(new MemoryStream(data), Crypt.Direction.Decrypt))
        {
            // The whole plaintext is read before FlushFinal, so the hash check covers all of it.
            text = new StreamReader(c, Encoding.UTF8).ReadToEnd();
            return c.FlushFinal();
        }
    }

    [Fact]
    public void StreamRoundTripsAndTamperFailsHashCheck()
    {
        byte[] data = Encrypt(Encoding.UTF8.GetBytes("scenario body"));
        Assert.True(Decrypt(data, out string text));
        Assert.Equal("scenario body", text);

        data[data.Length - 1] ^= 0x01; // last byte of the trailing hash
        Assert.False(Decrypt(data, out _));
    }

    [Fact]
    public void DeviceStringReadsBack()
    {
        var d = new Device { version = 3.5, deviceType = 20, hardwareId = Guid.NewGuid() };
        var back = new Device();
        // Upper-casing the code shows that fromString accepts it regardless of letter case.
        Assert.True(Error.ok(back.fromString(d.asString().ToUpperInvariant())));
        Assert.Equal(d.hardwareId, back.hardwareId);
        Assert.Equal(d.deviceType, back.deviceType);
        // deviceTypeFromString maps the name to the same type number 20 used above.
        Assert.Equal(20, Device.deviceTypeFromString("BioTutor"));
        // An empty string is rejected rather than giving a default device.
        Assert.False(Error.ok(new Device().fromString("")));
    }

    [Fact]
    public void DeviceCodeEndingInsideHardwareIdIsReported()
    {
        var ms = new MemoryStream();
        using (var c = new Crypt(ms, Crypt.Direction.Encrypt, 2, null))
        {
            // A double, a short and only eight bytes are written, so the data ends partway through
            // where a 16-byte Guid would be, and fromString must report this.
            using (var w = new BinaryWriter(c)) { w.Write(8.0); w.Write((short)20); w.Write(new byte[8]); }
            c.FlushFinal();
        }
        // toBase32 turns the encrypted bytes into the text form that fromString reads.
        Assert.False(Error.ok(new Device().fromString(Crypt.toBase32(ms.ToArray()))));
    }

    static byte[] Zip(params (string name, byte[] data)[] entries)
    {
        var ms = new MemoryStream();
        // IsStreamOwner = false keeps ms open when the ZipOutputStream is disposed, so ToArray
        // returns the finished archive including its central directory.
        using (var z = new ZipOutputStream(ms) { IsStreamOwner = false })
            foreach (var e in entries) { z.PutNextEntry(new ZipEntry(e.name)); z.Write(e.data, 0, e.data.Length); z.CloseEntry(); }
        return ms.ToArray();
    }

    [Fact]
    public void PackageInfoIsRead()
    {
        // The package is recognised by an entry named simcode.txt whose root element carries Type
        // and Version; getInfo returns them as codeType and codeVersion, the latter as the double
        // 8.1.
        byte[] pkg = Zip(("simcode.txt", Encoding.UTF8.GetBytes("<LannoroIndex Type=\"SimMan\" Version=\"8.1\"/>")));
        Error e = Scenario.getInfo(new MemoryStream(pkg), out Scenario.Info info);
        Assert.True(Error.ok(e), Error.message(e));
        Assert.Equal("SimMan", info.codeType);
        Assert.Equal(8.1, info.codeVersion);

        // An archive without simcode.txt gives the message shown.
        e = Scenario.getInfo(new MemoryStream(Zip(("other.txt", new byte[1]))), out info);
        Assert.Equal("No simulation file found", Error.message(e));
    }

    [Fact]
    public void SimcodeThatIsNotXmlIsReported()
    {
        // A plain-text first line in simcode.txt makes getInfo fail.
        byte[] pkg = Zip(("simcode.txt", Encoding.ASCII.GetBytes("Lannoro 5.0 - SimMan\n")));
        Assert.False(Error.ok(Scenario.getInfo(new MemoryStream(pkg), out _)));
    }

    [Fact]
    public void PlainArchiveBecomesEncryptedPackage()
    {
        var header = new ScenarioHeader { guid = Guid.NewGuid(), revision = 4, practice = true };
        // Input that is no archive but starts with LAS is refused with this specific message.
        Assert.Equal("LAS Code cannot be changed.", Error.message(Scenario.encryptScenario(header, new MemoryStream(Encoding.ASCII.GetBytes("LAS...")), new MemoryStream())));

        // The outer archive holds content.seax, which is itself an archive with one empty media/
        // folder entry.
        byte[] plain = Zip(("content.seax", Zip(("media/", new byte[0]))));
        var output = new MemoryStream();
        Error e = Scenario.encryptScenario(header, new MemoryStream(plain), output);
        Assert.True(Error.ok(e), Error.message(e));

        output.Position = 0;
        // The output is a password-protected zip, with the password from Util.GetZipPassword, that
        // keeps content.seax and adds encoding.info, a Crypt-encrypted XML header.
        using (var zf = new ZipFile(output) { Password = Util.GetZipPassword() })
        {
            Assert.NotNull(zf.GetEntry("content.seax"));
            using (var c = new Crypt(zf.GetInputStream(zf.GetEntry("encoding.info")), Crypt.Direction.Decrypt))
            {
                var read = new ScenarioHeader();
                Assert.True(read.fromXml(new XmlTextReader(c)));
                Assert.Equal(header.guid, read.guid);
                Assert.Equal(4, read.revision);
            }
        }
    }

    [Fact]
    public void NestedContentThatCannotBeEncryptedIsReported()
    {
        // A content.seax that is not itself an archive makes encryptScenario fail.
        byte[] plain = Zip(("content.seax", Encoding.ASCII.GetBytes("not an archive")));
        Error e = Scenario.encryptScenario(new ScenarioHeader { guid = Guid.NewGuid() }, new MemoryStream(plain), new MemoryStream());
        Assert.False(Error.ok(e));
    }
}
