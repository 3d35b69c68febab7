/*
 * Checks the show and hide paths of MainForm. Minimizing hides the window and stops the update
 * timer, and a tray double-click brings it back and restarts the timer. The background update
 * option keeps the timer running while hidden, and the hotkey message shows a hidden window.
 */
using System;
using System.Windows.Forms;
using Xunit;

public class HideShowTest
{
    /// <summary>
    /// Builds the same message that MainForm's hotkey handler sends to itself and passes it to
    /// WndProc.
    /// </summary>
    private static void Minimize(Form form)
    {
        Message message = Message.Create(form.Handle, 0x0112, (IntPtr)0xF020, IntPtr.Zero);
        Ui.Call(form, "WndProc", message);
    }

    // 更新中に最小化する
    private static void MinimizeWhileUpdating(Form form)
    {
        // updating is a static field, so the value set here stays for every later form in the same
        // process.
        typeof(MainForm).GetField("updating", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, true);
        Minimize(form);
    }

    private static System.Timers.Timer UpdateTimer()
    {
        // The timer is read through the type because it is a static field.
        return Ui.Get<System.Timers.Timer>(typeof(MainForm), "updateTimer");
    }

    // 最小化で隠れて更新が止まり、トレイアイコンのダブルクリックで戻る (ジョブ 5)
    [Fact]
    public void MinimizeHidesAndStopsUpdatingUntilShown()
    {
        using (MainForm form = Ui.FreshForm())
        {
            form.Show();
            MinimizeWhileUpdating(form);
            Assert.False(form.Visible);
            Assert.False(UpdateTimer().Enabled);

            // Raising DoubleClick runs notifyIcon1_DoubleClick, which calls ShowWindow. The timer
            // was stopped and toolStripButton2 is unchecked, so ShowWindow restarts it.
            Ui.Call(Ui.Get<NotifyIcon>(form, "notifyIcon1"), "OnDoubleClick", EventArgs.Empty);
            Assert.True(form.Visible);
            Assert.True(UpdateTimer().Enabled);
        }
    }

    [Fact]
    public void BackgroundUpdateKeepsUpdatingWhenHidden()
    {
        using (MainForm form = Ui.FreshForm())
        {
            form.Show();
            Ui.Get<ToolStripMenuItem>(form, "backgroundMenuItem").PerformClick();
            MinimizeWhileUpdating(form);
            Assert.False(form.Visible);
            Assert.True(UpdateTimer().Enabled);
        }
    }

    // WM_HOTKEY が Accessed を起こし、隠れた窓を表示する
    [Fact]
    public void HotKeyMessageShowsTheWindow()
    {
        using (MainForm form = Ui.FreshForm())
        {
            form.Show();
            Minimize(form);
            // HotKeyRegistration keeps its message window in the field HotKey. The registration id
            // is read from that window and sent as the message's wParam.
            Form window = Ui.Get<Form>(Ui.Get<HotKeyRegistration>(form, "hotKey"), "HotKey");
            Message message = Message.Create(window.Handle, 0x0312, (IntPtr)Ui.Get<int>(window, "id"), IntPtr.Zero);
            Ui.Call(window, "WndProc", message);
            Assert.True(form.Visible);
        }
    }
}
