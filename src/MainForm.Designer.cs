public sealed partial class MainForm
{
    #region Windowsフォーム デザイナで生成されたコード
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.menuStrip1 = new System.Windows.Forms.MenuStrip();
        this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
        this.interval5MenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.interval10MenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.interval30MenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.interval60MenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
        this.connect2MenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.connect4MenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.connect8MenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.connect16MenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
        this.opacity30MenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.opacity50MenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.opacity70MenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.opacity90MenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.opacity100MenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
        this.showTaskbarMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.hideTaskbarMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.topMostMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.backgroundMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.toolStrip1 = new System.Windows.Forms.ToolStrip();
        this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
        this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
        this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
        this.statusStrip1 = new System.Windows.Forms.StatusStrip();
        this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
        this.tabControl1 = new QuoteTabControl();
        this.tabPage1 = new System.Windows.Forms.TabPage();
        this.dataGridView1 = new System.Windows.Forms.DataGridView();
        this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
        this.menuStrip1.SuspendLayout();
        this.toolStrip1.SuspendLayout();
        this.statusStrip1.SuspendLayout();
        this.tabControl1.SuspendLayout();
        this.tabPage1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
        this.SuspendLayout();
        // 
        // menuStrip1
        // 
        this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
        this.menuStrip1.Location = new System.Drawing.Point(0, 0);
        this.menuStrip1.Name = "menuStrip1";
        this.menuStrip1.Size = new System.Drawing.Size(784, 24);
        this.menuStrip1.TabIndex = 0;
        this.menuStrip1.Text = "menuStrip1";
        // 
        // toolStripMenuItem1
        // 
        this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem3,
            this.toolStripMenuItem7,
            this.toolStripMenuItem10,
            this.toolStripMenuItem4,
            this.toolStripSeparator1,
            this.topMostMenuItem,
            this.backgroundMenuItem});
        this.toolStripMenuItem1.Name = "toolStripMenuItem1";
        this.toolStripMenuItem1.Size = new System.Drawing.Size(43, 20);
        this.toolStripMenuItem1.Text = "設定";
        // 
        // toolStripMenuItem3
        // 
        this.toolStripMenuItem3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.interval5MenuItem,
            this.interval10MenuItem,
            this.interval30MenuItem,
            this.interval60MenuItem});
        this.toolStripMenuItem3.Name = "toolStripMenuItem3";
        this.toolStripMenuItem3.Size = new System.Drawing.Size(152, 22);
        this.toolStripMenuItem3.Text = "更新間隔";
        // 
        // interval5MenuItem
        // 
        this.interval5MenuItem.Name = "interval5MenuItem";
        this.interval5MenuItem.Size = new System.Drawing.Size(152, 22);
        this.interval5MenuItem.Text = "5秒";
        this.interval5MenuItem.Tag = 5;
        this.interval5MenuItem.Click += new System.EventHandler(this.intervalMenuItem_Click);
        // 
        // interval10MenuItem
        // 
        this.interval10MenuItem.Name = "interval10MenuItem";
        this.interval10MenuItem.Size = new System.Drawing.Size(152, 22);
        this.interval10MenuItem.Text = "10秒";
        this.interval10MenuItem.Tag = 10;
        this.interval10MenuItem.Click += new System.EventHandler(this.intervalMenuItem_Click);
        // 
        // interval30MenuItem
        // 
        this.interval30MenuItem.Name = "interval30MenuItem";
        this.interval30MenuItem.Size = new System.Drawing.Size(152, 22);
        this.interval30MenuItem.Text = "30秒";
        this.interval30MenuItem.Tag = 30;
        this.interval30MenuItem.Click += new System.EventHandler(this.intervalMenuItem_Click);
        // 
        // interval60MenuItem
        // 
        this.interval60MenuItem.Name = "interval60MenuItem";
        this.interval60MenuItem.Size = new System.Drawing.Size(152, 22);
        this.interval60MenuItem.Text = "60秒";
        this.interval60MenuItem.Tag = 60;
        this.interval60MenuItem.Click += new System.EventHandler(this.intervalMenuItem_Click);
        // 
        // toolStripMenuItem7
        // 
        this.toolStripMenuItem7.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connect2MenuItem,
            this.connect4MenuItem,
            this.connect8MenuItem,
            this.connect16MenuItem});
        this.toolStripMenuItem7.Name = "toolStripMenuItem7";
        this.toolStripMenuItem7.Size = new System.Drawing.Size(152, 22);
        this.toolStripMenuItem7.Text = "同時接続数";
        // 
        // connect2MenuItem
        // 
        this.connect2MenuItem.Name = "connect2MenuItem";
        this.connect2MenuItem.Size = new System.Drawing.Size(152, 22);
        this.connect2MenuItem.Text = "2";
        this.connect2MenuItem.Tag = 2;
        this.connect2MenuItem.Click += new System.EventHandler(this.connectMenuItem_Click);
        // 
        // connect4MenuItem
        // 
        this.connect4MenuItem.Name = "connect4MenuItem";
        this.connect4MenuItem.Size = new System.Drawing.Size(152, 22);
        this.connect4MenuItem.Text = "4";
        this.connect4MenuItem.Tag = 4;
        this.connect4MenuItem.Click += new System.EventHandler(this.connectMenuItem_Click);
        // 
        // connect8MenuItem
        // 
        this.connect8MenuItem.Name = "connect8MenuItem";
        this.connect8MenuItem.Size = new System.Drawing.Size(152, 22);
        this.connect8MenuItem.Text = "8";
        this.connect8MenuItem.Tag = 8;
        this.connect8MenuItem.Click += new System.EventHandler(this.connectMenuItem_Click);
        // 
        // connect16MenuItem
        // 
        this.connect16MenuItem.Name = "connect16MenuItem";
        this.connect16MenuItem.Size = new System.Drawing.Size(152, 22);
        this.connect16MenuItem.Text = "16";
        this.connect16MenuItem.Tag = 16;
        this.connect16MenuItem.Click += new System.EventHandler(this.connectMenuItem_Click);
        // 
        // toolStripMenuItem10
        // 
        this.toolStripMenuItem10.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.opacity30MenuItem,
            this.opacity50MenuItem,
            this.opacity70MenuItem,
            this.opacity90MenuItem,
            this.opacity100MenuItem});
        this.toolStripMenuItem10.Name = "toolStripMenuItem10";
        this.toolStripMenuItem10.Size = new System.Drawing.Size(152, 22);
        this.toolStripMenuItem10.Text = "不透明度";
        // 
        // opacity30MenuItem
        // 
        this.opacity30MenuItem.Name = "opacity30MenuItem";
        this.opacity30MenuItem.Size = new System.Drawing.Size(152, 22);
        this.opacity30MenuItem.Text = "30%";
        this.opacity30MenuItem.Tag = 30;
        this.opacity30MenuItem.Click += new System.EventHandler(this.opacityMenuItem_Click);
        // 
        // opacity50MenuItem
        // 
        this.opacity50MenuItem.Name = "opacity50MenuItem";
        this.opacity50MenuItem.Size = new System.Drawing.Size(152, 22);
        this.opacity50MenuItem.Text = "50%";
        this.opacity50MenuItem.Tag = 50;
        this.opacity50MenuItem.Click += new System.EventHandler(this.opacityMenuItem_Click);
        // 
        // opacity70MenuItem
        // 
        this.opacity70MenuItem.Name = "opacity70MenuItem";
        this.opacity70MenuItem.Size = new System.Drawing.Size(152, 22);
        this.opacity70MenuItem.Text = "70%";
        this.opacity70MenuItem.Tag = 70;
        this.opacity70MenuItem.Click += new System.EventHandler(this.opacityMenuItem_Click);
        // 
        // opacity90MenuItem
        // 
        this.opacity90MenuItem.Name = "opacity90MenuItem";
        this.opacity90MenuItem.Size = new System.Drawing.Size(152, 22);
        this.opacity90MenuItem.Text = "90%";
        this.opacity90MenuItem.Tag = 90;
        this.opacity90MenuItem.Click += new System.EventHandler(this.opacityMenuItem_Click);
        // 
        // opacity100MenuItem
        // 
        this.opacity100MenuItem.Name = "opacity100MenuItem";
        this.opacity100MenuItem.Size = new System.Drawing.Size(152, 22);
        this.opacity100MenuItem.Text = "100%";
        this.opacity100MenuItem.Tag = 100;
        this.opacity100MenuItem.Click += new System.EventHandler(this.opacityMenuItem_Click);
        // 
        // toolStripMenuItem4
        // 
        this.toolStripMenuItem4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showTaskbarMenuItem,
            this.hideTaskbarMenuItem});
        this.toolStripMenuItem4.Name = "toolStripMenuItem4";
        this.toolStripMenuItem4.Size = new System.Drawing.Size(152, 22);
        this.toolStripMenuItem4.Text = "タスクバー";
        // 
        // showTaskbarMenuItem
        // 
        this.showTaskbarMenuItem.Name = "showTaskbarMenuItem";
        this.showTaskbarMenuItem.Size = new System.Drawing.Size(152, 22);
        this.showTaskbarMenuItem.Text = "表示する";
        this.showTaskbarMenuItem.Click += new System.EventHandler(this.taskbarMenuItem_Click);
        // 
        // hideTaskbarMenuItem
        // 
        this.hideTaskbarMenuItem.Name = "hideTaskbarMenuItem";
        this.hideTaskbarMenuItem.Size = new System.Drawing.Size(152, 22);
        this.hideTaskbarMenuItem.Text = "表示しない";
        this.hideTaskbarMenuItem.Click += new System.EventHandler(this.taskbarMenuItem_Click);
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
        // 
        // topMostMenuItem
        // 
        this.topMostMenuItem.Name = "topMostMenuItem";
        this.topMostMenuItem.Size = new System.Drawing.Size(152, 22);
        this.topMostMenuItem.Text = "最前面に表示";
        this.topMostMenuItem.Click += new System.EventHandler(this.topMostMenuItem_Click);
        // 
        // backgroundMenuItem
        // 
        this.backgroundMenuItem.Name = "backgroundMenuItem";
        this.backgroundMenuItem.Size = new System.Drawing.Size(152, 22);
        this.backgroundMenuItem.Text = "バックグラウンド更新";
        this.backgroundMenuItem.Click += new System.EventHandler(this.backgroundMenuItem_Click);
        // 
        // toolStrip1
        // 
        this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3});
        this.toolStrip1.Location = new System.Drawing.Point(0, 24);
        this.toolStrip1.Name = "toolStrip1";
        this.toolStrip1.Size = new System.Drawing.Size(784, 25);
        this.toolStrip1.TabIndex = 1;
        this.toolStrip1.Text = "toolStrip1";
        // 
        // toolStripButton1
        // 
        this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.toolStripButton1.Name = "toolStripButton1";
        this.toolStripButton1.Size = new System.Drawing.Size(35, 22);
        this.toolStripButton1.Text = "追加";
        this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
        // 
        // toolStripButton2
        // 
        this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.toolStripButton2.Name = "toolStripButton2";
        this.toolStripButton2.Size = new System.Drawing.Size(35, 22);
        this.toolStripButton2.Text = "停止";
        this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
        // 
        // toolStripButton3
        // 
        this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.toolStripButton3.Name = "toolStripButton3";
        this.toolStripButton3.Size = new System.Drawing.Size(59, 22);
        this.toolStripButton3.Text = "開示検索";
        this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
        // 
        // statusStrip1
        // 
        this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
        this.statusStrip1.Location = new System.Drawing.Point(0, 539);
        this.statusStrip1.Name = "statusStrip1";
        this.statusStrip1.Size = new System.Drawing.Size(784, 22);
        this.statusStrip1.TabIndex = 3;
        this.statusStrip1.Text = "statusStrip1";
        // 
        // toolStripStatusLabel1
        // 
        this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
        this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
        // 
        // tabControl1
        // 
        this.tabControl1.Controls.Add(this.tabPage1);
        this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tabControl1.Location = new System.Drawing.Point(0, 49);
        this.tabControl1.Name = "tabControl1";
        this.tabControl1.SelectedIndex = 0;
        this.tabControl1.Size = new System.Drawing.Size(784, 490);
        this.tabControl1.TabIndex = 2;
        // 
        // tabPage1
        // 
        this.tabPage1.Controls.Add(this.dataGridView1);
        this.tabPage1.Location = new System.Drawing.Point(4, 22);
        this.tabPage1.Name = "tabPage1";
        this.tabPage1.Size = new System.Drawing.Size(776, 464);
        this.tabPage1.TabIndex = 0;
        this.tabPage1.Text = "リスト1";
        this.tabPage1.UseVisualStyleBackColor = true;
        // 
        // dataGridView1
        // 
        this.dataGridView1.Location = new System.Drawing.Point(0, 0);
        this.dataGridView1.Name = "dataGridView1";
        this.dataGridView1.Size = new System.Drawing.Size(776, 464);
        this.dataGridView1.TabIndex = 0;
        // 
        // contextMenuStrip1
        // 
        this.contextMenuStrip1.Name = "contextMenuStrip1";
        this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
        // 
        // notifyIcon1
        // 
        this.notifyIcon1.Icon = this.Icon;
        this.notifyIcon1.Text = "Kabu";
        this.notifyIcon1.Visible = true;
        this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
        // 
        // MainForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(784, 561);
        this.Controls.Add(this.tabControl1);
        this.Controls.Add(this.statusStrip1);
        this.Controls.Add(this.toolStrip1);
        this.Controls.Add(this.menuStrip1);
        this.MainMenuStrip = this.menuStrip1;
        this.Name = "MainForm";
        this.Text = "Kabu";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
        this.Load += new System.EventHandler(this.MainForm_Load);
        this.Shown += new System.EventHandler(this.MainForm_Shown);
        this.menuStrip1.ResumeLayout(false);
        this.menuStrip1.PerformLayout();
        this.toolStrip1.ResumeLayout(false);
        this.toolStrip1.PerformLayout();
        this.statusStrip1.ResumeLayout(false);
        this.statusStrip1.PerformLayout();
        this.tabControl1.ResumeLayout(false);
        this.tabPage1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion
}
