/*
 * Keeps one stock list per tab: each page's Tag holds a Setting read from an XML file under the
 * program folder. LoadTabPages must run before SetupGrids, CurrentList and SaveLists, since they
 * all cast Tag to Setting. SetupGrids binds each grid to that Setting's Data, so added codes and
 * rows replaced by the update code show up in the grid. The shared context menu opens pages for
 * the selected rows.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using RealKabu;
using static User.Settings;

public sealed partial class MainForm
{
    #region グリッドの列
    // コンストラクタが列幅を復元する列 (列名のキー, Kabu のメンバー)
    private static readonly object[,] gridColumns = new object[,]
    {
        { -2055062824, "コード" },
        { -2055062835, "銘柄" },
        { -2055062848, "市場" },
        { -2055062853, "時刻" },
        { -2055062866, "気配" },
        { -2055062879, "現在値" },
        { -2055062890, "前日比" },
        { -2055062901, "始値" },
        { -2055062914, "高値" },
        { -2055062927, "安値" },
        { -2055062940, "出来高" },
        { -2055062951, "年初来高値" },
        { -2055062966, "年初来安値" },
        { -2055062981, "貸借取引申込日" },
        { -2055063008, "融資残高" },
        { -2055063017, "貸株残高" },
        { -2055063034, "貸借倍率" },
        { -2055063051, "逆日歩" },
    };
    #endregion

    #region タブとグリッドの準備
    // 保存されているタブを作る。無ければデザイナのタブのまま。各タブの銘柄リストを作業フォルダから読む
    private void LoadTabPages()
    {
        // Only a non-empty saved tab list replaces the designer tab; with zero entries the single
        // designer tab and its grid stay.
        if (AppHost.Store.GetSettings().TabInf.Count > 0)
        {
            this.tabControl1.TabPages.Clear();
            foreach (TabInfo info in AppHost.Store.GetSettings().TabInf)
            {
                TabPage page = new TabPage(info.PrivateName);
                page.Name = info.CtlName;
                // Each page gets exactly one control, a grid, because SetupGrids and the link
                // handler read Controls[0] as a DataGridView.
                page.Controls.Add(new DataGridView());
                this.tabControl1.TabPages.Add(page);
            }
        }

        foreach (TabPage page in this.tabControl1.TabPages)
        {
            // A fresh Setting is the default so a tab without a saved file still has a Tag that
            // the later casts accept.
            page.Tag = new Setting();
            if (File.Exists(ListPath(page)))
            {
                using (FileStream fs = new FileStream(ListPath(page), FileMode.Open))
                {
                    page.Tag = new DataContractSerializer(typeof(Setting)).ReadObject(fs);
                }
            }
        }
    }

    // 各タブの銘柄リストを作業フォルダに書く
    private void SaveLists()
    {
        foreach (TabPage page in this.tabControl1.TabPages)
        {
            using (FileStream fs = new FileStream(ListPath(page), FileMode.Create))
            {
                new DataContractSerializer(typeof(Setting)).WriteObject(fs, page.Tag);
            }
        }
    }

    // タブの銘柄リストのファイル
    private static string ListPath(TabPage page)
    {
        // The file name is the page Name, so two pages with the same Name share one file; a page
        // named tabPage1 maps to tabPage1.xml in that folder.
        return Path.Combine(Application.StartupPath, ResourceText.sx(-2055062812), page.Name + ".xml");
    }

    // 表示中のタブの銘柄リスト
    private BindingList<Kabu> CurrentList()
    {
        // Throws if no tab is selected.
        return ((Setting)this.tabControl1.SelectedTab.Tag).Data;
    }

    // 各タブのグリッドに列を作る
    private void SetupGrids()
    {
        foreach (TabPage page in this.tabControl1.TabPages)
        {
            DataGridView grid = (DataGridView)page.Controls[0];
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.RowHeadersVisible = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.AutoGenerateColumns = false;
            grid.ContextMenuStrip = this.contextMenuStrip1;

            for (int index = 0; index < gridColumns.GetLength(0); index++)
            {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                // The column Name comes from the resource key, while DataPropertyName and header
                // both use the Kabu member name.
                column.Name = ResourceText.sx((int)gridColumns[index, 0]);
                column.DataPropertyName = (string)gridColumns[index, 1];
                column.HeaderText = (string)gridColumns[index, 1];
                column.ReadOnly = true;
                grid.Columns.Add(column);
            }
            grid.DataSource = ((Setting)page.Tag).Data;
        }

        // リンク先のメニュー: Url … Url12 ごとに一つ、ホスト名を表示する
        User.Settings settings = AppHost.Store.GetSettings();
        foreach (string url in new[] { settings.Url, settings.Url2, settings.Url3, settings.Url4, settings.Url5, settings.Url6, settings.Url7, settings.Url8, settings.Url9, settings.Url10, settings.Url11, settings.Url12 })
        {
            // new Uri throws for an empty or relative setting, and each call of SetupGrids adds
            // another twelve items.
            ToolStripItem item = this.contextMenuStrip1.Items.Add(new Uri(url).Host);
            item.Tag = url;
            item.Click += new EventHandler(this.linkMenuItem_Click);
        }
    }
    #endregion

    #region イベント関連のメソッド
    // 銘柄を追加する
    private void toolStripButton1_Click(object sender, EventArgs e)
    {
        using (InputDialog dialog = new InputDialog(string.Empty))
        {
            dialog.ShowDialog(this);
            // A cancelled or blank entry adds nothing; a code already in the list is not checked
            // for and can be added twice.
            if (!string.IsNullOrEmpty(dialog.GetResult()))
            {
                // Only the code is set; the other members stay empty until the next update fills
                // them.
                this.CurrentList().Add(new Kabu() { コード = dialog.GetResult() });
            }
        }
    }

    // 適時開示の検索窓を開く。閉じても隠れるだけなので、同じ窓をまた表示する
    private void toolStripButton3_Click(object sender, EventArgs e)
    {
        // Created once and kept, so later clicks reuse the same window.
        if (this.dataProvider == null)
        {
            this.dataProvider = new DataProvider();
            this.dataProvider.Owner = this;
        }
        this.dataProvider.Show();
        this.dataProvider.Activate();
    }

    // 選択している銘柄のページをブラウザで開く。XXXX があればコードに置き換え、無ければコードを後ろに付ける
    private void linkMenuItem_Click(object sender, EventArgs e)
    {
        string template = (string)((ToolStripItem)sender).Tag;
        foreach (DataGridViewRow row in ((DataGridView)this.tabControl1.SelectedTab.Controls[0]).SelectedRows)
        {
            string code = ((Kabu)row.DataBoundItem).コード;
            // With code 1234, a template ending in =XXXX becomes ...=1234, and one without XXXX
            // simply gets 1234 appended.
            string url = template.Contains("XXXX") ? template.Replace("XXXX", code) : template + code;
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // Mono はシェル実行で URL を開けないので xdg-open に渡す
                Process.Start("xdg-open", "\"" + url + "\"");
            }
            else
            {
                Process.Start(url);
            }
        }
    }
    #endregion
}
