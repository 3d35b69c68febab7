/*
 * Tests that codes entered through the add button land in the form's current list and are still
 * there in a new MainForm. Also tests that the Delete key removes the selected grid row. FreshForm
 * clears the settings and the saved lists before each test.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class WatchListTest
{
    // 入力したコードが行になり、窓を閉じて開き直しても残る (ジョブ 2)
    [Fact]
    public void EnteredCodesAreKeptAcrossRestart()
    {
        using (MainForm form = Ui.FreshForm())
        {
            form.Show();
            ToolStripButton add = Ui.Get<ToolStripButton>(form, "toolStripButton1");
            // The answer is set up before the click because the dialog is modal and PerformClick
            // returns only after it closes.
            Ui.Answer("7203");
            add.PerformClick();
            // The empty answer adds no row, so the list holds just the two codes in entry order.
            Ui.Answer(string.Empty);
            add.PerformClick();
            Ui.Answer("6758");
            add.PerformClick();
            Assert.Equal(new[] { "7203", "6758" }, Ui.List(form).Select(kabu => kabu.コード));
            form.Close();
        }

        using (MainForm form = new MainForm())
        {
            Assert.Equal(new[] { "7203", "6758" }, Ui.List(form).Select(kabu => kabu.コード));
        }
    }

    [Fact]
    public void DeleteKeyRemovesTheSelectedRow()
    {
        using (MainForm form = Ui.FreshForm())
        {
            Ui.List(form).Add(new RealKabu.Kabu { コード = "7203" });
            Ui.List(form).Add(new RealKabu.Kabu { コード = "6758" });
            form.Show();
            DataGridView grid = Ui.Get<DataGridView>(form, "dataGridView1");
            grid.ClearSelection();
            grid.Rows[0].Selected = true;
            // ProcessDeleteKey is invoked by reflection with the Delete key, standing in for a key
            // press without needing focus.
            Ui.Call(grid, "ProcessDeleteKey", Keys.Delete);
            Assert.Equal("6758", Ui.List(form).Single().コード);
        }
    }
}
