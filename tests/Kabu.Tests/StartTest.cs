/*
 * Checks that a newly built MainForm applies settings saved through the shared AppHost store: menu
 * checks, opacity, topmost, taskbar, tab names, selected tab and grid column widths. FreshSettings
 * resets the store to defaults first. The values are then set on the object it returns before Save
 * writes them.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;
using static User.Settings;

public class StartTest
{
    // 保存された設定が窓に反映される (ジョブ 1)
    [Fact]
    public void SavedSettingsAreApplied()
    {
        User.Settings settings = Ui.FreshSettings();
        settings.Timer = 30;
        settings.ConnectLimit = 8;
        settings.Opacity = 70;
        settings.TopMost = true;
        settings.ShowTask = false;
        settings.LastTabIndex = 1;
        settings.TabInf = new List<TabInfo>
        {
            new TabInfo { CtlName = "a", PrivateName = "一", ColumeW = Ui.Widths(50, 77) },
            new TabInfo { CtlName = "b", PrivateName = "二", ColumeW = Ui.Widths(61, 40) },
        };
        // The form is built after this Save, so its constructor reads these values rather than the
        // defaults.
        AppHost.Store.Save();

        using (MainForm form = new MainForm())
        {
            Assert.True(Ui.Get<ToolStripMenuItem>(form, "interval30MenuItem").Checked);
            Assert.True(Ui.Get<ToolStripMenuItem>(form, "connect8MenuItem").Checked);
            Assert.True(Ui.Get<ToolStripMenuItem>(form, "opacity70MenuItem").Checked);
            Assert.True(Ui.Get<ToolStripMenuItem>(form, "topMostMenuItem").Checked);
            // ShowTask set to false is expected to check the hide-taskbar item, the inverse of the
            // setting.
            Assert.True(Ui.Get<ToolStripMenuItem>(form, "hideTaskbarMenuItem").Checked);
            // Opacity 70 becomes a form opacity of 0.7, compared to two decimal places.
            Assert.Equal(0.7, form.Opacity, 2);
            Assert.True(form.TopMost);
            Assert.False(form.ShowInTaskbar);

            TabControl tabs = Ui.Get<TabControl>(form, "tabControl1");
            Assert.Equal(new[] { "一", "二" }, new[] { tabs.TabPages[0].Text, tabs.TabPages[1].Text });
            Assert.Equal(1, tabs.SelectedIndex);
            // Each tab page is expected to hold its grid as its first control.
            DataGridView grid = (DataGridView)tabs.TabPages[0].Controls[0];
            Assert.Equal(18, grid.Columns.Count);
            // For tab "a", Widths(50, 77) gave the code and 逆日歩 widths 50 and 77 and every other
            // column 40. These two lookups read those two columns.
            Assert.Equal(50, grid.Columns[ResourceText.sx(-2055062824)].Width);
            Assert.Equal(77, grid.Columns[ResourceText.sx(-2055063051)].Width);
            // Tab "b" was given a code width of 61, which is expected on its first column.
            Assert.Equal(61, ((DataGridView)tabs.TabPages[1].Controls[0]).Columns[0].Width);
        }
    }
}
