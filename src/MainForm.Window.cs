/*
 * Runs the main window's life cycle. On load it restores the saved size and position, and once the
 * window is shown it registers the Ctrl+Alt+K hotkey and starts updating. On closing it stops the
 * timer and writes the layout back into the settings it got from AppHost.Store, which reach
 * storage only at the Save call. The tray double-click and the hotkey both end in ShowWindow,
 * which restarts updates that were stopped while the window was hidden.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static User.Settings;

public sealed partial class MainForm
{
    #region 表示と非表示
    // 窓を前に出す。隠したときに止めた更新は再開する
    private void ShowWindow()
    {
        this.Visible = true;
        this.Activate();
        // Updates are restarted only when the timer is not already running, and only when
        // toolStripButton2 is unchecked. When that button is checked, showing the window leaves
        // updates stopped.
        if (!updateTimer.Enabled && !this.toolStripButton2.Checked)
        {
            this.StartUpdate();
        }
    }
    #endregion

    #region イベント関連のメソッド
    // 保存されている大きさと位置 (0 でなければ)
    private void MainForm_Load(object sender, EventArgs e)
    {
        User.Settings settings = AppHost.Store.GetSettings();
        // A stored 0 by 0 means no size was ever saved, so the designer size stays.
        if (settings.Size.W != 0 || settings.Size.H != 0)
        {
            this.Size = new System.Drawing.Size(settings.Size.W, settings.Size.H);
        }
        // A window saved exactly at (0, 0) is treated the same as never saved and keeps its
        // default location.
        if (settings.Locate.X != 0 || settings.Locate.Y != 0)
        {
            this.Location = new System.Drawing.Point(settings.Locate.X, settings.Locate.Y);
        }
    }

    // 表示されたらホットキーを登録し、更新を始める
    private void MainForm_Shown(object sender, EventArgs e)
    {
        // The hotkey is disposed in FormClosing, where the null check covers a form closed before
        // Shown ever ran.
        this.hotKey = new HotKeyRegistration(KeyModifiers.Control | KeyModifiers.Alt, Keys.K);
        this.hotKey.AddAccessed(new EventHandler(this.hotKey_Accessed));
        // With the form as SynchronizingObject, System.Timers.Timer raises Elapsed on the UI
        // thread, so the handler may touch controls.
        updateTimer.SynchronizingObject = this;
        // Tests reach updateTimer through typeof(MainForm), so it is static. That is why
        // FormClosing removes this handler again: otherwise the timer would keep calling into the
        // closed form.
        updateTimer.Elapsed += this.updateTimer_Elapsed;
        this.StartUpdate();
    }

    // 終了時に窓の大きさと位置、タブと列幅、検索窓の大きさを設定に、各タブの銘柄リストをファイルに保存する
    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // The timer is stopped and unhooked before StopUpdate, so no tick can start a new update
        // while closing continues.
        updateTimer.Stop();
        updateTimer.Elapsed -= this.updateTimer_Elapsed;
        this.StopUpdate();
        if (this.hotKey != null)
        {
            this.hotKey.Dispose();
        }

        User.Settings settings = AppHost.Store.GetSettings();
        settings.Size = new Dimensions() { W = this.Width, H = this.Height };
        settings.Locate = new Location() { X = this.Left, Y = this.Top };
        settings.LastTabIndex = this.tabControl1.SelectedIndex;
        // TabInf is rebuilt from the current pages, so a tab removed during the session disappears
        // from the settings.
        settings.TabInf = new List<TabInfo>();
        foreach (TabPage page in this.tabControl1.TabPages)
        {
            // Each page is assumed to hold its grid as its first control, and any other control
            // there makes this cast throw.
            DataGridView grid = (DataGridView)page.Controls[0];
            // The instance is kept as object and cast back when it is added, so every SetValue
            // call below writes into this one instance.
            object widths = new ColumeWidth();
            // Each gridColumns row pairs a key at [i, 0] with a ColumeWidth property name at [i,
            // 1]. For example, a row whose name is 銘柄 copies the width of the column named by
            // ResourceText.sx of its key into ColumeWidth.銘柄. If a name has no matching property,
            // GetProperty returns null and the SetValue call throws.
            for (int index = 0; index < gridColumns.GetLength(0); index++)
            {
                typeof(ColumeWidth).GetProperty((string)gridColumns[index, 1]).SetValue(widths, grid.Columns[ResourceText.sx((int)gridColumns[index, 0])].Width);
            }
            settings.TabInf.Add(new TabInfo() { CtlName = page.Name, PrivateName = page.Text, Index = this.tabControl1.TabPages.IndexOf(page), ColumeW = (ColumeWidth)widths });
        }
        // dataProvider exists only after the search window has been opened. Otherwise the SubSize
        // saved earlier is kept unchanged.
        if (this.dataProvider != null)
        {
            settings.SubSize = new Dimensions() { W = this.dataProvider.Width, H = this.dataProvider.Height };
            this.dataProvider.DisposeComponents();
        }
        // 終了時のファイナライザがチャート窓とトレイアイコンに触れないようにする
        GC.SuppressFinalize(AppHost.BrowserHost);
        this.notifyIcon1.Dispose();
        // The settings are written before SaveLists, so a failure while saving the lists does not
        // lose them.
        AppHost.Store.Save();

        this.SaveLists();
    }

    private void notifyIcon1_DoubleClick(object sender, EventArgs e)
    {
        this.ShowWindow();
    }

    // ホットキー: 隠れていれば表示し、表示されていれば最小化と同じく隠す
    private void hotKey_Accessed(object sender, EventArgs e)
    {
        if (this.Visible)
        {
            // The message goes through this form's own WndProc, so the minimize handling there
            // runs, including hiding the window and stopping updates unless background updating is
            // on (see HideShowTest).
            Message minimize = Message.Create(this.Handle, 0x0112, (IntPtr)0xF020, IntPtr.Zero);
            this.WndProc(ref minimize);
        }
        else
        {
            this.ShowWindow();
        }
    }
    #endregion
}
