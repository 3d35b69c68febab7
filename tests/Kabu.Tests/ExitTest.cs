/*
 * Seeds two tabs in the settings, then changes the size, selected tab and one column width on a
 * shown form. After closing the form it reloads the settings from storage and checks that each
 * change was kept.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;
using static User.Settings;

public class ExitTest
{
    // 閉じると大きさ、位置、最後のタブ、列幅が設定ファイルに残る (ジョブ 6)
    [Fact]
    public void ClosingSavesSizeTabAndWidths()
    {
        // Both tabs start at 50 and 60, so the 123 read back can only come from the change made
        // below. The 60 read back shows that an untouched column keeps its width.
        Ui.FreshSettings().TabInf = new List<TabInfo>
        {
            new TabInfo { CtlName = "a", PrivateName = "一", ColumeW = Ui.Widths(50, 60) },
            new TabInfo { CtlName = "b", PrivateName = "二", ColumeW = Ui.Widths(50, 60) },
        };
        AppHost.Store.Save();

        using (MainForm form = new MainForm())
        {
            form.Show();
            form.Size = new System.Drawing.Size(700, 500);
            TabControl tabs = Ui.Get<TabControl>(form, "tabControl1");
            // The width is set on the column named by ResourceText.sx of the key. The later
            // assertion on 銘柄 depends on gridColumns pairing that key with the 銘柄 property.
            tabs.SelectedIndex = 1;
            ((DataGridView)tabs.TabPages[1].Controls[0]).Columns[ResourceText.sx(-2055062835)].Width = 123;
            form.Close();
        }

        // Load rereads storage, so the assertions see what FormClosing saved rather than the
        // object still in memory.
        AppHost.Store.Load();
        User.Settings saved = AppHost.Store.GetSettings();
        Assert.Equal(700, saved.Size.W);
        Assert.Equal(1, saved.LastTabIndex);
        Assert.Equal(new[] { "a", "b" }, new[] { saved.TabInf[0].CtlName, saved.TabInf[1].CtlName });
        Assert.Equal("二", saved.TabInf[1].PrivateName);
        Assert.Equal(123, saved.TabInf[1].ColumeW.銘柄);
        Assert.Equal(60, saved.TabInf[1].ColumeW.逆日歩);
    }
}
