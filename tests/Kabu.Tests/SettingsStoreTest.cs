/*
 * Tests a settings store that keeps its settings in a file. Values set through GetSettings and
 * written by Save come back through a second store's Load. Load on a missing file yields defaults.
 * Save notifies a listener added through AddChanged only until RemoveChanged takes it off.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;
using static User.Settings;

public class SettingsStoreTest
{
    /// <summary>
    /// Each test instance gets its own random temp name, so no file exists there until Save writes
    /// one.
    /// </summary>
    private readonly string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    // 保存した設定を読み直せる (ジョブ 10)
    [Fact]
    public void SavedSettingsLoadBack()
    {
        SettingsStore store = new SettingsStore(this.path);
        store.GetSettings().Timer = 5;
        store.GetSettings().Size = new Dimensions { W = 640, H = 480 };
        store.GetSettings().TabInf = new List<TabInfo> { new TabInfo { CtlName = "t", ColumeW = new ColumeWidth { 銘柄 = 9 } } };
        store.Save();

        // A second store on the same path makes the asserts read what came back from the file, not
        // the object that was written.
        SettingsStore loaded = new SettingsStore(this.path);
        loaded.Load();
        Assert.Equal(5, loaded.GetSettings().Timer);
        Assert.Equal(480, loaded.GetSettings().Size.H);
        Assert.Equal(9, loaded.GetSettings().TabInf[0].ColumeW.銘柄);
        File.Delete(this.path);
    }

    [Fact]
    public void MissingFileGivesDefaults()
    {
        SettingsStore store = new SettingsStore(this.path);
        store.Load();
        Assert.Equal(10, store.GetSettings().Timer);
        Assert.True(store.GetSettings().ShowTask);
        Assert.Equal("http://stocks.finance.yahoo.co.jp/stocks/detail/?code=", store.GetSettings().Url);
        Assert.Empty(store.GetSettings().TabInf);
    }

    [Fact]
    public void ChangedListenersHearEachSave()
    {
        SettingsStore store = new SettingsStore(this.path);
        int heard = 0;
        // The same delegate instance goes to both calls so the removal matches it. The count is 1
        // because only the first Save runs while the listener is attached.
        System.EventHandler listener = (sender, e) => heard++;
        store.AddChanged(listener);
        store.Save();
        store.RemoveChanged(listener);
        store.Save();
        Assert.Equal(1, heard);
        File.Delete(this.path);
    }
}
