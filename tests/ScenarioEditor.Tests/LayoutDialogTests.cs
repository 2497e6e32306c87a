using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using SimMan;
using Xunit;

public class LayoutDialogTests
{
    private const string Layout = "Waveform3Layout\n" +
        "waveForm1\tECG\tPrimary ECG Lead\tWAVE\tIdle\tMEASURE:Manual\tINTERVAL:0\n" +
        "numeric3\tTblood\tTblood\tNUMERIC\tOff\tMEASURE:Manual\tINTERVAL:0\n" +
        "LAYOUT_NAME\tBedside\nUNAVAILABLE\nCO2\tWAVE\n";

    private static string Xdotool(string args)
    {
        var info = new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true };
        using (var process = Process.Start(info))
        {
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    /// <summary>
    /// Starts ScenarioEditor.exe in layout-dialog mode as README.md does, presses OK with xdotool, and reads what the
    /// WmCpyDta stand-in writes to standard error for the window that handle= names.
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
        File.WriteAllText(layout, Layout);
        var info = new ProcessStartInfo("mono", "\"" + exe + "\" handle=4242 \"layout=" + layout + "\" \"folder=" + dir + "\"")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        info.EnvironmentVariables["MONO_IOMAP"] = "all";
        var stderr = new StringBuilder();
        string writtenBack;
        using (var process = Process.Start(info))
        {
            try
            {
                process.ErrorDataReceived += (s, e) => { lock (stderr) stderr.Append(e.Data).Append('\n'); };
                process.BeginErrorReadLine();
                process.OutputDataReceived += (s, e) => { };
                process.BeginOutputReadLine();
                // The dialog sends its own window first; X gives each client its own range of window ids, so the OK
                // button is the window named OK in the same range.
                string ok = null;
                for (int i = 0; i < 120 && ok == null; i++)
                {
                    Thread.Sleep(500);
                    string text;
                    lock (stderr) text = stderr.ToString();
                    int at = text.IndexOf("data=DialogHandle");
                    if (at < 0) continue;
                    long dialog = long.Parse(new string(text.Substring(at + 17).TakeWhile(char.IsDigit).ToArray()));
                    ok = Xdotool("search --name ^OK$").Split('\n').FirstOrDefault(w => w != "" && long.Parse(w) >> 21 == dialog >> 21);
                }
                Assert.NotNull(ok);
                Xdotool("mousemove --window " + ok + " 10 10 click 1");
                Assert.True(process.WaitForExit(60000));
                process.WaitForExit();
                writtenBack = File.ReadAllText(layout);
            }
            finally
            {
                if (!process.HasExited) process.Kill();
                Directory.Delete(dir, true);
            }
        }
        // OK writes the layout back into its file and sends the same text, then the dialog reports that it closed.
        Assert.Equal("Waveform3Layout\n" +
            "numeric3\tTblood\tTblood\tNUMERIC\tOff\tMEASURE:Manual\tINTERVAL:0\n" +
            "waveForm1\tPrimary ECG Lead\tPrimary ECG Lead\tWAVE\tIdle\tMEASURE:Manual\tINTERVAL:0\n" +
            "LAYOUT_NAME\tBedside\nUNAVAILABLE\nCO2\tWAVE\n", writtenBack);
        Assert.Contains("WM_COPYDATA receiver=4242 sender=0 encrypt=d tag=Layout data=" + writtenBack + "\n" +
            "WM_COPYDATA receiver=4242 sender=0 encrypt=d tag=Layout data=DialogClosed\n", stderr.ToString());
    }
}
