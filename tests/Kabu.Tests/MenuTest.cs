/*
 * Clicks menu items on a form that is never shown. Each item must take effect at once and also be
 * written to the settings: update interval, connection limit, taskbar visibility and top-most.
 */
using System.Net;
using System.Windows.Forms;
using Xunit;

public class MenuTest
{
    // クリックした項目だけにチェックが付き、すぐに効いて設定に残る (ジョブ 4)
    [Fact]
    public void MenuClickIsAppliedAndStored()
    {
        using (MainForm form = Ui.FreshForm())
        {
            Ui.Get<ToolStripMenuItem>(form, "interval5MenuItem").PerformClick();
            Assert.True(Ui.Get<ToolStripMenuItem>(form, "interval5MenuItem").Checked);
            Assert.False(Ui.Get<ToolStripMenuItem>(form, "interval10MenuItem").Checked);
            // The timer interval is in milliseconds and the setting is in seconds: 5 becomes 5000.
            Assert.Equal(5000d, Ui.Get<System.Timers.Timer>(typeof(MainForm), "updateTimer").Interval);
            Assert.Equal(5, AppHost.Store.GetSettings().Timer);

            Ui.Get<ToolStripMenuItem>(form, "connect16MenuItem").PerformClick();
            // DefaultConnectionLimit is process-wide, so this value also holds for later tests in
            // the same process.
            Assert.Equal(16, ServicePointManager.DefaultConnectionLimit);
            Assert.Equal(16, AppHost.Store.GetSettings().ConnectLimit);

            Ui.Get<ToolStripMenuItem>(form, "hideTaskbarMenuItem").PerformClick();
            // Choosing the hide item clears the check on the show item, so the two behave as a
            // pair.
            Assert.False(Ui.Get<ToolStripMenuItem>(form, "showTaskbarMenuItem").Checked);
            Assert.False(form.ShowInTaskbar);
            Assert.False(AppHost.Store.GetSettings().ShowTask);

            Ui.Get<ToolStripMenuItem>(form, "topMostMenuItem").PerformClick();
            Assert.True(form.TopMost);
            Assert.True(AppHost.Store.GetSettings().TopMost);
        }
    }
}
