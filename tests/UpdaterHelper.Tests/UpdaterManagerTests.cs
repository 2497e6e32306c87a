/*
 * Runs UpdaterManager against an UpdateServerStandIn serving files from a temporary folder. The
 * constructor lays out version.txt files for the normal, full and beta folders, starts the server,
 * and only then writes Updater.xml, because that file needs the server's base URL. Dispose stops
 * the server and deletes the folder after each test.
 */
using System;
using System.IO;
using UpdateServer;
using UpdaterHelper;
using Xunit;

public class UpdaterManagerTests : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), "UpdaterTests" + Guid.NewGuid().ToString("N"));
    private readonly UpdateServerStandIn server;
    private readonly UpdaterManager manager;

    public UpdaterManagerTests()
    {
        Write("server/u/UpdTest/version.txt", "1.1.0\n");
        Write("server/u/UpdTest/full/version.txt", "1.0.0\n");
        Write("server/u/beta/UpdTest/version.txt", "1.3.0\n");
        server = new UpdateServerStandIn(Path.Combine(dir, "server"));
        // The installed version 1.0.0 is below both 1.1.0 and 1.3.0.
        Write("Updater.xml", $"<Updater ProductName=\"UpdTest\" Version=\"1.0.0\" UpdateURL=\"{server.BaseURL}u\" />");
        manager = new UpdaterManager(dir);
    }

    private void Write(string path, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, path)));
        File.WriteAllText(Path.Combine(dir, path), text);
    }

    public void Dispose()
    {
        server.Dispose();
        Directory.Delete(dir, true);
    }

    [Fact]
    public void ChecksForUpdatesOnTheConfiguredServer()
    {
        var updater = manager.CheckForUpdates(true);
        Assert.Equal(new Version(1, 1, 0), updater.AvailableVersion);

        // BetaForced makes the check read the beta folder, so 1.3.0 is found instead of 1.1.0.
        manager.OverrideSettings(UpdaterManager.BetaBehaviourEnum.BetaForced, "", 0, "");
        Assert.Equal(new Version(1, 3, 0), manager.CheckForUpdates(true).AvailableVersion);

        manager.OverrideSettings(UpdaterManager.BetaBehaviourEnum.Disable, "", 0, "");
        // With Disable the check returns null rather than an updater.
        Assert.Null(manager.CheckForUpdates(true));
    }

}
