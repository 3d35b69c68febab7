/*
 * Lets callers subscribe to Accessed and raises it, with this registration as sender, when
 * OnAccessed runs.
 */
using System;

public sealed partial class HotKeyRegistration
{
    #region Accessedイベント
    public void AddAccessed(EventHandler handler)
    {
        this.Accessed += handler;
    }

    // ホットキーが押されたときに呼ばれる
    private void OnAccessed()
    {
        if (this.Accessed != null)
        {
            this.Accessed(this, EventArgs.Empty);
        }
    }
    #endregion
}
