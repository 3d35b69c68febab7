/*
 * Handles the settings menu: each choice is applied to the form, the timer or the connection
 * limit, and the same value is written into the stored settings. The numeric submenus act as radio
 * groups through CheckOnly, which relies on every item in a group having an int Tag set in the
 * designer.
 */
using System;
using System.Net;
using System.Windows.Forms;

public sealed partial class MainForm
{
    #region 設定メニュー
    // クリックした項目だけにチェックを付け、その値 (Tag) を返す
    private static int CheckOnly(object sender)
    {
        ToolStripMenuItem item = (ToolStripMenuItem)sender;
        // Every sibling is cast to a menu item, so these submenus must hold menu items only.
        foreach (ToolStripItem sibling in item.Owner.Items)
        {
            ((ToolStripMenuItem)sibling).Checked = sibling == item;
        }
        return (int)item.Tag;
    }

    // 更新間隔
    private void intervalMenuItem_Click(object sender, EventArgs e)
    {
        int seconds = CheckOnly(sender);
        // The timer takes milliseconds: 30 from the 30秒 item becomes 30000.
        updateTimer.Interval = seconds * 1000d;
        AppHost.Store.GetSettings().Timer = seconds;
    }

    // 同時接続数
    private void connectMenuItem_Click(object sender, EventArgs e)
    {
        int limit = CheckOnly(sender);
        ServicePointManager.DefaultConnectionLimit = limit;
        AppHost.Store.GetSettings().ConnectLimit = limit;
    }

    // 不透明度
    private void opacityMenuItem_Click(object sender, EventArgs e)
    {
        int percent = CheckOnly(sender);
        // The settings keep the percent and the form a fraction: 70 gives 0.7.
        this.Opacity = percent / 100d;
        AppHost.Store.GetSettings().Opacity = percent;
    }

    // タスクバーに表示する/しない
    private void taskbarMenuItem_Click(object sender, EventArgs e)
    {
        // Both taskbar items share this handler; the sender decides which one is checked.
        bool showTask = sender == this.showTaskbarMenuItem;
        this.showTaskbarMenuItem.Checked = showTask;
        this.hideTaskbarMenuItem.Checked = !showTask;
        this.ShowInTaskbar = showTask;
        AppHost.Store.GetSettings().ShowTask = showTask;
    }

    // 最前面に表示
    private void topMostMenuItem_Click(object sender, EventArgs e)
    {
        this.topMostMenuItem.Checked = !this.topMostMenuItem.Checked;
        this.TopMost = this.topMostMenuItem.Checked;
        AppHost.Store.GetSettings().TopMost = this.topMostMenuItem.Checked;
    }

    // バックグラウンド更新
    private void backgroundMenuItem_Click(object sender, EventArgs e)
    {
        this.backgroundMenuItem.Checked = !this.backgroundMenuItem.Checked;
        AppHost.Store.GetSettings().Background = this.backgroundMenuItem.Checked;
    }
    #endregion
}
