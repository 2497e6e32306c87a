using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class LayoutDialogTests
{
    /// <summary>
    /// Starts ScenarioEditor.exe in layout-dialog mode as README.md does, on an X display of its own (so no window of
    /// another test lies over the dialog), presses OK with xdotool, and reads what the WmCpyDta stand-in writes to
    /// standard error for the window that handle= names.
    /// </summary>
    [Fact]
    public void OkSendsTheLayoutToTheHandleWindowAndWritesItBack()
    {
        string root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Zalrevel.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
        string exe = Path.Combine(root, "008_SimMan", "bin", "Debug", "net48", "ScenarioEditor.exe");
        string dir = Path.Combine(Path.GetTempPath(), "LayoutDialogTests" + Guid.NewGuid().ToString("N"));
        string layout = Path.Combine(dir, "bedside.monlt");
        Directory.CreateDirectory(dir);
        File.WriteAllText(layout, "Waveform3Layout\n" +
            "waveForm1\tECG\tPrimary ECG Lead\tWAVE\tIdle\tMEASURE:Manual\tINTERVAL:0\n" +
            "numeric3\tTblood\tTblood\tNUMERIC\tOff\tMEASURE:Manual\tINTERVAL:0\n" +
            "LAYOUT_NAME\tBedside\nUNAVAILABLE\nCO2\tWAVE\n");
        var info = new ProcessStartInfo("timeout", "120 xvfb-run -a sh -c \"mono \\\"$0\\\" handle=4242 \\\"layout=$1\\\" >/dev/null & " +
            "xdotool search --sync --onlyvisible --name ^OK$ mousemove --window %1 10 10 click 1; wait\" \"" + exe + "\" \"" + layout + "\"")
        {
            UseShellExecute = false,
            RedirectStandardError = true
        };
        info.EnvironmentVariables["MONO_IOMAP"] = "all";
        string stderr, writtenBack;
        try
        {
            using (var process = Process.Start(info))
            {
                stderr = process.StandardError.ReadToEnd();
                process.WaitForExit();
            }
            writtenBack = File.ReadAllText(layout);
        }
        finally
        {
            Directory.Delete(dir, true);
        }
        // OK writes the layout back into its file and sends the same text, then the dialog reports that it closed.
        Assert.Equal("Waveform3Layout\n" +
            "numeric3\tTblood\tTblood\tNUMERIC\tOff\tMEASURE:Manual\tINTERVAL:0\n" +
            "waveForm1\tPrimary ECG Lead\tPrimary ECG Lead\tWAVE\tIdle\tMEASURE:Manual\tINTERVAL:0\n" +
            "LAYOUT_NAME\tBedside\nUNAVAILABLE\nCO2\tWAVE\n", writtenBack);
        Assert.Contains("WM_COPYDATA receiver=4242 sender=0 encrypt=d tag=Layout data=DialogHandle", stderr);
        Assert.Contains("WM_COPYDATA receiver=4242 sender=0 encrypt=d tag=Layout data=" + writtenBack + "\n" +
            "WM_COPYDATA receiver=4242 sender=0 encrypt=d tag=Layout data=DialogClosed\n", stderr);
    }
}
