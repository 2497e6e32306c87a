/*
 * Runs PatchBlocker's non-public static Main inside the test process through reflection, so the
 * exit status is Main's return value: 0 where a patch may be applied and 1 where it is blocked or
 * the request is refused. All effects land in the product's key under HKLM. xUnit creates a new
 * instance for each test and disposes it afterwards, and Dispose deletes that key tree, so blocks
 * and registry values never carry over from one test to the next.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

public class PatchBlockerTests : IDisposable
{
    private const string ProductKey = @"SOFTWARE\Zalrevel Medical\PatientMonitor";

    private static int Run(params string[] args)
    {
        // Assembly.Load finds PatchBlocker by name, so its assembly must be loadable from the
        // test's base folder. Main must be static and non-public.
        var main = Assembly.Load("PatchBlocker").GetType("PatchBlocker.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
        return (int)main.Invoke(null, new object[] { args });
    }

    public void Dispose()
    {
        // Passing false means no exception is thrown when the key was never created.
        Registry.LocalMachine.DeleteSubKeyTree(ProductKey, false);
    }

    [Fact]
    public void BlocksUnblocksRemovesAndAddsPatches()
    {
        // The ELO_1_1 run records blocks on VCA and MU; a check of either patch alone then returns
        // 1.
        Assert.Equal(0, Run("product=PatientMonitor", "patch=ELO_1_1", "blocks=VCA,MU"));
        Assert.Equal(1, Run("product=PatientMonitor", "patch=VCA"));
        Assert.Equal(1, Run("product=PatientMonitor", "patch=MU"));

        // Only VCA is unblocked; MU stays blocked.
        Assert.Equal(0, Run("product=PatientMonitor", "patch=ELO_1_1", "unblocks=VCA"));
        Assert.Equal(0, Run("product=PatientMonitor", "patch=VCA"));
        Assert.Equal(1, Run("product=PatientMonitor", "patch=MU"));

        Assert.Equal(0, Run("product=PatientMonitor", "patch=ELO_1_1", "add"));
        Assert.Equal("1", Registry.LocalMachine.OpenSubKey(ProductKey + @"\Patches").GetValue("ELO_1_1"));
        Assert.Equal(0, Run("product=PatientMonitor", "patch=ELO_1_1", "remove"));
        Assert.Null(Registry.LocalMachine.OpenSubKey(ProductKey + @"\Patches").GetValue("ELO_1_1"));
        // Removing a patch leaves the blocks it set.
        Assert.Equal(1, Run("product=PatientMonitor", "patch=MU"));

        // An unknown patch name is refused, and so is a call without any patch argument.
        Assert.Equal(1, Run("product=PatientMonitor", "patch=NOPE", "add"));
        Assert.Equal(1, Run("product=PatientMonitor"));
    }

    [Fact]
    public void XmlCheckNeedsADefinitionWithMetRequirements()
    {
        string xml = Path.GetTempFileName();
        try
        {
            // Writes two definitions, IDs 3 and 2, for the product. ID 2 requires a product
            // version of at least 2.0.
            File.WriteAllText(xml, "<Patches><Patch ID=\"3\" Product=\"PatientMonitor\" />" +
                "<Patch ID=\"2\" Product=\"PatientMonitor\"><Requires Product=\"PatientMonitor\" MinVersion=\"2.0\" /></Patch></Patches>");
            // With this file, ELO_1_1 passes while VCA and MU fail; MU passes below once the
            // product key holds a version.
            Assert.Equal(0, Run("product=PatientMonitor", "patch=ELO_1_1", "xml=" + xml));
            Assert.Equal(1, Run("product=PatientMonitor", "patch=VCA", "xml=" + xml));
            Assert.Equal(1, Run("product=PatientMonitor", "patch=MU", "xml=" + xml));

            using (var key = Registry.LocalMachine.CreateSubKey(ProductKey))
            {
                key.SetValue("InstallPath", "/opt/pm");
                // 2.1 meets the MinVersion of 2.0 in the definitions file, and the MU check below
                // now expects 0.
                key.SetValue("Version", "2.1");
            }
            Assert.Equal(0, Run("product=PatientMonitor", "patch=MU", "xml=" + xml));
        }
        finally
        {
            File.Delete(xml);
        }
    }
}
