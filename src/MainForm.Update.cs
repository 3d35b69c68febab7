public sealed partial class MainForm
{
    #region 株価の更新
    // 実行中の更新を終わらせる
    private void StopUpdate()
    {
        cancelSource.Cancel();
        cancelSource = new System.Threading.CancellationTokenSource();
        updating = false;
        this.toolStripStatusLabel1.Text = "更新停止";
    }
    #endregion
}
