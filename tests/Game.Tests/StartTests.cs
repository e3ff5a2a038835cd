using System.IO;
using System.IO.Compression;
using Xunit;

public class StartTests
{
    [Fact]
    public void LoadingScreenThenTheLoginScreenWithTheServersOfServerXml()
    {
        using var game = new GameClient();
        game.Start();
        game.WaitFor("ver \"ver G47-1.0.3.2:01g\"");
        game.WaitFor("Alpha 1", "Best_Server", "Beta 2");
    }

    // the server's bundle list raises ui to version 2 and serves a ui bundle whose login screen has a note of its own
    [Fact]
    public void ANewerBundleOnTheServerIsDownloadedAndUsed()
    {
        // Each test edits its own copy under a fresh temp directory, so the shared www stays
        // unchanged.
        string www = CopyWww(out string catchDir);
        // ui at version 2 is newer than the client's own bundle, which forces a download.
        File.WriteAllText(Path.Combine(catchDir, "assetbundle.xml"), "<root>\n  <data ver=\"1\"/>\n  <ui ver=\"2\"/>\n</root>\n");
        string local = Path.Combine(System.AppContext.BaseDirectory, "StreamingAssets/Android/ui.assetbundle");
        using (ZipArchive zip = ZipFile.Open(Path.Combine(catchDir, "ui.assetbundle"), ZipArchiveMode.Create))
        using (ZipArchive src = ZipFile.OpenRead(local))
            foreach (ZipArchiveEntry e in src.Entries)
                using (Stream to = zip.CreateEntry(e.FullName).Open())
                using (Stream from = e.Open())
                {
                    // Writing after CopyTo appends the extra label to the end of the login prefab.
                    from.CopyTo(to);
                    if (e.Name == "UI_Login.prefab")
                        to.Write(System.Text.Encoding.UTF8.GetBytes("\nview1/Note: UILabel text=\"bundle 2\"\n"));
                }

        using var game = new GameClient(www);
        game.Start();
        game.WaitFor("Beta 2", "Note \"bundle 2\"");
    }

    // a bundle that neither the server nor the client has: the loading screen shows its error picture and stops there
    [Fact]
    public void AMissingBundleStopsTheLoadingScreenWithItsError()
    {
        string www = CopyWww(out string catchDir);
        // sound is listed, but neither the server nor the client has that bundle.
        File.WriteAllText(Path.Combine(catchDir, "assetbundle.xml"), "<root>\n  <data ver=\"1\"/>\n  <sound ver=\"1\"/>\n  <ui ver=\"1\"/>\n</root>\n");
        using var game = new GameClient(www);
        game.Start();
        game.Until(_ => game.Log().Contains("market://details?id=com.example.test"), "the bundle error");
        Assert.DoesNotContain("UI_Login", game.WaitFor("    01\n"));   // the error picture (hidden by Ui_Loading.Start)
    }

    // no server: the client loads its own bundles; the server list can't be had, so the login screen asks for an update
    [Fact]
    public void WithoutTheServerTheLoginScreenShowsItsUpdateNotice()
    {
        using var game = new GameClient(serverUp: false);
        game.Start();
        game.WaitFor("UI_Login(Clone)");
        game.Until(_ => game.Log().Contains("market://details?id="), "the update notice");
        // Without the server list, no server entries are shown.
        Assert.DoesNotContain("Best_Server", game.Show());
    }

    static string CopyWww(out string catchDir)
    {
        string from = Path.Combine(System.AppContext.BaseDirectory, "www");
        string to = Path.Combine(Path.GetTempPath(), "game-www-" + System.Guid.NewGuid().ToString("N"));
        foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string t = Path.Combine(to, Path.GetRelativePath(from, f));
            Directory.CreateDirectory(Path.GetDirectoryName(t));
            File.Copy(f, t);
        }
        catchDir = Path.Combine(to, "tank/android/1.0.3.2/01g/assetbundle/catch");
        return to;
    }
}
