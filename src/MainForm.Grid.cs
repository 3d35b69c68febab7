using System.Windows.Forms;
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
    // 保存されているタブを作る。無ければデザイナのタブのまま
    private void LoadTabPages()
    {
        if (AppHost.Store.GetSettings().TabInf.Count == 0)
        {
            return;
        }

        this.tabControl1.TabPages.Clear();
        foreach (TabInfo info in AppHost.Store.GetSettings().TabInf)
        {
            TabPage page = new TabPage(info.PrivateName);
            page.Name = info.CtlName;
            page.Controls.Add(new DataGridView());
            this.tabControl1.TabPages.Add(page);
        }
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

            for (int index = 0; index < gridColumns.GetLength(0); index++)
            {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.Name = ResourceText.sx((int)gridColumns[index, 0]);
                column.DataPropertyName = (string)gridColumns[index, 1];
                column.HeaderText = (string)gridColumns[index, 1];
                column.ReadOnly = true;
                grid.Columns.Add(column);
            }
        }
    }
    #endregion
}
