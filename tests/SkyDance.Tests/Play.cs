using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game the way the host does, each test in its own data folder.
public static class Play
{
    public static string NewFolder()
    {
        // A new GUID per call, in "N" form (32 hex digits), so no two tests share saves.
        string dir = Path.Combine(Path.GetTempPath(), "skydance-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static Game.Options Options(string data = null, string cloud = null)
    {
        // When both are missing, data and cloud get two different new directories.
        return new Game.Options { DataFolder = data ?? NewFolder(), CloudFolder = cloud ?? NewFolder() };
    }

    // The main menu reached, as `dotnet run --project host` reaches it.
    public static Game.Options ToMenu(Game.Options o = null)
    {
        o ??= Options();
        Game.Start(o);
        Assert.True(Game.RunUntilLoaded(o.Frames), "loading did not complete");
        return o;
    }

    // A player past the tutorial comes back: the first start's save, changed by `progress`, then the game started again.
    public static Game.Options ReturningPlayer(Action<SaveGame.DataSaveDetailNew> progress = null, Game.Options o = null)
    {
        o = ToMenu(o);
        SaveGame._this.dataSaveDetail.StateTutorial = SaveGame.StateTutorial.Complete;
        progress?.Invoke(SaveGame._this.dataSaveDetail);
        // Written to disk so the second start, on the same options and folders, loads these
        // changes.
        SaveGame._this.DataSave();
        return ToMenu(o);
    }
}
