/*
 * Exercises the hardware-id licensing records, the repair command of the simbox_repair assembly,
 * and the loading and saving of encrypted scenario headers. The two hardware-id tests write real
 * records under the machine-wide CommonApplicationData folder, so each builds a product name with
 * a random suffix and removes that product's folders in a finally block through RemoveRecords. The
 * repair command is reached by reflection because it is a non-public static method; it writes its
 * messages to the given StringWriter and returns an exit code. The header test encrypts an XML
 * header into a temporary folder and reads it back through SimboxManager.LoadHeader.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using Simbox;
using Simbox.Client;
using Simbox.Scenario;
using Xunit;

public class SimboxClientTests
{
    // Hardware id records of a product live under CommonApplicationData; each test uses its own product name.
    static void RemoveRecords(string product)
    {
        string root = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        // A second record folder is named with the product name spelled backwards, so "abc" gives
        // "cba"; both folders are deleted so a later run starts with no records.
        char[] r = product.ToCharArray(); Array.Reverse(r);
        foreach (string dir in new[] { Path.Combine(root, "Zalrevel Medical", product), Path.Combine(root, "Install Tech", new string(r)) })
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
    }

    static int RunRepair(StringWriter w, params string[] args)
    {
        // Finds Simbox.Program.command by name; Invoke passes the writer, the argument array and
        // false, and the boxed result is unboxed as the exit code.
        MethodInfo command = Assembly.Load("simbox_repair").GetType("Simbox.Program").GetMethod("command", BindingFlags.NonPublic | BindingFlags.Static);
        return (int)command.Invoke(null, new object[] { w, args, false });
    }

    [Fact]
    public void SimboxRepairCreatesThenFindsHardwareIdFiles()
    {
        // The first six hex characters of a new Guid keep the name short while keeping runs from
        // sharing records.
        string product = "h6repair" + Guid.NewGuid().ToString("N").Substring(0, 6);
        try
        {
            var first = new StringWriter();
            // For a new product neither file exists yet, so the first run reports that it
            // recreates both and still ends with Repair ok and exit code 0.
            Assert.Equal(0, RunRepair(first, product));
            Assert.Contains("Repair ok", first.ToString());
            Assert.Contains("Trying to recreate both files", first.ToString());

            var second = new StringWriter();
            Assert.Equal(0, RunRepair(second, product));
            // The second run finds both files and prints only the success line.
            Assert.Equal("Repair ok" + Environment.NewLine, second.ToString());

            var usage = new StringWriter();
            // With no product argument the command prints a usage text starting with the tool name
            // and returns 1.
            Assert.Equal(1, RunRepair(usage));
            Assert.StartsWith("simbox_repair", usage.ToString());
        }
        finally { RemoveRecords(product); }
    }

    [Fact]
    public void ChangedHardwareIdRecordIsRepairedFromBackup()
    {
        string product = "h6backup" + Guid.NewGuid().ToString("N").Substring(0, 6);
        try
        {
            var l = new Simbox.Client.Licensing(product);
            Assert.True(l.repairHardwareId());
            Guid? id = l.getHardwareId();
            // The primary record is product + ".sid" inside the product's folder under
            // CommonApplicationData.
            string primary = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Zalrevel Medical", product, product + ".sid");
            byte[] data = File.ReadAllBytes(primary);
            // Flipping the lowest bit of the last byte alters the record so that a plain
            // getHardwareId no longer accepts it.
            data[data.Length - 1] ^= 1;
            File.WriteAllBytes(primary, data);

            Assert.Null(l.getHardwareId()); // a plain read does not repair
            // The repair restores the primary record from its backup, so the id read afterwards
            // equals the one read before the change.
            Assert.True(l.repairHardwareId());
            Assert.Equal(id, l.getHardwareId()); // same id, taken from the backup
        }
        finally { RemoveRecords(product); }
    }

    [Fact]
    public void ScenarioHeaderIsLoadedFromFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "h6header" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        try
        {
            var header = new ScenarioHeader { guid = Guid.NewGuid(), revision = 2, tweakable = true };
            using (var fs = File.Create(Path.Combine(folder, "header.cy8")))
            using (var c = new Crypt(fs, Crypt.Direction.Encrypt))
            {
                using (var w = XmlWriter.Create(c, Util.DefaultXmlWriterSettings)) header.asXml(w);
                // The inner using has already disposed the XmlWriter, so all of the header's XML
                // is in the Crypt stream before FlushFinal ends it.
                c.FlushFinal();
            }
            ScenarioHeader read = SimboxManager.LoadHeader(folder, "header.cy8");
            Assert.Equal(header.guid, read.guid);
            Assert.True(read.tweakable);
        }
        finally { Directory.Delete(folder, true); }
    }

    [Fact]
    public void SaveWithoutScenarioHeaderIsRefused()
    {
        // A bare object where the header is expected must give Result.CorruptedData; the empty
        // string and the temp file name only fill the other arguments.
        Assert.Equal(Result.CorruptedData, SimboxManager.SaveScenarioDirect(new object(), "", Path.GetTempFileName(), out _));
    }
}
